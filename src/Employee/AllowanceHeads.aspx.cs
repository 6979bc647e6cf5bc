/*
 * Serves an allowance-heads page whose browser script calls two Ajax methods: one saves a single
 * allowance head through CAPEmpDAL, and the other builds an HTML table of the existing heads for
 * the client to insert. Page_Load registers the class for Ajax and sets the master page's body
 * onload to AllowanceHeadsOnLoad, so client script drives the page after it renders. Both Ajax
 * methods catch every exception and return its message as the result string, so errors reach the
 * client as ordinary text rather than as failures.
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

public partial class Employee_AllowanceHeads : System.Web.UI.Page
{
    /// <summary>
    /// One CAPEmpDAL per page instance, used by both Ajax methods.
    /// </summary>
    private CAPEmpDAL dalEmpObj = new CAPEmpDAL();
    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs on every load, postbacks included, because it sits outside any IsPostBack check.
        Utility.RegisterTypeForAjax(typeof(Employee_AllowanceHeads));
        // The master page must have an HtmlGenericControl with ID EmpBody. If it is missing, the
        // cast yields null and the next line throws NullReferenceException; if it has another
        // type, the cast throws InvalidCastException.
        HtmlGenericControl body = (HtmlGenericControl)(Master.FindControl("EmpBody"));
        body.Attributes.Add("onload", "AllowanceHeadsOnLoad()");
    }

    [AjaxMethod()]
    public string InsertUpdateAllowance(string mode, int allowanceId, string alwHead)
    {
        try
        {
            alwHead = General.ToProperCase(alwHead);//To keep the data uniform. irrespective of the users input.
            string result = "";
            // char.Parse accepts exactly one character, for example "X" becomes 'X'. An empty or
            // longer string throws FormatException, which the catch below turns into the returned
            // text.
            result = dalEmpObj.InsertUpdateAllowancesHead(char.Parse(mode), allowanceId, alwHead);
            return result;
        }
        catch (Exception ex)
        {
            // The client gets the exception message in the same string slot as a successful
            // result.
            return ex.Message;
        }
    }

    [AjaxMethod()]
    public string GetAllowancesTable(bool AllowEdit,bool AllowDelete)
    {
        try
        {
            StringBuilder sb = new StringBuilder();
            DataTable dtAllow = dalEmpObj.GetAllowances();
            // There are three outcomes: a null table gives "No Data Found", zero rows give the "No
            // Allowance heads" span, and anything else gives the full table.
            if (dtAllow != null)
            {
                if (dtAllow.Rows.Count > 0)
                {
                    sb.Append("<table class='gvstyle' border='1' style='width:80%;border-collapse:collapse'>");
                    // The hidden first column keeps each row's AllowanceId in the markup without
                    // showing it.
                    sb.Append("<tr class='gvHeaderStyle'><th style='width:15%;display:none'>Allowance Id</th><th style='width:45%'>Allowance Name</th>");
                    sb.Append("<th style='width:15%'>Modify</th><th style='width:20%'>Delete</th></tr>");
                    for (int j = 0; j < dtAllow.Rows.Count; j++)
                    {
                        sb.Append("<tr><td style='width:15%;display:none'>" + dtAllow.Rows[j]["AllowanceId"].ToString() + "</td>");
                        sb.Append("<td style='width:45%'>" + General.HtmlText(dtAllow.Rows[j]["AllowanceName"]) + "</td>");
                        // AllowEdit and AllowDelete only switch CSS display. The Edit and Delete
                        // spans are rendered in every row either way, and each one shares the same
                        // id.
                        sb.Append("<td style='width:10%'><span class='spanLink' id='editbutt' onclick='editButtClick(this);' style='display:"+(AllowEdit?"block":"none")+"'>Edit</span></td>");
                        sb.Append("<td style='width:20%'><span class='spanLink' id='delbutt' onclick='delClick(this);' style='display:"+(AllowDelete?"block":"none")+"'>Delete</span></td></tr>");
                    }
                    sb.Append("</table>");
                }
                else
                {
                    sb.Append("<span class='subMainHead'>No Allowance heads</span>");
                }
            }
            else
            {
                sb.Append("No Data Found");
            }
            return sb.ToString();
        }
        catch (Exception ex)
        {
            return ex.Message;
        }
    }
   
}
