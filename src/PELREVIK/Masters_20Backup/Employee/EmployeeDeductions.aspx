<%@ Page Title="" Language="C#" MasterPageFile="~/Employee/EmpMaster.master" AutoEventWireup="true"
    CodeBehind="EmployeeDeductions.aspx.cs" Inherits="Employee_EmployeeDeductions" %>

<asp:Content ID="Content1" ContentPlaceHolderID="EmpPlaceHolder" runat="Server">
    <table width="50%" border="1" style="background-color: #b3ffff; border-color: White;
        border-width: 5px; border-collapse: collapse">
        <tr>
            <td style="color: blue">
                <b>Select Department</b>
            </td>
            <td align="right">
                <asp:DropDownList ID="ddlDepartments" runat="server">
                    <asp:ListItem Value="0">Select</asp:ListItem>
                </asp:DropDownList>
            </td>
        </tr>
        <tr>
            <td colspan="2">
                <div id="divEmployee">
                </div>
            </td>
        </tr>
    </table>
</asp:Content>
