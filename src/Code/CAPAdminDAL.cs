using System.Data;
using System.Web.UI.WebControls;

namespace NsCAPDAL
{
    /// <summary>
    /// Departments, designations and castes, which the admin module keeps.
    /// </summary>
    public class CAPAdminDAL
    {
        /// <summary>
        /// A "Select" placeholder, then the departments.
        /// </summary>
        public void FillDepartments(DropDownList ddl)
        {
            ddl.Items.Clear();
            ddl.Items.Add("Select");
            foreach (DataRow dr in GetDepartments(0).Rows)
            {
                ddl.Items.Add(new ListItem(dr["DepartmentName"].ToString(), dr["DepartmentID"].ToString()));
            }
        }

        /// <summary>
        /// All departments for 0, else the one with that id.
        /// </summary>
        public DataTable GetDepartments(int departmentId)
        {
            return CAPEmpDAL.Fill("SELECT DepartmentID, DepartmentName FROM PayrollDepartments WHERE @p0 = 0 OR DepartmentID = @p0 ORDER BY DepartmentName", departmentId).Tables[0];
        }

        /// <summary>
        /// All designations for 0, else the one with that id.
        /// </summary>
        public DataTable GetDesignations(int designationId)
        {
            return CAPEmpDAL.Fill("SELECT DesignationID, Designation FROM Designations WHERE @p0 = 0 OR DesignationID = @p0 ORDER BY Designation", designationId).Tables[0];
        }

        /// <summary>
        /// The categories: castes with no parent.
        /// </summary>
        public DataTable GetCastes()
        {
            return GetCastes(0);
        }

        public DataTable GetCastes(int parentid)
        {
            return CAPEmpDAL.Fill("SELECT CasteId, CasteName FROM Castes WHERE ParentId = @p0 ORDER BY CasteName", parentid).Tables[0];
        }
    }
}
