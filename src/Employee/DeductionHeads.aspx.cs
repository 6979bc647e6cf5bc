/*
 * Serves the deduction-heads page and its two Ajax calls: one saves a deduction head, the other
 * returns the list of heads as an HTML table for the page to show. Page_Load registers the class
 * so the browser can reach both [AjaxMethod] members and hooks the page's start-up script to the
 * master page's body. Both calls catch every exception and return its message as their ordinary
 * string result, so the caller gets text on failure just as on success.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using NsCAPDAL;
using Ajax;
using System.Text;
using System.Web.UI.HtmlControls;

public partial class Employee_DeductionHeads : System.Web.UI.Page
{
    private CAPEmpDAL empObj = new CAPEmpDAL();
    protected void Page_Load(object sender, EventArgs e)
    {
        Utility.RegisterTypeForAjax(typeof(Employee_DeductionHeads));
        // Needs a control with id EmpBody on the master page, and the cast needs it to be an
        // HtmlGenericControl.
        HtmlGenericControl body = (HtmlGenericControl)(Master.FindControl("EmpBody"));
        body.Attributes.Add("onload", "DeductionHeadOnLoad()");
        
    }

    [AjaxMethod()]
    public string InsertUpdateDeduction(string mode, int DeductionId, string DeductionHeadtxt, string isAmtOrPer)
    {
        try
        {
            DeductionHeadtxt = General.ToProperCase(DeductionHeadtxt);//To keep the data uniform. irrespective of the users input.

            string result = "";
            // char.Parse throws unless mode is exactly one character; the catch below then returns
            // that message instead of a result.
            result = empObj.InsertUpdateDeductionHead(char.Parse(mode), DeductionId, DeductionHeadtxt, isAmtOrPer);
            return result;
        }
        catch (Exception ex)
        {
            // An error comes back as an ordinary string, looking like any other result to the
            // caller.
            return ex.Message;
        }
    }

    [AjaxMethod()]
    public string GetDeductionTable(bool AllowEdit, bool AllowDelete)
    {
        try
        {
            StringBuilder sb = new StringBuilder();
            DataTable dtDedns = new DataTable();

            DataSet dsDed = empObj.GetDeductionHeads(0);
            if (dsDed != null && dsDed.Tables.Count > 0)
            {
                dtDedns = dsDed.Tables[0];
            }

            if (dtDedns != null)
            {
                if (dtDedns.Rows.Count > 0)
                {
                    sb.Append("<table class='gvstyle' border='1' style='width:80%;border-collapse:collapse'>");
                    sb.Append("<tr class='gvHeaderStyle'>");
                    sb.Append("<th style='width:15%;display:none'>Deduction Id</th>");
                    sb.Append("<th style='width:20%' align='left'>Deduction Head</th>");
                    sb.Append("<th style='width:25%' align='left'>Amount/Percent</th>");
                    sb.Append("<th style='width:15%'>Modify</th>");
                    sb.Append("<th style='width:20%'>Delete</th>");
                    sb.Append("</tr>");
                    for (int i = 0; i < dtDedns.Rows.Count; i++)
                    {
                        // Ids above 32767 make Convert.ToInt16 throw, so the whole call returns
                        // the exception text instead of a table.
                        int deductionId = Convert.ToInt16(dtDedns.Rows[i]["DeductionId"].ToString());
                        sb.Append("<tr>");
                        sb.Append("<td style='display:none'>" + deductionId + "</td>");
                        sb.Append("<td align='left'>" + HttpUtility.HtmlEncode(dtDedns.Rows[i]["DeductionHead"].ToString()) + "</td>");
                        string type = dtDedns.Rows[i]["Type"].ToString();
                        // Only "P" counts as percent; any other Type, an empty one included, shows
                        // as "Amount". For example, id 2 with "P" gives "Criteria Master Screen",
                        // and id 7 with "P" gives "Percent on Earned Basic".
                        if (type == "P")
                        {
                            if (deductionId == 1 || deductionId == 2 || deductionId == 3)
                                type = "Criteria Master Screen";
                            else
                                type = "Percent on Earned Basic";
                        }
                        else
                            type = "Amount";
                        // Type is one of three fixed strings here, so it needs none of the
                        // encoding given to the head name above.
                        sb.Append("<td align='left'>" + type + "</td>");

                        //if the id is 1,2 or 3 then dont show the edit & delete links
                        if (deductionId == 1 || deductionId == 2 || deductionId == 3)
                        {
                            sb.Append("<td></td>");
                            sb.Append("<td></td>");
                        }
                        else
                        {
                            // The link is always written into the row; a false flag only hides it
                            // with display:none.
                            sb.Append("<td><span id='editbutt' class='spanLink' onclick='editDeduction(this);' style='display:" + (AllowEdit ? "block" : "none") + "'>Edit</span></td>");
                            sb.Append("<td><span id='delbutt' class='spanLink' onclick='delDeduction(this);' style='display:" + (AllowDelete ? "block" : "none") + "'>Delete</span></td>");
                        }
                        sb.Append("</tr>");
                    }
                    sb.Append("</table>");
                }
                else
                {
                    // A query that returns no rows gives this message instead of an empty table.
                    sb.Append("<span class='subMainHead'>No deductions</span>");
                }
            }
            else
            {
                sb.Append("<span class='subMainHead'>No deductions</span>");
            }
            return sb.ToString();
        }
        catch (Exception ex)
        {
            return ex.Message;
        }
    }
}
