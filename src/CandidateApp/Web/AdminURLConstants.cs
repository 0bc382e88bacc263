/// <summary>
/// Summary description for AdminURLConstants
/// </summary>
namespace CandidateApp.Web
{
    /// <summary>
    /// Query-string key names for admin pages, held in public static fields rather than constants,
    /// so any code can reassign them.
    /// </summary>
    public static class AdminURLConstants
    {
        public static string APPID = "appid";
        public static string IsAdd = "isadd";
        public static string IsUpdate = "isUpdate";
        public static string APPIDS = "appids";
        public static string VID = "vid";
        public static string ADMINID = "adminid";
        public static string JOBID = "jobid";
    }

}
