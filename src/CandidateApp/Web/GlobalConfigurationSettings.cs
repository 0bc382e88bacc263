/*
 * Reads connection, directory, email and site settings from the application's configuration once
 * and exposes them as static strings for the rest of the app.
 */
using System.Web;
using System.Configuration;

namespace CandidateApp.Web
{
    public static class GlobalConfigurationSettings
    {
        /// <summary>
        /// Runs with the other initializers on first use of the class; if the connectionstring
        /// entry is absent, ToString throws and the type fails to initialize.
        /// </summary>
        public static string ConnectionString = System.Configuration.ConfigurationManager.ConnectionStrings["connectionstring"].ToString();
        /// <summary>
        /// AppSettings yields null for a missing key, so these fields can be null rather than
        /// empty.
        /// </summary>
        public static string JQFileUploadFolderPath = System.Configuration.ConfigurationManager.AppSettings["jqfileuploadfolderpath"];
        public static string ResumeFileDirectory = System.Configuration.ConfigurationManager.AppSettings["resumefiledirectory"];
        public static string VisaFileDirectory = System.Configuration.ConfigurationManager.AppSettings["visafiledirectory"];
        public static string ImportDirectory = System.Configuration.ConfigurationManager.AppSettings["importdirectory"];
        public static string ImportResumeDirectory = System.Configuration.ConfigurationManager.AppSettings["importResumeDirectory"];
        public static string ImportVisaDirectory = System.Configuration.ConfigurationManager.AppSettings["importVisaDirectory"];
        public static string FromEmail = System.Configuration.ConfigurationManager.AppSettings["fromEmail"];
        public static string ToEmail = System.Configuration.ConfigurationManager.AppSettings["toEmail"];
        public static string SMTPHOST = System.Configuration.ConfigurationManager.AppSettings["SMTPHOST"];
        /// <summary>
        /// Held as raw text; callers convert it to a flag themselves.
        /// </summary>
        public static string EmailSSL = System.Configuration.ConfigurationManager.AppSettings["EmailSSL"];
        public static string LiveUrl = System.Configuration.ConfigurationManager.AppSettings["liveUrl"];
    }
}
