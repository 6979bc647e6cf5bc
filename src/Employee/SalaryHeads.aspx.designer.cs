public partial class Employee_SalaryHeads
{
    protected global::System.Web.UI.WebControls.DropDownList ddlDesignation;
}
