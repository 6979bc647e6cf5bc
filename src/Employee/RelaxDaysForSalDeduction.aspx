<%@ Page Language="C#" MasterPageFile="~/Employee/EmpMaster.master" AutoEventWireup="true" CodeBehind="RelaxDaysForSalDeduction.aspx.cs" Inherits="Employee_frmRelaxDaysForSalDeduction" %>
<asp:Content ID="Content1" ContentPlaceHolderID="EmpPlaceHolder" Runat="Server">
    <h3>Relax Days for Salary Deduction</h3>
    <label><input type="radio" name="TOrN" value="T" checked="checked" onclick="getEmps(ddlDepartments())" />Teaching</label>
    <label><input type="radio" name="TOrN" value="N" onclick="getEmps(ddlDepartments())" />Non-Teaching</label>
    <asp:DropDownList ID="ddlDepartments" runat="server" Width="100%">
        <asp:ListItem Value="0">Select</asp:ListItem>
    </asp:DropDownList>
    <div id="divEmployees"></div>
    <script type="text/javascript">
        function ddlDepartments() { return document.getElementById('<%= ddlDepartments.ClientID %>'); }
        function getEmps(ddl) {
            var div = document.getElementById('divEmployees');
            div.innerHTML = '';
            if (ddl.value == '0') return;
            Employee_frmRelaxDaysForSalDeduction.getEmployees(ddl.value, document.querySelector('input[name=TOrN]:checked').value, function (res) {
                div.innerHTML = res.error || res.value;
            });
        }
        function SelectAll(id) {
            document.getElementById(id).select();
        }
        function _onSaveClick() {
            var tbl = document.getElementById('tblEmployees'), ids = [], days = [];
            for (var i = 1; i < tbl.rows.length; i++) {
                var id = tbl.rows[i].cells[0].textContent, value = document.getElementById('txt_' + id).value;
                if (isNaN(parseFloat(value)) || !isFinite(value)) { alert('Enter the relax days as a number'); return; }
                ids.push(id);
                days.push(value);
            }
            Employee_frmRelaxDaysForSalDeduction.SaveEmpRelaxDays(ids.join(','), days.join(','), function (res) {
                alert(res.error || res.value);
                getEmps(ddlDepartments());
            });
        }
    </script>
</asp:Content>
