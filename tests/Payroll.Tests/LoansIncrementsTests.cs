/*
 * Runs the loan and increment page methods end to end against the running site and checks the
 * results in both the returned HTML and the database. Each test first creates its own department,
 * designation and employee through Site.Employee, so neither test depends on rows the other makes.
 * Calls go through Site.Call, which throws if the Ajax handler answers with an error.
 */
using System;
using Xunit;

namespace Payroll.Tests
{
    public class LoansIncrementsTests
    {
        [Fact]
        public void LoansPageOpensAndALoanIsAddedAndEdited()
        {
            // On a new database this GET comes before any loan exists.
            Assert.Contains("<option value=\"0\">Select</option>", Site.Get("EmployeeLoans.aspx"));
            // The ids come back as department, designation and employee, in that order, so ids[2]
            // is the employee.
            int[] ids = Site.Employee();
            // Listing type "T" employees for department ids[0] should yield an option whose value
            // starts with the new employee id and then '*'.
            Assert.Contains("<option value='" + ids[2] + "*", Site.Call("EmployeeLoans", "getEmployees", "T", ids[0]));

            Assert.Equal("Loan added", Site.Call("EmployeeLoans", "insertUpdateLoan", 0, ids[2], 50000, "8.5", "05/11/2025", "House", "2500", "12/2025", 20));
            int loan = Convert.ToInt32(Site.Sql("SELECT LoanId FROM EmployeeLoans WHERE EmployeeId = @p0", ids[2]));
            // The pay-slip month "12/2025" is stored as the first day of that month.
            Assert.Equal(new DateTime(2025, 12, 1), Site.Sql("SELECT PaySlipDate FROM EmployeeLoans WHERE LoanId = @p0", loan));

            Site.Call("EmployeeLoans", "insertUpdateLoan", loan, ids[2], 60000, "9", "06/11/2025", "Car", "3000", "1/2026", 20);
            string loans = Site.Call("EmployeeLoans", "getLoans", ids[2], true);
            Assert.Contains(">" + loan + "</td><td style='width:15%'>60000</td><td style='width:15%'>9</td><td style='width:25%'>06/11/2025</td><td style='width:45%'>Car</td><td style='width:15%'>3000</td><td style='width:15%'>1/2026</td>", loans);
            // Splitting on "editLoan" counts its uses: exactly one means the update replaced the
            // loan instead of adding a second.
            Assert.Equal(1, loans.Split(new[] { "editLoan" }, StringSplitOptions.None).Length - 1);
        }

        [Fact]
        public void IncrementsAreAddedEditedAndDeleted()
        {
            int[] ids = Site.Employee();
            string code = Site.Code(ids[2]);
            string details = Site.Call("Employee_EmployeeIncrement", "ShowIncrementDetails", code, true, true, true);
            Assert.Contains("id='tblemployee' name='" + ids[2] + "'", details);
            // The " & Sons" name suffix comes back HTML-encoded.
            Assert.Contains(" &amp; Sons</td>", details);

            Site.Call("Employee_EmployeeIncrement", "SaveIncrement", 0, ids[2], "01/07/2025", 1200);
            int serial = Convert.ToInt32(Site.Sql("SELECT SerialNo FROM EmployeeIncrements WHERE EmployeeID = @p0", ids[2]));
            Site.Call("Employee_EmployeeIncrement", "SaveIncrement", serial, ids[2], "01/08/2025", 1500);
            details = Site.Call("Employee_EmployeeIncrement", "ShowIncrementDetails", code, true, true, true);
            Assert.Contains("<td align='center'>Aug, 2025</td><td align='right'>1500</td>", details);
            // "01/08/2025" is read day first, so the edited increment shows as month 8 of 2025.
            Assert.Contains("onIncrementDivClick(" + serial + ",this,8,2025,1)", details);

            Site.Call("Employee_EmployeeIncrement", "DeleteIncrement", serial);
            // Once the only increment is deleted, no increments table is rendered at all.
            Assert.DoesNotContain("tblincrements", Site.Call("Employee_EmployeeIncrement", "ShowIncrementDetails", code, true, true, true));
            Assert.Contains("Invalid employee code", Site.Call("Employee_EmployeeIncrement", "ShowIncrementDetails", Site.Unique("X"), true, true, true));
        }
    }
}
