/*
 * Tests AdminUsers against the shared database, along with AdminSessionInfo and the sign-in check
 * of AdminPageBase. Each test makes its rows with Db.Unique names, so earlier runs' rows never
 * match its searches. The session and page tests first call NewRequest, which builds a request
 * with an empty session and makes it HttpContext.Current. xUnit makes a new instance for each test
 * and calls Dispose after it, so each test starts with no current request.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.SessionState;
using CandidateApp.DataAccess;
using CandidateApp.Web;
using Xunit;

public class AdminTests : IDisposable
{
    /// <summary>
    /// A new instance for each test, since xUnit builds the class again for every test.
    /// </summary>
    private readonly AdminUsers adminUsers = new AdminUsers();

    /// <summary>
    /// Adds nothing, so ProcessRequest runs only what AdminPageBase itself does.
    /// </summary>
    private class AdminPage : AdminPageBase
    {
    }

    /// <summary>
    /// A request with session state in an application rooted at the test folder, as the site's host
    /// makes one.
    /// </summary>
    private static HttpContext NewRequest()
    {
        // Read the settings first: under Mono, System.Web's first use moves ConfigurationManager away from App.config.
        string unused = GlobalConfigurationSettings.ConnectionString;
        // These three domain values must be in place before the HttpContext below is built, as
        // they give the request its application root of "/" in the test output folder.
        AppDomain.CurrentDomain.SetData(".appVPath", "/");
        AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
        AppDomain.CurrentDomain.SetData(".appId", "tests");
        var context = new HttpContext(new HttpRequest("", "http://localhost/admin.aspx", ""), new HttpResponse(new StringWriter()));
        // A new, empty, writable in-process session with a timeout of 20, so each request starts
        // with no admin signed in.
        SessionStateUtility.AddHttpSessionStateToContext(context, new HttpSessionStateContainer("session", new SessionStateItemCollection(),
            new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
        // AdminSessionInfo is called statically with no context, so the request must be the
        // current one for it to find the session.
        HttpContext.Current = context;
        return context;
    }

    public void Dispose()
    {
        // Clears the request, so a later test never sees this test's session.
        HttpContext.Current = null;
    }

    [Fact]
    public void AddedUserIsFoundByIdEmailAndName()
    {
        string name = Db.Unique("admin"), email = name + "@example.test";
        // Arguments in order: name, email, password, isActive, isAdmin, rightsID, createdBy; it
        // returns the new adminID.
        long id = adminUsers.AdminUserInsert(name, email, "pw1", true, true, 1, 5);

        foreach (DataSet found in new[] { adminUsers.GetAdminUserByID(id), adminUsers.GetAdminUserByEmail(email), adminUsers.GetAdminUserByName(name) })
        {
            DataRow row = found.Tables[0].Rows.Cast<DataRow>().Single();
            // Values compare with their boxed types: adminID and createdBy come back as long
            // (hence 5L), rightsID as int.
            Assert.Equal(new object[] { id, name, email, "pw1", true, true, 1, 5L },
                new[] { row["adminID"], row["name"], row["email"], row["password"], row["isActive"], row["isAdmin"], row["rightsID"], row["createdBy"] });
        }
        Assert.Contains(adminUsers.GetAdminUserAllList().Tables[0].Rows.Cast<DataRow>(), r => (long)r["adminID"] == id);
    }

    [Fact]
    public void UpdateWithABlankPasswordKeepsTheOldOne()
    {
        string name = Db.Unique("admin");
        long id = adminUsers.AdminUserInsert(name, "", "pw1", true, false, 3, 1);

        // The update returns the id it changed; its blank password leaves "pw1" stored, as the
        // next check shows.
        Assert.Equal(id, adminUsers.AdminUserUpdate(id, name + "x", name + "@example.test", "", false, true, 2, 9));
        DataRow row = adminUsers.GetAdminUserByID(id).Tables[0].Rows[0];
        Assert.Equal(new object[] { name + "x", name + "@example.test", "pw1", false, true, 2, 9L },
            new[] { row["name"], row["email"], row["password"], row["isActive"], row["isAdmin"], row["rightsID"], row["modifiedBy"] });

        // A non-blank password replaces the old one.
        adminUsers.AdminUserUpdate(id, name, "", "pw2", true, false, 3, 1);
        Assert.Equal("pw2", adminUsers.GetAdminUserByID(id).Tables[0].Rows[0]["password"]);
    }

    [Fact]
    public void DisplayListSearchesFiltersAndPages()
    {
        string tag = Db.Unique("list");
        foreach (string suffix in new[] { "a", "b", "c" })
            adminUsers.AdminUserInsert(tag + suffix, tag + suffix + "@example.test", "pw", suffix != "b", false, 3, 1);
        long total;
        // Strips the tag, so each row reads as its suffix.
        Func<DataSet, string[]> names = ds => ds.Tables[0].Rows.Cast<DataRow>().Select(r => r["name"].ToString().Substring(tag.Length)).ToArray();

        // Page index and size 0 give every match; the arguments are search, email, active only,
        // page index, page size, sort column, ascending.
        Assert.Equal(new[] { "a", "b", "c" }, names(adminUsers.GetAdminUserDisplayList(tag, "", false, 0, 0, "name", true, out total)));
        Assert.Equal(3, total);
        // Active only and descending: "b" drops out, leaving c, a and a total of 2.
        Assert.Equal(new[] { "c", "a" }, names(adminUsers.GetAdminUserDisplayList(tag, "", true, 0, 0, "name", false, out total)));
        Assert.Equal(2, total);
        // Page 1 of size 2 holds the third row, "c", while total still counts all 3 matches.
        Assert.Equal(new[] { "c" }, names(adminUsers.GetAdminUserDisplayList(tag, "", false, 1, 2, "name", true, out total)));
        Assert.Equal(3, total);
        // The second argument matches on email; a sort column that does not exist still returns
        // the row.
        Assert.Equal(new[] { "b" }, names(adminUsers.GetAdminUserDisplayList("", tag + "b@", false, 0, 0, "no such column", true, out total)));
    }

    [Fact]
    public void ManagersListHoldsActiveManagersOnly()
    {
        string tag = Db.Unique("mgr");
        // rightsID 2 and active is listed. The inactive one with rightsID 2 and the active one
        // with rightsID 3 are not.
        long manager = adminUsers.AdminUserInsert(tag + "m", "", "pw", true, false, 2, 1);
        long inactive = adminUsers.AdminUserInsert(tag + "i", "", "pw", false, false, 2, 1);
        long user = adminUsers.AdminUserInsert(tag + "u", "", "pw", true, false, 3, 1);

        var ids = Db.Ids(adminUsers.GetAdminUserManagerUser(), "adminID");
        Assert.Contains(manager, ids);
        Assert.DoesNotContain(inactive, ids);
        Assert.DoesNotContain(user, ids);
    }

    [Fact]
    public void SessionHoldsTheSignedInAdmin()
    {
        NewRequest();
        // Before anyone signs in, the session reads as ID 0, rights 3 and an empty name.
        Assert.Equal(0, AdminSessionInfo.AdminID);
        Assert.Equal(3, AdminSessionInfo.RightsID);
        Assert.Equal("", AdminSessionInfo.AdminName);

        string name = Db.Unique("admin");
        long id = adminUsers.AdminUserInsert(name, name + "@example.test", "pw", true, false, 2, 1);
        // Copies the admin's row into the session; the ID must fit in an int.
        AdminSessionInfo.GenerateSessionData((int)id);
        Assert.Equal(new object[] { (int)id, name, name + "@example.test", 2 },
            new object[] { AdminSessionInfo.AdminID, AdminSessionInfo.AdminName, AdminSessionInfo.Email, AdminSessionInfo.RightsID });
        Assert.NotNull(AdminSessionInfo.UserData);
    }

    [Fact]
    public void UnknownAdminThrowsAndLeavesTheSessionSignedOut()
    {
        NewRequest();
        // No admin has ID int.MaxValue, so the call throws and the session keeps its signed-out
        // defaults.
        Assert.ThrowsAny<Exception>(() => AdminSessionInfo.GenerateSessionData(int.MaxValue));
        Assert.Equal(0, AdminSessionInfo.AdminID);
        Assert.Null(AdminSessionInfo.UserData);
    }

    [Fact]
    public void AdminPageSendsAVisitorWithoutASignedInAdminToSessionEnd()
    {
        HttpContext context = NewRequest();
        ((IHttpHandler)new AdminPage()).ProcessRequest(context);
        // With no admin signed in, the page answers with a 302 redirect to sessionend.aspx.
        Assert.Equal(302, context.Response.StatusCode);
        Assert.EndsWith("sessionend.aspx", context.Response.RedirectLocation);

        context = NewRequest();
        // With an admin signed in, the page gives 200 and no redirect, and PreInit handlers run,
        // so processing goes past the check.
        AdminSessionInfo.GenerateSessionData((int)adminUsers.AdminUserInsert(Db.Unique("admin"), "", "pw", true, true, 1, 1));
        var page = new AdminPage();
        bool preInitRan = false;
        page.PreInit += (sender, e) => preInitRan = true;
        ((IHttpHandler)page).ProcessRequest(context);
        Assert.Equal(200, context.Response.StatusCode);
        Assert.Null(context.Response.RedirectLocation);
        Assert.True(preInitRan);
    }
}
