<%@ Page Language="C#" MasterPageFile="~/Employee/EmpMaster.master" AutoEventWireup="true" CodeBehind="RelaxDaysForSalDeduction.aspx.cs" Inherits="Employee_frmRelaxDaysForSalDeduction" %>
<asp:Content ID="Content1" ContentPlaceHolderID="EmpPlaceHolder" Runat="Server">
    <asp:DropDownList ID="ddlDepartments" runat="server" Width="100%">
        <asp:ListItem Value="0">Select</asp:ListItem>
    </asp:DropDownList>
</asp:Content>
