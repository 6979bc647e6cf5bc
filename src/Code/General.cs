using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Web.UI.WebControls;

/// <summary>
/// Helpers shared by the employee pages.
/// </summary>
public class General
{
    public static string ToProperCase(string text)
    {
        return CultureInfo.InvariantCulture.TextInfo.ToTitleCase(text.Trim().ToLower());
    }

    /// <summary>
    /// A placeholder, then January to December.
    /// </summary>
    public static List<string> MonthsList()
    {
        List<string> months = new List<string>();
        months.Add("Month");
        for (int i = 0; i < 12; i++)
        {
            months.Add(CultureInfo.InvariantCulture.DateTimeFormat.MonthNames[i]);
        }
        return months;
    }

    /// <summary>
    /// The value as HTML text that may also stand in a quoted attribute.
    /// </summary>
    public static string HtmlText(object value)
    {
        return HttpUtility.HtmlEncode(Convert.ToString(value)).Replace("'", "&#39;");
    }

    public static DateTime ConvertUTCTimeToIndianTime()
    {
        return DateTime.UtcNow.AddMinutes(330);
    }

    /// <summary>
    /// The pages' dd/MM/yyyy as yyyy-MM-dd, which the database and Convert.ToDateTime both read.
    /// </summary>
    public static string DateConversion(string date)
    {
        return DateTime.ParseExact(date.Trim(), "d/M/yyyy", CultureInfo.InvariantCulture).ToString("yyyy-MM-dd");
    }

    /// <summary>
    /// Selects the department of the signed-in staff member, which a sign-in puts in Session["DepartmentID"].
    /// </summary>
    public static void SetStaffDepartment(DropDownList ddl)
    {
        object department = HttpContext.Current.Session["DepartmentID"];
        if (department != null)
        {
            ddl.SelectedValue = department.ToString();
        }
    }
    /// <summary>
    /// The photo's file name, made from the employee code one way (the SHA-1 of the upper-cased code, in hex).
    /// </summary>
    public string EncryptPhoto(string code)
    {
        using (SHA1 sha = SHA1.Create())
        {
            return BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(code.ToUpper()))).Replace("-", "");
        }
    }

    /// <summary>
    /// The documents an employee hands in on joining: a row per check list item with the date it
    /// was handed in, original or copy and the file name, then a row for another document.
    /// </summary>
    public string LoadEmployeeCheckList(int employeeid, bool readOnly)
    {
        DataTable dt = NsCAPDAL.CAPEmpDAL.Fill("SELECT c.CheckListId, c.CheckListName, e.EmployeeId, DATE_FORMAT(e.SubmittedDate, '%d/%m/%Y') AS SubmittedDate, e.Type, e.FileName FROM CheckList c"
            + " LEFT JOIN EmployeeCheckList e ON e.CheckListId = c.CheckListId AND e.EmployeeId = @p0 ORDER BY c.CheckListId", employeeid).Tables[0];
        dt.Rows.Add(0, "<input type='text' title='Other document' />");
        string disabled = readOnly ? " disabled='disabled'" : "";
        StringBuilder sb = new StringBuilder();
        sb.Append("<table id='tblCheckList' class='popupTable' cellspacing='0' cellpadding='2'><tr class='gvHeaderStyle'><td style='display:none'>Id</td><td></td><td>Document</td><td>Date</td><td>Original/Copy</td><td>File Name</td></tr>");
        foreach (DataRow dr in dt.Rows)
        {
            sb.Append("<tr><td style='display:none'>" + dr["CheckListId"] + "</td>");
            sb.Append("<td><input type='checkbox'" + (dr["EmployeeId"] != DBNull.Value ? " checked='checked'" : "") + disabled + " /></td><td>" + dr["CheckListName"] + "</td>");
            sb.Append("<td><input type='text' size='10' value='" + dr["SubmittedDate"] + "'" + disabled + " /></td>");
            sb.Append("<td><select" + disabled + "><option value='O'>Original</option><option value='C'" + (dr["Type"].ToString() == "C" ? " selected='selected'" : "") + ">Copy</option></select></td>");
            sb.Append("<td><input type='text' value='" + HttpUtility.HtmlAttributeEncode(dr["FileName"].ToString()) + "'" + disabled + " /></td></tr>");
        }
        sb.Append("</table>");
        return sb.ToString();
    }

    /// <summary>
    /// Saves the employee's check list: row i is item CIds[i] (0: a new item named arrCheckList[i]),
    /// handed in on Dates[i] as Types[i] (O original, C copy) with file arrfilename[i]; arrmode[i]
    /// 'D' takes the item off the employee's list, 'I' and 'U' save it.
    /// </summary>
    public string EmployeeCheckListSave(int EmployeeId, int[] CIds, string[] Dates, string[] Types, string empName, string[] arrCheckList, string[] arrfilename, string[] arrmode)
    {
        for (int i = 0; i < CIds.Length; i++)
        {
            int checkListId = CIds[i];
            if (checkListId == 0)
                checkListId = Convert.ToInt32(NsCAPDAL.CAPEmpDAL.Fill("INSERT INTO CheckList (CheckListName) VALUES (@p0); SELECT LAST_INSERT_ID()", ToProperCase(arrCheckList[i])).Tables[0].Rows[0][0]);
            if (arrmode[i] == "D")
                NsCAPDAL.CAPEmpDAL.Execute("DELETE FROM EmployeeCheckList WHERE EmployeeId = @p0 AND CheckListId = @p1", EmployeeId, checkListId);
            else
                NsCAPDAL.CAPEmpDAL.Execute("REPLACE INTO EmployeeCheckList (EmployeeId, CheckListId, SubmittedDate, Type, FileName) VALUES (@p0, @p1, @p2, @p3, @p4)",
                    EmployeeId, checkListId, Dates[i] == "" ? (object)DBNull.Value : DateConversion(Dates[i]), Types[i], arrfilename[i]);
        }
        return "Check list saved for " + empName;
    }
}

/// <summary>
/// Registered for Ajax beside the employee master page.
/// </summary>
public class AjaxGeneral
{
}

namespace NsCommonFunctions
{
    internal static class CommonFunctions
    {
    }
}
