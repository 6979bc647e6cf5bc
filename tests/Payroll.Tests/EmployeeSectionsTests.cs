/*
 * Covers the employee master's sub-sections (qualifications, experience, family and check list) by
 * calling their page methods. Each test reads back the HTML either from the page opened by
 * employee code or from the Fill and Load methods. Rows are addressed by serial number: 0 in an
 * update call adds a row, while a serial edits or deletes that row. Other rows keep their serials,
 * as the assertions on showExperienceDialog and showFamilyMemberDialog confirm.
 */
using Xunit;

namespace Payroll.Tests
{
    public class EmployeeSectionsTests
    {
        [Fact]
        public void QualificationsAreShownAgainByCode()
        {
            int[] ids = Site.Employee();
            // Multi-row qualifications are passed as
            // "serial/name/subject/year/percent/grade/remark~" records. Empty fields, as in
            // "2/MPhil//2013///~", become empty cells; the remaining scalar values come back as
            // input values.
            Site.Call("EmployeeMaster", "UpdateQualifications", ids[2], "BSc", "Physics", 2010, "70", "", "1/MSc/Physics/2012/75/A/r1~2/MPhil//2013///~", "State", 2005, "81.5", "CBSE", 2007, "90",
                "1/NET//2014///~");
            string page = Site.Get("EmployeeMaster.aspx?Empcode=" + Site.Code(ids[2]));
            // Each slash field becomes a cell in order, the row's name attribute is its serial,
            // and the row ends with an edit button.
            Assert.Contains("<tr name='1'><td>1</td><td>MSc</td><td>Physics</td><td>2012</td><td>75</td><td>A</td><td>r1</td><td><div class='editimage' onclick='PGQualEditOnClick(this)'", page);
            Assert.Contains("<tr name='2'><td>2</td><td>MPhil</td>", page);
            Assert.Contains("<td>NET</td><td></td><td>2014</td><td></td><td></td><td></td><td><div class='editimage' onclick='OTQualEditOnClick(this)'", page);
            foreach (string value in new[] { "BSc", "Physics", "2010", "70", "State", "2005", "81.5", "CBSE", "2007", "90" })
                Assert.Contains("value=\"" + value + "\"", page);
        }

        [Fact]
        public void ExperienceRowEditedKeepsItsSerialAndTheOthers()
        {
            int[] ids = Site.Employee();
            string code = Site.Code(ids[2]);
            // The final argument is the serial: 0 twice adds ABC as row 1 and XYZ as row 2, and
            // then 1 replaces row 1 with ABC College.
            Site.Call("EmployeeMaster", "UpdateExperience", ids[2], new[] { "ABC" }, new[] { "T" }, new[] { "01/06/2010" }, new[] { "31/05/2013" }, new[] { "Lecturer" }, new[] { "Optics" }, new[] { "20000" }, new[] { "UGC" }, 0);
            Site.Call("EmployeeMaster", "UpdateExperience", ids[2], new[] { "XYZ" }, new[] { "R" }, new[] { "01/06/2013" }, new[] { "31/05/2015" }, new[] { "Fellow" }, new[] { "" }, new[] { "" }, new[] { "" }, 0);
            Site.Call("EmployeeMaster", "UpdateExperience", ids[2], new[] { "ABC College" }, new[] { "T" }, new[] { "01/06/2010" }, new[] { "31/05/2014" }, new[] { "Lecturer" }, new[] { "Optics" }, new[] { "21000" }, new[] { "UGC" }, 1);

            string rows = Site.Call("EmployeeMaster", "FillExperienceDetails", code);
            // Type code T is shown as Teaching and R as Research, while the cell's name keeps the
            // code.
            Assert.Contains("<tr><td align='left'>ABC College</td><td align='left' name='T'>Teaching</td><td align='center'>01/06/2010</td><td align='center'>31/05/2014</td><td align='left'>Lecturer</td><td align='left'>Optics</td><td align='right'>21000</td>", rows);
            Assert.Contains("showExperienceDialog(1,this)", rows);
            Assert.Contains("<td align='left'>XYZ</td><td align='left' name='R'>Research</td>", rows);
            Assert.Contains("showExperienceDialog(2,this)", rows);
            // Editing replaced row 1 rather than adding a third row.
            Assert.DoesNotContain(">ABC<", rows);

            Site.Call("EmployeeMaster", "DeleteEmployee_Experience", ids[2], 2);
            Assert.DoesNotContain("XYZ", Site.Call("EmployeeMaster", "FillExperienceDetails", code));
        }

        [Fact]
        public void FamilyMemberDeletedIsGoneAndTheOthersStay()
        {
            int[] ids = Site.Employee();
            string code = Site.Code(ids[2]);
            // H is shown as Husband and D as Daughter. The call with serial 2 changes Anu's age
            // from 8 to 9.
            Site.Call("EmployeeMaster", "UpdateEmployeeFamilyDetails", ids[2], new[] { "Ravi" }, new[] { "H" }, new[] { "40" }, new[] { "LIC" }, new[] { "L1" }, new[] { "1111" }, new[] { "02/02/1985" }, 0);
            Site.Call("EmployeeMaster", "UpdateEmployeeFamilyDetails", ids[2], new[] { "Anu" }, new[] { "D" }, new[] { "8" }, new[] { "" }, new[] { "" }, new[] { "" }, new[] { "" }, 0);
            Site.Call("EmployeeMaster", "UpdateEmployeeFamilyDetails", ids[2], new[] { "Anu" }, new[] { "D" }, new[] { "9" }, new[] { "" }, new[] { "" }, new[] { "" }, new[] { "" }, 2);
            string rows = Site.Call("EmployeeMaster", "FillFamilyDetails", code);
            // The display order differs from the argument order: 1111 is shown before LIC and L1.
            Assert.Contains("<td align='left'>Ravi</td><td align='left' name='H'>Husband</td><td align='center'>02/02/1985</td><td align='center'>40</td><td align='left'>1111</td><td align='left'>LIC</td><td align='left'>L1</td>", rows);
            Assert.Contains("<td align='left'>Anu</td><td align='left' name='D'>Daughter</td><td align='center'></td><td align='center'>9</td>", rows);

            Site.Call("EmployeeMaster", "DeleteEmployee_FamilyMember", ids[2], 1);
            rows = Site.Call("EmployeeMaster", "FillFamilyDetails", code);
            Assert.DoesNotContain("Ravi", rows);
            // After row 1 is deleted, Anu keeps serial 2; serials are not renumbered.
            Assert.Contains("showFamilyMemberDialog(2,this)", rows);
        }

        [Fact]
        public void CheckListIsSavedAndLoaded()
        {
            int[] ids = Site.Employee();
            // The check-list item id sits in a hidden first cell.
            Assert.Contains("<td style='display:none'>1</td><td><input type='checkbox' /></td><td>SSC Certificate</td>", Site.Call("EmployeeMaster", "LoadCheckList", ids[2]));
            string other = Site.Unique("doc");
            // The arrays are parallel: id 1 updates SSC Certificate, and id 0 adds the new name. O
            // and C mean original and copy, and "I" is the action for both. The name passed is
            // echoed in the returned message.
            Assert.Equal("Check list saved for ANU", Site.Call("EmployeeMaster", "SaveEmployeeCheckList", ids[2], new[] { 1, 0 }, new[] { "01/07/2015", "" }, new[] { "O", "C" }, "ANU",
                new[] { "SSC Certificate", other }, new[] { "ssc.pdf", "" }, new[] { "I", "I" }));
            string list = Site.Call("EmployeeMaster", "LoadCheckList", ids[2]);
            // Original is the first option, so a saved O shows without a selected attribute; only
            // Copy is marked selected.
            Assert.Contains("<td><input type='checkbox' checked='checked' /></td><td>SSC Certificate</td><td><input type='text' size='10' value='01/07/2015' /></td><td><select><option value='O'>Original</option><option value='C'>Copy</option></select></td><td><input type='text' value='ssc.pdf' /></td>", list);
            // The new item's name comes back with its first letter upper-cased.
            Assert.Contains("checked='checked' /></td><td>" + other.Substring(0, 1).ToUpper() + other.Substring(1) + "</td><td><input type='text' size='10' value='' /></td><td><select><option value='O'>Original</option><option value='C' selected='selected'>Copy", list);

            // Action "D" for id 1 unchecks SSC Certificate.
            Site.Call("EmployeeMaster", "SaveEmployeeCheckList", ids[2], new[] { 1 }, new[] { "" }, new[] { "O" }, "ANU", new[] { "SSC Certificate" }, new[] { "" }, new[] { "D" });
            Assert.Contains("<td><input type='checkbox' /></td><td>SSC Certificate</td>", Site.Call("EmployeeMaster", "LoadCheckList", ids[2]));
            Site.Sql("DELETE FROM CheckList WHERE CheckListName = @p0", other);
        }
    }
}
