<%@ Page Language="C#" MasterPageFile="~/Employee/EmpMaster.master" AutoEventWireup="true" CodeBehind="EmployeeLoans.aspx.cs" Inherits="EmployeeLoans" Title="Untitled Page" %>
<asp:Content ID="Content1" ContentPlaceHolderID="EmpPlaceHolder" Runat="Server">
    <asp:DropDownList ID="ddlMonth" runat="server">
    </asp:DropDownList>
    <asp:DropDownList ID="ddlYear" runat="server">
    </asp:DropDownList>
    <asp:DropDownList ID="ddlDepartments" runat="server" Width="100%">
        <asp:ListItem Value="0">Select</asp:ListItem>
    </asp:DropDownList>
</asp:Content>
