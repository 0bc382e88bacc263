using System;
using System.Data;
using System.Net;
using System.Net.Mail;
using CandidateApp.DataAccess;

namespace CandidateApp.Web
{
    public static class Utilities
    {
        /// <summary>
        /// visaStatus holds one code, "1" to "5", in the order H1B, USC, GC, OPT, CPT; any other
        /// value gives "".
        /// </summary>
        public static string GetVisaStatus(string visaStatus)
        {
            switch (visaStatus)
            {
                case "1": return "H1B";
                case "2": return "USC";
                case "3": return "GC";
                case "4": return "OPT";
                case "5": return "CPT";
                default: return "";
            }
        }

        /// <summary>
        /// Sends an HTML mail to the comma-separated addresses in "to" through the server of the
        /// mail server settings row.
        /// </summary>
        public static void SendEmail(string from, string to, string subject, string body)
        {
            DataRow server = new GeneralDataAccess().GetEmailServerDetails().Tables[0].Rows[0];
            using (MailMessage message = new MailMessage())
            using (SmtpClient client = new SmtpClient(server["serverName"].ToString(), Convert.ToInt32(server["port"])))
            {
                message.From = new MailAddress(from);
                foreach (string address in to.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                    message.To.Add(address.Trim());
                message.Subject = subject;
                message.Body = body;
                message.IsBodyHtml = true;
                client.EnableSsl = Convert.ToBoolean(server["isSSL"]);
                client.Credentials = new NetworkCredential(server["authEmail"].ToString(), server["authPassword"].ToString());
                client.Send(message);
            }
        }
    }
}
