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
                <label><input type="radio" name="TorN" value="T" checked="checked" onclick="ClearResult()" />Teaching</label>
                <label><input type="radio" name="TorN" value="N" onclick="ClearResult()" />Non-Teaching</label>
                <input type="button" value="Show" class="buttonStyle" onclick="showEmployees()" />
            </td>
        </tr>
        <tr>
            <td colspan="2">
                <div id="divEmployee">
                </div>
            </td>
        </tr>
    </table>
    <script type="text/javascript">
        // No sign-in here: every user may edit.
        var AllowEdit = true;
        function GetPermissions() {
            ClearResult();
        }
        function ClearResult() {
            document.getElementById('divEmployee').innerHTML = '';
        }
        function showEmployees() {
            var torn = document.querySelector('input[name=TorN]:checked').value;
            Employee_EmployeeDeductions.ShowEmployees(document.getElementById('<%= ddlDepartments.ClientID %>').value, torn, function (res) {
                document.getElementById('divEmployee').innerHTML = res.error || res.value;
            });
        }
        function _onCheckSelect(chk) {
            var inputs = chk.parentNode.parentNode.getElementsByTagName('input');
            for (var i = 1; i < inputs.length; i++) inputs[i].disabled = !chk.checked || !AllowEdit;
        }
        function selectContent(txt) {
            txt.select();
        }
        // Employee ids and head ids end with ','; each employee's amounts and percents end with '|'.
        function _onSaveClick() {
            var tbl = document.getElementById('tblEmployees'), heads = [], empIds = '', headIds = '', amounts = '', percents = '';
            for (var c = 3; c < tbl.rows[0].cells.length; c++) {
                heads.push(tbl.rows[0].cells[c].title);
                headIds += tbl.rows[0].cells[c].title + ',';
            }
            for (var r = 1; r < tbl.rows.length; r++) {
                var chk = tbl.rows[r].cells[0].firstChild;
                if (!chk.checked) continue;
                empIds += chk.title + ',';
                for (var h = 0; h < heads.length; h++) {
                    var amount = document.getElementById('Amount_' + heads[h] + '_' + chk.title), percent = document.getElementById('Percent_' + heads[h] + '_' + chk.title);
                    var value = (amount || percent).value;
                    if (isNaN(parseFloat(value)) || !isFinite(value)) { alert('Enter numbers only'); (amount || percent).focus(); return; }
                    amounts += (amount ? value : 0) + ',';
                    percents += (percent ? value : 0) + ',';
                }
                amounts += '|';
                percents += '|';
            }
            Employee_EmployeeDeductions.SaveEmpSalHeads(empIds, headIds, amounts, percents, function (res) {
                alert(res.error || res.value);
                showEmployees();
            });
        }
        function _onCancelClick() {
            ClearResult();
        }
    </script>
</asp:Content>
