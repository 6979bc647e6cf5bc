public partial class Employee_frmRelaxDaysForSalDeduction
{
    protected global::System.Web.UI.WebControls.DropDownList ddlDepartments;
}
