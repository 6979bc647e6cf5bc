<%@ Page Language="C#" MasterPageFile="~/Employee/EmpMaster.master" AutoEventWireup="true" CodeBehind="EmployeeLoans.aspx.cs" Inherits="EmployeeLoans" Title="Untitled Page" %>
<asp:Content ID="Content1" ContentPlaceHolderID="EmpPlaceHolder" Runat="Server">
    <h3>Employee Loans</h3>
    <table width="80%">
        <tr>
            <td style="width:35%" valign="top">
                <label><input type="radio" name="TOrN" value="T" checked="checked" onclick="getEmployee()" />Teaching</label>
                <label><input type="radio" name="TOrN" value="N" onclick="getEmployee()" />Non-Teaching</label>
    <asp:DropDownList ID="ddlDepartments" runat="server" Width="100%">
        <asp:ListItem Value="0">Select</asp:ListItem>
    </asp:DropDownList>
                <div id="divEmployees"></div>
            </td>
            <td valign="top">
                <input type="hidden" id="hdnLoanId" value="0" />
                <table>
                    <tr><td>Loan Amount</td><td><input type="text" id="txtLoanAmount" /></td></tr>
                    <tr><td>Interest Rate</td><td><input type="text" id="txtInterestRate" /></td></tr>
                    <tr><td>Loan Date (dd/mm/yyyy)</td><td><input type="text" id="txtLoanDate" /></td></tr>
                    <tr><td>Loan Purpose</td><td><input type="text" id="txtPurpose" /></td></tr>
                    <tr><td>EMI</td><td><input type="text" id="txtEMI" /></td></tr>
                    <tr><td>Recovery From</td><td>
    <asp:DropDownList ID="ddlMonth" runat="server">
    </asp:DropDownList>
    <asp:DropDownList ID="ddlYear" runat="server">
    </asp:DropDownList>
                    </td></tr>
                    <tr><td>No. of EMIs</td><td><input type="text" id="txtNoOfEMIs" /></td></tr>
                    <tr><td></td><td><input type="button" id="btnSave" value="Save" class="buttonStyle" disabled="disabled" onclick="saveLoan()" />
                        <input type="button" value="New" class="buttonStyle" onclick="EmployeeLoanOnLoad()" /></td></tr>
                </table>
            </td>
        </tr>
    </table>
    <div id="divLoans"></div>
    <script type="text/javascript">
        var fields = ['txtLoanAmount', 'txtInterestRate', 'txtLoanDate', 'txtPurpose', 'txtEMI', 'txtNoOfEMIs'];
        function ddl(id) { return document.getElementById('ctl00_EmpPlaceHolder_' + id); }
        function EmployeeLoanOnLoad() {
            document.getElementById('hdnLoanId').value = '0';
            for (var i = 0; i < fields.length; i++) document.getElementById(fields[i]).value = '';
            ddl('ddlMonth').selectedIndex = ddl('ddlYear').selectedIndex = 0;
        }
        function getEmployee() {
            document.getElementById('divEmployees').innerHTML = document.getElementById('divLoans').innerHTML = '';
            document.getElementById('btnSave').disabled = true;
            if (ddl('ddlDepartments').value == '0') return;
            EmployeeLoans.getEmployees(document.querySelector('input[name=TOrN]:checked').value, ddl('ddlDepartments').value, function (res) {
                document.getElementById('divEmployees').innerHTML = res.error || res.value;
            });
        }
        function employeeId() {
            return document.getElementById('ddlEmp').value.split('*')[0];
        }
        // An employee is chosen: show their loans and allow a new one.
        function enblSave() {
            document.getElementById('btnSave').disabled = false;
            EmployeeLoanOnLoad();
            EmployeeLoans.getLoans(employeeId(), true, function (res) {
                document.getElementById('divLoans').innerHTML = res.error || res.value;
            });
        }
        function editLoan(el) {
            var cells = el.parentNode.parentNode.cells;
            document.getElementById('hdnLoanId').value = cells[0].textContent;
            var values = [cells[1], cells[2], cells[3], cells[4], cells[5], cells[7]];
            for (var i = 0; i < fields.length; i++) document.getElementById(fields[i]).value = values[i].textContent;
            var recovery = cells[6].textContent.split('/');
            ddl('ddlMonth').value = recovery[0];
            ddl('ddlYear').value = recovery[1];
        }
        function saveLoan() {
            var v = {};
            for (var i = 0; i < fields.length; i++) v[fields[i]] = document.getElementById(fields[i]).value;
            if (!/^\d+$/.test(v.txtLoanAmount) || isNaN(parseFloat(v.txtInterestRate)) || isNaN(parseFloat(v.txtEMI)) || !/^\d+$/.test(v.txtNoOfEMIs)) { alert('Enter the amount, interest rate, EMI and number of EMIs as numbers'); return; }
            if (!/^\d\d?\/\d\d?\/\d{4}$/.test(v.txtLoanDate)) { alert('Enter the loan date as dd/mm/yyyy'); return; }
            if (ddl('ddlMonth').selectedIndex == 0 || ddl('ddlYear').selectedIndex == 0) { alert('Choose the month and year of recovery'); return; }
            EmployeeLoans.insertUpdateLoan(document.getElementById('hdnLoanId').value, employeeId(), v.txtLoanAmount, v.txtInterestRate, v.txtLoanDate, v.txtPurpose, v.txtEMI,
                ddl('ddlMonth').value + '/' + ddl('ddlYear').value, v.txtNoOfEMIs, function (res) {
                    alert(res.error || res.value);
                    enblSave();
                });
        }
    </script>
</asp:Content>
