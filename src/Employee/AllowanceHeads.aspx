<%@ Page Language="C#" MasterPageFile="~/Employee/EmpMaster.master" AutoEventWireup="true" CodeBehind="AllowanceHeads.aspx.cs" Inherits="Employee_AllowanceHeads" Title="Allowance Heads" %>
<asp:Content ID="Content1" ContentPlaceHolderID="EmpPlaceHolder" runat="server">
    <h3>Allowance Heads</h3>
    <input type="hidden" id="hdnAllowanceId" value="0" />
    Allowance Head <input type="text" id="txtAllowance" />
    <input type="button" value="Save" class="buttonStyle" onclick="saveAllowance()" />
    <input type="button" value="Clear" class="buttonStyle" onclick="clearForms()" />
    <div id="divAllowances"></div>
    <h3>Earnings Heads</h3>
    <input type="hidden" id="hdnHeadId" value="0" />
    Head Name <input type="text" id="txtHead" />
    <select id="ddlHeadType"><option value="A">Amount</option><option value="P">Percent on Basic</option></select>
    <input type="button" value="Save" class="buttonStyle" onclick="saveHead()" />
    <div id="divHeads"></div>
    <script type="text/javascript">
        function AllowanceHeadsOnLoad() {
            Employee_AllowanceHeads.GetAllowancesTable(true, true, function (res) { show('divAllowances', res); });
            Employee_AllowanceHeads.GetHeadsTable(true, true, function (res) { show('divHeads', res); });
        }
        function show(id, res) {
            document.getElementById(id).innerHTML = res.error || res.value;
        }
        function saved(res) {
            alert(res.error || res.value);
            clearForms();
            AllowanceHeadsOnLoad();
        }
        function clearForms() {
            document.getElementById('hdnAllowanceId').value = document.getElementById('hdnHeadId').value = '0';
            document.getElementById('txtAllowance').value = document.getElementById('txtHead').value = '';
        }
        function saveAllowance() {
            var id = document.getElementById('hdnAllowanceId').value, name = document.getElementById('txtAllowance').value;
            if (name == '') { alert('Enter the allowance head'); return; }
            Employee_AllowanceHeads.InsertUpdateAllowance(id == '0' ? 'I' : 'U', id, name, saved);
        }
        function saveHead() {
            var id = document.getElementById('hdnHeadId').value, name = document.getElementById('txtHead').value;
            if (name == '') { alert('Enter the head name'); return; }
            Employee_AllowanceHeads.InsertUpdateHeads(id == '0' ? 'I' : 'U', id, name, document.getElementById('ddlHeadType').value, saved);
        }
        // Earnings head rows carry their id in name; allowance rows in their first cell.
        function editButtClick(el) {
            var row = el.parentNode.parentNode;
            if (row.getAttribute('name')) {
                document.getElementById('hdnHeadId').value = row.getAttribute('name');
                document.getElementById('txtHead').value = row.title;
                document.getElementById('ddlHeadType').value = row.cells[1].getAttribute('name');
            } else {
                document.getElementById('hdnAllowanceId').value = row.cells[0].textContent;
                document.getElementById('txtAllowance').value = row.cells[1].textContent;
            }
        }
        function delClick(head) {
            if (!confirm('Delete this head?')) return;
            if (typeof head == 'number')
                Employee_AllowanceHeads.InsertUpdateHeads('D', head, '', '', saved);
            else
                Employee_AllowanceHeads.InsertUpdateAllowance('D', head.parentNode.parentNode.cells[0].textContent, '', saved);
        }
    </script>
</asp:Content>
