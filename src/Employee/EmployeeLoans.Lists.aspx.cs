/*
 * Fills the loan page's drop-down lists for month, department and year from the database. Each
 * Fill method runs its query through the shared DB object and then reads DB.DReader, either by
 * itself or through FillItems. Because FillItems only reads whatever DReader currently holds, its
 * query must be run immediately before it is called.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;

public partial class EmployeeLoans : System.Web.UI.Page
{
    /// <summary>
    /// A single data-access object serves the whole page; ReturnDataReader leaves its result in
    /// DReader, which the Fill methods then read forward.
    /// </summary>
    DataAccessClass DB = new DataAccessClass(System.Configuration.ConfigurationManager.AppSettings["connectionstring"]);
    /// <summary>
    /// Clears the list, adds strSelectValue as the first item (so its value equals its text), then
    /// adds one item per row. With a single field, that column becomes the text. With several
    /// fields, the text comes from DataFields[TextFieldIndex] and the value from
    /// DataFields[ValueFieldIndex]. For example, FillMonths passes ({"MonthID","MonthName"}, 1, 0),
    /// which gives text MonthName and value MonthID. When there are no rows, only the placeholder
    /// remains.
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
                    // All listed columns are read, so every name in DataFields must be a column of
                    // the query.
                    FieldValues[i] = DB.DReader[DataFields[i]].ToString();
                }
                string strValue = DB.DReader[DataFields[ValueFieldIndex]].ToString();
                ListItem LI = new ListItem(FieldValues[TextFieldIndex], strValue);
                LIC.Add(LI);
            }
        }
    }
    private void FillMonths()
    {
        DB.ReturnDataReader("Select MonthID, MonthName From Months");
        FillItems(ddlMonth.Items, new string[] { "MonthID", "MonthName" }, 1, 0, "Select");
    }
    private void FillDepartments()
    {
        DB.ReturnDataReader("Select DepartmentID, DepartmentName From PayrollDepartments");
        FillItems(ddlDepartments.Items, new string[] { "DepartmentID", "DepartmentName" }, 1, 0, "Select");
    }
    private void FillYears()
    {
        // With no loans yet, the years count down from the current one.
        DB.ReturnDataReader("Select Max(Year(PaySlipDate)) From EmployeeLoans");
        // The result of Read() isn't checked: a MAX aggregate returns one row even when the table
        // is empty, and the value is DBNull in that case.
        DB.DReader.Read();
        int intCount = DB.DReader[0] == DBNull.Value ? General.ConvertUTCTimeToIndianTime().Year : Convert.ToInt32(DB.DReader[0]);
        int i = 0;
        ListItem liYear = new ListItem();
        // Unlike FillItems, this placeholder's value is "0", not its text. The list is also not
        // cleared first, so calling this method twice would duplicate the years.
        liYear.Value = "0";
        liYear.Text = "Select";
        ddlYear.Items.Add(liYear);
        // Adds five years counting down from intCount; for example, 2024 gives 2024, 2023, 2022,
        // 2021, 2020.
        for (i = 0; i <= 4; i++)
        {
            // liYear still refers to the "Select" item that was already added, so without a new
            // object here the placeholder would be overwritten by the first year.
            if (i == 0)
                liYear = new ListItem();
            liYear.Value = liYear.Text = intCount - i + "";
            ddlYear.Items.Add(liYear);
            liYear = new ListItem();
        }

    }
}
