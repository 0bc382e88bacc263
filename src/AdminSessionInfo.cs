/*
 * Keeps the current admin's profile in the ASP.NET session of the request. GenerateSessionData
 * loads one admin record by ID and stores its ID, email, name and rights value under separate
 * keys, then stores the whole DataSet. The read properties check UserData first and return
 * defaults (0, empty string, 3) while nothing is stored, so their values mean something only after
 * GenerateSessionData has run in the same session.
 */
using System.Data;
using System.Web;
using System.Web.SessionState;

using CandidateApp.DataAccess;

public class AdminSessionInfo
{
    private const string USERDATA = "UserData";
    private const string ADMINID = "AdminID";
    private const string EMAIL = "Email";
    private const string ADMINNAME = "AdminName";
    private const string RIGHTSID = "RightsID";

    private static HttpSessionState Session
    {
        get { return HttpContext.Current.Session; }
    }

    public static DataSet UserData
    {
        get
        {
            // Any exception here, such as no current HttpContext or a stored value that is not a
            // DataSet, yields null, which every other property treats as no stored data.
            try
            {
                return (DataSet)Session[USERDATA];
            }
            catch
            {
                return null;
            }
        }
    }

    public static int AdminID
    {
        get
        {
            if (UserData == null)
                return 0;

            // The unboxing cast works because GenerateSessionData stores an int under this key.
            return (int)Session[ADMINID];
        }
    }

    public static string AdminName
    {
        get
        {
            if (UserData == null)
                return "";

            return Session[ADMINNAME].ToString();
        }
    }

    public static string Email
    {
        get
        {
            if (UserData == null)
                return "";

            return Session[EMAIL].ToString();
        }
    }

    public static int RightsID
    {
        get
        {
            // The fallback here is 3, unlike the 0 that AdminID returns.
            if (UserData == null)
                return 3;

            return (int)Session[RIGHTSID];
        }
    }

    /// <summary>
    /// Reads only the first row of the first table; an empty result throws before any value is
    /// stored. UserData is stored last, so the other keys are always set when it is.
    /// </summary>
    public static void GenerateSessionData(int adminID)
    {
        AdminUsers adminUsers = new AdminUsers();

        DataSet ds = adminUsers.GetAdminUserByID(adminID);

        Session[ADMINID] = int.Parse(ds.Tables[0].Rows[0]["adminID"].ToString());
        Session[EMAIL] = ds.Tables[0].Rows[0]["email"].ToString();
        Session[ADMINNAME] = ds.Tables[0].Rows[0]["name"].ToString();
        Session[RIGHTSID] = int.Parse(ds.Tables[0].Rows[0]["rightsID"].ToString());
        Session[USERDATA] = ds;
    }
}
