/*
 * Provides two browser-callable Ajax methods for earnings heads: one saves a head through
 * dalEmpObj after proper-casing its name, and the other reads the heads back and renders them as
 * an HTML table string. Both return plain strings and turn any exception into its message text, so
 * the caller gets either a result or an error message through the same return value.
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
using NsCommonFunctions;

public partial class Employee_AllowanceHeads : System.Web.UI.Page
{
    [AjaxMethod]
    public string InsertUpdateHeads(string mode, int HeadId, string HeadName, string isAmtOrPercent)
    {
        try
        {
            HeadName = General.ToProperCase(HeadName);
            string updCnt = "";
            // char.Parse throws unless mode is exactly one character; that exception is caught
            // below and returned as its message, otherwise the data layer's string is passed
            // through unchanged.
            updCnt = dalEmpObj.InsertUpdateSalaryHeadsMaster(char.Parse(mode), HeadId, HeadName, isAmtOrPercent);
            return updCnt;
        }
        catch (Exception err)
        {
            return err.Message;
        }
    }

    [AjaxMethod]
    public string GetHeadsTable(bool AllowEdit, bool AllowDelete)
    {
        try
        {
            StringBuilder sb = new StringBuilder();
            DataTable dtSalHeads = dalEmpObj.GetSalaryHeadsMaster();
            if (dtSalHeads != null)
            {
                if (dtSalHeads.Rows.Count > 0)
                {
                    sb.Append("<table class='popupTable' cellpadding='2' id='tblHeads' cellspacing='0' style='width:80%;'>");
                    sb.Append("<tr class='gvHeaderStyle'>");
                    sb.Append("<th >Head Name</th>");
                    sb.Append("<th >Amount/Percent</th>");
                    sb.Append("<th >Modify</th>");
                    sb.Append("<th >Delete</th>");
                    sb.Append("</tr>");
                    for (int i = 0; i < dtSalHeads.Rows.Count; i++)
                    {
                        // Convert.ToInt16 throws for an id outside -32768 to 32767, which abandons
                        // the whole table and returns only the exception message.
                        int headid = Convert.ToInt16(dtSalHeads.Rows[i]["HeadId"]);
                        sb.Append("<tr name='" + headid + "' title='" + General.HtmlText(dtSalHeads.Rows[i]["HeadName"]) + "'>");
                        sb.Append("<td align='left'>" + General.HtmlText(dtSalHeads.Rows[i]["HeadName"]) + "</td>");
                        // Only a Type of exactly "P" counts as percent; any other value, including
                        // empty or lowercase "p", shows as Amount, so the cell's name becomes "P"
                        // or "A".
                        string Amt = dtSalHeads.Rows[i]["Type"].ToString()=="P"?"Percent on Basic":"Amount";
                        sb.Append("<td align='left' name='" + Amt.Substring(0,1).ToUpper() + "'>" + Amt + "</td>");
                      
                            // The Edit cell is always written and only hidden with display:none
                            // when AllowEdit is false, keeping every row at four cells.
                            sb.Append("<td ><span class='spanLink' id='editbutt' onclick=\"editButtClick(this)\" style='display:" + (AllowEdit ? "block" : "none") + "'>Edit</span></td>");
                            // The Delete link appears only when more than one head exists; with a
                            // single row the cell is blank, so the last remaining head has no
                            // Delete link here.
                            if (dtSalHeads.Rows.Count > 1)
                            {
                                sb.Append("<td ><span class='spanLink' id='delbutt' onclick='delClick(" + headid + ");' style='display:" + (AllowDelete ? "block" : "none") + "'>Delete</span></td>");
                            }
                            else
                            {
                                sb.Append("<td >&nbsp;</td>");
                            }
                        sb.Append("</tr>");
                    }
                    sb.Append("</table>");
                }
                else
                {
                    sb.Append("<span class='subMainHead'>No earnings heads</span>");
                }
            }
            else
            {
                sb.Append("No data found");
            }
            return sb.ToString();
        }
        catch (Exception err)
        {
            return err.Message;
        }
    }

}
