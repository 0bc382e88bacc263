/*
 * Checks lookup reads against the database: the fixed rights list, zip code queries over rows the
 * test inserts itself, and the mail server settings. The zip test adds three rows sharing one
 * state and checks how the state, city and zip queries group and order them. The mail test saves
 * the current settings row first and writes it back in a finally block, so the shared row is
 * restored even when an assertion fails.
 */
using System.Data;
using System.Linq;
using CandidateApp.DataAccess;
using Xunit;

public class LookupTests
{
    [Fact]
    public void RightsListHoldsTheThreeRights()
    {
        // Each row is joined as id, space, name, so the assertion fixes the count, the order and
        // both columns at once.
        var rights = new Rights().GetRightsAllList().Tables[0].Rows.Cast<DataRow>()
            .Select(r => r["rightsID"] + " " + r["rightsName"]).ToArray();
        Assert.Equal(new[] { "1 Admin", "2 Manager", "3 User" }, rights);
    }

    [Fact]
    public void ZipCodeLookupsFindStatesCitiesAndDetails()
    {
        // Substring(0, 10) throws unless the source value has at least ten characters.
        string state = Db.Unique("State"), zip1 = Db.Unique("").Substring(0, 10), zip2 = Db.Unique("").Substring(0, 10);
        const string insert = "INSERT INTO ZipCodes (ZipCode, StateCode, StateName, CityName, Latitude, Longitude, TimeZone) VALUES (@p0, 'QQ', @p1, @p2, '30.1', '-97.7', 'CST')";
        Db.Execute(insert, zip1, state, "Austin");
        Db.Execute(insert, zip2, state, "Austin");
        // zip2 is inserted twice with different cities, and all three rows share one state.
        Db.Execute(insert, zip2, state, "Round Rock");
        var general = new GeneralDataAccess();

        // Assert.Single means the state list holds one row for this state even though three rows
        // carry it.
        Assert.Single(general.GetZipcodeStateList().Tables[0].Rows.Cast<DataRow>(), r => r["StateName"].ToString() == state && r["StateCode"].ToString() == "QQ");
        // The two Austin rows must come back as one city, and in this order, since the result is
        // not sorted here.
        Assert.Equal(new[] { "Austin", "Round Rock" },
            general.GetZipcodeCityListByStateName(state).Tables[0].Rows.Cast<DataRow>().Select(r => r["CityName"].ToString()).ToArray());
        Assert.Equal(new[] { "Austin", "Round Rock" },
            general.GetZipcodeDetailsByZipcode(zip2).Tables[0].Rows.Cast<DataRow>().Select(r => r["CityName"].ToString()).OrderBy(c => c).ToArray());

        ZipCodeData data = new ZipCodes().GetZipCodesAllList().Single(z => z.ZipCode == zip1);
        Assert.True(data.ZipCodeID > 0);
        Assert.Equal(new[] { "QQ", state, "Austin", "30.1", "-97.7", "CST" },
            new[] { data.StateCode, data.StateName, data.CityName, data.Latitude, data.Longitude, data.TimeZone });
        // CountyName is not in the insert, so it reads back as null.
        Assert.Null(data.CountyName);
    }

    [Fact]
    public void MailServerSettingsAreUpdatedAndReadBack()
    {
        var general = new GeneralDataAccess();
        DataRow old = general.GetEmailServerDetails().Tables[0].Rows[0];
        try
        {
            general.EmailServerUpdate("to@example.test", "from@example.test", "auth@example.test", "secret", "mail.example.test", 587, true, 4);
            DataRow row = general.GetEmailServerDetails().Tables[0].Rows[0];
            // The expected values are boxed, so 587 and true match only if the columns come back
            // as int and bool.
            Assert.Equal(new object[] { "to@example.test", "from@example.test", "auth@example.test", "secret", "mail.example.test", 587, true },
                new[] { row["toEmail"], row["fromEmail"], row["authEmail"], row["authPassword"], row["serverName"], row["port"], row["isSSL"] });
        }
        finally
        {
            // The casts require port and isSSL to be stored as int and bool.
            general.EmailServerUpdate(old["toEmail"].ToString(), old["fromEmail"].ToString(), old["authEmail"].ToString(), old["authPassword"].ToString(),
                old["serverName"].ToString(), (int)old["port"], (bool)old["isSSL"], 1);
        }
    }
}
