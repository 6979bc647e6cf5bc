using System.Web;
using System.Web.SessionState;

/// <summary>
/// Keeps the picture chosen on the employee master page in TempPhotos until the employee is saved,
/// which makes its thumbnail from Session["imgFileName"].
/// </summary>
public class Employee_PhotoUpload : IHttpHandler, IRequiresSessionState
{
    public bool IsReusable
    {
        get { return false; }
    }

    public void ProcessRequest(HttpContext context)
    {
        string imgFileName = "\\" + context.Session.SessionID + ".jpg";
        context.Request.Files[0].SaveAs(context.Server.MapPath("..\\TempPhotos" + imgFileName));
        context.Session["imgFileName"] = imgFileName;
    }
}
