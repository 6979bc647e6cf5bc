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
    <div>
        <select id="ddlQualType"><option value="P">Post Graduation</option><option value="O">Other</option></select>
        Qualification <input type="text" id="txtQual" size="10" /> Specialization <input type="text" id="txtSpecial" size="10" />
        Year <input type="text" id="txtQualYOP" size="4" /> Percentage <input type="text" id="txtQualPercent" size="4" />
        Grade <input type="text" id="txtQualGrade" size="3" /> Remarks <input type="text" id="txtQualRemarks" size="10" />
        <input type="button" value="Add / Update Row" class="buttonStyle" onclick="saveQualRow()" />
    </div>
    <input type="button" value="Save Qualifications" class="buttonStyle" onclick="saveQualifications()" />
    </fieldset>
    <fieldset><legend>Experience</legend>
    <table class="gvStyle" cellspacing="0" cellpadding="2">
        <thead><tr class="gvHeaderStyle"><th>Institute</th><th>Type</th><th>From</th><th>To</th><th>Designation</th><th>Subjects Handled</th><th>Salary</th><th>Pay Scale</th><th></th></tr></thead>
        <tbody id="tbExperience"></tbody>
    </table>
    <input type="button" value="Add Experience" class="buttonStyle" onclick="showExperienceDialog(0, null)" />
    <div id="divExperience" style="display:none">
        Institute <input type="text" id="txtExpInstitute" /> <select id="ddlExpType"><option value="T">Teaching</option><option value="R">Research</option></select>
        From <input type="text" id="txtExpFrom" size="10" /> To <input type="text" id="txtExpTo" size="10" /> (dd/mm/yyyy)<br />
        Designation <input type="text" id="txtExpDesignation" /> Subjects Handled <input type="text" id="txtExpSubjects" />
        Salary <input type="text" id="txtExpSalary" size="8" /> Pay Scale <input type="text" id="txtExpPayScale" size="10" />
        <input type="button" value="Save Experience" class="buttonStyle" onclick="saveExperience()" />
    </div>
    </fieldset>
    <fieldset><legend>Family Members</legend>
    <table class="gvStyle" cellspacing="0" cellpadding="2">
        <thead><tr class="gvHeaderStyle"><th>Name</th><th>Relation</th><th>Date of Birth</th><th>Age</th><th>Aadhar</th><th>Insurance</th><th>Insurance No</th><th></th></tr></thead>
        <tbody id="tbFamily"></tbody>
    </table>
    <input type="button" value="Add Family Member" class="buttonStyle" onclick="showFamilyMemberDialog(0, null)" />
    <div id="divFamily" style="display:none">
        Name <input type="text" id="txtMemberName" />
        <select id="ddlRelation"><option value="F">Father</option><option value="M">Mother</option><option value="H">Husband</option><option value="W">Wife</option><option value="S">Son</option><option value="D">Daughter</option><option value="O">Other</option></select>
        Date of Birth <input type="text" id="txtMemberDOB" size="10" /> Age <input type="text" id="txtMemberAge" size="3" /><br />
        Aadhar <input type="text" id="txtMemberAadhar" /> Insurance <input type="text" id="txtInsuranceName" /> Insurance No <input type="text" id="txtInsuranceNo" />
        <input type="button" value="Save Family Member" class="buttonStyle" onclick="saveFamilyMember()" />
    </div>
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
    <fieldset><legend>Joining Check List</legend>
        <div id="divCheckList"></div>
        <input type="button" value="Save Check List" class="buttonStyle" onclick="saveCheckList()" />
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
        function field(id) { return document.getElementById(id); }
        function EmployeeMasterOnLoad() {
            if (empId() == '0') return;
            LoadCastes(ctl('ddlCategory').title);
            fillExperience();
            fillFamily();
            EmployeeMaster.LoadCheckList(empId(), function (res) {
                field('divCheckList').innerHTML = res.error || res.value;
            });
        }
        function saved(res, what) {
            alert(res.error || res.value || what + ' saved');
        }
        // The PG and other qualification rows are kept in the tables getQualTbl renders, then saved together.
        var qualRow = null;
        var qualFields = ['txtQual', 'txtSpecial', 'txtQualYOP', 'txtQualPercent', 'txtQualGrade', 'txtQualRemarks'];
        function qualEdit(el, type) {
            qualRow = el.parentNode.parentNode;
            field('ddlQualType').value = type;
            for (var i = 0; i < qualFields.length; i++) field(qualFields[i]).value = qualRow.cells[i + 1].textContent;
        }
        function PGQualEditOnClick(el) { qualEdit(el, 'P'); }
        function OTQualEditOnClick(el) { qualEdit(el, 'O'); }
        function PGQualDeleteOnClick(el) { el.parentNode.parentNode.parentNode.removeChild(el.parentNode.parentNode); }
        function OTQualDeleteOnClick(el) { PGQualDeleteOnClick(el); }
        function saveQualRow() {
            var type = field('ddlQualType').value, div = ctl(type == 'P' ? 'divPGQual' : 'divOTQual');
            if (field('txtQual').value == '' || !/^\d{0,4}$/.test(field('txtQualYOP').value)) { alert('Enter the qualification and the year of passing'); return; }
            if (!qualRow || qualRow.parentNode.parentNode.parentNode != div) {
                if (qualRow) qualRow.parentNode.removeChild(qualRow);
                if (!div.getElementsByTagName('table').length)
                    div.innerHTML = "<table class='gvStyle' cellspacing='0' cellpadding='2'><tr><th class='gvHeaderStyle'>S.No</th><th class='gvHeaderStyle'>Qualification</th><th class='gvHeaderStyle'>Specilization</th>"
                        + "<th class='gvHeaderStyle'>Year Of Passing</th><th class='gvHeaderStyle'>Pecentage</th><th class='gvHeaderStyle'>Grade</th><th class='gvHeaderStyle'>Remarks</th><th class='gvHeaderStyle'></th><th class='gvHeaderStyle'></th></tr></table>";
                qualRow = div.getElementsByTagName('table')[0].insertRow(-1);
                for (var c = 0; c < 9; c++) qualRow.insertCell(-1);
                qualRow.cells[7].innerHTML = "<div class='editimage' onclick='" + (type == 'P' ? 'PG' : 'OT') + "QualEditOnClick(this)'></div>";
                qualRow.cells[8].innerHTML = "<div class='deleteimage' onclick='PGQualDeleteOnClick(this)'></div>";
            }
            for (var i = 0; i < qualFields.length; i++) {
                qualRow.cells[i + 1].textContent = field(qualFields[i]).value.replace(/[\/~]/g, ' ');
                field(qualFields[i]).value = '';
            }
            div.style.display = 'block';
            qualRow = null;
        }
        // Rows as SlNo/Qualification/Specialisation/YOP/Percentage/Grade/Remarks, each ending with '~'.
        function qualString(div) {
            var rows = div.getElementsByTagName('tr'), result = '';
            for (var r = 1; r < rows.length; r++) {
                result += r;
                for (var c = 1; c < 7; c++) result += '/' + rows[r].cells[c].textContent;
                result += '~';
            }
            return result;
        }
        function number(id) { return val(id) == '' ? 0 : val(id); }
        function saveQualifications() {
            if (empId() == '0') { alert('Save the personal details first'); return; }
            EmployeeMaster.UpdateQualifications(empId(), val('txtDegreeQual'), val('txtDegreeBranch'), number('txtDegreeYOP'), number('txtDegreePercent'), val('txtDegreeRemarks'),
                qualString(ctl('divPGQual')), val('txtsscboard'), number('txtsscyop'), number('txtsscpercent'), val('txtinterboard'), number('txtinteryop'), number('txtinterpercent'),
                qualString(ctl('divOTQual')), function (res) { saved(res, 'Qualifications'); });
        }
        // Dialog rows: the ids of the fields, in the order of the list's cells.
        var experienceFields = ['txtExpInstitute', 'ddlExpType', 'txtExpFrom', 'txtExpTo', 'txtExpDesignation', 'txtExpSubjects', 'txtExpSalary', 'txtExpPayScale'];
        var familyFields = ['txtMemberName', 'ddlRelation', 'txtMemberDOB', 'txtMemberAge', 'txtMemberAadhar', 'txtInsuranceName', 'txtInsuranceNo'];
        var experienceSerial = 0, familySerial = 0;
        function showDialog(div, fields, el) {
            for (var i = 0; i < fields.length; i++)
                field(fields[i]).value = !el ? (field(fields[i]).options ? field(fields[i]).options[0].value : '') : el.parentNode.parentNode.cells[i].getAttribute('name') || el.parentNode.parentNode.cells[i].textContent;
            field(div).style.display = 'block';
        }
        function values(fields) {
            var result = [];
            for (var i = 0; i < fields.length; i++) result.push([field(fields[i]).value]);
            return result;
        }
        function fillExperience() {
            EmployeeMaster.FillExperienceDetails(val('txtCode'), function (res) { field('tbExperience').innerHTML = res.error || res.value; });
        }
        function showExperienceDialog(serialno, el) {
            if (empId() == '0') { alert('Save the personal details first'); return; }
            experienceSerial = serialno;
            showDialog('divExperience', experienceFields, el);
        }
        function saveExperience() {
            var v = values(experienceFields);
            if (v[0][0] == '' || !isDate(v[2][0]) || !isDate(v[3][0]) || isNaN(Number(v[6][0]))) { alert('Enter the institute, the period as dd/mm/yyyy and the salary as a number'); return; }
            EmployeeMaster.UpdateExperience(empId(), v[0], v[1], v[2], v[3], v[4], v[5], v[6], v[7], experienceSerial, function (res) {
                saved(res, 'Experience');
                field('divExperience').style.display = 'none';
                fillExperience();
            });
        }
        function onEmployeeExperienceDeleteClick(serialno, el) {
            if (confirm('Delete this experience?'))
                EmployeeMaster.DeleteEmployee_Experience(empId(), serialno, function (res) { if (res.error) alert(res.error); fillExperience(); });
        }
        function fillFamily() {
            EmployeeMaster.FillFamilyDetails(val('txtCode'), function (res) { field('tbFamily').innerHTML = res.error || res.value; });
        }
        function showFamilyMemberDialog(serialno, el) {
            if (empId() == '0') { alert('Save the personal details first'); return; }
            familySerial = serialno;
            showDialog('divFamily', familyFields, el);
        }
        function saveFamilyMember() {
            var v = values(familyFields);
            if (v[0][0] == '' || (v[2][0] != '' && !isDate(v[2][0])) || v[3][0] == '' || isNaN(Number(v[3][0]))) { alert('Enter the name, the age and the date of birth as dd/mm/yyyy'); return; }
            EmployeeMaster.UpdateEmployeeFamilyDetails(empId(), v[0], v[1], v[3], v[5], v[6], v[4], v[2], familySerial, function (res) {
                saved(res, 'Family member');
                field('divFamily').style.display = 'none';
                fillFamily();
            });
        }
        function onEmployeeFamilyMemberDeleteClick(serialno, el) {
            if (confirm('Delete this family member?'))
                EmployeeMaster.DeleteEmployee_FamilyMember(empId(), serialno, function (res) { if (res.error) alert(res.error); fillFamily(); });
        }
        // A row a check list item: checked ones are saved ('I' new, 'U' again), unchecked ones taken off ('D').
        function saveCheckList() {
            var rows = field('tblCheckList').rows, ids = [], dates = [], types = [], names = [], files = [], modes = [];
            for (var r = 1; r < rows.length; r++) {
                var inputs = rows[r].getElementsByTagName('input'), chk = rows[r].cells[1].firstChild, name = rows[r].cells[0].textContent == '0' ? inputs[1].value : rows[r].cells[2].textContent;
                var date = inputs[inputs.length - 2].value;
                if (name == '' || (!chk.checked && !chk.defaultChecked)) continue;
                if (date != '' && !isDate(date)) { alert('Enter the dates as dd/mm/yyyy'); return; }
                ids.push(rows[r].cells[0].textContent);
                dates.push(date);
                types.push(rows[r].getElementsByTagName('select')[0].value);
                names.push(name);
                files.push(inputs[inputs.length - 1].value);
                modes.push(!chk.checked ? 'D' : chk.defaultChecked ? 'U' : 'I');
            }
            EmployeeMaster.SaveEmployeeCheckList(empId(), ids, dates, types, val('txtName'), names, files, modes, function (res) {
                alert(res.error || res.value);
                EmployeeMasterOnLoad();
            });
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
