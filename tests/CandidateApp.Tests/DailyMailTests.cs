/*
 * Tests SendDailyMail through reflection on its singleton. InitTimer runs in a fresh AppDomain,
 * and the test then checks that the private timer field holds a Timer. The mail test makes tagged
 * candidates, vendors and a manager, and calls the private DailyMailSend directly. It then reads
 * the mails it added to the mail folder as text and checks recipients, HTML escaping and visa
 * labels.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Reflection;
using System.Threading;
using CandidateApp.DataAccess;
using Xunit;

public class DailyMailTests
{
    private static object Field(string name)
    {
        // Reads a private instance field of the singleton by name.
        return typeof(SendDailyMail).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(SendDailyMail.Instance());
    }

    private static void InitTimerAndCheck()
    {
        SendDailyMail.Instance().InitTimer();
        // The exception is thrown inside the other domain and fails the test through DoCallBack.
        if (!(Field("_dailyMailTimer") is Timer))
            throw new Exception("InitTimer left the daily mail unarmed");
    }

    [Fact]
    public void InitTimerArmsTheDailyMail()
    {
        // A fresh domain: under Mono, System.Web's first use moves ConfigurationManager away from App.config.
        AppDomain domain = AppDomain.CreateDomain("InitTimer", null, AppDomain.CurrentDomain.SetupInformation);
        try
        {
            // Runs in the new domain, with its own copy of the singleton and of the configuration.
            domain.DoCallBack(InitTimerAndCheck);
        }
        finally
        {
            AppDomain.Unload(domain);
        }
    }

    [Fact]
    public void DailyMailSendsTheHotListToActiveVendorsAndTheNewlyAvailableToManagers()
    {
        // Sent mails land as files in this folder, and the test reads them back.
        string tag = Db.Unique("mail"), newMail = "/tmp/candidateapp/mail/new";
        var candidates = new CandidateDetails();
        // "Hot<b>" checks escaping: the mail must show it as Hot&lt;b&gt;.
        candidates.CandidateDetailsInsert("Hot<b>", tag, "hot@example.test", "", "555-0100", "", "", "Austin", "US", 3, 0, "", false, "", true,
            "", "", "3", "", "C#", true, DateTime.MaxValue, true, 1);
        candidates.CandidateDetailsInsert("Soon", tag, "soon@example.test", "", "555-0200", "", "", "Denver", "US", 3, 0, "", false, "", false,
            "", "", "4", "", "Go", false, DateTime.Today.AddDays(2), true, 1);
        var vendor = new Vendor();
        vendor.VendorInsert(tag, "Jo", "", tag + "-active@example.test", "", "", false, "", "", true, 1);
        vendor.VendorInsert(tag, "Al", "", tag + "-inactive@example.test", "", "", false, "", "", false, 1);
        new AdminUsers().AdminUserInsert(tag, tag + "-manager@example.test", "pw", true, false, 2, 1);
        // Files already there are set aside, so only this run's mails are counted.
        string[] before = Directory.Exists(newMail) ? Directory.GetFiles(newMail) : new string[0];

        typeof(SendDailyMail).GetMethod("DailyMailSend", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(SendDailyMail.Instance(), null);

        var mails = Directory.GetFiles(newMail).Except(before).Select(File.ReadAllText).ToList();
        // One hot list and one newly-available mail: two in all.
        Assert.Equal(2, mails.Count);
        string hotList = mails.Single(m => m.Contains("Subject: Hotlist "));
        Assert.Contains(tag + "-active@example.test", hotList);
        Assert.DoesNotContain(tag + "-inactive@example.test", hotList);
        Assert.Contains("Hot&lt;b&gt; " + tag + "</td>", hotList);
        // Visa code "3" shows as GC and a true flag as Yes.
        Assert.Contains("<td valign='top' style='text-align:center;'>GC</td>", hotList);
        Assert.Contains("<td valign='top' style='text-align:center;'>Yes</td>", hotList);
        Assert.DoesNotContain("Soon " + tag, hotList);

        string available = mails.Single(m => m.Contains("Subject: Newly Available "));
        Assert.Contains(tag + "-manager@example.test", available);
        Assert.Contains("Soon " + tag, available);
        // Visa code "4" shows as OPT.
        Assert.Contains("OPT", available);
        Assert.DoesNotContain("Hot&lt;b&gt; " + tag, available);
    }
}
