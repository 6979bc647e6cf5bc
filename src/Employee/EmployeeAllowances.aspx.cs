/*
 * Builds the employee allowances page: server-side setup of the department, month and year lists,
 * plus Ajax methods that return HTML fragments for the browser script to insert. Page_Load fills
 * the lists and wires their change events to client functions. Allowances renders the editable
 * allowance grid, getEmployees the employee list for a department, and allowancesbyemp a hidden
 * table of one employee's saved amounts for a month. btnsaveonclick turns comma-joined ids and
 * amounts into a DataTable for CAPEmpDAL to insert. The dt field is reassigned by each call that
 * uses it rather than kept between calls.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using NsCAPDAL;
using Ajax;

public class Employee_EmployeeAllowances : System.Web.UI.Page
{
    protected DropDownList ddlMonth;
    protected DropDownList ddlYear;
    protected DropDownList ddlDepartments;
    protected HiddenField hdnMonthNYear;

    /// <summary>
    /// One data-access object serves every Ajax call on this page instance; dt is overwritten by
    /// Allowances, allowancesbyemp and btnsaveonclick.
    /// </summary>
    CAPEmpDAL emp = new CAPEmpDAL();
    DataTable dt = new DataTable();

    
  
    protected void Page_Load(object sender, EventArgs e)
    {
        // to fill department drop down list
        CAPAdminDAL clsMasters = new CAPAdminDAL();
        // Departments are refilled on every request, postbacks included, so the first item's value
        // is reset to "0" each time too.
        clsMasters.FillDepartments(ddlDepartments);
        ddlDepartments.Items[0].Value = "0";
        if (!IsPostBack)
        {
            Utility.RegisterTypeForAjax(typeof(Employee_EmployeeAllowances));
            //set month combobox
            ddlMonth.DataSource = General.MonthsList();
            ddlMonth.DataBind();
            ddlMonth.Items[0].Value = "0";
            // Month items after the first get two-digit values, e.g. item 3 gets "03" and item 11
            // gets "11", matching the MM part of hdnMonthNYear.
            for (int i = 1; i < ddlMonth.Items.Count; i++)
            {
                if (i > 0 && i < 10)
                {
                    ddlMonth.Items[i].Value = "0" + i;
                }
                else
                {
                    ddlMonth.Items[i].Value = i.ToString();
                }
            }
           
            //set year combobox
            int year = General.ConvertUTCTimeToIndianTime().Year;
            // Each year item shows four digits but carries only its last two as the value, e.g.
            // text ending "…24" gets value "24".
            ddlYear.Items.Add(new ListItem(year.ToString(), year.ToString().Substring(2,2)));
            year = year-1;
            ddlYear.Items.Add(new ListItem(year.ToString(), year.ToString().Substring(2, 2)));

            // The "Year" prompt is inserted at index 0 after the two years are added, so the
            // current year becomes item 1.
            ddlYear.Items.Insert(0, new ListItem("Year", "0"));

            
            //setting onload
            HtmlGenericControl body = (HtmlGenericControl)Master.FindControl("EmpBody");
            if (body != null)
            {
                body.Attributes.Add("onload", "EmployeeAllowancesOnLoad();");
            }

            ddlDepartments.Attributes.Add("onchange", "getEmps(this)");
            ddlMonth.Attributes.Add("onchange", "AllowancesByEmp()");
            ddlYear.Attributes.Add("onchange","AllowancesByEmp()");

            hdnMonthNYear.Value = General.ConvertUTCTimeToIndianTime().ToString("MM-yyyy");


        }
    }

    [AjaxMethod]
    public string Allowances()
    {
        dt = emp.GetAllowances();    
        StringBuilder sb = new StringBuilder();
        if (dt.Rows.Count > 0)
        {
            sb.Append("<table width='75%' class='gvStyle' id='tblallowances'><tr align='left' class='gvHeaderStyle'><td style='display:none'>AllowanceId</td><td style='width:5%'></td><td style='width:25%'>Allowance Type</td><td style='width:35%;align=:right'>Amount</td></tr>");
            foreach (DataRow dr in dt.Rows)
            {
                // Each row has a hidden id cell, a checkbox, the encoded name and a disabled
                // amount box named txt_ plus the allowance id, e.g. txt_5.
                sb.Append("<tr align='left'><td style='display:none'>" + dr["AllowanceId"].ToString() + "</td><td><input type='checkbox' id='cb1' onclick='change(this)'  /></td><td>" + HttpUtility.HtmlEncode(dr["AllowanceName"].ToString()) + "</td><td><input type='text' id='txt_" + dr["AllowanceId"].ToString() + "' disabled='true' style='text-align:right' /> </td></tr>");
            }
            sb.Append("<tr align='center'><td colspan='3' align='center'><input type='button' class='buttonStyle' value='save' disabled='disabled' id='btnsave'onclick='btnsaveonclick()'/>");               
            sb.Append("</table>");
        }
        else
        {
            sb.Append("<span class='subMainHead'>No Allowances </span>");
        }
        return sb.ToString();
    }

    [AjaxMethod]
    public string getEmployees(int deptId, string TOrN)
    {
        StringBuilder sb = new StringBuilder();
        // char.Parse throws unless TOrN is exactly one character; this local dt hides the field.
        DataTable dt = emp.GetEmployeeList(deptId, char.Parse(TOrN));
        if (dt.Rows.Count > 0)
        {
            // Each option's value joins the employee id and code with "*", e.g. "42*E07"; an empty
            // department still returns an empty select so the client has a list to replace.
            sb.Append("<select size='8' id='list1' style='width:100%;' onchange='AllowancesByEmp()'>");
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                sb.Append("<option value='" + dt.Rows[i]["EmployeeId"].ToString() + "*" + HttpUtility.HtmlEncode(dt.Rows[i]["EmployeeCode"].ToString()) + "'>" + HttpUtility.HtmlEncode(dt.Rows[i]["EmployeeName"].ToString()) + "</option>");
            }
            sb.Append("</select>");
        }
        else
        {
            sb.Append("<select style='width:100%' size='4'></select>");

        }
        return sb.ToString();


    }

    [AjaxMethod]
    public string allowancesbyemp(int id, string monname)
    {
        dt = emp.GetAllowancesByEmployee(id, monname);
        StringBuilder sb = new StringBuilder();
        if (dt.Rows.Count > 0)
        {
            // The table is hidden on output; when there are no rows an empty string is returned.
            sb.Append("<center><table width='75%' style='display:none' class='gvStyle' id='tblallowancesbyemp'><tr align='left' class='gvHeaderStyle'><td style='width:20%'>AllowanceId</td><td style='width:20%'>Amount</td></tr>");
            foreach (DataRow dr in dt.Rows)
            {
                sb.Append("<tr align='left'><td>" + dr["AllowanceId"].ToString() + "</td><td>" + dr["Amount"].ToString() + " </td></tr>");
            }
            sb.Append("</table></center>");
        }
        return sb.ToString();
    }





    [AjaxMethod]
    public string btnsaveonclick(int empid, string monname, string allowanceids,string Amounts)
    {
        string[] empallowanceids = allowanceids.Split(',');
        string[] amounts = Amounts.Split(',');

        dt = new DataTable();
        dt.Columns.Add("EmployeeID",typeof( long));
        dt.Columns.Add("AllowanceID", typeof(Int16));
        dt.Columns.Add("Amount", typeof(long));
        dt.Columns.Add("MonthName", typeof(string));

        // The last split element is skipped, so both lists are expected to end with a comma:
        // "3,5," gives rows for allowances 3 and 5, paired by position with the amounts.
        for (int i = 0; i < empallowanceids.Length - 1; i++)
        {
            DataRow dr = dt.NewRow();
            dr["EmployeeID"] = empid;
            dr["AllowanceID"] = int.Parse(empallowanceids[i]);
            dr["MonthName"] = monname;
            dr["Amount"] = int.Parse(amounts[i]);
            dt.Rows.Add(dr);
        }

        string msg = emp.InsertEmployeeAllowances(dt);
        return msg;
    }
}
