<%@ Page Language="C#" MasterPageFile="~/Employee/EmpMaster.master" AutoEventWireup="true" CodeBehind="SalaryHeadsMaster.aspx.cs" Inherits="Employee_SalaryHeadsMaster" Title="Salary Heads" %>
<asp:Content ID="Content1" ContentPlaceHolderID="EmpPlaceHolder" runat="server">
    <h3>Salary Heads</h3>
    <input type="hidden" id="hdnHeadId" value="0" />
    Head Name <input type="text" id="txtHead" />
    <select id="ddlHeadType"><option value="A">Amount</option><option value="P">Percent on Basic</option></select>
    <input type="button" value="Save" class="buttonStyle" onclick="saveHead()" />
    <input type="button" value="Clear" class="buttonStyle" onclick="clearForm()" />
    <div id="divHeads"></div>
    <script type="text/javascript">
        function AllowanceHeadsOnLoad() {
            Employee_SalaryHeadsMaster.GetSalaryHeadsTable(true, true, function (res) {
                document.getElementById('divHeads').innerHTML = res.error || res.value;
            });
        }
        function saved(res) {
            alert(res.error || res.value);
            clearForm();
            AllowanceHeadsOnLoad();
        }
        function clearForm() {
            document.getElementById('hdnHeadId').value = '0';
            document.getElementById('txtHead').value = '';
        }
        function saveHead() {
            var id = document.getElementById('hdnHeadId').value, name = document.getElementById('txtHead').value;
            if (name == '') { alert('Enter the head name'); return; }
            Employee_SalaryHeadsMaster.InsertUpdateSalaryHeads(id == '0' ? 'I' : 'U', id, name, document.getElementById('ddlHeadType').value, saved);
        }
        function editButtClick(el) {
            var row = el.parentNode.parentNode;
            document.getElementById('hdnHeadId').value = row.getAttribute('name');
            document.getElementById('txtHead').value = row.title;
            document.getElementById('ddlHeadType').value = row.cells[1].getAttribute('name');
        }
        function delClick(headId) {
            if (confirm('Delete this salary head?'))
                Employee_SalaryHeadsMaster.InsertUpdateSalaryHeads('D', headId, '', '', saved);
        }
    </script>
</asp:Content>
