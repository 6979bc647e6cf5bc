<%@ Page Language="C#" MasterPageFile="~/Employee/EmpMaster.master" AutoEventWireup="true" CodeBehind="EmployeeAllowances.aspx.cs" Inherits="Employee_EmployeeAllowances" Title="Untitled Page" %>
<asp:Content ID="Content1" ContentPlaceHolderID="EmpPlaceHolder" runat="server">
                            <asp:DropDownList ID="ddlMonth" runat="server" Width="35%">
                            </asp:DropDownList>
                            &nbsp;
                            <asp:DropDownList ID="ddlYear" runat="server" Width="35%">
                            </asp:DropDownList>
                            <asp:DropDownList ID="ddlDepartments" runat="server" Width="100%">
                                <asp:ListItem Value="0">Select</asp:ListItem>
                            </asp:DropDownList>
                            <asp:HiddenField ID="hdnMonthNYear" runat="server" />
</asp:Content>
