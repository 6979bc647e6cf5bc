/*
 * Fills the month, year and department lists on the first request, then serves three Ajax methods
 * that browser script calls and that return HTML fragments or a result string. getEmployees builds
 * a selectable employee list for a department, getLoans builds the loan table for one employee,
 * and insertUpdateLoan passes loan form values to the data layer. All three share the single
 * empObj instance. Page_Load must register the page type so the client script can reach these
 * methods.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Ajax;
using NsCAPDAL;
using System.Text;
using NsCommonFunctions;
public partial class EmployeeLoans : System.Web.UI.Page
{
    /// <summary>
    /// A new instance is created with each page object, so each request or Ajax call gets its own.
    /// </summary>
    CAPEmpDAL empObj = new CAPEmpDAL();
    protected void Page_Load(object sender, EventArgs e)
    {
       
        // Registration runs on every request, postbacks included, while the list filling below
        // runs only on the first one.
        Utility.RegisterTypeForAjax(typeof(EmployeeLoans));
        // Lists are built once; view state carries them across postbacks.
        if (!IsPostBack)
        {
            FillMonths();
            FillYears();
            FillDepartments();
            // The placeholder item posts "0", so getEmployees receives deptVal 0 when nothing is
            // chosen.
            ddlDepartments.Items[0].Value = "0";

            ddlDepartments.Attributes.Add("onchange", "getEmployee()");
            // The body element belongs to the master page, so the onload hook has to be added
            // there to run EmployeeLoanOnLoad in the browser.
            HtmlGenericControl EmpBody = (HtmlGenericControl)Master.FindControl("EmpBody");
            EmpBody.Attributes.Add("onload", "EmployeeLoanOnLoad()");
           
        }
        
    }
    [AjaxMethod]
    public string getEmployees(string TOrN,int deptVal)
    {
        StringBuilder sb = new StringBuilder();
        // char.Parse throws unless TOrN is exactly one character long.
        DataTable dtEmps = empObj.GetEmployeeList(deptVal,char.Parse(TOrN));
        if (dtEmps.Rows.Count>0)
        {
            sb.Append("<select size='6' id='ddlEmp' style='width:100%;' onchange='enblSave()'>");
            for (int i = 0; i < dtEmps.Rows.Count; i++)
            {
                // Each option value joins id and code with '*', for example "12*E034", so the
                // client has to split on '*' to get either part.
                sb.Append("<option value='" + General.HtmlText(dtEmps.Rows[i]["EmployeeId"]) + "*" + General.HtmlText(dtEmps.Rows[i]["EmployeeCode"]) + "'>" + General.HtmlText(dtEmps.Rows[i]["EmployeeName"]) + "</option>");
            }
        sb.Append("</select>");
        }
        else
            sb.Append("<p style='color:blue;font-weight:bold'>No Data Found to this Department</p>");
        return sb.ToString();
    }
    [AjaxMethod]
    public string insertUpdateLoan(int loanId,int empId,int loanAmt,string  intrRate,string loanDate,string Purpose,string EMI,string recoFrom,int NoOfEMIs)
    {
        string cnt="";
       // The EMI text is parsed as a float and rounded to the nearest integer, with halves going
       // to even: "1250.5" becomes 1250 and "1251.5" becomes 1252. Malformed numeric text throws
       // FormatException.
       cnt = empObj.InsertUpdateLoan(loanId, empId, loanAmt, float.Parse(intrRate), General.DateConversion(loanDate), Purpose, Convert.ToInt32(float.Parse(EMI)), recoFrom, NoOfEMIs);
        return cnt;
    }
    [AjaxMethod]
    public string getLoans(int empId,bool AllowEdit)
    {
        StringBuilder sb = new StringBuilder();
        DataTable dtLoans = empObj.GetLoansList(empId);
        // There are three results: a null table gives "No Data Found", an empty table gives the
        // no-loans message, and rows give the table.
        if (dtLoans != null)
        {
            if (dtLoans.Rows.Count > 0)
            {
                sb.Append("<center><table class='gvStyle' border='0' style='width:80%' id='tblloans'>");
                sb.Append("<tr class='gvHeaderStyle'><th style='width:10%;display:none'>Loan Id</th><th style='width:15%'>Loan Amount</th>");
                sb.Append("<th style='width:15%'>Interest Rate</th><th style='width:25%'>Loan Date</th>");
                sb.Append("<th style='width:45%'>Loan Purpose</th><th style='width:15%'>EMI</th>");
                sb.Append("<th style='width:15%'>Recovery From</th><th style='width:15%'>No.Of EMIs</th>");
                sb.Append("<th style='width:10%'>Modify</th></tr>");
                for (int i = 0; i < dtLoans.Rows.Count; i++)
                {
                    // The hidden first cell keeps LoanId in the row for editLoan(this). AllowEdit
                    // only hides the Edit link and does not remove it.
                    sb.Append("<tr>" +
                        "<td style='width:10%;display:none'>" + dtLoans.Rows[i]["LoanId"].ToString() + "</td>" +
                        "<td style='width:15%'>" + dtLoans.Rows[i]["LoanAmount"].ToString() + "</td>" +
                        "<td style='width:15%'>" + dtLoans.Rows[i]["InterestRate"].ToString() + "</td>" +
                        "<td style='width:25%'>" + dtLoans.Rows[i]["LoanDate"].ToString() + "</td>" +
                        "<td style='width:45%'>" + General.HtmlText(dtLoans.Rows[i]["LoanPurpose"]) + "</td>" +
                        "<td style='width:15%'>" + dtLoans.Rows[i]["EMI"].ToString() + "</td>" +
                        "<td style='width:15%'>" + General.HtmlText(dtLoans.Rows[i]["RecoveryFrom"]) + "</td>" +
                        "<td style='width:15%'>" + dtLoans.Rows[i]["NoOfEMIs"].ToString() + "</td>" +
                        "<td style='width:10%'><span class='spanLink' id='editbutt' onclick='editLoan(this)' style='display:" + (AllowEdit ? "block" : "none") + "'>Edit</span></td>" +
                        "</tr>");
                }
                sb.Append("</table></center>");
            }
            else
            {
                sb.Append("<p class='subMainHead' >Employee have no loans</p>");
            }
        }
        else
            sb.Append("<p style='color:maroon;font-weight=bold'>No Data Found</p>");
        return sb.ToString();
    }
}
