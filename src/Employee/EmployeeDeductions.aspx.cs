/*
 * Builds the employee deductions page: Page_Load fills the department list, and ShowEmployees
 * returns an HTML grid of employees against deduction heads, each cell an input holding the
 * current amount or percent. SaveEmpSalHeads takes the values back as delimited strings, rebuilds
 * them into a DataTable and passes it with the employee id list to CAPEmpDAL. insertUpdateEmpDeds
 * follows the same pattern for one employee's deductions with start and end months. The grid's
 * input ids encode the deduction and employee ids, linking what ShowEmployees writes to the
 * strings the save call receives.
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
using System.Text;
using NsCAPDAL;

public class Employee_EmployeeDeductions : System.Web.UI.Page
{
    protected DropDownList ddlDepartments;

    CAPEmpDAL dalEmpDeductions = new CAPEmpDAL();

    protected void Page_Load(object sender, EventArgs e)
    {
          CAPAdminDAL clsMasters = new CAPAdminDAL();
        clsMasters.FillDepartments(ddlDepartments);
        ddlDepartments.Items[0].Value = "0";
        // Item 0 becomes the "-All-" choice with value "0"; this runs on postbacks as well because
        // the list is refilled each request.
        ddlDepartments.Items[0].Text = "-All-";
        if (!IsPostBack)
        {
            Utility.RegisterTypeForAjax(typeof(Employee_EmployeeDeductions));
           
            //get Page control
            HtmlGenericControl pageBody = (HtmlGenericControl)Master.FindControl("EmpBody");

            //set onload function
            pageBody.Attributes.Add("onload", "GetPermissions();");
            
            //set onchange function
            ddlDepartments.Attributes.Add("onchange", "ClearResult()");
        }
    }


    [AjaxMethod]
    public string ShowEmployees(int DeptId, string TorN)
    {
        StringBuilder output = new StringBuilder();
        CAPEmpDAL dal = new CAPEmpDAL();
        // The data set is read by position: employees, deduction heads, each employee's saved
        // values, then heads held in a separate ranged table.
        DataSet dsSalHeads = dal.GetDeductionHeadsByDept(DeptId,TorN);
        if(dsSalHeads != null && dsSalHeads.Tables.Count >= 3)
        {
            DataTable dtEmp = dsSalHeads.Tables[0];
            DataTable dtSalHeads = dsSalHeads.Tables[1];
            DataTable dtEmpSalHeads = dsSalHeads.Tables[2];
            DataTable dtRangedHeads = dsSalHeads.Tables[3];
            if(dtEmp.Rows.Count == 0)
            {
                return output.Append("<span class='style24'>No employees</span>").ToString();
            }
            if(dtSalHeads.Rows.Count == 0)
            {
                return output.Append("<span class='style24'>No salary heads</span>").ToString();
            }

            output.Append("<table width='100%' class='popupTable' cellspacing='0' cellpadding='2' id='tblEmployees'>");

            output.Append("<tr class='gvHeaderStyle' align='left'>");
            output.Append("<td style='width:5%;display:none'></td>");
            output.Append("<td style='width:10%'>Emp. Code</td>");
            output.Append("<td style='width:30%'>Emp. Name</td>");
                        
            // The flag column marks which heads get a column; heads never marked keep DBNull,
            // whose string form is empty and so never equals "Y".
            dtSalHeads.Columns.Add("flag", typeof(char));
            foreach (DataRow dr in dtSalHeads.Rows)
            {
                int s = Convert.ToInt16(dr["DeductionId"]);
                // Heads 1, 2 and 3 and any head listed in the ranged table get no column here, so
                // only the remaining heads are flagged and rendered.
                if (s != 1 && s != 2 && s != 3)
                {
                    DataRow[] res = dtRangedHeads.Select("deductionid=" + s);
                    if (res.Length == 0)
                    {
                        if (dr["DeductionId"].ToString() == "1" || dr["DeductionId"].ToString() == "2" || dr["DeductionId"].ToString() == "3")
                        {
                            output.Append("<td style='display:none;' title='" + dr["DeductionId"].ToString() + "' align='center'>");
                        }
                        else
                        {
                            output.Append("<td title='" + dr["DeductionId"].ToString() + "' align='center'>");
                        }
                        output.Append("<div style='padding:2px; width:100%'>" + HttpUtility.HtmlEncode(dr["DeductionHead"].ToString()) + "</div>");
                        output.Append("<div style='width:80%; padding:2px; border-top-style:solid;border-top-color:#cccccc; border-top-width:1px;'>");
                        // Type "A" heads are entered as a fixed amount; every other type is
                        // labelled as a percent of basic.
                        if (dr["Type"].ToString() == "A")
                        {
                            output.Append("Amount");
                        }
                        else
                        {
                            output.Append("% BASIC");
                        }
                        output.Append("</div>");
                        output.Append("</td>");
                        dr["flag"] = "Y";
                    }
                }
            }
            output.Append("</tr>");
            // Commits the flag edits so the rows hold them as current values for the employee
            // loop.
            dtSalHeads.AcceptChanges();

            // c numbers the hidden per-row checkboxes chk_1, chk_2 and so on; each carries the
            // employee id in its title.
            int c = 1;
            foreach (DataRow dr in dtEmp.Rows)
            {
                string empName = HttpUtility.HtmlEncode(dr["EmployeeName"].ToString());
                output.Append("<tr align='left'>");
                int id = Convert.ToInt32(dr["EmployeeId"]);
                output.Append("<td align='center' style='display:none'><input type='checkbox' id='chk_" + c + "'  title='" + id + "' checked='checked' onclick='_onCheckSelect(this)'/></td>");
                output.Append("<td>" + HttpUtility.HtmlEncode(dr["EmployeeCode"].ToString()) + "</td>");
                output.Append("<td><label>"+ empName +"</label></td>");
                foreach (DataRow SaldedDr in dtSalHeads.Rows)
                {
                    if (SaldedDr["flag"].ToString() == "Y")
                    {
                        int saldedid = Convert.ToInt16(SaldedDr["DeductionId"].ToString());
                        // Looks up the saved value for this employee and head, e.g. "EmployeeId=42
                        // AND DeductionId=5"; no match leaves both amount and percent at 0.
                        DataRow[] Res = dtEmpSalHeads.Select("EmployeeId=" + id + " AND DeductionId=" + saldedid);

                        double amt = 0.0;
                        double per = 0.0;

                        if (saldedid == 1 || saldedid == 2 || saldedid == 3)
                        {
                            output.Append("<td align='center' style='display:none;'>");
                        }
                        else
                        {
                            output.Append("<td align='center'>");
                        }
                        if (Res != null && Res.Length > 0)
                        {
                            if (Res[0]["Amount"] != DBNull.Value)
                            {
                                amt = Convert.ToDouble(Res[0]["Amount"]);
                            }
                            if (Res[0]["Percent"] != DBNull.Value)
                            {
                                per = Convert.ToDouble(Res[0]["Percent"]);
                            }
                        }
                        if (SaldedDr["Type"].ToString() == "A")
                        {
                            // The input id joins kind, head and employee, e.g. Amount_5_42 or
                            // Percent_6_42; title and value both start as the saved figure.
                            output.Append("<input type='text' id='Amount_" + SaldedDr["DeductionId"].ToString() + "_" + id + "' onclick=\"selectContent(this)\"   title='" + amt.ToString() + "'  value='" + amt.ToString() + "'  style='text-align:right;width:75px'/>&nbsp;");
                        }
                        else
                        {
                            output.Append("<input type='text' id='Percent_" + SaldedDr["DeductionId"].ToString() + "_" + id + "'    onclick=\"selectContent(this)\"   title='" + per.ToString() + "' value='" + per.ToString() + "' style='text-align:right;width:75px'/>");
                        }
                        output.Append("</td>");
                    }
                }
                output.Append("</tr>");
                c++;
            }
            output.Append("</table><br>");

            output.Append("<input type='button' value='Save' class='buttonStyle' onclick='_onSaveClick()'/>&nbsp;" + "<input type='button' value='Cancel' class='buttonStyle' onclick='_onCancelClick();'/>");
        }
        else
        {
            output.Append("<span class='style24'>Sorry, database error !</span>");
        }

        return output.ToString();
    }


    [AjaxMethod]
    public string SaveEmpSalHeads(string strEmpIds, string strSalHeadIds, string strAmounts, string strPercents)
    {

        DataTable dtEmpSalHeads = new DataTable();
        dtEmpSalHeads.Columns.Add("EmployeeId", Type.GetType("System.Int32"));
        dtEmpSalHeads.Columns.Add("DeductionId", Type.GetType("System.Byte"));
        dtEmpSalHeads.Columns.Add("Amount", Type.GetType("System.Double"));
        dtEmpSalHeads.Columns.Add("Percent", Type.GetType("System.Decimal"));

        // Employees and heads are comma lists with a trailing comma, while amounts and percents
        // hold one group per employee separated by "|" with commas inside, e.g. ids "7,9,", heads
        // "4,5," and amounts "100,0,|50,25," give four rows.
        string[] empId = strEmpIds.Split(',');
        string[] salHeadId = strSalHeadIds.Split(',');
        string[] amounts = strAmounts.Split('|');
        string[] percents = strPercents.Split('|');
        // Both loops stop one short of the split length, dropping the empty element after each
        // trailing comma.
        for (int i = 0; i < empId.Length - 1; i++)
        {
            string[] amt = amounts[i].Split(',');
            string[] per = percents[i].Split(',');
            for (int j = 0; j < salHeadId.Length - 1; j++)
            {
                DataRow dr = dtEmpSalHeads.NewRow();
                // Strings are stored in typed columns, so the DataTable converts them and a
                // non-numeric entry throws while the row is filled.
                dr["EmployeeId"] = empId[i];
                dr["DeductionId"] = salHeadId[j];
                dr["Amount"] = amt[j];
                dr["Percent"] = per[j];
                dtEmpSalHeads.Rows.Add(dr);
            }
        }

        CAPEmpDAL dal = new CAPEmpDAL();
        // The whole employee id string is passed along with the rows.
        return dal.InsertEmployeeDeductions(strEmpIds, dtEmpSalHeads);
    }

    /// <summary>
    /// Builds one employee's deduction rows from parallel comma lists with trailing commas; unlike
    /// the methods above it carries no AjaxMethod attribute and uses the page's shared data-access
    /// field.
    /// </summary>
    public string insertUpdateEmpDeds(string dedIds, int empId, string dedAmts, string startDts, string endDts)
    {
        string message = "";
        string[] deid = dedIds.Split(',');
        string[] amts = dedAmts.Split(',');
        string[] sdts = startDts.Split(',');
        string[] edts = endDts.Split(',');


        DataTable empDeds = new DataTable();


        empDeds.Columns.Add("EmployeeId", typeof(int));
        empDeds.Columns.Add("DeductionID", typeof(int));
        empDeds.Columns.Add("Amount", typeof(double));
        empDeds.Columns.Add("StartMonth", typeof(string));
        empDeds.Columns.Add("EndMonth", typeof(string));

        for (int i = 0; i < deid.Length - 1; i++)
        {
            DataRow dr = empDeds.NewRow();

            dr["EmployeeId"] = empId;
            dr["DeductionID"] = int.Parse(deid[i]);
            dr["Amount"] = double.Parse(amts[i]);

            // "0/0" is the marker for no month and is stored as DBNull; any other text is kept as
            // given.
            if (sdts[i] != "0/0")
                dr["StartMonth"] = sdts[i];
            else
                dr["StartMonth"] = DBNull.Value;


            if (edts[i] != "0/0")
                dr["EndMonth"] = edts[i];
            else
                dr["EndMonth"] = DBNull.Value;


            empDeds.Rows.Add(dr);

        }

        message = dalEmpDeductions.InsertEmployeeDeductions(empDeds);
        return message;
    }
}
