/*
 * Reads and writes the payroll employee data in MySQL: heads, designation pay, monthly allowances,
 * deductions, relax days, loans, increments and the employee master record. Every query goes
 * through Fill or Execute, which open their own connection per call and bind the trailing values
 * by position as @p0, @p1 and so on, so SQL text and argument order must agree. Several methods
 * send more than one statement in a single call, and Fill returns one table per result set in
 * statement order. The "replace" saves delete the old rows before inserting new ones, and each
 * statement commits on its own.
 */
using System;
using System.Configuration;
using System.Data;
using MySqlConnector;

namespace NsCAPDAL
{
    /// <summary>
    /// The employee module's data. Modes are the pages' chars: 'I' insert, 'U' update, 'D' delete;
    /// each save returns the message the page shows.
    /// </summary>
    public class CAPEmpDAL
    {
        /// <summary>
        /// Runs the SQL with the values as @p0, @p1, ... and returns every result set.
        /// </summary>
        internal static DataSet Fill(string sql, params object[] values)
        {
            // Fill opens and closes the connection itself. A SQL string holding several SELECTs
            // yields Tables[0], Tables[1] and so on, in order; statements that return no rows add
            // no table.
            DataSet ds = new DataSet();
            using (MySqlConnection con = new MySqlConnection(ConfigurationManager.AppSettings["connectionstring"]))
            {
                new MySqlDataAdapter(Command(sql, con, values)).Fill(ds);
            }
            return ds;
        }

        /// <summary>
        /// Runs the SQL with the values as @p0, @p1, ... and returns the rows it changed.
        /// </summary>
        internal static int Execute(string sql, params object[] values)
        {
            // The connection string is read from the appSettings key "connectionstring" on every
            // call, and each call uses a fresh connection.
            using (MySqlConnection con = new MySqlConnection(ConfigurationManager.AppSettings["connectionstring"]))
            {
                // ExecuteNonQuery needs an open connection, unlike the adapter in Fill.
                con.Open();
                return Command(sql, con, values).ExecuteNonQuery();
            }
        }

        private static MySqlCommand Command(string sql, MySqlConnection con, object[] values)
        {
            MySqlCommand cmd = new MySqlCommand(sql, con);
            for (int i = 0; i < values.Length; i++)
            {
                // For example, values { 7, "T" } become @p0 = 7 and @p1 = "T".
                cmd.Parameters.AddWithValue("@p" + i, values[i]);
            }
            return cmd;
        }

        /// <summary>
        /// Any mode other than 'I' or 'U' reads as a delete, so Saved('U', "Loan") gives "Loan
        /// updated" and Saved('X', "Loan") gives "Loan deleted".
        /// </summary>
        private static string Saved(char mode, string what)
        {
            return what + (mode == 'I' ? " added" : mode == 'U' ? " updated" : " deleted");
        }

        #region Heads

        /// <summary>
        /// One row per allowance head, in id order.
        /// </summary>
        public DataTable GetAllowances()
        {
            return Fill("SELECT AllowanceId, AllowanceName FROM Allowances ORDER BY AllowanceId").Tables[0];
        }

        public string InsertUpdateAllowancesHead(char mode, int allowanceId, string alwHead)
        {
            if (mode == 'I')
                Execute("INSERT INTO Allowances (AllowanceName) VALUES (@p0)", alwHead);
            else if (mode == 'U')
                Execute("UPDATE Allowances SET AllowanceName = @p1 WHERE AllowanceId = @p0", allowanceId, alwHead);
            else
                Execute("DELETE FROM Allowances WHERE AllowanceId = @p0", allowanceId);
            // The message comes back whether or not a row matched.
            return Saved(mode, "Allowance head");
        }

        /// <summary>
        /// Type holds the isAmtOrPercent value saved with the head.
        /// </summary>
        public DataTable GetSalaryHeadsMaster()
        {
            return Fill("SELECT HeadId, HeadName, Type FROM SalaryHeadsMaster ORDER BY HeadId").Tables[0];
        }

        /// <summary>
        /// Heads 1-4 are the fixed salary heads and can't be deleted.
        /// </summary>
        public string InsertUpdateSalaryHeadsMaster(char mode, int HeadId, string HeadName, string isAmtOrPercent)
        {
            // The delete branch checks the id before it runs any SQL.
            if (mode == 'I')
                Execute("INSERT INTO SalaryHeadsMaster (HeadName, Type) VALUES (@p0, @p1)", HeadName, isAmtOrPercent);
            else if (mode == 'U')
                Execute("UPDATE SalaryHeadsMaster SET HeadName = @p1, Type = @p2 WHERE HeadId = @p0", HeadId, HeadName, isAmtOrPercent);
            else if (HeadId <= 4)
                return "This salary head can't be deleted";
            else
                Execute("DELETE FROM SalaryHeadsMaster WHERE HeadId = @p0", HeadId);
            return Saved(mode, "Salary head");
        }

        /// <summary>
        /// The empty name and type are never read, because the 'D' path ignores them.
        /// </summary>
        public string DeleteSalaryHead(int salHeadid)
        {
            // The 4-and-below guard also applies here, so deleting head 2 returns the refusal
            // message.
            return InsertUpdateSalaryHeadsMaster('D', salHeadid, "", "");
        }

        /// <summary>
        /// Tables[0]: the deduction heads, all of them for 0, else the one with that id.
        /// </summary>
        public DataSet GetDeductionHeads(int deductionId)
        {
            // With 0 the first test holds for every row, so all heads come back; with 7 only head
            // 7 does. The whole DataSet is returned, and the heads are in Tables[0].
            return Fill("SELECT DeductionId, DeductionHead, Type FROM DeductionHeads WHERE @p0 = 0 OR DeductionId = @p0 ORDER BY DeductionId", deductionId);
        }

        /// <summary>
        /// Any mode other than 'I' or 'U' deletes the head.
        /// </summary>
        public string InsertUpdateDeductionHead(char mode, int DeductionId, string DeductionHead, string isAmtOrPer)
        {
            if (mode == 'I')
                Execute("INSERT INTO DeductionHeads (DeductionHead, Type) VALUES (@p0, @p1)", DeductionHead, isAmtOrPer);
            else if (mode == 'U')
                Execute("UPDATE DeductionHeads SET DeductionHead = @p1, Type = @p2 WHERE DeductionId = @p0", DeductionId, DeductionHead, isAmtOrPer);
            else
                Execute("DELETE FROM DeductionHeads WHERE DeductionId = @p0", DeductionId);
            return Saved(mode, "Deduction head");
        }

        #endregion Heads

        #region Designation salary heads

        /// <summary>
        /// Only active employees are returned, with the column aliased to EmployeeId.
        /// </summary>
        public DataTable getEmployeesByDesignation(int desigId)
        {
            return Fill("SELECT EmployeeID AS EmployeeId FROM Employees WHERE DesignationID = @p0 AND Active = 1", desigId).Tables[0];
        }

        /// <summary>
        /// Tables[0]: every salary head; Tables[1]: the heads and amounts mapped to the designation.
        /// </summary>
        public DataSet GetSalaryHeads(int desigId)
        {
            // Both statements share @p0. A designation with no mapped heads still gets every head
            // in Tables[0] and an empty Tables[1].
            return Fill("SELECT HeadId, HeadName FROM SalaryHeadsMaster ORDER BY HeadId; SELECT HeadId, Amount FROM DesignationSalaryHeads WHERE DesignationID = @p0", desigId);
        }

        /// <summary>
        /// Replaces the designation's heads and those of each of its employees.
        /// </summary>
        public string InsertUpdateSalaryHeads(DataTable dtHds, DataTable dtSalHd, int DesigId)
        {
            // Clearing first stops repeated saves from adding duplicate rows. The employee delete
            // covers every employee of the designation, active or not, because its subquery does
            // not filter on Active.
            Execute("DELETE FROM DesignationSalaryHeads WHERE DesignationID = @p0; DELETE FROM EmployeeSalaryHeads WHERE EmployeeId IN (SELECT EmployeeID FROM Employees WHERE DesignationID = @p0)", DesigId);
            // Each row's own DesignationID column is stored, not DesigId, so the rows must carry
            // DesigId to take the place of the ones just cleared.
            foreach (DataRow dr in dtHds.Rows)
            {
                Execute("INSERT INTO DesignationSalaryHeads (HeadId, DesignationID, Amount) VALUES (@p0, @p1, @p2)", dr["HeadId"], dr["DesignationID"], dr["Amount"]);
            }
            // The rows need EmployeeId, SalaryHeadId and Amount columns.
            foreach (DataRow dr in dtSalHd.Rows)
            {
                Execute("INSERT INTO EmployeeSalaryHeads (EmployeeId, SalaryHeadId, Amount) VALUES (@p0, @p1, @p2)", dr["EmployeeId"], dr["SalaryHeadId"], dr["Amount"]);
            }
            // Empty tables still clear the old heads and return this message.
            return "Salary heads saved";
        }

        #endregion Designation salary heads

        #region Employee allowances, deductions and relax days

        /// <summary>
        /// The active employees of department @p0 (0: all) who are teaching ('T') or not ('N') by @p1.
        /// </summary>
        private const string ListedEmployees = "SELECT EmployeeID FROM Employees WHERE Active = 1 AND EmployeeType = @p1 AND (@p0 = 0 OR DepartmentID = @p0)";

        public DataTable GetEmployeeList(int deptId, char TOrN)
        {
            return Fill("SELECT EmployeeID AS EmployeeId, EmployeeCode, EmployeeName FROM Employees WHERE EmployeeID IN (" + ListedEmployees + ") ORDER BY EmployeeName", deptId, TOrN.ToString()).Tables[0];
        }

        /// <summary>
        /// The employee's allowances for the month that monname (MM-yyyy) names.
        /// </summary>
        public DataTable GetAllowancesByEmployee(int id, string monname)
        {
            // monname is matched as exact text, so it must be written the same way as the stored
            // MonthName.
            return Fill("SELECT AllowanceID AS AllowanceId, Amount FROM EmployeeAllowances WHERE EmployeeID = @p0 AND MonthName = @p1", id, monname).Tables[0];
        }

        /// <summary>
        /// Replaces the employee's allowances for the month of the rows.
        /// </summary>
        public string InsertEmployeeAllowances(DataTable dt)
        {
            // This guard comes first because the delete below reads Rows[0].
            if (dt.Rows.Count == 0)
                return "Choose the allowances to save";
            // Only the first row's employee and month are cleared, so every row is expected to
            // carry that same pair.
            Execute("DELETE FROM EmployeeAllowances WHERE EmployeeID = @p0 AND MonthName = @p1", dt.Rows[0]["EmployeeID"], dt.Rows[0]["MonthName"]);
            foreach (DataRow dr in dt.Rows)
            {
                // Each row becomes a new row; an allowance listed twice is inserted twice.
                Execute("INSERT INTO EmployeeAllowances (EmployeeID, AllowanceID, Amount, MonthName) VALUES (@p0, @p1, @p2, @p3)", dr["EmployeeID"], dr["AllowanceID"], dr["Amount"], dr["MonthName"]);
            }
            return "Allowances saved";
        }

        /// <summary>
        /// Tables: the employees, the deduction heads, the employees' deductions, and the heads left
        /// out of the grid: those with deductions that run between a start and an end month.
        /// </summary>
        public DataSet GetDeductionHeadsByDept(int DeptId, string TorN)
        {
            // The two copies of ListedEmployees both bind @p0 and @p1, so Tables[0] and Tables[2]
            // cover the same employees. TorN is passed through as given. Tables[3] lists heads
            // with a StartMonth for any employee, not only the listed ones.
            return Fill("SELECT EmployeeID AS EmployeeId, EmployeeCode, EmployeeName FROM Employees WHERE EmployeeID IN (" + ListedEmployees + ") ORDER BY EmployeeCode;"
                + " SELECT DeductionId, DeductionHead, Type FROM DeductionHeads ORDER BY DeductionId;"
                + " SELECT EmployeeId, DeductionId, Amount, `Percent` FROM EmployeeDeductions WHERE EmployeeId IN (" + ListedEmployees + ");"
                + " SELECT DISTINCT DeductionId AS deductionid FROM EmployeeDeductions WHERE StartMonth IS NOT NULL", DeptId, TorN);
        }

        /// <summary>
        /// Replaces the amounts and percents of the employee and head pairs in the rows; the others stay.
        /// </summary>
        public string InsertEmployeeDeductions(string strEmpIds, DataTable dt)
        {
            // A pair left out of dt keeps its existing row.
            foreach (DataRow dr in dt.Rows)
            {
                // MySQL's REPLACE deletes a row that clashes on the primary or a unique key and
                // inserts the new one. Columns not listed here, such as StartMonth and EndMonth,
                // take their defaults in the new row.
                Execute("REPLACE INTO EmployeeDeductions (EmployeeId, DeductionId, Amount, `Percent`) VALUES (@p0, @p1, @p2, @p3)", dr["EmployeeId"], dr["DeductionId"], dr["Amount"], dr["Percent"]);
            }
            return "Deductions saved";
        }

        /// <summary>
        /// Saves one employee's deductions with the months they start and end.
        /// </summary>
        public string InsertEmployeeDeductions(DataTable dt)
        {
            // Rows carry their own EmployeeId, and each one is replaced the same way as in the
            // overload above.
            foreach (DataRow dr in dt.Rows)
            {
                Execute("REPLACE INTO EmployeeDeductions (EmployeeId, DeductionId, Amount, StartMonth, EndMonth) VALUES (@p0, @p1, @p2, @p3, @p4)", dr["EmployeeId"], dr["DeductionID"], dr["Amount"], dr["StartMonth"], dr["EndMonth"]);
            }
            return "Deductions saved";
        }

        /// <summary>
        /// The LEFT JOIN keeps employees who have no relax-day row, and IFNULL shows them as 0.
        /// </summary>
        public DataTable GetEmployeesRelaxDaysByDepartment(int deptId, char TOrN)
        {
            return Fill("SELECT e.EmployeeID AS EmployeeId, e.EmployeeName, e.EmployeeCode, IFNULL(r.RelaxDays, 0) AS RelaxDays FROM Employees e LEFT JOIN EmployeeRelaxDays r ON r.EmployeeId = e.EmployeeID"
                + " WHERE e.EmployeeID IN (" + ListedEmployees + ") ORDER BY e.EmployeeName", deptId, TOrN.ToString()).Tables[0];
        }

        /// <summary>
        /// Replaces the relax days of the listed employees.
        /// </summary>
        public string SaveEmployeesRelaxDays(string strEmpIds, DataTable dt)
        {
            // strEmpIds is a comma-separated id list. FIND_IN_SET matches whole items only, so 12
            // matches "3,12" but not "112". Listed employees missing from dt are left with no row.
            Execute("DELETE FROM EmployeeRelaxDays WHERE FIND_IN_SET(EmployeeId, @p0)", strEmpIds);
            foreach (DataRow dr in dt.Rows)
            {
                // Every dt row is inserted, whether or not its id is in strEmpIds.
                Execute("INSERT INTO EmployeeRelaxDays (EmployeeId, RelaxDays) VALUES (@p0, @p1)", dr["EmployeeId"], dr["RelaxDays"]);
            }
            return "Relax days saved";
        }

        #endregion Employee allowances, deductions and relax days

        #region Loans and increments

        /// <summary>
        /// Loan id 0 adds a loan. recoFrom is the month (M/yyyy) whose pay slip first recovers it.
        /// </summary>
        public string InsertUpdateLoan(int loanId, int empId, int loanAmt, float intrRate, string loanDate, string Purpose, int EMI, string recoFrom, int NoOfEMIs)
        {
            // The assignments are shared by insert and update. @p7 is used twice. The PaySlipDate
            // part prefixes "1/" to recoFrom's "M/yyyy", so STR_TO_DATE yields the first day of
            // the recovery month.
            string values = "LoanAmount = @p2, InterestRate = @p3, LoanDate = @p4, LoanPurpose = @p5, EMI = @p6, RecoveryFrom = @p7, NoOfEMIs = @p8, PaySlipDate = STR_TO_DATE(CONCAT('1/', @p7), '%d/%m/%Y')";
            // MySQL's INSERT ... SET form reuses the same assignment list. Only the insert sets
            // EmployeeId; an update keeps the loan's employee and matches on LoanId alone.
            string sql = loanId == 0 ? "INSERT INTO EmployeeLoans SET EmployeeId = @p1, " + values : "UPDATE EmployeeLoans SET " + values + " WHERE LoanId = @p0";
            // One argument order serves both statements; the insert does not refer to @p0 and the
            // update does not refer to @p1.
            Execute(sql, loanId, empId, loanAmt, intrRate, loanDate, Purpose, EMI, recoFrom, NoOfEMIs);
            // A loan id of 0 reports "Loan added", and any other id reports "Loan updated".
            return Saved(loanId == 0 ? 'I' : 'U', "Loan");
        }

        public DataTable GetLoansList(int empId)
        {
            // LoanDate is formatted as dd/MM/yyyy text for display.
            return Fill("SELECT LoanId, LoanAmount, InterestRate, DATE_FORMAT(LoanDate, '%d/%m/%Y') AS LoanDate, LoanPurpose, EMI, RecoveryFrom, NoOfEMIs FROM EmployeeLoans WHERE EmployeeId = @p0 ORDER BY LoanId", empId).Tables[0];
        }

        /// <summary>
        /// A first row for the employee (serialno 0), then a row per increment; none for an unknown code.
        /// </summary>
        public DataTable GetEmployeeIncrements(string empcode)
        {
            // The first branch gives the employee row with serialno 0 and NULL increment columns;
            // the second gives one row per increment with NULL name columns. ORDER BY sorts the
            // whole union by serialno and then by month. Both branches filter on the code, so an
            // unknown code returns no rows.
            return Fill("SELECT e.EmployeeID AS empid, e.EmployeeName AS empname, d.DepartmentName AS department, g.Designation AS designation, DATE_FORMAT(e.DOJ, '%d/%m/%Y') AS doj,"
                + " 0 AS serialno, NULL AS monthandyear, NULL AS incrementamount FROM Employees e LEFT JOIN PayrollDepartments d ON d.DepartmentID = e.DepartmentID"
                + " LEFT JOIN Designations g ON g.DesignationID = e.DesignationID WHERE e.EmployeeCode = @p0"
                + " UNION ALL SELECT i.EmployeeID, NULL, NULL, NULL, NULL, i.SerialNo, i.MonthAndYear, i.IncrementAmount FROM EmployeeIncrements i"
                + " JOIN Employees e ON e.EmployeeID = i.EmployeeID WHERE e.EmployeeCode = @p0 ORDER BY serialno, monthandyear", empcode).Tables[0];
        }

        /// <summary>
        /// Serial 0 adds an increment.
        /// </summary>
        public string InsertUpdateEmployeeIncrement(int serialno, int employeeid, string monthyear, int amount)
        {
            // An update must match both the serial and the employee, so a serial that belongs to
            // another employee changes nothing.
            string sql = serialno == 0 ? "INSERT INTO EmployeeIncrements (EmployeeID, MonthAndYear, IncrementAmount) VALUES (@p1, @p2, @p3)"
                : "UPDATE EmployeeIncrements SET MonthAndYear = @p2, IncrementAmount = @p3 WHERE SerialNo = @p0 AND EmployeeID = @p1";
            // Serial 0 inserts and does not refer to @p0.
            Execute(sql, serialno, employeeid, monthyear, amount);
            return Saved(serialno == 0 ? 'I' : 'U', "Increment");
        }

        /// <summary>
        /// Deletes by serial alone, with no employee check.
        /// </summary>
        public string DeleteEmployeeIncrement(int serialno)
        {
            Execute("DELETE FROM EmployeeIncrements WHERE SerialNo = @p0", serialno);
            return Saved('D', "Increment");
        }

        #endregion Loans and increments

        #region Employee master

        private const string EmployeeColumns = "EmployeeType = @p1, EmployeeName = @p2, ShortName = @p3, DesignationID = @p4, DepartmentID = @p5, Gender = @p6, DOB = @p7, DOJ = @p8,"
            + " CorrespondenceAddress = @p9, PhotoExt = @p10, LandLinePhone = @p11, CellPhone = @p12, EmailID = @p13, EmployeeCode = @p14, Certificates = @p15, DeviceId = @p16,"
            + " MartialStatus = @p17, DOM = @p18, BankName = @p19, AccountNo = @p20, PFNo = @p21, PAN = @p22, AdharCardNo = @p23, IFSCCode = @p24, RTGSNo = @p25, shiftid = @p26";

        /// <summary>
        /// Tables: the employee (DOB dd/MM/yyyy, DOM dd/MM), the degree, the PG and the other
        /// qualifications, the experience and the other details.
        /// </summary>
        public DataSet GetEmployeeDetails(string code)
        {
            // Six result sets: the employee, the 'U' degree, the 'P' rows by SlNo, the 'O' rows by
            // SlNo, the experience rows by serialno, and the other details. A code with no match
            // gives empty tables.
            return Fill("SELECT EmployeeID, EmployeeCode, EmployeeName, ShortName, Gender, shiftid, DATE_FORMAT(DOB, '%d/%m/%Y') AS DOB, DOM, MartialStatus, PAN, BankName, AccountNo,"
                + " PFNo, AdharCardNo, IFSCCode, RTGSNo, DATE_FORMAT(DOJ, '%d/%m/%Y') AS DOJ, DesignationID, DepartmentID, CorrespondenceAddress, LandLinePhone, CellPhone, EmailID,"
                + " Certificates, DeviceId, sscboard, sscyop, sscpercent, interboard, interyop, interpercent FROM Employees WHERE EmployeeCode = @p0;"
                + " SELECT q.Qualification AS DegreeQualification, q.Specialisation AS Branch, q.YOP, q.Percentage, q.Remarks FROM EmployeeQualifications q JOIN Employees e ON e.EmployeeID = q.EmployeeID WHERE e.EmployeeCode = @p0 AND q.QualType = 'U';"
                + " SELECT q.SlNo, q.Qualification, q.Specialisation, q.YOP, q.Percentage, q.Grade, q.Remarks FROM EmployeeQualifications q JOIN Employees e ON e.EmployeeID = q.EmployeeID WHERE e.EmployeeCode = @p0 AND q.QualType = 'P' ORDER BY q.SlNo;"
                + " SELECT q.SlNo, q.Qualification, q.Specialisation, q.YOP, q.Percentage, q.Grade, q.Remarks FROM EmployeeQualifications q JOIN Employees e ON e.EmployeeID = q.EmployeeID WHERE e.EmployeeCode = @p0 AND q.QualType = 'O' ORDER BY q.SlNo;"
                + " SELECT x.* FROM EmployeeExperience x JOIN Employees e ON e.EmployeeID = x.EmployeeID WHERE e.EmployeeCode = @p0 ORDER BY x.serialno;"
                + " SELECT Religion, CategoryId AS categoryid, CasteId AS casteid, Appointment, AppointmentType, FacultyType, Payscale, SalaryMode, bloodgroup, emergencyno FROM Employees WHERE EmployeeCode = @p0", code);
        }

        /// <summary>
        /// Employee id 0 adds the employee and hands its id back through newEmpID. "" on success, else the message.
        /// </summary>
        public string InsertUpdateEmployee(int empID, char emptype, string empName, string shortName, int designation, int department, char gender, string DOB, string DOJ, string address, string photoExt, string landline, string mobile, string email, ref int newEmpID, string EmpCode, string Certificates, string deviceId, string MaritialStatus, string DOM, string BankName, string BankAcNo, string PfNo, string PanNo, string adharCardNo, string ifscCode, string rtgsNo, int shiftid)
        {
            // An element's index is its parameter number; for example values[14] is EmpCode for
            // EmployeeCode = @p14 and values[26] is shiftid. The char arguments are bound as
            // strings.
            object[] values = { empID, emptype.ToString(), empName, shortName, designation, department, gender.ToString(), DOB, DOJ, address, photoExt, landline, mobile, email, EmpCode, Certificates, deviceId, MaritialStatus, DOM, BankName, BankAcNo, PfNo, PanNo, adharCardNo, ifscCode, rtgsNo, shiftid };
            try
            {
                // The insert goes through Fill so that SELECT LAST_INSERT_ID() runs on the same
                // connection and returns the new id as Tables[0]. The insert does not refer to
                // @p0.
                if (empID == 0)
                    newEmpID = Convert.ToInt32(Fill("INSERT INTO Employees SET " + EmployeeColumns + "; SELECT LAST_INSERT_ID()", values).Tables[0].Rows[0][0]);
                else
                    Execute("UPDATE Employees SET " + EmployeeColumns + " WHERE EmployeeID = @p0", values);
            }
            catch (MySqlException ex) when (ex.ErrorCode == MySqlErrorCode.DuplicateKeyEntry)
            {
                // A duplicate-key error from the insert or the update becomes this message; any
                // other exception propagates to the caller.
                return "Employee code " + EmpCode + " is already given to another employee";
            }
            // Callers read "" as success. newEmpID is only set on an insert.
            return "";
        }

        /// <summary>
        /// Saves the school and intermediate details and replaces the degree, PG and other qualifications.
        /// </summary>
        public string UpdateEmployeeQualifications(int empID, string DegreeQual, string DegreeBranch, int DegreeYOP, double DegreePercent, string DegreeRemarks, DataTable dtPG, string sscboard, int sscyop, double sscpercent, string interboard, int interyop, double interpercent, DataTable dtOther)
        {
            // One batch updates the school fields, deletes every qualification of the employee
            // ('U', 'P' and 'O'), then writes the degree with SlNo 1. The delete must run before
            // the loops below so they start from an empty set.
            Execute("UPDATE Employees SET sscboard = @p1, sscyop = @p2, sscpercent = @p3, interboard = @p4, interyop = @p5, interpercent = @p6 WHERE EmployeeID = @p0;"
                + " DELETE FROM EmployeeQualifications WHERE EmployeeID = @p0;"
                + " INSERT INTO EmployeeQualifications (EmployeeID, QualType, SlNo, Qualification, Specialisation, YOP, Percentage, Remarks) VALUES (@p0, 'U', 1, @p7, @p8, @p9, @p10, @p11)",
                empID, sscboard, sscyop, sscpercent, interboard, interyop, interpercent, DegreeQual, DegreeBranch, DegreeYOP, DegreePercent, DegreeRemarks);
            // These rows take EmployeeID from their own column, not from empID.
            foreach (DataRow dr in dtPG.Rows)
            {
                SaveQualification('P', dr);
            }
            foreach (DataRow dr in dtOther.Rows)
            {
                SaveQualification('O', dr);
            }
            return "";
        }

        /// <summary>
        /// type is bound as a string, and the SlNo for each row comes from the row itself.
        /// </summary>
        private static void SaveQualification(char type, DataRow dr)
        {
            Execute("INSERT INTO EmployeeQualifications (EmployeeID, QualType, SlNo, Qualification, Specialisation, YOP, Percentage, Grade, Remarks) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8)",
                dr["EmployeeID"], type.ToString(), dr["SlNo"], dr["Qualification"], dr["Specialisation"], dr["YOP"], dr["Percentage"], dr["Grade"], dr["Remarks"]);
        }

        /// <summary>
        /// Serial 0 adds the rows as new serial numbers; otherwise the rows replace that serial number.
        /// </summary>
        public string UpdateEmployeeExperience(int empId, DataTable dtexp, int serialno)
        {
            // Rows are written one statement at a time, so a failure part-way leaves the earlier
            // rows saved.
            foreach (DataRow dr in dtexp.Rows)
            {
                // With serialno 0 the next number is read again for each row: if the highest is 2,
                // three rows get 3, 4 and 5. A positive serialno gives every row that same number.
                int serial = serialno > 0 ? serialno : NextSerial("EmployeeExperience", empId);
                Execute("REPLACE INTO EmployeeExperience (EmployeeID, serialno, Experience, SubjectsHandled, Remarks, TeachingExperience, ResearchExperience, salary, payscale, designation, periodfrom, periodto)"
                    + " VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11)", empId, serial, dr["Experience"], dr["SubjectsHandled"], dr["Remarks"],
                    dr["TeachingExperience"], dr["ResearchExperience"], dr["salary"], dr["payscale"], dr["designation"], dr["periodfrom"], dr["periodto"]);
            }
            return "";
        }

        /// <summary>
        /// The table name is placed into the SQL text, and the callers here pass fixed names.
        /// IFNULL makes an employee's first serial 1.
        /// </summary>
        private static int NextSerial(string table, int employeeId)
        {
            return Convert.ToInt32(Fill("SELECT IFNULL(MAX(serialno), 0) + 1 FROM " + table + " WHERE EmployeeID = @p0", employeeId).Tables[0].Rows[0][0]);
        }

        public string UpdateEmployeeOtherDetails(int empId, string religion, int category, string appointment, string appointmentType, string facultyType, string payScale, string salaryMode, string bloodgroup, string emergencycontactno, int casteid)
        {
            Execute("UPDATE Employees SET Religion = @p1, CategoryId = @p2, Appointment = @p3, AppointmentType = @p4, FacultyType = @p5, Payscale = @p6, SalaryMode = @p7, bloodgroup = @p8,"
                + " emergencyno = @p9, CasteId = @p10 WHERE EmployeeID = @p0", empId, religion, category, appointment, appointmentType, facultyType, payScale, salaryMode, bloodgroup, emergencycontactno, casteid);
            return "";
        }

        /// <summary>
        /// Serial 0 adds the members as new serial numbers; otherwise the row replaces that serial number.
        /// </summary>
        public string UpdateEmployeeFamilyDetails(int empid, DataTable dttbl, int serialno)
        {
            // Serial numbers are assigned the same way as in UpdateEmployeeExperience.
            foreach (DataRow dr in dttbl.Rows)
            {
                // Serial 0 reads the next free number for each member row.
                int serial = serialno > 0 ? serialno : NextSerial("EmployeeFamily", empid);
                Execute("REPLACE INTO EmployeeFamily (EmployeeID, serialno, membername, relation, age, insurancename, insuranceno, aadhar, dob) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8)",
                    empid, serial, dr["membername"], dr["relation"].ToString(), dr["age"], dr["insurancename"], dr["insuranceno"], dr["aadhar"], dr["dob"]);
            }
            return "";
        }

        /// <summary>
        /// The employee leaves the employee lists; the resignation date, when given, is kept.
        /// </summary>
        public string DeleteEmployee(int EmployeeId, string tType, string resignationDate)
        {
            // The employee is marked inactive rather than deleted, so the active-only lists skip
            // them. NULLIF stores an empty date as NULL. The id and the type must both match;
            // otherwise no row changes.
            int rows = Execute("UPDATE Employees SET Active = 0, ResignationDate = NULLIF(@p2, '') WHERE EmployeeID = @p0 AND EmployeeType = @p1", EmployeeId, tType, resignationDate);
            return rows > 0 ? "Employee deleted" : "No such employee";
        }

        /// <summary>
        /// Periods as dd/MM/yyyy.
        /// </summary>
        public DataTable GetEmployeeExperienceDetails(string employeecode)
        {
            // Rows come back in serialno order; the Remarks column is aliased as remarks.
            return Fill("SELECT x.serialno, x.Remarks AS remarks, x.TeachingExperience, x.ResearchExperience, DATE_FORMAT(x.periodfrom, '%d/%m/%Y') AS periodfrom, DATE_FORMAT(x.periodto, '%d/%m/%Y') AS periodto,"
                + " x.designation, x.SubjectsHandled, x.salary, x.payscale FROM EmployeeExperience x JOIN Employees e ON e.EmployeeID = x.EmployeeID WHERE e.EmployeeCode = @p0 ORDER BY x.serialno", employeecode).Tables[0];
        }

        public DataTable GetEmployeeFamilyDetails(string employeecode)
        {
            // The one-letter relation codes are spelled out in relationname, and any other code
            // reads "Other"; the raw code stays in relation.
            return Fill("SELECT f.serialno, f.membername, f.relation, CASE f.relation WHEN 'F' THEN 'Father' WHEN 'M' THEN 'Mother' WHEN 'H' THEN 'Husband' WHEN 'W' THEN 'Wife'"
                + " WHEN 'S' THEN 'Son' WHEN 'D' THEN 'Daughter' ELSE 'Other' END AS relationname, DATE_FORMAT(f.dob, '%d/%m/%Y') AS dob, f.age, f.aadhar, f.insurancename, f.insuranceno"
                + " FROM EmployeeFamily f JOIN Employees e ON e.EmployeeID = f.EmployeeID WHERE e.EmployeeCode = @p0 ORDER BY f.serialno", employeecode).Tables[0];
        }

        public string DeleteEmployeeExperience(int employeeid, int serialno)
        {
            // Removes a single entry, matched on both the employee and the serial.
            Execute("DELETE FROM EmployeeExperience WHERE EmployeeID = @p0 AND serialno = @p1", employeeid, serialno);
            return "";
        }

        public string DeleteEmployeeFamilyMember(int employeeid, int serialno)
        {
            // Removing a member leaves a gap in the serials; a new member still gets the highest
            // serial plus one.
            Execute("DELETE FROM EmployeeFamily WHERE EmployeeID = @p0 AND serialno = @p1", employeeid, serialno);
            return "";
        }

        #endregion Employee master
    }
}
