<%@ Page Language="C#" MasterPageFile="~/Employee/EmpMaster.master" AutoEventWireup="true" CodeBehind="SalaryHeads.aspx.cs" Inherits="Employee_SalaryHeads" Title="Designation Salary Heads" %>
<asp:Content ID="Content1" ContentPlaceHolderID="EmpPlaceHolder" runat="server">
    <h3>Salary Heads by Designation</h3>
    Designation <asp:DropDownList ID="ddlDesignation" runat="server"></asp:DropDownList>
    <div id="divSalHeads"></div>
    <script type="text/javascript">
        function SalaryHeadsOnLoad() {
            getSalTable();
        }
        function designation() {
            return document.getElementById('<%= ddlDesignation.ClientID %>').value;
        }
        // Each row gets a link that deletes its salary head.
        function getSalTable() {
            var div = document.getElementById('divSalHeads');
            if (designation() == '0') { div.innerHTML = ''; return; }
            Employee_SalaryHeads.loadTable(designation(), true, function (res) {
                div.innerHTML = res.error || res.value;
                var tbl = document.getElementById('tblSalHeads');
                for (var i = 1; tbl && i < tbl.rows.length; i++) {
                    var cell = tbl.rows[i].insertCell(-1);
                    cell.innerHTML = "<span class='spanLink' onclick='deleteSalHead(" + tbl.rows[i].cells[0].textContent + ")'>Delete head</span>";
                    OnClickPOCheckBox(document.getElementById('Hchk' + (i - 1)), i - 1);
                }
            });
        }
        function OnClickPOCheckBox(chk, i) {
            document.getElementById('Amount' + i).disabled = !chk.checked;
        }
        function _onSaveClick() {
            var ids = '', amounts = '';
            for (var i = 0; document.getElementById('Hchk' + i); i++) {
                if (!document.getElementById('Hchk' + i).checked) continue;
                var amount = document.getElementById('Amount' + i).value;
                if (isNaN(parseFloat(amount))) { alert('Enter an amount for each head chosen'); return; }
                ids += document.getElementById('tblSalHeads').rows[i + 1].cells[0].textContent + '~';
                amounts += amount + '~';
            }
            if (ids == '') { alert('Choose the heads of this designation'); return; }
            Employee_SalaryHeads.InsertUpdatSalHd(designation(), ids, amounts, function (res) {
                alert(res.error || res.value);
                getSalTable();
            });
        }
        function deleteSalHead(headId) {
            if (!confirm('Delete this salary head?')) return;
            Employee_SalaryHeads.salHeadDelete(headId, function (res) {
                alert(res.error || res.value);
                getSalTable();
            });
        }
    </script>
</asp:Content>
