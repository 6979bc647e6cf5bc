<%@ Page Language="C#" MasterPageFile="~/Employee/EmpMaster.master" AutoEventWireup="true" CodeBehind="EmployeeIncrement.aspx.cs" Inherits="Employee_EmployeeIncrement" Title="Employee Increments" %>
<asp:Content ID="Content1" ContentPlaceHolderID="EmpPlaceHolder" runat="server">
    <h3>Employee Increments</h3>
    Employee Code <input type="text" id="txtEmpCode" />
    <input type="button" value="Show" class="buttonStyle" onclick="showIncrements()" />
    <div id="divIncrements"></div>
    <div id="divIncrementForm" style="display:none">
        <input type="hidden" id="hdnSerialNo" value="0" />
        <span id="lblSlNo"></span>
        Month <select id="ddlIncMonth"><option value="1">Jan</option><option value="2">Feb</option><option value="3">Mar</option><option value="4">Apr</option><option value="5">May</option><option value="6">Jun</option><option value="7">Jul</option><option value="8">Aug</option><option value="9">Sep</option><option value="10">Oct</option><option value="11">Nov</option><option value="12">Dec</option></select>
        Year <input type="text" id="txtIncYear" size="4" />
        Amount <input type="text" id="txtIncAmount" />
        <input type="button" value="Save" class="buttonStyle" onclick="saveIncrement()" />
    </div>
    <script type="text/javascript">
        function showIncrements() {
            document.getElementById('divIncrementForm').style.display = 'none';
            Employee_EmployeeIncrement.ShowIncrementDetails(document.getElementById('txtEmpCode').value, true, true, true, function (res) {
                document.getElementById('divIncrements').innerHTML = res.error || res.value;
            });
        }
        // Serial 0 is a new increment; otherwise the row's month and year are edited.
        function onIncrementDivClick(serialno, el, month, year, slnum) {
            document.getElementById('hdnSerialNo').value = serialno;
            document.getElementById('lblSlNo').innerHTML = serialno == 0 ? 'New increment:' : 'Sl.No ' + slnum + ':';
            document.getElementById('ddlIncMonth').value = month || new Date().getMonth() + 1;
            document.getElementById('txtIncYear').value = year || new Date().getFullYear();
            document.getElementById('txtIncAmount').value = el ? el.parentNode.parentNode.cells[2].textContent : '';
            document.getElementById('divIncrementForm').style.display = 'block';
        }
        function saveIncrement() {
            var year = document.getElementById('txtIncYear').value, amount = document.getElementById('txtIncAmount').value;
            if (!/^\d{4}$/.test(year) || !/^\d+$/.test(amount)) { alert('Enter the year and the amount'); return; }
            Employee_EmployeeIncrement.SaveIncrement(document.getElementById('hdnSerialNo').value, document.getElementById('tblemployee').getAttribute('name'),
                '01/' + document.getElementById('ddlIncMonth').value + '/' + year, amount, function (res) {
                    alert(res.error || res.value);
                    showIncrements();
                });
        }
        function onIncrementDeleteClick(serialno) {
            if (!confirm('Delete this increment?')) return;
            Employee_EmployeeIncrement.DeleteIncrement(serialno, function (res) {
                alert(res.error || res.value);
                showIncrements();
            });
        }
    </script>
</asp:Content>
