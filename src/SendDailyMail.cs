/*
 * Sends two daily HTML mails from one singleton: a hotlist of candidates to active vendors, and a
 * list of newly available candidates to managers. InitTimer checks the DailyMailSend app setting
 * and creates a System.Threading.Timer at most once. The first run happens one full interval after
 * that call, not at startup. Each run pauses the timer, builds table rows from a dataset with
 * hotlist_inner_template, places them into an HTML template file under "mailtemplates", sends the
 * mail and then re-arms the timer.
 */
using CandidateApp.DataAccess;
using CandidateApp.Web;
using System.Data;
using System.Threading;
using System.Web.Hosting;
using System.Configuration;
using System;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Web;
using System.Web.UI.WebControls;
using NLog;
public class SendDailyMail
{

    private Timer _dailyMailTimer;
    /// <summary>
    /// 24 * 60 * 60 * 1000 = 86,400,000 ms. It counts from the last arming of the timer, not from a
    /// clock time.
    /// </summary>
    private int _dailyMailInterval = 86400000; // Every day(24 hour in milisec)
    private static SendDailyMail _instance = new SendDailyMail();
    private NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
    public SendDailyMail()
    {
    }
    public static SendDailyMail Instance()
    {
        return _instance;
    }
    public void InitTimer()
    {
        // A missing key makes ToString throw NullReferenceException, and a value that is not a
        // boolean string makes Convert throw FormatException; the app setting must hold "true" or
        // "false".
        if (!Convert.ToBoolean(ConfigurationManager.AppSettings["DailyMailSend"].ToString()))
            return;
        // The null check means repeated calls keep the first timer instead of stacking callbacks.
        if (_dailyMailTimer == null)
        {
            // The due time equals the period, so nothing is sent until a day has passed.
            _dailyMailTimer = new Timer(DailyMailTimerHandler, null, _dailyMailInterval, _dailyMailInterval);
        }
    }
    private void DailyMailTimerHandler(Object state)
    {

        // Stopping the timer before sending keeps a slow run from overlapping the next callback.
        _dailyMailTimer.Change(Timeout.Infinite, Timeout.Infinite);

        DailyMailSend();
        // DailyMailSend catches its own exceptions, so the timer is re-armed after failed runs as
        // well. Each cycle then starts when the previous send ends, so sends drift later by their
        // own duration.
        _dailyMailTimer.Change(_dailyMailInterval, _dailyMailInterval);

    }
    private void DailyMailSend()
    {
        try
        {
            //get hot list candidate
            var result = new CandidateDetails().GetHotListEmailCandidate();
            string candidateList = string.Empty;
            foreach (DataRow row in result.Tables[0].Rows)
            {
                //Candidate name/id, skills, Contact, Email, location, relocate, H1B/USC/GC/OPT/CPT
                bool IsRelocate = false;
                // bool.TryParse accepts "True" or "False" in any case; anything else leaves false,
                // which is shown as "No".
                bool.TryParse(row["isRelocate"].ToString(), out IsRelocate);
                // The arguments fill {0} to {6} in order: name, skills, phone, mailto link,
                // location, Yes or No for relocation, and visa text from Utilities.GetVisaStatus.
                // Row values are HTML-encoded before they go into the markup.
                candidateList += string.Format(hotlist_inner_template, HttpUtility.HtmlEncode(row["fullName"].ToString()),
                                                                        HttpUtility.HtmlEncode(row["skills"].ToString()),
                                                                        HttpUtility.HtmlEncode(row["mobilePhone"].ToString()),
                                                                         "<a href='mailto:" + HttpUtility.HtmlEncode(row["email"].ToString()) + "'>" + HttpUtility.HtmlEncode(row["email"].ToString()) + "</a>",
                                                                        HttpUtility.HtmlEncode(row["location"].ToString()),
                                                                        IsRelocate == false ? "No" : "Yes",
                                                                        Utilities.GetVisaStatus(row["visaStatus"].ToString())
                                                                       );
            }
            //start hotlist
            using (StreamReader sr = new StreamReader(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "mailtemplates", "hotlist.html")))
            {
                string hotlistBody = sr.ReadToEnd();
                // The placeholder must match the template text exactly, spelling included, because
                // Replace is case-sensitive.
                hotlistBody = hotlistBody.Replace("{{CANDIATELIST}}", candidateList);
                long totalRecords = 0;
                // All filter arguments are empty or zero; the active filter is applied below in
                // memory.
                var vendors = new Vendor().GetVendorDisplayList("", "", "", "", false, false, 0, 0, "modifiedDate", false, out totalRecords);
                //get active vendors email id to send
                // Recipients are joined into one comma-separated address string for a single send.
                string vendorEmails = string.Join(",", (from item in vendors.Tables[0].Rows.Cast<DataRow>() where item["isActive"].ToString().ToLower() == "true" select item["email"]).ToArray());
                // The subject date uses the server's short date format.
                Utilities.SendEmail(GlobalConfigurationSettings.FromEmail, vendorEmails, "Hotlist " + DateTime.Now.ToShortDateString(), hotlistBody);

             


            //availble from
            result = new CandidateDetails().GetAvailableFromCandidateDetails();
            // Clearing the list keeps hotlist rows out of the second mail.
            candidateList = string.Empty;
            foreach (DataRow row in result.Tables[0].Rows)
            {
                //Candidate name/id, skills, Contact, Email, location, relocate, H1B/USC/GC/OPT/CPT
                bool IsRelocate = false;
                bool.TryParse(row["isRelocate"].ToString(), out IsRelocate);
                candidateList += string.Format(hotlist_inner_template, HttpUtility.HtmlEncode(row["fullName"].ToString()),
                                                                        HttpUtility.HtmlEncode(row["skills"].ToString()),
                                                                        HttpUtility.HtmlEncode(row["mobilePhone"].ToString()),
                                                                         "<a href='mailto:" + HttpUtility.HtmlEncode(row["email"].ToString()) + "'>" + HttpUtility.HtmlEncode(row["email"].ToString()) + "</a>",
                                                                        HttpUtility.HtmlEncode(row["location"].ToString()),
                                                                         IsRelocate == false ? "No" : "Yes",
                                                                        Utilities.GetVisaStatus(row["visaStatus"].ToString())
                                                                       );
            }
            using (StreamReader sr1 = new StreamReader(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "mailtemplates", "availableFromCandidateList.html")))
            {
                string availableFromBody = sr1.ReadToEnd();
                availableFromBody = availableFromBody.Replace("{{CANDIATELIST}}", candidateList);
                // The recipients here come from the admin users table, not from the vendor list.
                var managers = new AdminUsers().GetAdminUserManagerUser();
                //get admin users email id to send
                // Every manager row returned is mailed, with no active filter.
                string managerEmails = string.Join(",", (from item in managers.Tables[0].Rows.Cast<DataRow>() select item["email"]).ToArray());
                Utilities.SendEmail(GlobalConfigurationSettings.FromEmail, managerEmails, "Newly Available " + DateTime.Now.ToShortDateString(), availableFromBody);

            }

              }
        }
        catch (Exception ex)
        {

            // Only the message is logged. A failure in the hotlist stage also skips the
            // available-candidates mail, because both are inside this one try.
            logger.Log(LogLevel.Error, "{0}({1}) - {2}", "SendDailyMail", "DailyMailSend", ex.Message);
        }
    }
    /// <summary>
    /// Placeholders {0} to {6} are filled by string.Format, so any literal braces added to this
    /// template must be doubled.
    /// </summary>
    private static string hotlist_inner_template = @"<tr><td valign='top' style='text-align:center;'>{0}</td>
                                        <td valign='top' style='text-align:center;'>{1}</td>
                                        <td valign='top' style='text-align:center;'>{2}</td>
                                        <td valign='top' style='text-align:center;'>{3}</td>
                                        <td valign='top' style='text-align:center;'>{4}</td>
                                        <td valign='top' style='text-align:center;'>{5}</td>
                                        <td valign='top' style='text-align:center;'>{6}</td>
                                        </tr>";
}
