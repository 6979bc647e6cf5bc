/*
 * Checks the allowance, deduction and relax-days pages through their page methods. Data is set up
 * with Site.Employee and direct SQL through Site.Sql, then read back as the HTML those methods
 * return. Heads that a test inserts are deleted at its end.
 */
using System;
using Xunit;

namespace Payroll.Tests
{
    public class EmployeePayTests
    {
        [Fact]
        public void AllowancesAreSavedForTheirMonthOnly()
        {
            int[] ids = Site.Employee();
            string page = Site.Get("EmployeeAllowances.aspx");
            Assert.Contains("<option value=\"" + ids[0] + "\">", page);
            // The default month is current UTC plus 330 minutes (5 h 30 min), in MM-yyyy form.
            // Near a month boundary this can differ from the UTC month.
            Assert.Contains("value=\"" + DateTime.UtcNow.AddMinutes(330).ToString("MM-yyyy") + "\"", page);
            // The ampersand in the test data's names must reach the HTML encoded.
            Assert.Contains(" &amp; Sons</option>", Site.Call("Employee_EmployeeAllowances", "getEmployees", ids[0], "T"));
            // Option values start with the employee id followed by "*". Type "T" lists the
            // employee, while type "N" (next line) filters it out.
            Assert.Contains("<option value='" + ids[2] + "*", Site.Call("Employee_EmployeeAllowances", "getEmployees", ids[0], "T"));
            Assert.DoesNotContain("<option value='" + ids[2] + "*", Site.Call("Employee_EmployeeAllowances", "getEmployees", ids[0], "N"));

            string name = Site.Unique("Alw");
            int allowance = Convert.ToInt32(Site.Sql("INSERT INTO Allowances (AllowanceName) VALUES (@p0); SELECT LAST_INSERT_ID()", name + " & co"));
            // Inserted through SQL, the name keeps its lower-case "co"; only the encoding changes.
            // Each input id is txt_ followed by the allowance id.
            Assert.Contains(name + " &amp; co</td><td><input type='text' id='txt_" + allowance + "'", Site.Call("Employee_EmployeeAllowances", "Allowances"));
            // Ids and amounts are comma-terminated lists matched by position, and the month is in
            // MM-yyyy form.
            Site.Call("Employee_EmployeeAllowances", "btnsaveonclick", ids[2], "03-2025", allowance + ",", "1200,");
            Assert.Contains("<td>" + allowance + "</td><td>1200 </td>", Site.Call("Employee_EmployeeAllowances", "allowancesbyemp", ids[2], "03-2025"));
            // Amounts are stored per month, so another month gives an empty string.
            Assert.Equal("", Site.Call("Employee_EmployeeAllowances", "allowancesbyemp", ids[2], "04-2025"));
            Site.Sql("DELETE FROM Allowances WHERE AllowanceId = @p0", allowance);
        }

        [Fact]
        public void DeductionGridKeepsAmountsAndPercents()
        {
            int[] ids = Site.Employee();
            Assert.Contains("<option value=\"" + ids[0] + "\">", Site.Get("EmployeeDeductions.aspx"));
            // Type 'A' heads hold an amount and type 'P' heads a percent; the grid below renders
            // them as Amount_ and Percent_ cells.
            int amountHead = Convert.ToInt32(Site.Sql("INSERT INTO DeductionHeads (DeductionHead, Type) VALUES (@p0, 'A'); SELECT LAST_INSERT_ID()", Site.Unique("Ded") + " & co"));
            int percentHead = Convert.ToInt32(Site.Sql("INSERT INTO DeductionHeads (DeductionHead, Type) VALUES (@p0, 'P'); SELECT LAST_INSERT_ID()", Site.Unique("Ded")));

            Site.Sql("INSERT INTO EmployeeDeductions (EmployeeId, DeductionId, Amount) VALUES (@p0, 1, 300)", ids[2]);
            // Employees are comma-terminated. Amounts and percents hold one comma list per
            // employee ending in "|", in the same order as the heads: 250 for the amount head and
            // 7.5 for the percent head.
            Site.Call("Employee_EmployeeDeductions", "SaveEmpSalHeads", ids[2] + ",", amountHead + "," + percentHead + ",", "250,0,|", "0,7.5,|");
            // Deduction 1 wasn't in the list passed, so its existing 300 is left as it was.
            Assert.Equal(300.0, Site.Sql("SELECT Amount FROM EmployeeDeductions WHERE EmployeeId = @p0 AND DeductionId = 1", ids[2]));
            string grid = Site.Call("Employee_EmployeeDeductions", "ShowEmployees", ids[0], "T");
            // Cell ids combine the head and the employee, and the title holds the saved value.
            Assert.Contains("id='Amount_" + amountHead + "_" + ids[2] + "' onclick=\"selectContent(this)\"   title='250'", grid);
            Assert.Contains("id='Percent_" + percentHead + "_" + ids[2] + "'    onclick=\"selectContent(this)\"   title='7.5'", grid);
            Assert.DoesNotContain("title='1' align='center'", grid);
            Assert.Contains(" &amp; co</div>", grid);
            Assert.Contains(" &amp; Sons</label>", grid);

            // A head with deductions that run between months stays out of the grid.
            Site.Sql("UPDATE EmployeeDeductions SET StartMonth = '01/2025' WHERE EmployeeId = @p0 AND DeductionId = @p1", ids[2], amountHead);
            grid = Site.Call("Employee_EmployeeDeductions", "ShowEmployees", ids[0], "T");
            Assert.DoesNotContain("Amount_" + amountHead + "_", grid);
            Assert.Contains("Percent_" + percentHead + "_", grid);
            Site.Sql("DELETE FROM DeductionHeads WHERE DeductionId IN (@p0, @p1)", amountHead, percentHead);
        }

        [Fact]
        public void RelaxDaysAreShownAgain()
        {
            int[] ids = Site.Employee();
            // A second type-T employee in the same department, so the save below covers two rows.
            int other = Convert.ToInt32(Site.Sql("INSERT INTO Employees (EmployeeCode, EmployeeType, EmployeeName, DepartmentID) VALUES (@p0, 'T', 'B', @p1); SELECT LAST_INSERT_ID()", Site.Unique("T"), ids[0]));
            Assert.Contains("<option value=\"" + ids[0] + "\">", Site.Get("RelaxDaysForSalDeduction.aspx"));
            string table = Site.Call("Employee_frmRelaxDaysForSalDeduction", "getEmployees", ids[0], "T");
            // An employee with no saved days shows 0.
            Assert.Contains("id='txt_" + ids[2] + "'  value='0'", table);
            Assert.Contains(" &amp; Sons ( ", table);

            // Ids and days are matched by position, and decimals such as 2.5 are kept.
            Site.Call("Employee_frmRelaxDaysForSalDeduction", "SaveEmpRelaxDays", ids[2] + "," + other, "2.5,4");
            table = Site.Call("Employee_frmRelaxDaysForSalDeduction", "getEmployees", ids[0], "T");
            Assert.Contains("id='txt_" + ids[2] + "'  value='2.5'", table);
            Assert.Contains("id='txt_" + other + "'  value='4'", table);
        }
    }
}
