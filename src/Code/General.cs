using System;
using System.Collections.Generic;
using System.Globalization;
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
