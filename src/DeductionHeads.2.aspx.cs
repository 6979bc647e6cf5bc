using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;

public partial class Employee_DeductionHeads : System.Web.UI.Page
{
}
