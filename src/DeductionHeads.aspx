<%@ Page Language="C#" MasterPageFile="~/Employee/EmpMaster.master" AutoEventWireup="true" CodeFile="DeductionHeads.aspx.cs" Inherits="Employee_DeductionHeads" Title="Untitled Page" %>
<asp:Content ID="Content1" ContentPlaceHolderID="EmpPlaceHolder" Runat="Server">
</asp:Content>
