/*
 * On first load, fills the department drop-down from the PayrollDepartments table, gives its
 * placeholder item the value "0", registers the page with the Ajax utility and wires the list's
 * change event to the client function getEmps. FillItems reads rows from the reader held by DB, so
 * a query must be opened on DB before it is called.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using Ajax;

public partial class Employee_frmRelaxDaysForSalDeduction : System.Web.UI.Page
{
    DataAccessClass DB = new DataAccessClass(System.Configuration.ConfigurationManager.AppSettings["connectionstring"]);
    /// <summary>
    /// Clears the list and adds a text-only placeholder, then adds one item per row. With one
    /// field, that field is both text and value. Otherwise the field at TextFieldIndex is the text
    /// and the field at ValueFieldIndex is the value; FillDepartments passes 1 and 0, so
    /// DepartmentName is shown and DepartmentID is submitted.
    /// </summary>
    private void FillItems(ListItemCollection LIC, string[] DataFields, int TextFieldIndex, int ValueFieldIndex, string strSelectValue)
    {
        LIC.Clear();
        LIC.Add(new ListItem(strSelectValue));

        while (DB.DReader.Read())
        {
            if (DataFields.Length == 1)
            {
                ListItem LI = new ListItem(DB.DReader[DataFields[0]].ToString());
                LIC.Add(LI);
            }
            else
            {
                string[] FieldValues = new string[DataFields.Length];
                for (int i = 0; i < DataFields.Length; i++)
                {
                    FieldValues[i] = DB.DReader[DataFields[i]].ToString();
                }
                string strValue = DB.DReader[DataFields[ValueFieldIndex]].ToString();
                ListItem LI = new ListItem(FieldValues[TextFieldIndex], strValue);
                LIC.Add(LI);
            }
        }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            FillDepartments();
            // The placeholder was added with text only, so its value would be "Select" unless it
            // is set here.
            ddlDepartments.Items[0].Value = "0";
            Utility.RegisterTypeForAjax(typeof(Employee_frmRelaxDaysForSalDeduction));
            ddlDepartments.Attributes.Add("onchange", "getEmps(this)");
        }
    }
    private void FillDepartments()
    {
        DB.ReturnDataReader("Select DepartmentID, DepartmentName From PayrollDepartments");
        FillItems(ddlDepartments.Items, new string[] { "DepartmentID", "DepartmentName" }, 1, 0, "Select");
    }
}
