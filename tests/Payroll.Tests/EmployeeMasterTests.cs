/*
 * Exercises the employee master page over HTTP. Site.Employee supplies a department, designation
 * and employee, used as ids[0], ids[1] and ids[2]. Site.Call runs a page method by class and name,
 * and Site.Get and Site.Sql read back the rendered page and the tables. The first test posts a
 * photo before saving, then reopens the page by the new code to check the values, the photo
 * thumbnail, an update and a duplicate code. The other tests cover the other-details fields and
 * deletion.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net.Http;
using Xunit;

namespace Payroll.Tests
{
    public class EmployeeMasterTests
    {
        /// <summary>
        /// Saves an employee of the department and designation in ids as the page's save does; returns the answer.
        /// </summary>
        internal static string Save(int empId, string code, int[] ids, string name)
        {
            // Arguments are positional in the page method's order, and ids[1] goes before ids[0].
            // Dates are day/month/year, so 07/03/1990 comes back as day 07, March, 1990 in the
            // checks below, and "15/11" as 15 and November. An empId of 0 creates a new employee;
            // passing the saved id updates it instead.
            return Site.Call("EmployeeMaster", "InsertUpdateEmpDetails", empId, "T", name, "sn", ids[1], ids[0], "F", "07/03/1990", "01/07/2015", "Street 1", "png",
                "040", "98", "a@b.in", code, "BSc", "D1", "Y", "15/11", "SBI", "123", "PAN1", "PF1", "4444", "IFSC1", "R1", 2);
        }

        [Fact]
        public void NewEmployeeWithPhotoIsSavedOpenedAndUpdated()
        {
            int[] ids = Site.Employee();
            string page = Site.Get("EmployeeMaster.aspx");
            Assert.Contains("<option value=\"" + ids[0] + "\">", page);
            Assert.Contains("<option value=\"" + ids[1] + "\">", page);

            MemoryStream png = new MemoryStream();
            // The upload is a blank 300×200 PNG, yet the thumbnail checked below is 100×100, so
            // the size doesn't follow the source's aspect ratio.
            new Bitmap(300, 200).Save(png, ImageFormat.Png);
            MultipartFormDataContent form = new MultipartFormDataContent();
            form.Add(new ByteArrayContent(png.ToArray()), "photo", "me.png");
            Assert.True(Site.Post("PhotoUpload.ashx", form).IsSuccessStatusCode);

            string code = Site.Unique("T");
            string[] saved = Save(0, code, ids, "meena iyer").Split('~');
            // The answer has the form "id~photo": a name of 40 upper-case hex digits plus .jpg and
            // a 14-digit ver query.
            Assert.Matches("^[0-9A-F]{40}\\.jpg\\?ver=\\d{14}$", saved[1]);
            page = Site.Get("EmployeeMaster.aspx?Empcode=" + code);
            Assert.Contains("value=\"" + saved[0] + "\"", page);
            // The name is stored upper-cased: "meena iyer" is shown as MEENA IYER.
            Assert.Contains("value=\"MEENA IYER\"", page);
            // The last Save argument, 2, shows as Morning; the department and designation come
            // back selected by their ids.
            foreach (string selected in new[] { "\"07\">07<", "\"03\">March<", "\"90\">1990<", "\"15\">15<", "\"11\">November<", "\"" + ids[0] + "\">", "\"" + ids[1] + "\">", "\"2\">Morning<" })
                Assert.Contains("<option selected=\"selected\" value=" + selected, page);
            Assert.Contains("value=\"Y\" checked=\"checked\"", page);
            Assert.Contains("value=\"01/07/2015\"", page);
            // Adding 10 skips the characters <img src=" and keeps the relative path up to the
            // closing quote, so the fetch below resolves it against the Employee folder.
            string photo = page.Substring(page.IndexOf("<img src=\"../EmployeePhotos/") + 10).Split('"')[0];
            using (Image thumb = Image.FromStream(new MemoryStream(new HttpClient().GetByteArrayAsync("http://127.0.0.1:8080/Employee/" + photo).Result)))
                Assert.Equal(new Size(100, 100), thumb.Size);

            Assert.StartsWith(saved[0] + "~", Save(int.Parse(saved[0]), code, ids, "meena s iyer"));
            Assert.Contains("value=\"MEENA S IYER\"", Site.Get("EmployeeMaster.aspx?Empcode=" + code));
            // A new employee (id 0) given a code that is already used is refused with this
            // message, rather than being saved.
            Assert.Equal("Employee code " + code + " is already given to another employee", Save(0, code, ids, "other"));
        }

        [Fact]
        public void OtherDetailsKeepCategoryAndCaste()
        {
            int[] ids = Site.Employee();
            string code = Site.Code(ids[2]);
            // Categories and castes share the Castes table; a caste points to its category through
            // ParentId.
            int category = Convert.ToInt32(Site.Sql("INSERT INTO Castes (CasteName) VALUES (@p0); SELECT LAST_INSERT_ID()", Site.Unique("Cat")));
            int caste = Convert.ToInt32(Site.Sql("INSERT INTO Castes (CasteName, ParentId) VALUES (@p0, @p1); SELECT LAST_INSERT_ID()", Site.Unique("Caste"), category));
            Assert.Contains("<option value='" + caste + "'>", Site.Call("EmployeeMaster", "LoadCastes", category));

            Site.Call("EmployeeMaster", "UpdateEmployeeOtherDetails", ids[2], "Jain", category, "Contract", "Direct", "Visiting", "UGC", "Cash", "O-", "999", caste);
            string page = Site.Get("EmployeeMaster.aspx?Empcode=" + code);
            // The saved caste is carried in the title of the select that reloads castes, not as a
            // selected option.
            Assert.Contains("onchange=\"LoadCastes(0)\" title=\"" + caste + "\"", page);
            foreach (string selected in new[] { "Jain", "Contract", "Visiting", "Cash", "O-", category + "\">" })
                Assert.Contains("<option selected=\"selected\" value=\"" + selected, page);
            Assert.Contains("value=\"999\"", page);
        }

        [Fact]
        public void DeletedEmployeeKeepsResignationDateAndLeavesTheLists()
        {
            int[] ids = Site.Employee();
            // Type "N" doesn't match this employee, so nothing is deleted; the type passed must
            // match the employee's type.
            Assert.Equal("No such employee", Site.Call("EmployeeMaster", "DeleteEmployee", ids[2], "N", ""));
            Assert.Equal("Employee deleted", Site.Call("EmployeeMaster", "DeleteEmployee", ids[2], "T", "30/11/2026"));
            Assert.Equal(new DateTime(2026, 11, 30), Site.Sql("SELECT ResignationDate FROM Employees WHERE EmployeeID = @p0", ids[2]));
            // Once deleted, the employee drops out of both the allowance list and the relax-days
            // list.
            Assert.DoesNotContain("value='" + ids[2] + "*", Site.Call("Employee_EmployeeAllowances", "getEmployees", ids[0], "T"));
            Assert.DoesNotContain("txt_" + ids[2], Site.Call("Employee_frmRelaxDaysForSalDeduction", "getEmployees", ids[0], "T"));
        }
    }
}
