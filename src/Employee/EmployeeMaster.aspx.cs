/*
 * Code-behind for an employee master page. On the first request Page_Load fills the category, day,
 * month, year, department and designation lists. When an Empcode query value is present, it then
 * loads that employee's record from CAPEmpDAL into the form, including the photo, the
 * qualification tables and the other details. Later edits come from client script as Ajax calls
 * rather than postbacks: each method marked with the Ajax attribute turns its arguments (scalars,
 * parallel string arrays or delimited strings) into converted values or a DataTable and mostly
 * returns the DAL's status string. InsertUpdateEmpDetails also turns a temporary upload named in
 * session under imgFileName into a 100 by 100 JPEG thumbnail through UploadImages and
 * GenerateThumbNail. The Fill methods and getQualTbl return HTML fragments whose name attributes
 * and serial numbers are passed back to the edit and delete calls.
 */
#region Using Directives

using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.Configuration;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.IO; 

using Microsoft.Win32;
using NsCAPDAL;
using System.Drawing.Printing;
using System.Data.SqlClient;
#endregion
using System.Collections.Generic;

public partial class EmployeeMaster : System.Web.UI.Page
{
    #region Fields

    /// <summary>
    /// Used directly by Page_Load, InsertUpdateEmpDetails, UpdateQualifications, UpdateExperience
    /// and UpdateEmployeeOtherDetails; the other Ajax methods assign a fresh CAPEmpDAL to it before
    /// calling.
    /// </summary>
    NsCAPDAL.CAPEmpDAL Empadmobj = new NsCAPDAL.CAPEmpDAL();
    /// <summary>
    /// Supplies the caste, department and designation lookups in Page_Load; LoadCastes declares its
    /// own local instance instead of using this field.
    /// </summary>
    NsCAPDAL.CAPAdminDAL dalAdmin = new NsCAPDAL.CAPAdminDAL();
    /// <summary>
    /// Scratch table reused in Page_Load: it first holds departments and is then overwritten with
    /// designations, so each list must be bound before the next query replaces it.
    /// </summary>
    private DataTable dtemp;
    GridView gv = new GridView();

     //Declaring  image's Height and width       
    protected Size ThumbNailSize = new Size(100, 100);
    #endregion
    #region Event Handling

    /// <summary>
    /// Page_Load event of EmployeeMaster is fired.
    /// In this function Page objects are registered .
    /// </summary>
    /// <param name="sender">The Ref parameter of EvtHandler type is set to the control that fired the event</param>
    /// <param name="e">The Ref parameter of EventArgs tyoe is set to the control that fired the event</param>
    protected void Page_Load(object sender, EventArgs e)
    {
        //Register functions which are to called using Ajax 
        Ajax.Utility.RegisterTypeForAjax(typeof(EmployeeMaster));
        // Both this page type and AjaxGeneral are registered on every request, postback or not, so
        // client script can call the methods marked with the Ajax attribute.
        Ajax.Utility.RegisterTypeForAjax(typeof(AjaxGeneral));  
        // Cleared on every load so a message from an earlier request does not stay on screen.
        lblError.Text = string.Empty;
        // Lists are filled and the record is loaded only on the first request; nothing in this
        // block reruns on postback.
        if(!IsPostBack)
        {
            //To Fill Category 
            DataTable dt = dalAdmin.GetCastes();
            // A placeholder row with casteid 0 is put at the top, so value 0 means no category
            // chosen.
            DataRow dr = dt.NewRow();
            dr["casteid"] = 0;
            dr["CasteName"] = "-Select-";
            dt.Rows.InsertAt(dr, 0);
            ddlCategory.DataValueField = "casteid";
            ddlCategory.DataTextField = "CasteName";
            ddlCategory.DataSource = dt;
            ddlCategory.DataBind();
            // The title attribute starts at 0 and is overwritten with the loaded record's casteid
            // further down when other details exist.
            ddlCategory.Attributes.Add("title", "0");

            // Failures in list binding or the master page lookup end up in lblError; failures
            // while loading a record are caught by the inner handler instead.
            try
            {   //Attach javascript function to body  onload and registering button click event  
                HtmlGenericControl EmpBody = (HtmlGenericControl)Master.FindControl("EmpBody");
                // EmployeeMasterOnLoad runs in the browser when the body loads; both marriage day
                // and month lists call ValidateMaritialStatus on change.
                EmpBody.Attributes.Add("onload", "EmployeeMasterOnLoad()");

                ddlMarDay.Attributes.Add("onchange", "ValidateMaritialStatus()");
                ddlMarMonth.Attributes.Add("onchange", "ValidateMaritialStatus()");


                //Get the Departments for Administration Department
                dtemp = dalAdmin.GetDepartments(0);

                //Bind the Dates 

                for (int cnt = 1; cnt < 32; cnt++)
                {
                    // Day values are two-digit strings from 01 to 31, the form the day part of DOB
                    // and DOM must take to be selected below.
                    ddlBdDate.Items.Add(new ListItem(cnt.ToString().PadLeft(2, '0'), cnt.ToString().PadLeft(2, '0')));
                    ddlMarDay.Items.Add(new ListItem(cnt.ToString().PadLeft(2, '0'), cnt.ToString().PadLeft(2, '0')));
                }
                //Bind Month
                List<string> months = General.MonthsList();
                ddlBdMonth.DataSource = months;
                ddlBdMonth.DataBind();
                // From index 1 on, each month item's value becomes its position padded to two
                // digits, e.g. index 1 gives 01 and index 12 gives 12. Index 0 is then removed and
                // replaced by -Month- with value 0, so whatever MonthsList puts first is
                // discarded.
                for (int cnt = 1; cnt < ddlBdMonth.Items.Count; cnt++)
                {
                    ddlBdMonth.Items[cnt].Value = cnt.ToString().PadLeft(2, '0');
                }
                ddlBdMonth.Items.RemoveAt(0);
                ddlBdMonth.Items.Insert(0, new ListItem("-Month-", "0"));


                //Bind Month
                ddlMarMonth.DataSource = months;
                // Same numbering as the birth month list, so marriage month values also start at
                // 01.
                ddlMarMonth.DataBind();
                for (int cnt = 1; cnt < ddlMarMonth.Items.Count; cnt++)
                {
                    ddlMarMonth.Items[cnt].Value = cnt.ToString().PadLeft(2, '0');
                }
                ddlMarMonth.Items.RemoveAt(0);
                ddlMarMonth.Items.Insert(0, new ListItem("-Month-", "0"));

                //Bind Year
                int maxYear = General.ConvertUTCTimeToIndianTime().AddYears(-18).Year;
                // Years run downward from the year eighteen years before the current year given by
                // ConvertUTCTimeToIndianTime, 65 entries in all. The text is the four-digit year
                // and the value its last two digits; 65 entries span less than a century, so the
                // values stay distinct. Loading a record selects by text, so the DOB year must
                // arrive as four digits.
                for (int cnt = 0; cnt < 65; cnt++)
                {
                    int year = maxYear - cnt;
                    ddlBdyear.Items.Add(new ListItem(year.ToString(), year.ToString().Substring(2, 2)));
                }

                //Bind the Departments
                ddlDepartment.DataTextField = "DepartmentName";
                ddlDepartment.DataValueField = "DepartmentID";
                ddlDepartment.DataSource = dtemp;
                ddlDepartment.DataBind();
                // Value 0 marks no department chosen, the same convention as the other lists.
                ddlDepartment.Items.Insert(0, new ListItem("-Select Department-", "0"));
                General.SetStaffDepartment(ddlDepartment);

                //Bind the Designations
                dtemp = dalAdmin.GetDesignations(0);
                ddlDesignation.DataTextField = "Designation";
                ddlDesignation.DataValueField = "DesignationID";
                ddlDesignation.DataSource = dtemp;
                ddlDesignation.DataBind();
                ddlDesignation.Items.Insert(0, new ListItem("-Select Designation-", "0"));

                // An Empcode in the query string puts the page in edit mode; the value is
                // HTML-decoded before the lookup.
                if (Request.QueryString["Empcode"] != null)
                {
                    // This inner handler writes any failure straight to the response instead of
                    // lblError, so the form still renders with whatever was filled before the
                    // error.
                    try
                    {
                        DataSet dsEmpDetail = Empadmobj.GetEmployeeDetails(System.Web.HttpUtility.HtmlDecode(Request.QueryString["Empcode"]));
                        // Table 0 holds the main record, and tables 1, 2, 3 and 5 are then read by
                        // index, so once a main row exists the dataset needs at least six tables
                        // or an index error is caught below.
                        if (dsEmpDetail !=null && dsEmpDetail.Tables[0].Rows.Count > 0)
                        {                            
                           DataRow drEmployeeDetail = dsEmpDetail.Tables[0].Rows[0];

                            lblEmpId.Value = drEmployeeDetail["EmployeeID"].ToString();
                            // A code whose first letter is T selects the first employee type
                            // option, and any other first letter selects the second; an empty code
                            // throws here and reaches the inner handler.
                            if (drEmployeeDetail["EmployeeCode"].ToString().Substring(0, 1) == "T")
                                radEmpType.Items[0].Selected = true;
                            else radEmpType.Items[1].Selected = true;

                            General objGeneral = new General();
                            // Photo lookup order: first the name EncryptPhoto produces from the
                            // employee code, then EMP_ followed by the numeric EmployeeID, and if
                            // neither file exists the imgna.gif placeholder. Existence is checked
                            // on the physical path, but the image control gets the relative URL.
                            string photoUrl = "../EmployeePhotos/" + objGeneral.EncryptPhoto(drEmployeeDetail["EmployeeCode"].ToString()) + ".jpg";
                            string photoPath = Server.MapPath("..\\EmployeePhotos") + "\\" + objGeneral.EncryptPhoto(drEmployeeDetail["EmployeeCode"].ToString()) + ".jpg";
                            if (File.Exists(photoPath))
                                Photo.Src = photoUrl;
                            else
                            {
                                photoPath = Server.MapPath("..\\EmployeePhotos") + "\\EMP_" + lblEmpId.Value + ".jpg";
                                if (File.Exists(photoPath))
                                {
                                    photoUrl = "../EmployeePhotos/EMP_" + lblEmpId.Value + ".jpg";
                                    Photo.Src = photoUrl;
                                }
                                else Photo.Src = "../Images/imgna.gif";
                            }

                            txtCode.Text = drEmployeeDetail["EmployeeCode"].ToString();
                            txtName.Text = drEmployeeDetail["EmployeeName"].ToString();
                            txtShortName.Text = drEmployeeDetail["ShortName"].ToString();
                            // Setting SelectedValue to a value missing from the list throws, which
                            // stops loading at that field and goes to the inner handler. The
                            // FindByValue or FindByText plus IndexOf pattern used for shift and
                            // others leaves nothing selected instead, because IndexOf of a missing
                            // item is -1.
                            ddlGender.SelectedValue = drEmployeeDetail["Gender"].ToString();


                            ddlshift.SelectedIndex = ddlshift.Items.IndexOf(ddlshift.Items.FindByValue(drEmployeeDetail["shiftid"].ToString()));
                            // DOB is split on / as day, month, year: day and month are matched by
                            // their two-digit values, the year by its displayed text. A DOB with
                            // fewer than three parts throws an index error.
                            string[] DOBList = drEmployeeDetail["DOB"].ToString().Split('/');
                            //Bind the Date of Birth values
                            ddlBdDate.SelectedValue = DOBList[0];
                            ddlBdMonth.SelectedValue = DOBList[1];
                            ddlBdyear.SelectedIndex = ddlBdyear.Items.IndexOf(ddlBdyear.Items.FindByText(DOBList[2]));
                            string[] DOMList = drEmployeeDetail["DOM"].ToString().Split('/');
                            // DOM carries only day and month; any value that does not split into
                            // exactly two parts leaves the marriage lists at their defaults.
                            if (DOMList.Length == 2)
                            {
                                ddlMarDay.SelectedValue = DOMList[0];
                                ddlMarMonth.SelectedValue = DOMList[1];
                            }
                            //Bind the remaining domains with the respective   values
                            if (drEmployeeDetail["MartialStatus"].ToString() == "Y")
                                radMarried.Items[0].Selected = true;
                            else radMarried.Items[1].Selected = true;

                            txtPANNO.Text = drEmployeeDetail["PAN"].ToString();
                            txtBankName.Text = drEmployeeDetail["BankName"].ToString();
                            txtBankACNo.Text = drEmployeeDetail["AccountNo"].ToString();
                            txtPFNO.Text = drEmployeeDetail["PFNo"].ToString();
                            txtAdhar.Text = drEmployeeDetail["AdharCardNo"].ToString();
                            txtIFSC.Text = drEmployeeDetail["IFSCCode"].ToString();
                            txtRTGS.Text = drEmployeeDetail["RTGSNo"].ToString();
                            //Joining date
                            dtpDOJ.Value = drEmployeeDetail["DOJ"].ToString();
                            ddlDesignation.SelectedValue = drEmployeeDetail["DesignationID"].ToString();
                            ddlDepartment.SelectedValue = drEmployeeDetail["DepartmentID"].ToString();

                            txtAddress.Text = drEmployeeDetail["CorrespondenceAddress"].ToString();
                            txtPhone.Text = drEmployeeDetail["LandLinePhone"].ToString();
                            txtMobile.Text = drEmployeeDetail["CellPhone"].ToString();
                            txtEmail.Text = drEmployeeDetail["EmailID"].ToString();
                            txtCert.Text = drEmployeeDetail["Certificates"].ToString();
                            txtDeviceId.Text = drEmployeeDetail["DeviceId"].ToString();

                            txtsscboard.Text=drEmployeeDetail["sscboard"].ToString();
                            txtsscyop.Text = drEmployeeDetail["sscyop"].ToString();
                            txtsscpercent.Text = drEmployeeDetail["sscpercent"].ToString();
                            txtinterboard.Text = drEmployeeDetail["interboard"].ToString();
                            txtinteryop.Text = drEmployeeDetail["interyop"].ToString();
                            txtinterpercent.Text = drEmployeeDetail["interpercent"].ToString();

                            //UG Qualifications
                            if (dsEmpDetail.Tables[1].Rows.Count > 0)
                            {
                                // Only the first row of table 1 fills the undergraduate fields.
                                txtDegreeQual.Text = dsEmpDetail.Tables[1].Rows[0]["DegreeQualification"].ToString();
                                txtDegreeBranch.Text = dsEmpDetail.Tables[1].Rows[0]["Branch"].ToString();
                                txtDegreeYOP.Text = dsEmpDetail.Tables[1].Rows[0]["YOP"].ToString();
                                txtDegreePercent.Text = dsEmpDetail.Tables[1].Rows[0]["Percentage"].ToString();
                                txtDegreeRemarks.Text = dsEmpDetail.Tables[1].Rows[0]["Remarks"].ToString();                               
                            }
                            //PG Qualifications    
                            if (dsEmpDetail.Tables[2].Rows.Count > 0)
                            {
                                // PG and additional qualifications become HTML tables from
                                // getQualTbl; the P or O flag chooses which client edit and delete
                                // handlers the rows call, and each div is made visible only when
                                // it has rows.
                                divPGQual.InnerHtml = getQualTbl(dsEmpDetail.Tables[2],'P');
                                divPGQual.Style.Add("display", "block");
                            }
                            //Additional Qualifications
                            if (dsEmpDetail.Tables[3].Rows.Count > 0)
                            {                             
                                divOTQual.InnerHtml = getQualTbl(dsEmpDetail.Tables[3],'O');
                                divOTQual.Style.Add("display", "block");
                            }
                          
                            //Other Details
                            if (dsEmpDetail.Tables[5].Rows.Count > 0)
                            {
                                DataRow drOtherDetails = dsEmpDetail.Tables[5].Rows[0];
                                // These lists are matched by displayed text, not value, so the
                                // stored strings must equal the option text exactly; a mismatch
                                // leaves that list with no selection.
                                ddlReligion.SelectedIndex = ddlReligion.Items.IndexOf(ddlReligion.Items.FindByText(drOtherDetails["Religion"].ToString()));
                                ddlAppointment.SelectedIndex = ddlAppointment.Items.IndexOf(ddlAppointment.Items.FindByText(drOtherDetails["Appointment"].ToString()));
                                ddlAptType.SelectedIndex = ddlAptType.Items.IndexOf(ddlAptType.Items.FindByText(drOtherDetails["AppointmentType"].ToString()));
                                ddlFType.SelectedIndex = ddlFType.Items.IndexOf(ddlFType.Items.FindByText(drOtherDetails["FacultyType"].ToString()));
                                ddlPayScale.SelectedIndex = ddlPayScale.Items.IndexOf(ddlPayScale.Items.FindByText(drOtherDetails["Payscale"].ToString()));
                                ddlSalMode.SelectedIndex = ddlSalMode.Items.IndexOf(ddlSalMode.Items.FindByText(drOtherDetails["SalaryMode"].ToString()));
                                // Blood group and category are matched by value instead of text.
                                ddlbloodgroup.SelectedIndex = ddlbloodgroup.Items.IndexOf(ddlbloodgroup.Items.FindByValue(drOtherDetails["bloodgroup"].ToString()));
                                txtemergencyno.Text = drOtherDetails["emergencyno"].ToString();
                                ddlCategory.SelectedIndex = ddlCategory.Items.IndexOf(ddlCategory.Items.FindByValue(drOtherDetails["categoryid"].ToString()));
                                // The category list is selected by categoryid, while the record's
                                // casteid is rendered in the list's title attribute.
                                ddlCategory.Attributes.Add("title", drOtherDetails["casteid"].ToString());
                            }
                        }
                    }
                    catch (Exception Expcetion)
                    {
                        // Output from Response.Write during load appears ahead of the page markup.
                        Response.Write(Expcetion.Message);
                    }
                }
            }
            catch (Exception Expcetion)
            {
                // Messages from this outer handler appear in the page's error label.
                lblError.Text = Expcetion.Message;
            }            
        }
    }

    #endregion Event Handling
    /// <summary>
    /// Builds an HTML table with nine columns: seven data columns whose values are HTML-encoded,
    /// then an edit icon and a delete icon. Each row's name attribute numbers it from 1 in table
    /// order. ch equal to P wires the PG handlers, and any other character wires the OT handlers.
    /// An empty table yields only the header row.
    /// </summary>
    public string getQualTbl(DataTable dt,char ch)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("<table class='gvStyle' cellspacing='0' cellpadding='2'><tr >");
        sb.Append("<th class='gvHeaderStyle'>S.No</th><th class='gvHeaderStyle'>Qualification</th><th class='gvHeaderStyle'>Specilization</th>");
        sb.Append("<th class='gvHeaderStyle'>Year Of Passing</th><th class='gvHeaderStyle'>Pecentage</th><th class='gvHeaderStyle'>Grade</th><th class='gvHeaderStyle'>Remarks</th><th class='gvHeaderStyle'></th><th class='gvHeaderStyle'></th></tr>");

        int i = 1;          
        foreach (DataRow dr in dt.Rows)
        {            
            // The first cell shows SlNo from the data, while the name attribute is the running
            // counter i, so the two need not match.
            sb.Append("<tr name='" + i + "'><td>" + HttpUtility.HtmlEncode(dr["SlNo"].ToString()) + "</td><td>" + HttpUtility.HtmlEncode(dr["Qualification"].ToString()) + "</td>");
            sb.Append("<td>" + HttpUtility.HtmlEncode(dr["Specialisation"].ToString()) + "</td><td>" + HttpUtility.HtmlEncode(dr["YOP"].ToString()) + "</td>");
            sb.Append("<td>" + HttpUtility.HtmlEncode(dr["Percentage"].ToString()) + "</td><td>" + HttpUtility.HtmlEncode(dr["Grade"].ToString()) + "</td>");
            sb.Append("<td>" + HttpUtility.HtmlEncode(dr["Remarks"].ToString()) + "</td>");
            if (ch == 'P')
            {
                sb.Append("<td><div class='editimage' onclick='PGQualEditOnClick(this)' ></div></td>");
                sb.Append("<td><div class='deleteimage' onclick='PGQualDeleteOnClick(this)' ></div></td></tr>");
            }
            else
            {
                sb.Append("<td><div class='editimage' onclick='OTQualEditOnClick(this)' ></div></td>");
                sb.Append("<td><div class='deleteimage' onclick='OTQualDeleteOnClick(this)' ></div></td></tr>");
            }
            i = i + 1;
        }
        sb.Append("</table>");
        return sb.ToString();
    }

    /// <summary>
    /// Inserts or Updates the Personal details of the employee 
    /// </summary>
    /// <param name="empID">Employee ID</param>
    /// <param name="empName">Employee Name</param>
    /// <param name="shortName">Employee Short Name</param>
    /// <param name="designation">Employee Designation</param>
    /// <param name="department">Employee Department</param>
    /// <param name="gender">Employee Gender</param>
    /// <param name="DOB">Date Of Birth</param>
    /// <param name="DOJ">Date Of Joining</param>
    /// <param name="address">Correspondence Address</param>
    /// <param name="photoExt">Extension of the photo filename</param>
    /// <param name="landline">Phone Number</param>
    /// <param name="mobile">Cell Number</param>
    /// <param name="email">Email ID</param>
    /// <param name="EmpCode">Employee Code</param>
    /// <returns>
    /// Returns Empty string.
    /// If new employee is inserted then "ID" is returned
    /// If an error occured then "Error Message" is returned
    /// </returns>
    /// 
    [Ajax.AjaxMethodAttribute(Ajax.HttpSessionStateRequirement.Read)]
    public string InsertUpdateEmpDetails(int empID, string emptype, string empName, string shortName, int designation, int department, string gender, string DOB, string DOJ, string address, string photoExt, string landline, string mobile, string email, string EmpCode, string Certificates, string deviceId, string MaritialStatus, string DOM, string BankName, string BankAcNo, string PanNo, string PfNo, string adharCardNo, string ifscCode, string rtgsNo,int shiftid)
    {
        // Names are upper-cased, and DOB and DOJ pass through General.DateConversion before the
        // DAL call, while DOM is passed as received. char.Parse needs emptype and gender to be
        // exactly one character; otherwise it throws back to the Ajax caller.
        empName = empName.ToUpper();
        shortName = shortName.ToUpper();
        string retVal = "";
        DOB = General.DateConversion(DOB);
        DOJ = General.DateConversion(DOJ);
        // empID is passed both as the first argument and by ref, and the ID returned to the client
        // is whatever the ref argument holds after the call. An empty return string means success;
        // any other text is returned unchanged as the error.
        retVal = Empadmobj.InsertUpdateEmployee(empID, char.Parse(emptype), empName, shortName, designation, department, char.Parse(gender), DOB, DOJ, address, photoExt, landline, mobile, email, ref empID, EmpCode, Certificates, deviceId, MaritialStatus, DOM, BankName, BankAcNo, PfNo, PanNo, adharCardNo, ifscCode, rtgsNo,shiftid);

        if (retVal == "")
        {
            string imgName = "";
            //Saving Photo Image
            if (Session["imgFileName"] != null)
            {
                // The temporary file name read from session is appended directly to the TempPhotos
                // path.
                string filepath = Server.MapPath("..\\TempPhotos" + Session["imgFileName"].ToString());
                if (File.Exists(filepath))
                {
                    General objGeneral = new General();
                    // The thumbnail is named from EncryptPhoto of the upper-cased code, the first
                    // name Page_Load tries when showing the photo.
                    string filename = objGeneral.EncryptPhoto(EmpCode.ToUpper()) + ".jpg";
                    imgName = UploadImages(filepath, filename);
                    // UploadImages returns the file name on success or an exception message on
                    // failure, and a .jpg in the result is taken as success. The ?ver= timestamp
                    // changes the URL after each upload, so the browser fetches the new image
                    // instead of a cached copy.
                    if(imgName.IndexOf(".jpg")!=-1)
                        imgName=imgName+"?ver="+General.ConvertUTCTimeToIndianTime().ToString("ddMMyyyyhhmmss");
                    // The temporary file is deleted whether or not the thumbnail was written;
                    // GenerateThumbNail has already disposed its image, which releases the hold
                    // Image.FromFile keeps on the file.
                    DeleteTempImage(filepath);
                }
                // The session entry is cleared even when the temp file was missing, so a later
                // save does not pick up a stale name.
                Session.Remove("imgFileName");
            }
            // The success result is ID~image: employee 42 with no new photo returns 42~, and after
            // a failed thumbnail the part after ~ is the error message.
            return empID.ToString() + "~" + imgName;
        }
        else
            return retVal;
    }
    /// <summary>
    /// Overwrites any existing photo of the same name: the target is deleted first, then
    /// GenerateThumbNail writes a fresh JPEG. Returns strImgName when the status is empty,
    /// otherwise the status text.
    /// </summary>
    protected string UploadImages(string filePath, string strImgName)
    {
        string strThumbPath = Server.MapPath("..\\EmployeePhotos\\" + strImgName);
        
        //Deleting already existing file
        DeleteTempImage(strThumbPath);
        //Generating the file to respective path
        string status = GenerateThumbNail(filePath, strThumbPath, System.Drawing.Imaging.ImageFormat.Jpeg);
        return status == "" ? strImgName : status;
    }
    /// <summary>
    /// The source is saved to a memory stream as JPEG and reloaded, so objImage is a decoded JPEG
    /// whatever the input format. It is then drawn stretched onto a fixed 100 by 100 ThumbNailSize
    /// canvas without keeping the aspect ratio, so a 400 by 300 photo is scaled by 0.25
    /// horizontally and about 0.33 vertically. Any exception, such as an unreadable image or an
    /// unwritable path, is caught and its message returned; an empty string means the file was
    /// written.
    /// </summary>
    public string GenerateThumbNail(string sPhysicalPath, string sThumbNailFilePath, System.Drawing.Imaging.ImageFormat oFormat)
    {
        try
        {
            using (System.Drawing.Image oldImage = System.Drawing.Image.FromFile(sPhysicalPath))
            using (System.IO.Stream oStreamImage = new System.IO.MemoryStream())
            {
                oldImage.Save(oStreamImage, System.Drawing.Imaging.ImageFormat.Jpeg);
                //Buffer image and write it to file stream
                using (System.Drawing.Image objImage = System.Drawing.Image.FromStream(oStreamImage))
                using (System.Drawing.Image thumbNailImg = new System.Drawing.Bitmap(ThumbNailSize.Width, ThumbNailSize.Height, objImage.PixelFormat))
                using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(thumbNailImg))
                {
                    // High quality compositing, smoothing and bicubic interpolation reduce
                    // artefacts when large photos are shrunk this far.
                    g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                    g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                    g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                    System.Drawing.Rectangle rect = new System.Drawing.Rectangle(0, 0, ThumbNailSize.Width, ThumbNailSize.Height);
                    g.DrawImage(objImage, rect);
                    // Written in the caller's format, which UploadImages passes as JPEG.
                    thumbNailImg.Save(sThumbNailFilePath, oFormat);
                }
            }

            return "";
        }
        catch (Exception exc)
        {
            return exc.Message;
        }

    }
    /// <summary>
    /// Deletes the file only if it exists, so a missing path does nothing; used for both temporary
    /// uploads and existing thumbnails.
    /// </summary>
    protected void DeleteTempImage(string strpath)
    {
        if (File.Exists(strpath))
            File.Delete(strpath);
    }
    /// <summary>
    /// Updates the Academic details of the employee 
    /// </summary>
    /// <param name="empID">Employee ID</param>
    /// <param name="dtQual">Qualifications of the Employee</param>
    /// <returns>
    /// Returns Empty string.
    /// If an error occured then "Error Message" is returned
    /// </returns>
    [Ajax.AjaxMethodAttribute]
    public string UpdateQualifications(int empID, string DegreeQual, string DegreeBranch, int DegreeYOP, string DegreePercent, string DegreeRemarks, string dtQual, string sscboard, int sscyop,
        string sscpercent, string interboard, int interyop, string interpercent, string expTblStr)
    {
        string status = Empadmobj.UpdateEmployeeQualifications(empID, DegreeQual, DegreeBranch, DegreeYOP, Convert.ToDouble(DegreePercent), DegreeRemarks, getDataTableByString(dtQual, empID), sscboard, sscyop, double.Parse(sscpercent), interboard,
            interyop, double.Parse(interpercent),getDataTableByString(expTblStr,empID));
        return status;
    }
    /// <summary>
    /// Updates the Working experience of the employee 
    /// </summary>
    /// <param name="empId">Employee ID</param>
    /// <param name="arrinstitute">Institutes where employee worked</param>
    /// <param name="arrexptype">Experience types (T for Teaching, otherwise Research)</param>
    /// <param name="arrfromdate">From Dates of working</param>
    /// <param name="arrtodate">To Dates of working</param>
    /// <param name="arrdesignation">Positions held</param>
    /// <returns>
    /// Returns Empty string.
    /// If an error occured then "Error Message" is returned
    /// </returns>
    [Ajax.AjaxMethodAttribute(Ajax.HttpSessionStateRequirement.ReadWrite)]
    public string UpdateExperience(int empId, string[] arrinstitute, string[] arrexptype, string[] arrfromdate, string[] arrtodate, string[] arrdesignation, string[] arrsubjectshandletd,
        string[] arrsalary, string[] arrpayscale,int serialno)
    {
        // Builds one row per index across parallel arrays; each array must be at least as long as
        // arrinstitute, or indexing throws.
        DataTable dtexp = new DataTable();
        // Column types bound the inputs: EmployeeID must fit a short and serialno a byte, 0 to
        // 255, or storing the value throws.
        dtexp.Columns.Add("EmployeeID", typeof(short));
        dtexp.Columns.Add("Experience", typeof(double));
        dtexp.Columns.Add("SubjectsHandled", typeof(string));
        dtexp.Columns.Add("Remarks", typeof(string));
        dtexp.Columns.Add("TeachingExperience", typeof(string));
        dtexp.Columns.Add("ResearchExperience", typeof(string));
        dtexp.Columns.Add("serialno",typeof(byte));
        dtexp.Columns.Add("salary", typeof(double));
        dtexp.Columns.Add("payscale", typeof(string));
        dtexp.Columns.Add("designation",typeof(string));
        dtexp.Columns.Add("periodfrom",typeof(DateTime));
        dtexp.Columns.Add("periodto",typeof(DateTime));

        for (int i = 0; i < arrinstitute.Length; i++)
        {
            // Dates are converted in place, so the arrays hold the converted strings afterwards,
            // and those same strings are stored in periodfrom and periodto.
            arrfromdate[i] = General.DateConversion(arrfromdate[i]);
            arrtodate[i] = General.DateConversion(arrtodate[i]);
            // Experience in years is total days divided by 365, rounded to one decimal: 730 days
            // gives 2.0, and 500 days gives 1.37, so 1.4. A to-date earlier than the from-date
            // gives a negative value.
            TimeSpan ts = Convert.ToDateTime(arrtodate[i]) - Convert.ToDateTime(arrfromdate[i]);
            DataRow dr = dtexp.NewRow();
            dr["EmployeeID"] = empId;
            dr["SubjectsHandled"] = arrsubjectshandletd[i];
            // The institute name is stored under remarks; DataRow lookup falls back to a
            // case-insensitive match, so it lands in the Remarks column.
            dr["remarks"] = arrinstitute[i];
            // Only the code T counts as teaching; any other code fills ResearchExperience, leaving
            // the other column DBNull. FillExperienceDetails reads these two columns back to
            // choose the label.
            if (arrexptype[i] == "T") dr["TeachingExperience"] = Math.Round(ts.TotalDays / 365,1);
            else dr["ResearchExperience"] = Math.Round(ts.TotalDays / 365, 1);
            // Every row gets the same serialno, the one passed for this save.
            dr["serialno"] = serialno;
            // An empty salary leaves the column DBNull; any other text must parse as a number to
            // be stored in the double column.
            if(arrsalary[i] != "") dr["salary"] = arrsalary[i];
            dr["payscale"] = arrpayscale[i];
            dr["designation"] = arrdesignation[i];
            dr["periodfrom"] = arrfromdate[i];
            dr["periodto"] = arrtodate[i];

            dtexp.Rows.Add(dr);        
        }
        string status = Empadmobj.UpdateEmployeeExperience(empId, dtexp, serialno);
        // The pending photo name in session is cleared here as well.
        Session.Remove("imgFileName");
        return status;
    }
    /// <summary>
    /// Updates the Other Details of the employee 
    /// </summary>
    /// <param name="empId">Employee ID</param>
    /// <param name="religion">Religious of the employee</param>
    /// <param name="category">Social category of the employee</param>
    /// <param name="appointment">Appointment of the employee</param>
    /// <param name="payScale">Payscale of the employee</param>
    /// <param name="salaryMode">Mode of payment</param>
    /// <returns>
    /// Returns Empty string.
    /// If an error occured then "Error Message" is returned
    /// </returns>
    [Ajax.AjaxMethodAttribute]
    public string UpdateEmployeeOtherDetails(int empId, string religion, int category, string appointment, string appointmentType, string facultyType, string payScale, string salaryMode,string bloodgroup,string emergencycontactno,int casteid)
    {
        // Passes the values straight to the DAL without conversion and returns its status string
        // unchanged.
        string status = Empadmobj.UpdateEmployeeOtherDetails(empId, religion, category, appointment, appointmentType, facultyType, payScale, salaryMode, bloodgroup,emergencycontactno, casteid);
        return status;
    }
    /// <summary>
    /// Updates the Family Details of the employee 
    /// </summary>
    /// <param name="empid">Employee Id</param>
    /// <param name="arrmembername">Family member names</param>
    /// <param name="arrrelation">Relations</param>
    /// <param name="arrage">Ages</param>
    /// <param name="arrdob">Dates of Birth</param>
    /// <returns>
    /// Returns Empty string.
    /// If an error occured then "Error Message" is returned
    /// </returns>
    [Ajax.AjaxMethodAttribute]
    public string UpdateEmployeeFamilyDetails(int empid, string[] arrmembername, string[] arrrelation, string[] arrage, string[] arrinsurancename, string[] arrinsuranceno, string[] arraadhar, string[] arrdob,int serialno)
    {
        // Builds one row per family member across parallel arrays indexed by arrmembername, all
        // sharing empid and serialno. relation is a char column, so each relation code must be a
        // single character, and the age text must parse as a number.
        DataTable dttbl = new DataTable();
        dttbl.Columns.Add("employeeid",typeof(short));
        dttbl.Columns.Add("serialno", typeof(byte));
        dttbl.Columns.Add("membername", typeof(string));
        dttbl.Columns.Add("relation", typeof(char));
        dttbl.Columns.Add("age", typeof(double));
        dttbl.Columns.Add("insurancename", typeof(string));
        dttbl.Columns.Add("insuranceno", typeof(string));
        dttbl.Columns.Add("aadhar", typeof(string));
        dttbl.Columns.Add("dob", typeof(DateTime));
        
        for (int i = 0; i < arrmembername.Length; i++)
        {
            DataRow dr = dttbl.NewRow();
            dr["employeeid"] = empid;
            dr["serialno"] = serialno;
            dr["membername"] = arrmembername[i];
            dr["relation"] = arrrelation[i];
            dr["age"] = arrage[i];
            dr["insurancename"] = arrinsurancename[i];
            dr["insuranceno"] = arrinsuranceno[i];
            dr["aadhar"] = arraadhar[i];
            // An empty date of birth leaves dob as DBNull; otherwise the text from
            // General.DateConversion must parse as a DateTime.
            if(arrdob[i] != "")
            dr["dob"] = General.DateConversion(arrdob[i]);
            dttbl.Rows.Add(dr);
        }      
        Empadmobj = new CAPEmpDAL();
        return Empadmobj.UpdateEmployeeFamilyDetails(empid, dttbl, serialno);
    }

    /// <summary>
    /// Parses the client's qualification string: rows are separated by ~ and fields by /, in the
    /// order SlNo, Qualification, Specialisation, YOP, Percentage, Grade, Remarks. The loop stops
    /// one short of the last segment, so every row, the last one included, must end with ~, and
    /// text after the final ~ is ignored. For example 1/MSc/Physics//72/A/none~ gives one row with
    /// SlNo 1, YOP 0 and Percentage 72. A / inside a field shifts the later columns, and fewer than
    /// seven fields throws.
    /// </summary>
    private DataTable getDataTableByString(string dtQual,int EID)
    {              
        DataTable dtQualifi = new DataTable();
        dtQualifi.Columns.Add("SlNo", System.Type.GetType("System.Int32"));
        dtQualifi.Columns.Add("EmployeeID", System.Type.GetType("System.Int32"));
        dtQualifi.Columns.Add("Qualification", System.Type.GetType("System.String"));
        dtQualifi.Columns.Add("Specialisation", System.Type.GetType("System.String"));
        dtQualifi.Columns.Add("YOP", System.Type.GetType("System.Int32"));
        dtQualifi.Columns.Add("Percentage", System.Type.GetType("System.String"));
        dtQualifi.Columns.Add("Grade", System.Type.GetType("System.String"));
        dtQualifi.Columns.Add("Remarks", System.Type.GetType("System.String"));
        // An empty string returns the table with its columns but no rows.
        if (dtQual != "")
        {
            string[] arrRow = dtQual.Split('~');
            for (int n = 0; n < arrRow.Length-1; n++)
            {
                string[] arrCol = arrRow[n].Split('/');
                DataRow drtmp = dtQualifi.NewRow();
                drtmp["SlNo"] = int.Parse(arrCol[0]);
                drtmp["EmployeeID"] = EID;
                drtmp["Qualification"] = arrCol[1];
                drtmp["Specialisation"] = arrCol[2];
                // An empty YOP becomes 0, while an empty Percentage is left DBNull.
                if (arrCol[3] != "")
                    drtmp["YOP"] = int.Parse(arrCol[3]);
                else
                    drtmp["YOP"] = 0;
                if (arrCol[4] != "")
                    drtmp["Percentage"] = arrCol[4];
                drtmp["Grade"] = arrCol[5];
                drtmp["Remarks"] = arrCol[6];
                dtQualifi.Rows.Add(drtmp);
            }
        }
        return dtQualifi;
    }
    /// <summary>
    /// Deletes the employee record 
    /// </summary>
    /// <param name="EmployeeId">Employee ID</param>
    /// <param name="tType">Tteaching or Non Teaching employee</param>
    /// <param name="resignationDate">Date of resignation</param>
    /// <returns>Returns the status message of the deletion</returns>
    [Ajax.AjaxMethodAttribute]
    public string DeleteEmployee(int EmployeeId, string tType,string resignationDate)
    {
        // resignationDate is converted only when non-empty, so an empty string reaches the DAL
        // unchanged; tType and the DAL's result pass through as given.
        Empadmobj = new CAPEmpDAL();
        if (resignationDate!=string.Empty)
        {
            resignationDate = General.DateConversion(resignationDate);
        }
        return Empadmobj.DeleteEmployee(EmployeeId, tType,resignationDate);
        
    }

    /// <summary>
    /// Returns only tr markup with no table element, ready to insert into an existing table; the
    /// result is an empty string when the DAL returns null or no rows. Text cells are HTML-encoded.
    /// </summary>
    [Ajax.AjaxMethodAttribute]
    public string FillExperienceDetails(string employeecode)
    {
        StringBuilder strbld = new StringBuilder();
        Empadmobj = new CAPEmpDAL();

        DataTable dttbl = Empadmobj.GetEmployeeExperienceDetails(employeecode);
        if (dttbl != null && dttbl.Rows.Count > 0)
        {
            foreach (DataRow dr in dttbl.Rows)
            {
                // A null experience column becomes -1, so it never counts as positive.
                double tExp = dr["TeachingExperience"] != DBNull.Value ? Convert.ToDouble(dr["TeachingExperience"]): -1;
                double rExp = dr["ResearchExperience"] != DBNull.Value ? Convert.ToDouble(dr["ResearchExperience"]) : -1;
              
                // A row is labelled Teaching only when its teaching experience is above zero; zero
                // or null shows as Research. The name attribute carries the T or R code that
                // UpdateExperience expects back, and serialno goes into the edit and delete
                // handlers to identify the row.
                strbld.Append("<tr><td align='left'>" + HttpUtility.HtmlEncode(dr["remarks"].ToString()) + "</td><td align='left' name='" + (tExp > 0 ? "T" : "R")+"'>" + (tExp > 0 ? "Teaching" : "Research") + "</td><td align='center'>" + HttpUtility.HtmlEncode(dr["periodfrom"].ToString()) + "</td><td align='center'>" + HttpUtility.HtmlEncode(dr["periodto"].ToString())
                    + "</td><td align='left'>" + HttpUtility.HtmlEncode(dr["designation"].ToString())+"</td><td align='left'>" + HttpUtility.HtmlEncode(dr["SubjectsHandled"].ToString()) + "</td><td align='right'>" + HttpUtility.HtmlEncode(dr["salary"].ToString()) 
                    + "</td><td align='left'>" + HttpUtility.HtmlEncode(dr["payscale"].ToString())
                    + "</td><td align='center' nowrap='nowrap'><div class='editimage' style='float:left' onclick='showExperienceDialog(" + dr["serialno"].ToString() + ",this)'></div><div style='float:left;width:10px'></div><div style='float:left' class='deleteimage' onclick='onEmployeeExperienceDeleteClick(" + dr["serialno"].ToString() + ",this)'></div></td></tr>");
            }

        }
        return strbld.ToString();
    }

    /// <summary>
    /// Builds rows the same way as FillExperienceDetails: the relation code goes in the name
    /// attribute, relationname is shown, and serialno is placed in the edit and delete handlers.
    /// </summary>
    [Ajax.AjaxMethodAttribute]
    public string FillFamilyDetails(string employeecode)
    {
        StringBuilder strbld = new StringBuilder();
        Empadmobj = new CAPEmpDAL();

        DataTable dttbl = Empadmobj.GetEmployeeFamilyDetails(employeecode);
        if (dttbl != null && dttbl.Rows.Count > 0)
        {
            foreach (DataRow dr in dttbl.Rows)
            {
                strbld.Append("<tr><td align='left'>" + HttpUtility.HtmlEncode(dr["membername"].ToString()) + "</td><td align='left' name='" + HttpUtility.HtmlEncode(dr["relation"].ToString()) + "'>" + HttpUtility.HtmlEncode(dr["relationname"].ToString()) + "</td><td align='center'>" + HttpUtility.HtmlEncode(dr["dob"].ToString()) + "</td><td align='center'>" + HttpUtility.HtmlEncode(dr["age"].ToString())
                    + "</td><td align='left'>" + HttpUtility.HtmlEncode(dr["aadhar"].ToString()) + "</td><td align='left'>" + HttpUtility.HtmlEncode(dr["insurancename"].ToString()) +"</td><td align='left'>" + HttpUtility.HtmlEncode(dr["insuranceno"].ToString())
                    + "</td><td align='center' nowrap='nowrap'><div class='editimage' style='float:left' onclick='showFamilyMemberDialog(" + dr["serialno"].ToString() + ",this)'></div><div style='float:left;width:10px'></div><div style='float:left' class='deleteimage' onclick='onEmployeeFamilyMemberDeleteClick(" + dr["serialno"].ToString() + ",this)'></div></td></tr>");
            }
        }
        return strbld.ToString();
    }


    #region ExperienceDetailsGridview
    /// <summary>
    /// Removes one experience entry, identified by employee ID and serial number, and returns the
    /// DAL's status.
    /// </summary>
    [Ajax.AjaxMethodAttribute]
    public string DeleteEmployee_Experience(int employeeid,int serialno)
    {
        Empadmobj = new CAPEmpDAL();
        return Empadmobj.DeleteEmployeeExperience(employeeid, serialno);
    }

    #endregion Experiencedetailsgridview

    #region FamilyMembersDiv

    #region FamilyMemberGridView

    /// <summary>
    /// Removes one family member, identified by employee ID and serial number, and returns the
    /// DAL's status.
    /// </summary>
    [Ajax.AjaxMethodAttribute]
    public string DeleteEmployee_FamilyMember(int employeeid, int serialno)
    {
        Empadmobj = new CAPEmpDAL();
        return Empadmobj.DeleteEmployeeFamilyMember(employeeid, serialno);
    }

    /// <summary>
    /// Returns a complete select element with id ddlcaste listing what GetCastes returns for
    /// parentid, headed by a -Select- option with value 0. With no rows, only that placeholder is
    /// returned. Option values and text are HTML-encoded.
    /// </summary>
    [Ajax.AjaxMethodAttribute]
    public string LoadCastes(int parentid)
    {
        NsCAPDAL.CAPAdminDAL dalAdmin = new CAPAdminDAL();
        StringBuilder strbld = new StringBuilder();
        DataTable dttbl = dalAdmin.GetCastes(parentid);
        strbld.Append("<select id='ddlcaste'><option value='0'>-Select-</option>");
        foreach (DataRow dr in dttbl.Rows)
        {
            strbld.Append("<option value='" + HttpUtility.HtmlEncode(dr["CasteId"].ToString()) + "'>" + HttpUtility.HtmlEncode(dr["CasteName"].ToString()) + "</option>");       
        }
        strbld.Append("</select>");
        return strbld.ToString();     
    }
    #endregion FamilyMemberGridView;
    #endregion FamilyMembersDiv;

    #region Checklist
    /// <summary>
    /// Returns the checklist markup from General.LoadEmployeeCheckList for this employee, passing
    /// false as its second argument.
    /// </summary>
    [Ajax.AjaxMethodAttribute]
    public string LoadCheckList(int employeeid)
    {
        General obj = new General();
        return obj.LoadEmployeeCheckList(employeeid, false); 
    }

    /// <summary>
    /// Forwards the employee's checklist ids, dates, types and file details, given as parallel
    /// arrays, to General.EmployeeCheckListSave and returns its result unchanged.
    /// </summary>
    [Ajax.AjaxMethodAttribute]
    public string SaveEmployeeCheckList(int EmployeeId, int[] CIds, string[] Dates, string[] Types,string empName, string[] arrCheckList, string[] arrfilename, string[] arrmode)
    {
        General objGen = new General();
        string result = objGen.EmployeeCheckListSave(EmployeeId, CIds, Dates, Types,empName, arrCheckList, arrfilename,arrmode);
        return result; 
    }
    #endregion Checklist

}    
