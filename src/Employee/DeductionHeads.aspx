<%@ Page Language="C#" MasterPageFile="~/Employee/EmpMaster.master" AutoEventWireup="true" CodeBehind="DeductionHeads.aspx.cs" Inherits="Employee_DeductionHeads" Title="Untitled Page" %>
<asp:Content ID="Content1" ContentPlaceHolderID="EmpPlaceHolder" Runat="Server">
    <h3>Deduction Heads</h3>
    <input type="hidden" id="hdnDeductionId" value="0" />
    Deduction Head <input type="text" id="txtDeduction" />
    <select id="ddlDeductionType"><option value="A">Amount</option><option value="P">Percent on Earned Basic</option></select>
    <input type="button" value="Save" class="buttonStyle" onclick="saveDeduction()" />
    <input type="button" value="Clear" class="buttonStyle" onclick="clearForm()" />
    <div id="divDeductions"></div>
    <script type="text/javascript">
        function DeductionHeadOnLoad() {
            Employee_DeductionHeads.GetDeductionTable(true, true, function (res) {
                document.getElementById('divDeductions').innerHTML = res.error || res.value;
            });
        }
        function saved(res) {
            alert(res.error || res.value);
            clearForm();
            DeductionHeadOnLoad();
        }
        function clearForm() {
            document.getElementById('hdnDeductionId').value = '0';
            document.getElementById('txtDeduction').value = '';
        }
        function saveDeduction() {
            var id = document.getElementById('hdnDeductionId').value, name = document.getElementById('txtDeduction').value;
            if (name == '') { alert('Enter the deduction head'); return; }
            Employee_DeductionHeads.InsertUpdateDeduction(id == '0' ? 'I' : 'U', id, name, document.getElementById('ddlDeductionType').value, saved);
        }
        function editDeduction(el) {
            var row = el.parentNode.parentNode;
            document.getElementById('hdnDeductionId').value = row.cells[0].textContent;
            document.getElementById('txtDeduction').value = row.cells[1].textContent;
            document.getElementById('ddlDeductionType').value = row.cells[2].textContent == 'Amount' ? 'A' : 'P';
        }
        function delDeduction(el) {
            if (confirm('Delete this deduction head?'))
                Employee_DeductionHeads.InsertUpdateDeduction('D', el.parentNode.parentNode.cells[0].textContent, '', '', saved);
        }
    </script>
</asp:Content>
