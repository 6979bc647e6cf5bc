/*
 * Maps salary heads to designations. On first load, Page_Load fills the designation dropdown with
 * a "Select" placeholder and sets the master body's onload; on every load, selecting a designation
 * calls the client function getSalTable. loadTable renders every salary head with a checkbox and
 * an amount box, pre-checking and pre-filling those heads that the DAL returns as mapped to the
 * designation. InsertUpdatSalHd receives the chosen heads and amounts as '~'-separated strings and
 * expands them into a designation-level table and a per-employee table covering every current
 * employee of that designation. salHeadDelete forwards a head id to the DAL.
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
using System.Text;
using Ajax;

public partial class Employee_SalaryHeads : System.Web.UI.Page
{
    /// <summary>
    /// dalObj is used only to list designations; empobj handles salary-head reads, writes and
    /// deletes.
    /// </summary>
    CAPAdminDAL dalObj = new CAPAdminDAL();
    CAPEmpDAL empobj = new CAPEmpDAL();

    protected void Page_Load(object sender, EventArgs e)
    {
        Utility.RegisterTypeForAjax(typeof(Employee_SalaryHeads));
        ddlDesignation.Attributes.Add("onchange", "getSalTable()");
        if (!IsPostBack)
        {
            ddlDesignation.DataTextField = "Designation";
            ddlDesignation.DataValueField = "DesignationID";
            ddlDesignation.DataSource = dalObj.GetDesignations(0);
            ddlDesignation.DataBind();
            // The placeholder is inserted after DataBind so it sits above the bound designations,
            // with value "0".
            ddlDesignation.Items.Insert(0, new ListItem("Select", "0"));

            // This sits inside the !IsPostBack block, so body onload is set only on the first
            // request.
            HtmlGenericControl body = (HtmlGenericControl)(Master.FindControl("EmpBody"));
            body.Attributes.Add("onload", "SalaryHeadsOnLoad()");
        }

    }

    [AjaxMethod()]
    public string InsertUpdatSalHd(int DesigId, string _HeadIds, string _HeadAmounts)
    {
        try
        {
            string result = "";
            CAPEmpDAL dalEmpObj = new CAPEmpDAL();
            //fetch all the employees who are under this desigid
            DataTable dtEmps = dalEmpObj.getEmployeesByDesignation(DesigId);
            // If the designation has no employees, the method returns before building any table,
            // so nothing is saved.
            if (dtEmps == null || dtEmps.Rows.Count == 0)
            {
                return "No Employees found with this designation. You are unable to map heads to this designation";
            }

            //get the employee id, desigid, headid, amount
            DataTable dtSalHd = new DataTable();
            dtSalHd.Columns.Add("EmployeeId", System.Type.GetType("System.Int32"));
            dtSalHd.Columns.Add("SalaryHeadId", System.Type.GetType("System.Int16"));
            dtSalHd.Columns.Add("Amount", System.Type.GetType("System.Double"));

            DataTable dtHds = new DataTable();
            dtHds.Columns.Add("HeadId", System.Type.GetType("System.Int16"));
            dtHds.Columns.Add("DesignationID", System.Type.GetType("System.Int16"));
            dtHds.Columns.Add("Amount", System.Type.GetType("System.Double"));

            // Substring drops the final character, so each list is expected to end with a trailing
            // '~': "3~5~" becomes ["3","5"]. An empty string makes Substring throw, and the catch
            // returns the message.
            string[] HeadIds = _HeadIds.Substring(0, _HeadIds.Length - 1).Split('~');
            string[] HeadAmounts = _HeadAmounts.Substring(0, _HeadAmounts.Length - 1).Split('~');

            // Heads and amounts are paired by index. Each head adds one row to dtHds and one row
            // per employee to dtSalHd, so 2 heads and 3 employees give 2 and 6 rows.
            for (int i = 0; i < HeadIds.Length; i++)
            {
                DataRow drhd = dtHds.NewRow();
                drhd["HeadId"] = HeadIds[i];
                drhd["DesignationID"] = DesigId;
                drhd["Amount"] = HeadAmounts[i];

                foreach (DataRow dremps in dtEmps.Rows)
                {
                    DataRow dr = dtSalHd.NewRow();
                    // The id is turned into a string and converted back by the Int32 column.
                    dr["EmployeeId"] = dremps["EmployeeId"].ToString();
                    dr["SalaryHeadId"] = HeadIds[i];
                    dr["Amount"] = HeadAmounts[i];
                    dtSalHd.Rows.Add(dr);
                }
                dtHds.Rows.Add(drhd);
            }

            dtSalHd.AcceptChanges();
            dtHds.AcceptChanges();
            // Both tables and DesigId go to the DAL in a single call, and its string becomes the
            // result.
            result = empobj.InsertUpdateSalaryHeads(dtHds,dtSalHd, DesigId);
            return result;
        }
        catch (Exception ex)
        {
            return ex.Message;
        }
    }

    [AjaxMethod()]
    public string loadTable(int desigId,bool AllowEdit)
    {
        DataSet dsSalHeads = empobj.GetSalaryHeads(desigId);

        StringBuilder sb = new StringBuilder();

        // Two tables are required. Tables[0] lists all heads, and Tables[1] holds the heads mapped
        // to this designation with their Amount. With fewer tables, the "No Salary Heads Found"
        // message is shown.
        if (dsSalHeads != null && dsSalHeads.Tables.Count > 1)
        {
            sb.Append("<table id='tblSalHeads' width='100%'>");
            sb.Append("<tr class='gvHeaderStyle'>");
            sb.Append("<td style='display:none'>Id</td><td>&nbsp;</td><td style='width:25%'>Head Name</td><td>Amount</td>");
            sb.Append("</tr>");

            for (int i = 0; i < dsSalHeads.Tables[0].Rows.Count; i++)
            {
                DataRow[] drs = null;
                // When Tables[1] is empty, Select is skipped and drs stays null, so every head
                // renders unchecked with amount 0.
                if (dsSalHeads.Tables[1].Rows.Count > 0)
                {
                    // The filter looks like "HeadId=7". Only the first match's Amount is used
                    // further down.
                    drs = dsSalHeads.Tables[1].Select("HeadId=" + dsSalHeads.Tables[0].Rows[i]["HeadId"].ToString());
                }

                sb.Append("<tr>");
                sb.Append("<td style='display:none'><label>" + dsSalHeads.Tables[0].Rows[i]["HeadId"].ToString() + "</label></td>");
                if (drs != null && drs.Length > 0)
                {
                    // Checkbox and amount ids use the row position i (Hchk0/Amount0,
                    // Hchk1/Amount1, and so on), so the client links them by index rather than by
                    // HeadId. Without AllowEdit, both inputs are rendered disabled.
                    sb.Append("<td><input type='checkbox' checked='checked' id='Hchk" + i + "' onclick=\"OnClickPOCheckBox(this," + i + ")\"" + (!AllowEdit ? "disabled='disabled'" : "") + "/></td>");
                }
                else
                {
                    sb.Append("<td><input type='checkbox' id='Hchk" + i + "' onclick=\"OnClickPOCheckBox(this," + i + ")\"" + (!AllowEdit ? "disabled='disabled'" : "") + "/></td>");
                }
                sb.Append("<td>" + HttpUtility.HtmlEncode(dsSalHeads.Tables[0].Rows[i]["HeadName"].ToString()) + "</td>");

                if (drs != null && drs.Length > 0)
                {
                    // A mapped head shows its stored amount; an unmapped head falls back to 0 in
                    // the else branch.
                    sb.Append("<td><input type='text' value='" + drs[0]["Amount"].ToString() + "' id='Amount" + i + "'" + (!AllowEdit ? "disabled='disabled'" : "") + " /></td>");
                }
                else
                {
                    sb.Append("<td><input type='text' value='0' id='Amount" + i + "'" + (!AllowEdit ? "disabled='disabled'" : "") + "/></td>");
                }

                sb.Append("</tr>");
            }

            sb.Append("</table><br/>");

            sb.Append("<input type='button' value='Save' class='buttonStyle' onclick='_onSaveClick()'/>");
        }
        else
        {
            sb.Append("<p style='color:red;font-weight:bold'>No Salary Heads Found</p>");
        }

        return sb.ToString();
    }

    [AjaxMethod()]
    public string salHeadDelete(int salHeadid)
    {
        string result = "";
        // Returns the DAL's string unchanged. There is no try/catch here, so exceptions reach the
        // Ajax caller.
        result = empobj.DeleteSalaryHead(salHeadid);
        return result;
    }
}
