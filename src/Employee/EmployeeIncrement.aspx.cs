/*
 * Shows and edits one employee's salary increments through Ajax calls. ShowIncrementDetails looks
 * up the employee by code, writes a details table from the first returned row and then a list of
 * increments, adding New, edit and delete controls only where the caller's flags allow. The
 * controls call client functions with the increment's serial number, which come back to
 * SaveIncrement or DeleteIncrement for CAPEmpDAL to apply. SaveIncrement converts the month text
 * through General.DateConversion before the data-access call.
 */
using System;
using System.Web;
using System.Text;
using System.Data;
using Ajax;
using NsCAPDAL;

public class Employee_EmployeeIncrement : System.Web.UI.Page
{
    private CAPEmpDAL edal = new CAPEmpDAL();

    protected void Page_Load(object sender, EventArgs e)
    {
        // Registration runs on every request, with no postback check.
        Utility.RegisterTypeForAjax(typeof(Employee_EmployeeIncrement));
    }

    [AjaxMethod]
    public string ShowIncrementDetails(string empcode, bool allownew, bool allowedit, bool allowdelete)
    {
        StringBuilder output = new StringBuilder();

        CAPEmpDAL dal = new CAPEmpDAL();
        DataTable dt = dal.GetEmployeeIncrements(empcode);
        // A null table means the lookup failed, while an empty table is reported as an unknown
        // employee code.
        if (dt != null)
        {
            if (dt.Rows.Count > 0)
            {
                // The employee's name, department, designation and join date are read from the
                // first row only, and the table name attribute carries the employee id for the
                // client.
                DataRow dr = dt.Rows[0];

                output.Append("<table width='100%' cellpadding='2' cellspacing='0' id='tblemployee' name='" + dr["empid"].ToString() + "'>");
                output.Append("<tr><td style='width:40%' align='right'>Name:</td><td align='left'>" + HttpUtility.HtmlEncode(dr["empname"].ToString()) + "</td></tr>");
                output.Append("<tr><td align='right'>Department:</td><td align='left'>" + HttpUtility.HtmlEncode(dr["department"].ToString()) + "</td></tr>");
                output.Append("<tr><td align='right'>Designation:</td><td align='left'>" + HttpUtility.HtmlEncode(dr["designation"].ToString()) + "</td></tr>");
                output.Append("<tr><td align='right'>Join date:</td><td align='left'>" + dr["doj"].ToString() + "</td></tr>");
                
                if (allownew)
                {
                    // New Entry passes serial number 0, while edit buttons pass the row's
                    // serialno, so one client handler serves both.
                    output.Append("<tr><td></td><td  align='left'><input type='button' value='New Entry' class='buttonStyle' onclick=\"onIncrementDivClick(0,null,0,0,0)\"/></td></tr>");
                }
                
                output.Append("</table>");

                // Only rows with serialno above 0 are listed as increments, so rows with serialno
                // 0 or less add nothing to this table.
                DataRow[] dra = dt.Select("serialno>0");
                if (dra.Length > 0)
                {
                    output.Append("<table id='tblincrements' width='60%' cellpadding='2' cellspacing='0' class='popupTable'>");
                    output.Append("<tr class='gvHeaderStyle'>");
                    output.Append("<td align='center' style='width:50px'>Sl.No</td>");
                    output.Append("<td align='center'>Month & Year</td>");
                    output.Append("<td align='right'>Amount</td>");
                    output.Append("<td></td>");
                    output.Append("<td></td>");
                    output.Append("</tr>");
                    // slnum is a display counter from 1 and is distinct from serialno; the edit
                    // call receives both along with the month and year taken from monthandyear.
                    int slnum = 1;
                    foreach (DataRow incdr in dra)
                    {
                        // monthandyear must convert to a DateTime; it is shown as a short month
                        // name and year, e.g. "Mar, 2024" style.
                        DateTime date = Convert.ToDateTime(incdr["monthandyear"]);
                        output.Append("<tr>");
                        output.Append("<td align='center'>" + slnum + "</td>");
                        output.Append("<td align='center'>" + date.ToString("MMM, yyyy") + "</td>");
                        output.Append("<td align='right'>" + incdr["incrementamount"].ToString() + "</td>");
                        output.Append("<td align='center'>");
                        if (allowedit)
                        {
                            output.Append("<div class='editimage' onclick=\"onIncrementDivClick(" + incdr["serialno"].ToString() + ",this," + date.Month + "," + date.Year.ToString() + "," + slnum + ")\"></div>");
                        }
                        output.Append("</td>");
                        output.Append("<td align='center'>");
                        if (allowdelete)
                        {
                            output.Append("<div class='deleteimage' onclick=\"onIncrementDeleteClick(" + incdr["serialno"].ToString() + ")\"></div>");
                        }
                        output.Append("</td>");
                        output.Append("</tr>");

                        slnum++;
                    }
                    output.Append("</table>");
                }
            }
            else
            {
                output.Append("<span class='style24'>Invalid employee code</span>");
            }
        }
        else
        {
            output.Append("<span class='style24'>Error while getting details</span>");
        }


        return output.ToString();
    }

    [AjaxMethod]
    public string SaveIncrement(int serialno, int employeeid, string monthyear, int amount)
    {
        // The month text is converted before saving and replaces the incoming value; serialno and
        // amount pass through unchanged.
        monthyear = General.DateConversion(monthyear);

        CAPEmpDAL dal = new CAPEmpDAL();
        return dal.InsertUpdateEmployeeIncrement(serialno, employeeid, monthyear, amount);
    }

    [AjaxMethod]
    public string DeleteIncrement(int serialno)
    {
        CAPEmpDAL dal = new CAPEmpDAL();
        return dal.DeleteEmployeeIncrement(serialno);
    }
}
