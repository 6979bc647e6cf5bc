using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Web.Script.Serialization;
using MySqlConnector;

namespace Payroll.Tests
{
    /// <summary>
    /// The running site (./run.sh start) as a browser uses it: page GETs and the Ajax handler.
    /// </summary>
    internal static class Site
    {
        private const string Root = "http://127.0.0.1:8080/";
        private static readonly HttpClient Http = new HttpClient();
        private static readonly JavaScriptSerializer Json = new JavaScriptSerializer();

        public static HttpResponseMessage Post(string page, HttpContent content)
        {
            return Http.PostAsync(Root + "Employee/" + page, content).Result;
        }

        public static string Get(string page)
        {
            return Http.GetStringAsync(Root + "Employee/" + page).Result;
        }

        /// <summary>
        /// Calls a page's [AjaxMethod] and returns its value; an error answer fails the test.
        /// </summary>
        public static string Call(string type, string method, params object[] args)
        {
            StringContent body = new StringContent(Json.Serialize(args));
            string text = Http.PostAsync(Root + "ajax/" + type + ",Payroll.ashx?m=" + method, body).Result.Content.ReadAsStringAsync().Result;
            Dictionary<string, object> res = Json.Deserialize<Dictionary<string, object>>(text);
            if (res.ContainsKey("error"))
                throw new Exception(method + ": " + res["error"]);
            return (string)res["value"];
        }

        /// <summary>
        /// Runs SQL with the values as @p0, @p1, ... and returns the first value it selects.
        /// </summary>
        public static object Sql(string sql, params object[] values)
        {
            using (MySqlConnection con = new MySqlConnection("Server=127.0.0.1;Database=payroll;User ID=payroll;Password=payroll;"))
            {
                con.Open();
                MySqlCommand cmd = new MySqlCommand(sql, con);
                for (int i = 0; i < values.Length; i++)
                    cmd.Parameters.AddWithValue("@p" + i, values[i]);
                return cmd.ExecuteScalar();
            }
        }

        public static string Code(int employeeId)
        {
            return (string)Sql("SELECT EmployeeCode FROM Employees WHERE EmployeeID = @p0", employeeId);
        }

        public static string Unique(string prefix)
        {
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        /// <summary>
        /// A new department, designation and active employee of type T, named with an ampersand; returns their ids.
        /// </summary>
        public static int[] Employee()
        {
            int dept = Convert.ToInt32(Sql("INSERT INTO PayrollDepartments (DepartmentName) VALUES (@p0); SELECT LAST_INSERT_ID()", Unique("Dept")));
            int desig = Convert.ToInt32(Sql("INSERT INTO Designations (Designation) VALUES (@p0); SELECT LAST_INSERT_ID()", Unique("Desig")));
            int emp = Convert.ToInt32(Sql("INSERT INTO Employees (EmployeeCode, EmployeeType, EmployeeName, DepartmentID, DesignationID, DOB, DOJ) VALUES (@p0, 'T', @p1, @p2, @p3, '1990-01-01', '2020-06-01'); SELECT LAST_INSERT_ID()",
                Unique("T"), Unique("Name") + " & Sons", dept, desig));
            return new int[] { dept, desig, emp };
        }
    }
}
