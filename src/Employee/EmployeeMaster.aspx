<%@ Page Language="C#" MasterPageFile="~/Employee/EmpMaster.master" AutoEventWireup="true" CodeBehind="EmployeeMaster.aspx.cs" Inherits="EmployeeMaster" Title="Employee Master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="EmpPlaceHolder" runat="server">
    <h3>Employee Master</h3>
    <asp:Label ID="lblError" runat="server" ForeColor="Red" />
    <asp:HiddenField ID="lblEmpId" runat="server" Value="0" />
    <fieldset><legend>Personal Details</legend>
    <table>
        <tr><td>Type</td><td><asp:RadioButtonList ID="radEmpType" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="T">Teaching</asp:ListItem><asp:ListItem Value="N">Non-Teaching</asp:ListItem></asp:RadioButtonList></td>
            <td rowspan="5" valign="top"><img id="Photo" runat="server" src="../Images/imgna.gif" width="100" height="100" alt="Photo" /><br /><input type="file" id="filePhoto" accept="image/*" onchange="uploadPhoto(this)" /></td></tr>
        <tr><td>Employee Code</td><td><asp:TextBox ID="txtCode" runat="server" /></td></tr>
        <tr><td>Name</td><td><asp:TextBox ID="txtName" runat="server" /></td></tr>
        <tr><td>Short Name</td><td><asp:TextBox ID="txtShortName" runat="server" /></td></tr>
        <tr><td>Gender</td><td><asp:DropDownList ID="ddlGender" runat="server"><asp:ListItem Value="M">Male</asp:ListItem><asp:ListItem Value="F">Female</asp:ListItem></asp:DropDownList></td></tr>
        <tr><td>Date of Birth</td><td colspan="2"><asp:DropDownList ID="ddlBdDate" runat="server" /><asp:DropDownList ID="ddlBdMonth" runat="server" /><asp:DropDownList ID="ddlBdyear" runat="server" /></td></tr>
        <tr><td>Marital Status</td><td colspan="2"><asp:RadioButtonList ID="radMarried" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="Y">Married</asp:ListItem><asp:ListItem Value="N">Single</asp:ListItem></asp:RadioButtonList>
            &nbsp;Date of Marriage <asp:DropDownList ID="ddlMarDay" runat="server"><asp:ListItem Value="0">-Day-</asp:ListItem></asp:DropDownList><asp:DropDownList ID="ddlMarMonth" runat="server" /></td></tr>
        <tr><td>Department</td><td colspan="2"><asp:DropDownList ID="ddlDepartment" runat="server" /></td></tr>
        <tr><td>Designation</td><td colspan="2"><asp:DropDownList ID="ddlDesignation" runat="server" /></td></tr>
        <tr><td>Shift</td><td colspan="2"><asp:DropDownList ID="ddlshift" runat="server"><asp:ListItem Value="1">General</asp:ListItem><asp:ListItem Value="2">Morning</asp:ListItem><asp:ListItem Value="3">Evening</asp:ListItem></asp:DropDownList></td></tr>
        <tr><td>Date of Joining (dd/mm/yyyy)</td><td colspan="2"><input type="text" id="dtpDOJ" runat="server" /></td></tr>
        <tr><td>Address</td><td colspan="2"><asp:TextBox ID="txtAddress" runat="server" TextMode="MultiLine" Columns="40" /></td></tr>
        <tr><td>Phone</td><td><asp:TextBox ID="txtPhone" runat="server" /></td><td>Mobile <asp:TextBox ID="txtMobile" runat="server" /></td></tr>
        <tr><td>Email</td><td><asp:TextBox ID="txtEmail" runat="server" /></td><td>Device Id <asp:TextBox ID="txtDeviceId" runat="server" /></td></tr>
        <tr><td>Certificates</td><td colspan="2"><asp:TextBox ID="txtCert" runat="server" Columns="40" /></td></tr>
        <tr><td>Bank Name</td><td><asp:TextBox ID="txtBankName" runat="server" /></td><td>Account No <asp:TextBox ID="txtBankACNo" runat="server" /></td></tr>
        <tr><td>IFSC Code</td><td><asp:TextBox ID="txtIFSC" runat="server" /></td><td>RTGS No <asp:TextBox ID="txtRTGS" runat="server" /></td></tr>
        <tr><td>PAN</td><td><asp:TextBox ID="txtPANNO" runat="server" /></td><td>PF No <asp:TextBox ID="txtPFNO" runat="server" /></td></tr>
        <tr><td>Aadhar No</td><td colspan="2"><asp:TextBox ID="txtAdhar" runat="server" /></td></tr>
        <tr><td></td><td colspan="2"><input type="button" value="Save" class="buttonStyle" onclick="savePersonalDetails()" /> <input type="button" value="New Employee" class="buttonStyle" onclick="location.href = 'EmployeeMaster.aspx'" /></td></tr>
    </table>
    </fieldset>
    <fieldset><legend>Qualifications</legend>
    <table>
        <tr><td></td><td>Board / Qualification</td><td>Branch</td><td>Year of Passing</td><td>Percentage</td><td>Remarks</td></tr>
        <tr><td>SSC</td><td><asp:TextBox ID="txtsscboard" runat="server" /></td><td></td><td><asp:TextBox ID="txtsscyop" runat="server" Columns="4" /></td><td><asp:TextBox ID="txtsscpercent" runat="server" Columns="5" /></td></tr>
        <tr><td>Intermediate</td><td><asp:TextBox ID="txtinterboard" runat="server" /></td><td></td><td><asp:TextBox ID="txtinteryop" runat="server" Columns="4" /></td><td><asp:TextBox ID="txtinterpercent" runat="server" Columns="5" /></td></tr>
        <tr><td>Degree</td><td><asp:TextBox ID="txtDegreeQual" runat="server" /></td><td><asp:TextBox ID="txtDegreeBranch" runat="server" /></td><td><asp:TextBox ID="txtDegreeYOP" runat="server" Columns="4" /></td><td><asp:TextBox ID="txtDegreePercent" runat="server" Columns="5" /></td><td><asp:TextBox ID="txtDegreeRemarks" runat="server" /></td></tr>
    </table>
    Post Graduation <div id="divPGQual" runat="server" style="display:none"></div>
    Other Qualifications <div id="divOTQual" runat="server" style="display:none"></div>
    </fieldset>
    <fieldset><legend>Other Details</legend>
    <table>
        <tr><td>Religion</td><td><asp:DropDownList ID="ddlReligion" runat="server"><asp:ListItem>Hindu</asp:ListItem><asp:ListItem>Muslim</asp:ListItem><asp:ListItem>Christian</asp:ListItem><asp:ListItem>Sikh</asp:ListItem><asp:ListItem>Jain</asp:ListItem><asp:ListItem>Buddhist</asp:ListItem><asp:ListItem>Other</asp:ListItem></asp:DropDownList></td>
            <td>Category</td><td><asp:DropDownList ID="ddlCategory" runat="server" onchange="LoadCastes(0)" /> Caste <span id="spanCaste"></span></td></tr>
        <tr><td>Appointment</td><td><asp:DropDownList ID="ddlAppointment" runat="server"><asp:ListItem>Regular</asp:ListItem><asp:ListItem>Contract</asp:ListItem><asp:ListItem>Temporary</asp:ListItem></asp:DropDownList></td>
            <td>Appointment Type</td><td><asp:DropDownList ID="ddlAptType" runat="server"><asp:ListItem>Direct</asp:ListItem><asp:ListItem>Promotion</asp:ListItem><asp:ListItem>Deputation</asp:ListItem></asp:DropDownList></td></tr>
        <tr><td>Faculty Type</td><td><asp:DropDownList ID="ddlFType" runat="server"><asp:ListItem>Full Time</asp:ListItem><asp:ListItem>Part Time</asp:ListItem><asp:ListItem>Visiting</asp:ListItem></asp:DropDownList></td>
            <td>Pay Scale</td><td><asp:DropDownList ID="ddlPayScale" runat="server"><asp:ListItem>UGC</asp:ListItem><asp:ListItem>AICTE</asp:ListItem><asp:ListItem>State</asp:ListItem><asp:ListItem>Consolidated</asp:ListItem></asp:DropDownList></td></tr>
        <tr><td>Salary Mode</td><td><asp:DropDownList ID="ddlSalMode" runat="server"><asp:ListItem>Bank</asp:ListItem><asp:ListItem>Cheque</asp:ListItem><asp:ListItem>Cash</asp:ListItem></asp:DropDownList></td>
            <td>Blood Group</td><td><asp:DropDownList ID="ddlbloodgroup" runat="server"><asp:ListItem>A+</asp:ListItem><asp:ListItem>A-</asp:ListItem><asp:ListItem>B+</asp:ListItem><asp:ListItem>B-</asp:ListItem><asp:ListItem>AB+</asp:ListItem><asp:ListItem>AB-</asp:ListItem><asp:ListItem>O+</asp:ListItem><asp:ListItem>O-</asp:ListItem></asp:DropDownList></td></tr>
        <tr><td>Emergency No</td><td><asp:TextBox ID="txtemergencyno" runat="server" /></td><td></td><td><input type="button" value="Save Other Details" class="buttonStyle" onclick="saveOtherDetails()" /></td></tr>
    </table>
    </fieldset>
    <fieldset><legend>Delete Employee</legend>
        Resignation Date (dd/mm/yyyy) <input type="text" id="txtResignationDate" />
        <input type="button" value="Delete Employee" class="buttonStyle" onclick="deleteEmployee()" />
    </fieldset>
    <script type="text/javascript">
        var photoExt = '';
        function ctl(id) { return document.getElementById('ctl00_EmpPlaceHolder_' + id); }
        function val(id) { return ctl(id).value; }
        function text(id) { return ctl(id).options[ctl(id).selectedIndex].text; }
        function radio(id) {
            var checked = document.querySelector('input[name="ctl00$EmpPlaceHolder$' + id + '"]:checked');
            return checked ? checked.value : '';
        }
        function empId() { return val('lblEmpId') || '0'; }
        function isDate(value) { return /^\d\d?\/\d\d?\/\d{4}$/.test(value); }
        function EmployeeMasterOnLoad() {
            if (empId() != '0') LoadCastes(ctl('ddlCategory').title);
        }
        function ValidateMaritialStatus() {
            var day = val('ddlMarDay'), month = val('ddlMarMonth');
            if (day != '0' && month != '0' && new Date(2000, month - 1, day).getMonth() != month - 1) {
                alert('Choose a valid date of marriage');
                ctl('ddlMarDay').selectedIndex = 0;
            }
            else if (day != '0' || month != '0') ctl('radMarried_0').checked = true;
        }
        // The picture waits in TempPhotos until the employee is saved.
        function uploadPhoto(input) {
            var data = new FormData(), xhr = new XMLHttpRequest();
            data.append('photo', input.files[0]);
            xhr.open('POST', 'PhotoUpload.ashx', true);
            xhr.onload = function () {
                if (xhr.status != 200) { alert('The photo could not be uploaded'); return; }
                photoExt = input.files[0].name.split('.').pop().toLowerCase();
                ctl('Photo').src = URL.createObjectURL(input.files[0]);
            };
            xhr.send(data);
        }
        function savePersonalDetails() {
            var married = radio('radMarried') || 'N', dom = married == 'Y' && val('ddlMarDay') != '0' && val('ddlMarMonth') != '0' ? val('ddlMarDay') + '/' + val('ddlMarMonth') : '';
            if (radio('radEmpType') == '' || val('txtCode') == '' || val('txtName') == '') { alert('Choose teaching or non-teaching and enter the employee code and name'); return; }
            if (val('ddlBdMonth') == '0' || !isDate(val('dtpDOJ'))) { alert('Choose the month of birth and enter the date of joining as dd/mm/yyyy'); return; }
            if (val('ddlDepartment') == '0' || val('ddlDesignation') == '0') { alert('Choose the department and the designation'); return; }
            EmployeeMaster.InsertUpdateEmpDetails(empId(), radio('radEmpType'), val('txtName'), val('txtShortName'), val('ddlDesignation'), val('ddlDepartment'), val('ddlGender'),
                val('ddlBdDate') + '/' + val('ddlBdMonth') + '/' + text('ddlBdyear'), val('dtpDOJ'), val('txtAddress'), photoExt, val('txtPhone'), val('txtMobile'), val('txtEmail'),
                val('txtCode'), val('txtCert'), val('txtDeviceId'), married, dom, val('txtBankName'), val('txtBankACNo'), val('txtPANNO'), val('txtPFNO'), val('txtAdhar'), val('txtIFSC'),
                val('txtRTGS'), val('ddlshift'), function (res) {
                    var result = (res.error || res.value).split('~');
                    if (res.error || result.length != 2) { alert(res.error || res.value); return; }
                    if (result[1].indexOf('.jpg') == -1 && result[1] != '') alert(result[1]);
                    location.href = 'EmployeeMaster.aspx?Empcode=' + encodeURIComponent(val('txtCode'));
                });
        }
        function LoadCastes(caste) {
            EmployeeMaster.LoadCastes(val('ddlCategory'), function (res) {
                document.getElementById('spanCaste').innerHTML = res.error || res.value;
                if (caste) document.getElementById('ddlcaste').value = caste;
            });
        }
        function saveOtherDetails() {
            if (empId() == '0') { alert('Save the personal details first'); return; }
            var caste = document.getElementById('ddlcaste');
            EmployeeMaster.UpdateEmployeeOtherDetails(empId(), text('ddlReligion'), val('ddlCategory'), text('ddlAppointment'), text('ddlAptType'), text('ddlFType'), text('ddlPayScale'),
                text('ddlSalMode'), val('ddlbloodgroup'), val('txtemergencyno'), caste ? caste.value : 0, function (res) {
                    alert(res.error || res.value || 'Other details saved');
                });
        }
        function deleteEmployee() {
            var date = document.getElementById('txtResignationDate').value;
            if (empId() == '0') { alert('Open an employee first'); return; }
            if (date != '' && !isDate(date)) { alert('Enter the resignation date as dd/mm/yyyy'); return; }
            if (!confirm('Delete this employee?')) return;
            EmployeeMaster.DeleteEmployee(empId(), radio('radEmpType'), date, function (res) {
                alert(res.error || res.value);
                if (res.value == 'Employee deleted') location.href = 'EmployeeMaster.aspx';
            });
        }
    </script>
</asp:Content>
