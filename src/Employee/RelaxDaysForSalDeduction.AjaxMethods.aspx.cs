/*
 * Provides the Ajax methods for entering per-employee relax days. getEmployees renders one
 * department's employees as a table with one editable textbox each, followed by a Save button that
 * calls _onSaveClick. SaveEmpRelaxDays receives two comma-separated lists, pairs them by position
 * into a typed DataTable, and hands both the raw id list and the table to
 * CAPEmpDAL.SaveEmployeesRelaxDays. Neither method catches exceptions, so parse or conversion
 * errors propagate to the Ajax caller.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using NsCAPDAL;
using Ajax;
using System.Text;

public partial class Employee_frmRelaxDaysForSalDeduction : System.Web.UI.Page
{
    [AjaxMethod()]
    public string getEmployees(int deptId,string TOrN)
    {
        StringBuilder sb = new StringBuilder();
        CAPEmpDAL dalObj = new CAPEmpDAL();
        // TOrN must be a one-character string for char.Parse. Otherwise it throws, and there is no
        // catch in this method.
        DataTable dtEmps = dalObj.GetEmployeesRelaxDaysByDepartment(deptId, char.Parse(TOrN));
        if (dtEmps != null && dtEmps.Rows.Count > 0)
        {
            sb.Append("<table width='100%' class='popupTable' cellpadding='2' cellspacing='0' id='tblEmployees'>");
            sb.Append("<tr class='gvHeaderStyle'>");
            sb.Append("<td style='display:none;'>Employee Id</td>");
            sb.Append("<td >&nbsp;Employee Name</td>");
            sb.Append("<td align='right'>Leave No</td>");
            sb.Append("</tr>");

            foreach (DataRow dr in dtEmps.Rows)
            {
                sb.Append("<tr>");
                // The hidden label holds the EmployeeId for the row.
                sb.Append("<td style='display:none;'><label>" + dr["EmployeeId"].ToString() + "</label></td>");
                sb.Append("<td>&nbsp;" + HttpUtility.HtmlEncode(dr["EmployeeName"].ToString()) + " ( " + HttpUtility.HtmlEncode(dr["EmployeeCode"].ToString()) + " ) </td>");
                // The textbox id embeds the EmployeeId, so employee 42 gets txt_42. The same id is
                // passed to SelectAll on click, and the current RelaxDays is the initial value.
                sb.Append("<td align='right'><input type='text' id='txt_" + dr["EmployeeId"].ToString() + "'  value='" + dr["RelaxDays"].ToString() + "' onClick=\"SelectAll('txt_" + dr["EmployeeId"].ToString() + "');\" style='text-align:right;width:50px'/></td>");
                sb.Append("</tr>");
            }
            
            sb.Append("</table><br>");
            sb.Append("<input type='button' value='Save' class='buttonStyle' onclick='_onSaveClick()'/>");

        }
        else
        {
            // Both a null result and an empty result produce this message.
            sb.Append("Sorry! No Results Found.");
        }
        return sb.ToString();
    }

     [AjaxMethod()]
    public string SaveEmpRelaxDays(string strEmpIds, string strRelaxDays)
    {
        DataTable dtEmps = new DataTable();
        dtEmps.Columns.Add("EmployeeId", System.Type.GetType("System.Int32"));
        dtEmps.Columns.Add("RelaxDays", System.Type.GetType("System.Double"));

       // Position i in one list pairs with position i in the other. For example, "5,7" and "1.5,0"
       // become rows (5, 1.5) and (7, 0), with the strings converted by the typed columns.
       string[] EmpIds = strEmpIds.Split(',');
       string[] RelaxDays = strRelaxDays.Split(',');
       // The loop length comes from EmpIds, so RelaxDays needs at least as many entries or
       // indexing throws. Any entry that cannot convert to Int32 or Double makes the assignment
       // throw.
       for (int i = 0; i < EmpIds.Length; i++)
       {
            DataRow dr = dtEmps.NewRow();
            dr["EmployeeId"] = EmpIds[i];
            dr["RelaxDays"] = RelaxDays[i];
            dtEmps.Rows.Add(dr);
       }
        // AcceptChanges marks the new rows as Unchanged instead of Added before the DAL receives
        // them.
        dtEmps.AcceptChanges();
        CAPEmpDAL dalObj = new CAPEmpDAL();
        return dalObj.SaveEmployeesRelaxDays(strEmpIds, dtEmps);
       
    }
}
