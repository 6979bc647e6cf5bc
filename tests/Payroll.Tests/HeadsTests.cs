/*
 * Checks the head masters (allowance, earnings/salary and deduction heads) and the salary heads
 * set per designation, through their page methods. Inserts, updates and deletes use the action
 * codes I, U and D with the head id, which is 0 on insert; the new id is then read back by name
 * with SQL. Names are stored with each word capitalised and are HTML-encoded on display, so "x &
 * co" becomes "x &amp; Co". Some fixed heads refuse deletion, or carry no delete button or an
 * empty action cell.
 */
using System;
using Xunit;

namespace Payroll.Tests
{
    public class HeadsTests
    {
        /// <summary>
        /// Its methods serve both allowance heads and earnings heads.
        /// </summary>
        private const string Allowances = "Employee_AllowanceHeads";

        [Fact]
        public void AllowanceHeadsAreAddedRenamedAndDeleted()
        {
            Assert.Contains("AllowanceHeadsOnLoad()", Site.Get("AllowanceHeads.aspx"));
            string name = Site.Unique("Alw");
            Site.Call(Allowances, "InsertUpdateAllowance", "I", 0, name);
            int id = Convert.ToInt32(Site.Sql("SELECT AllowanceId FROM Allowances WHERE AllowanceName = @p0", name));
            Assert.Contains(">" + id + "</td><td style='width:45%'>" + name + "<", Site.Call(Allowances, "GetAllowancesTable", true, true));

            Site.Call(Allowances, "InsertUpdateAllowance", "U", id, name + " & co");
            // The update capitalised "co" and encoded the ampersand.
            Assert.Contains("<td style='width:45%'>" + name + " &amp; Co</td>", Site.Call(Allowances, "GetAllowancesTable", true, true));
            Site.Call(Allowances, "InsertUpdateAllowance", "D", id, "");
            Assert.DoesNotContain(name, Site.Call(Allowances, "GetAllowancesTable", true, true));
        }

        [Fact]
        public void EarningsHeadsAreTheSalaryHeads()
        {
            string name = Site.Unique("Earn");
            // Earnings heads are stored in SalaryHeadsMaster, so the same head also appears on the
            // salary heads master table checked below.
            Site.Call(Allowances, "InsertUpdateHeads", "I", 0, name, "A");
            int id = Convert.ToInt32(Site.Sql("SELECT HeadId FROM SalaryHeadsMaster WHERE HeadName = @p0", name));
            Site.Call(Allowances, "InsertUpdateHeads", "U", id, name + "x", "P");
            // The row's name attribute holds the id, the title holds the name, and the type code
            // is kept in a cell's name attribute.
            Assert.Contains("<tr name='" + id + "' title='" + name + "x'><td align='left'>" + name + "x</td><td align='left' name='P'>", Site.Call(Allowances, "GetHeadsTable", true, true));
            Assert.Contains(name + "x", Site.Call("Employee_SalaryHeadsMaster", "GetSalaryHeadsTable", true, true));

            Site.Call(Allowances, "InsertUpdateHeads", "D", id, "", "");
            Assert.DoesNotContain(name, Site.Call(Allowances, "GetHeadsTable", true, true));
        }

        [Fact]
        public void SalaryHeadsAreAddedAndDeletedButNotTheFixedOnes()
        {
            Assert.Contains("AllowanceHeadsOnLoad()", Site.Get("SalaryHeadsMaster.aspx"));
            string name = Site.Unique("Sal");
            Site.Call("Employee_SalaryHeadsMaster", "InsertUpdateSalaryHeads", "I", 0, name, "P");
            int id = Convert.ToInt32(Site.Sql("SELECT HeadId FROM SalaryHeadsMaster WHERE HeadName = @p0", name));
            string table = Site.Call("Employee_SalaryHeadsMaster", "GetSalaryHeadsTable", true, true);
            Assert.Contains("delClick(" + id + ")", table);
            // Head 4 is listed without a delete button, and the delete call below is refused with
            // a message.
            Assert.DoesNotContain("delClick(4)", table);

            Assert.Equal("This salary head can't be deleted", Site.Call("Employee_SalaryHeadsMaster", "InsertUpdateSalaryHeads", "D", 4, "", ""));
            Site.Call("Employee_SalaryHeadsMaster", "InsertUpdateSalaryHeads", "D", id, "", "");
            table = Site.Call("Employee_SalaryHeadsMaster", "GetSalaryHeadsTable", true, true);
            Assert.DoesNotContain(name, table);
            Assert.Contains("<tr name='4'", table);
        }

        [Fact]
        public void DeductionHeadsAreEditedButNotTheCriteriaOnes()
        {
            Assert.Contains("DeductionHeadOnLoad()", Site.Get("DeductionHeads.aspx"));
            string name = Site.Unique("Ded");
            Site.Call("Employee_DeductionHeads", "InsertUpdateDeduction", "I", 0, name, "A");
            int id = Convert.ToInt32(Site.Sql("SELECT DeductionId FROM DeductionHeads WHERE DeductionHead = @p0", name));
            Site.Call("Employee_DeductionHeads", "InsertUpdateDeduction", "U", id, name + " & co", "P");
            string table = Site.Call("Employee_DeductionHeads", "GetDeductionTable", true, true);
            // Type P is shown as "Percent on Earned Basic".
            Assert.Contains(">" + id + "</td><td align='left'>" + name + " &amp; Co</td><td align='left'>Percent on Earned Basic</td>", table);
            // Head 1 is managed from the criteria screen, and its action cell is empty.
            Assert.Contains(">1</td><td align='left'>Provident Fund</td><td align='left'>Criteria Master Screen</td><td></td>", table);

            Site.Call("Employee_DeductionHeads", "InsertUpdateDeduction", "D", id, "", "");
            Assert.DoesNotContain(name, Site.Call("Employee_DeductionHeads", "GetDeductionTable", true, true));
        }

        [Fact]
        public void DesignationHeadsAreSavedForItsEmployees()
        {
            int[] ids = Site.Employee();
            string designation = (string)Site.Sql("SELECT Designation FROM Designations WHERE DesignationID = @p0", ids[1]);
            Assert.Contains("<option value=\"" + ids[1] + "\">" + designation + "</option>", Site.Get("SalaryHeads.aspx"));

            // Head ids and amounts are "~"-terminated lists matched by position: head 1 gets 15000
            // and head 3 gets 10.
            Site.Call("Employee_SalaryHeads", "InsertUpdatSalHd", ids[1], "1~3~", "15000~10~");
            string table = Site.Call("Employee_SalaryHeads", "loadTable", ids[1], true);
            Assert.Contains("<label>1</label></td><td><input type='checkbox' checked='checked' id='Hchk0'", table);
            Assert.Contains("value='15000' id='Amount0'", table);
            Assert.Contains("<input type='checkbox' id='Hchk1'", table);
            // The designation's heads are written to its employees: 15000 + 10 = 15010 for ids[2].
            Assert.Equal(15010.0, Convert.ToDouble(Site.Sql("SELECT SUM(Amount) FROM EmployeeSalaryHeads WHERE EmployeeId = @p0", ids[2])));

            int other = Convert.ToInt32(Site.Sql("INSERT INTO Designations (Designation) VALUES (@p0); SELECT LAST_INSERT_ID()", Site.Unique("Desig")));
            // A new designation has no employees, so the save is refused.
            Assert.StartsWith("No Employees found", Site.Call("Employee_SalaryHeads", "InsertUpdatSalHd", other, "1~", "100~"));
        }

        [Fact]
        public void SalaryHeadDeletedFromTheDesignationPageIsGone()
        {
            int[] ids = Site.Employee();
            string name = Site.Unique("Sal");
            Site.Call("Employee_SalaryHeadsMaster", "InsertUpdateSalaryHeads", "I", 0, name + " & co", "A");
            // The stored name is capitalised, so the lookup uses " & Co".
            int id = Convert.ToInt32(Site.Sql("SELECT HeadId FROM SalaryHeadsMaster WHERE HeadName = @p0", name + " & Co"));
            Site.Call("Employee_SalaryHeads", "InsertUpdatSalHd", ids[1], id + "~", "500~");
            Assert.Contains("<td>" + name + " &amp; Co</td>", Site.Call("Employee_SalaryHeads", "loadTable", ids[1], true));

            Site.Call("Employee_SalaryHeads", "salHeadDelete", id);
            Assert.DoesNotContain(name, Site.Call("Employee_SalaryHeads", "loadTable", ids[1], true));
            // Deleting the head also removes the employee rows. COUNT comes back as a long, hence
            // 0L.
            Assert.Equal(0L, Site.Sql("SELECT COUNT(*) FROM EmployeeSalaryHeads WHERE EmployeeId = @p0", ids[2]));
            // Head 1 can't be deleted from this page either.
            Assert.Equal("This salary head can't be deleted", Site.Call("Employee_SalaryHeads", "salHeadDelete", 1));
        }
    }
}
