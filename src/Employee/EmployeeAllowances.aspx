<%@ Page Language="C#" MasterPageFile="~/Employee/EmpMaster.master" AutoEventWireup="true" CodeBehind="EmployeeAllowances.aspx.cs" Inherits="Employee_EmployeeAllowances" Title="Untitled Page" %>
<asp:Content ID="Content1" ContentPlaceHolderID="EmpPlaceHolder" runat="server">
    <h3>Employee Allowances</h3>
    <table width="60%">
        <tr>
            <td style="width:40%">
                            <asp:DropDownList ID="ddlMonth" runat="server" Width="35%">
                            </asp:DropDownList>
                            &nbsp;
                            <asp:DropDownList ID="ddlYear" runat="server" Width="35%">
                            </asp:DropDownList>
                            <br />
                            <label><input type="radio" name="TOrN" value="T" checked="checked" onclick="getEmps(ddlDepartments())" />Teaching</label>
                            <label><input type="radio" name="TOrN" value="N" onclick="getEmps(ddlDepartments())" />Non-Teaching</label>
                            <asp:DropDownList ID="ddlDepartments" runat="server" Width="100%">
                                <asp:ListItem Value="0">Select</asp:ListItem>
                            </asp:DropDownList>
                            <asp:HiddenField ID="hdnMonthNYear" runat="server" />
                            <div id="divEmployees"></div>
            </td>
            <td valign="top"><div id="divAllowances"></div><div id="divAllowancesByEmp"></div></td>
        </tr>
    </table>
    <script type="text/javascript">
        function ddlDepartments() { return document.getElementById('<%= ddlDepartments.ClientID %>'); }
        function ddlMonth() { return document.getElementById('<%= ddlMonth.ClientID %>'); }
        function ddlYear() { return document.getElementById('<%= ddlYear.ClientID %>'); }
        function TOrN() { return document.querySelector('input[name=TOrN]:checked').value; }
        // The lists start at the current month (MM-yyyy in hdnMonthNYear).
        function EmployeeAllowancesOnLoad() {
            var monthNYear = document.getElementById('<%= hdnMonthNYear.ClientID %>').value.split('-');
            ddlMonth().value = monthNYear[0];
            for (var i = 0; i < ddlYear().options.length; i++)
                if (ddlYear().options[i].text == monthNYear[1]) ddlYear().selectedIndex = i;
            Employee_EmployeeAllowances.Allowances(function (res) {
                document.getElementById('divAllowances').innerHTML = res.error || res.value;
            });
        }
        function getEmps(ddl) {
            document.getElementById('divEmployees').innerHTML = '';
            if (ddl.value == '0') return;
            Employee_EmployeeAllowances.getEmployees(ddl.value, TOrN(), function (res) {
                document.getElementById('divEmployees').innerHTML = res.error || res.value;
                AllowancesByEmp();
            });
        }
        function employeeId() {
            var list = document.getElementById('list1');
            return list && list.value ? list.value.split('*')[0] : '';
        }
        function monname() {
            return ddlMonth().value + '-' + ddlYear().options[ddlYear().selectedIndex].text;
        }
        // Shows the chosen employee's allowances for the chosen month in the allowances table.
        function AllowancesByEmp() {
            var tbl = document.getElementById('tblallowances');
            if (!tbl) return;
            for (var i = 1; i < tbl.rows.length - 1; i++) {
                tbl.rows[i].cells[1].firstChild.checked = false;
                change(tbl.rows[i].cells[1].firstChild);
            }
            var ok = employeeId() != '' && ddlMonth().value != '0' && ddlYear().value != '0';
            document.getElementById('btnsave').disabled = !ok;
            if (!ok) return;
            Employee_EmployeeAllowances.allowancesbyemp(employeeId(), monname(), function (res) {
                document.getElementById('divAllowancesByEmp').innerHTML = res.error || res.value;
                var saved = document.getElementById('tblallowancesbyemp');
                for (var j = 1; saved && j < saved.rows.length; j++) {
                    var txt = document.getElementById('txt_' + saved.rows[j].cells[0].textContent);
                    txt.parentNode.parentNode.cells[1].firstChild.checked = true;
                    change(txt.parentNode.parentNode.cells[1].firstChild);
                    txt.value = saved.rows[j].cells[1].textContent.trim();
                }
            });
        }
        function change(chk) {
            var txt = chk.parentNode.parentNode.cells[3].getElementsByTagName('input')[0];
            txt.disabled = !chk.checked;
            if (!chk.checked) txt.value = '';
        }
        function btnsaveonclick() {
            var tbl = document.getElementById('tblallowances'), ids = '', amounts = '';
            for (var i = 1; i < tbl.rows.length - 1; i++) {
                if (!tbl.rows[i].cells[1].firstChild.checked) continue;
                var amount = tbl.rows[i].cells[3].getElementsByTagName('input')[0].value;
                if (!/^\d+$/.test(amount)) { alert('Enter the amount of each allowance chosen'); return; }
                ids += tbl.rows[i].cells[0].textContent + ',';
                amounts += amount + ',';
            }
            Employee_EmployeeAllowances.btnsaveonclick(employeeId(), monname(), ids, amounts, function (res) {
                alert(res.error || res.value);
            });
        }
    </script>
</asp:Content>
