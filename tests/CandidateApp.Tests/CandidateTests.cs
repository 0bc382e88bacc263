/*
 * Tests CandidateDetails against the shared database. Test rows are made through Add, which fills
 * every insert argument with defaults. Each test tags last names or skills with Db.Unique, so its
 * searches find only its own rows. Rows come back as a DataSet and are checked by applicationID or
 * by comparing each field's boxed value. Empty strings and DateTime.MaxValue read back as DBNull.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CandidateApp.DataAccess;
using Xunit;

public class CandidateTests
{
    private readonly CandidateDetails candidates = new CandidateDetails();

    private long Add(string firstName, string lastName, string skills = "", string visaStatus = "1", bool isHotlist = false,
        bool isActive = true, DateTime? availableFrom = null, string location = "Austin")
    {
        // Insert arguments in order: first, last, email, skype, mobile, home phone, city,
        // location, country, experience, salary, third-party phone, isCvUploaded, CV file,
        // isRelocate, comments, notes, visa, visa file, skills, isHotlist, availableFrom,
        // isActive, createdBy.
        return candidates.CandidateDetailsInsert(firstName, lastName, "", "", "555-0100", "", "", location, "US", 2, 1000, "", false, "",
            false, "", "", visaStatus, "", skills, isHotlist, availableFrom ?? DateTime.MaxValue, isActive, 1);
    }

    private static List<long> Ids(DataSet ds)
    {
        return Db.Ids(ds, "applicationID");
    }

    private DataRow Get(long id)
    {
        return candidates.GetCandidateDetailsGetByID(id).Tables[0].Rows[0];
    }

    private static void AssertFields(Dictionary<string, object> expected, DataRow row)
    {
        // object.Equals needs the same boxed type, so 4.5m matches a decimal column but 4.5 (a
        // double) would not.
        foreach (var field in expected)
            Assert.True(Equals(field.Value, row[field.Key]), field.Key + ": " + row[field.Key]);
    }

    [Fact]
    public void CandidateIsAddedReadUpdatedDisabledAndDeleted()
    {
        string lastName = Db.Unique("Doe");
        DateTime availableFrom = DateTime.Today.AddDays(3);
        long id = candidates.CandidateDetailsInsert("Ann", lastName, "ann@example.test", "", "555-0101", "555-0102", "Austin", "Texas", "US",
            4.5m, 90000m, "555-0103", true, "cv.pdf", true, "good", "", "2", "visa.pdf", "C#,SQL", true, availableFrom, true, 7);

        // An empty skype or notes is stored as DBNull, and fullName reads as first and last name
        // joined by a space.
        AssertFields(new Dictionary<string, object> {
            { "firstName", "Ann" }, { "lastName", lastName }, { "fullName", "Ann " + lastName }, { "email", "ann@example.test" },
            { "skype", DBNull.Value }, { "mobilePhone", "555-0101" }, { "homePhone", "555-0102" }, { "city", "Austin" },
            { "location", "Texas" }, { "country", "US" }, { "totalExperience", 4.5m }, { "salaryExpected", 90000m },
            { "thirdPartyPhone", "555-0103" }, { "isCvUploaded", true }, { "cvUploadedFilename", "cv.pdf" }, { "isRelocate", true },
            { "comments", "good" }, { "notes", DBNull.Value }, { "visaStatus", "2" }, { "visaFilename", "visa.pdf" },
            { "skills", "C#,SQL" }, { "isHotlist", true }, { "availableFrom", availableFrom }, { "isActive", true }, { "createdBy", 7 } }, Get(id));

        // The update returns the id. Its empty strings become DBNull and its DateTime.MaxValue
        // clears availableFrom.
        Assert.Equal(id, candidates.CandidateDetailsUpdate(id, "Bob", lastName, "", "bob.skype", "", "", "", "", "", 1, 2, "", false, "",
            false, "", "note", "", "", "", false, DateTime.MaxValue, true, 8));
        AssertFields(new Dictionary<string, object> {
            { "firstName", "Bob" }, { "email", DBNull.Value }, { "skype", "bob.skype" }, { "totalExperience", 1m }, { "cvUploadedFilename", DBNull.Value },
            { "isCvUploaded", false }, { "notes", "note" }, { "visaStatus", DBNull.Value }, { "isHotlist", false },
            { "availableFrom", DBNull.Value }, { "modifiedBy", 8 } }, Get(id));

        // The second argument is the new isActive value; both calls report "Success".
        Assert.Equal("Success", candidates.CandidateDetailsDisable(id, false, 1));
        Assert.Equal(false, Get(id)["isActive"]);
        Assert.Equal("Success", candidates.CandidateDetailsDisable(id, true, 1));
        Assert.Equal(true, Get(id)["isActive"]);

        // A delete leaves GetByID with an empty table rather than throwing.
        Assert.Equal("Success", candidates.CandidateDetailsDelete(id));
        Assert.Empty(candidates.GetCandidateDetailsGetByID(id).Tables[0].Rows);
    }

    [Fact]
    public void InsertWhoseProcedureFailsThrows()
    {
        // A null first name makes the stored procedure fail, and the error reaches the caller.
        Assert.ThrowsAny<Exception>(() => Add(null, "Doe"));
    }

    [Fact]
    public void DisplayListSearchesFiltersAndPages()
    {
        string tag = Db.Unique("List");
        long a = Add("Ann", tag + "a", skills: tag + "java", isHotlist: true);
        long b = Add("Ben", tag + "b", visaStatus: "3", location: "Denver");
        long c = Add("Cat", tag + "c", isActive: false);
        long total = 0;
        // The sort column is lastName, so tag+"a" < tag+"b" < tag+"c" fixes the expected order;
        // false for hot and active means no filter.
        Func<string, string, string, string, bool, bool, int, int, bool, List<long>> list = (search, lastName, location, visa, hot, active, index, size, ascending) =>
            Ids(candidates.GetCandidateDetailsDisplayList(search, lastName, location, "", "", visa, hot, false, active, index, size, "lastName", ascending, out total));

        Assert.Equal(new[] { a, b, c }, list(tag, "", "", "", false, false, 0, 0, true));
        Assert.Equal(3, total);
        Assert.Equal(new[] { c, b, a }, list(tag, "", "", "", false, false, 0, 0, false));
        // Page 1 of size 2 holds only the third row, c, while total still counts all 3.
        Assert.Equal(new[] { c }, list(tag, "", "", "", false, false, 1, 2, true));
        Assert.Equal(3, total);
        // Here the lastName argument does the matching, with the search left empty.
        Assert.Equal(new[] { b }, list("", tag + "b", "", "", false, false, 0, 0, true));
        Assert.Equal(new[] { b }, list(tag, "", "Denver", "", false, false, 0, 0, true));
        Assert.Equal(new[] { b }, list(tag, "", "", "3", false, false, 0, 0, true));
        Assert.Equal(new[] { a }, list(tag, "", "", "", true, false, 0, 0, true));
        // Active only drops c, so both the rows and total fall to 2.
        Assert.Equal(new[] { a, b }, list(tag, "", "", "", false, true, 0, 0, true));
        Assert.Equal(2, total);
        // The fifth argument matches on skills; only a has tag+"java".
        Assert.Equal(new[] { a }, Ids(candidates.GetCandidateDetailsDisplayList(tag, "", "", "", tag + "java", "", false, false, false, 0, 0, "lastName", true, out total)));
    }

    [Fact]
    public void HotListHoldsActiveHotListCandidatesWithTheirTotal()
    {
        long totalBefore, total;
        // Page size 1 still returns the full count in totalBefore.
        candidates.GetHotListCandidate(0, 1, "modifiedDate", false, out totalBefore);
        string tag = Db.Unique("Hot");
        long hot = Add("Hal", tag, isHotlist: true);
        long inactive = Add("Ina", tag, isHotlist: true, isActive: false);
        long cold = Add("Col", tag);

        List<long> hotList = Ids(candidates.GetHotListCandidate(0, 0, "modifiedDate", false, out total));
        // Exactly one more is counted. The inactive and the non-hotlist candidate are both left
        // out of the total.
        Assert.Equal(totalBefore + 1, total);
        Assert.Equal(total, hotList.Count);
        Assert.Contains(hot, hotList);
        Assert.DoesNotContain(inactive, hotList);
        Assert.DoesNotContain(cold, hotList);
        // Page 0 of size 1 returns one row.
        Assert.Single(candidates.GetHotListCandidate(0, 1, "modifiedDate", false, out total).Tables[0].Rows);

        // The mail list leaves out the same two candidates as the hot list.
        List<long> mailList = Ids(candidates.GetHotListEmailCandidate());
        Assert.Contains(hot, mailList);
        Assert.DoesNotContain(inactive, mailList);
        Assert.DoesNotContain(cold, mailList);
    }

    [Fact]
    public void SkillsAndVisaTotalsCountEachCandidate()
    {
        string x = Db.Unique("skill"), y = Db.Unique("skill");
        // Visa totals before the inserts, keyed by the visa code string; a code with no candidates
        // has no row, hence TryGetValue below.
        var visaBefore = new CandidateDetails().GetVisaWiseTotalCandidate().Tables[0].Rows.Cast<DataRow>()
            .ToDictionary(r => r["visaStatus"].ToString(), r => Convert.ToInt64(r["totalCandidate"]));
        Add("Ann", "Doe", skills: x + "," + y, visaStatus: "4");
        // The padded " x " is counted under x, so skills are trimmed before counting.
        Add("Ben", "Doe", skills: " " + x + " ", visaStatus: "4");
        Add("Cat", "Doe", skills: x, visaStatus: "5", isActive: false);

        var skills = candidates.GetSkillsWiseTotalCandidate().Tables[0].Rows.Cast<DataRow>()
            .ToDictionary(r => r["skill"].ToString(), r => Convert.ToInt64(r["totalCandidate"]));
        // x counts 2, Ann and Ben; inactive Cat is not counted in skill totals.
        Assert.Equal(2, skills[x]);
        Assert.Equal(1, skills[y]);

        var visa = candidates.GetVisaWiseTotalCandidate().Tables[0].Rows.Cast<DataRow>()
            .ToDictionary(r => r["visaStatus"].ToString(), r => Convert.ToInt64(r["totalCandidate"]));
        long before;
        Assert.Equal((visaBefore.TryGetValue("4", out before) ? before : 0) + 2, visa["4"]);
        // Visa code 5 rises by 1 for Cat even though Cat is inactive, so visa totals count
        // inactive candidates too.
        Assert.Equal((visaBefore.TryGetValue("5", out before) ? before : 0) + 1, visa["5"]);
    }

    [Fact]
    public void NewlyAvailableListTakesTheNextSevenDays()
    {
        string tag = Db.Unique("Avail");
        // Today+7 is in the list. Today+8, yesterday and no date (stored from DateTime.MaxValue)
        // are not.
        long soon = Add("Sam", tag, availableFrom: DateTime.Today.AddDays(7));
        long later = Add("Lea", tag, availableFrom: DateTime.Today.AddDays(8));
        long past = Add("Pat", tag, availableFrom: DateTime.Today.AddDays(-1));
        long noDate = Add("Nod", tag);

        List<long> available = Ids(candidates.GetAvailableFromCandidateDetails());
        Assert.Contains(soon, available);
        Assert.DoesNotContain(later, available);
        Assert.DoesNotContain(past, available);
        Assert.DoesNotContain(noDate, available);
    }

    [Fact]
    public void ImportTakesASubmittedApplicationOnce()
    {
        Guid guid = Guid.NewGuid();
        string lastName = Db.Unique("Imp");
        // Writes a submitted application straight into CandidateApplication, as the project's code
        // does not; @p0 and @p1 are bound by Db.Execute.
        Db.Execute("INSERT INTO CandidateApplication (candidateGUID, firstName, lastName, email, skills, visaStatus, isCvUploaded, cvUploadedFilename) " +
            "VALUES (@p0, 'Ida', @p1, 'ida@example.test', 'Go', '1', TRUE, 'ida.pdf')", guid.ToString(), lastName);

        // The first import of this GUID succeeds and makes a candidate with isNew set.
        Assert.True(candidates.CandidateImport(guid, 3));
        DataRow row = candidates.GetCandidateDetailsByGuid(guid).Tables[0].Rows.Cast<DataRow>().Single();
        AssertFields(new Dictionary<string, object> { { "candidateGUID", guid }, { "firstName", "Ida" }, { "lastName", lastName },
            { "email", "ida@example.test" }, { "skills", "Go" }, { "cvUploadedFilename", "ida.pdf" }, { "isNew", true }, { "isActive", true } }, row);
        long id = (long)row["applicationID"], total;
        Assert.Contains(id, Ids(candidates.GetNewListCandidate(0, 0, "modifiedDate", false, out total)));
        // With no paging, total equals the number of rows returned when the eighth flag is set.
        Assert.Equal(Ids(candidates.GetCandidateDetailsDisplayList("", "", "", "", "", "", false, true, false, 0, 0, "", false, out total)).Count, total);

        // A second import of the same GUID, or of an unknown GUID, returns false.
        Assert.False(candidates.CandidateImport(guid, 3));
        Assert.False(candidates.CandidateImport(Guid.NewGuid(), 3));

        // Arguments: id, CV file, visa file, GUID, modifiedBy. An empty CV name clears the file
        // and sets isCvUploaded false.
        Assert.Equal(id, candidates.CandidateDetailsFileNamesUpdate(id, "", "visa2.pdf", guid, 3));
        AssertFields(new Dictionary<string, object> { { "cvUploadedFilename", DBNull.Value }, { "isCvUploaded", false }, { "visaFilename", "visa2.pdf" } }, Get(id));
        candidates.CandidateDetailsFileNamesUpdate(id, "cv2.pdf", "", guid, 3);
        AssertFields(new Dictionary<string, object> { { "cvUploadedFilename", "cv2.pdf" }, { "isCvUploaded", true }, { "visaFilename", DBNull.Value } }, Get(id));

        // A full update takes the candidate off the new list.
        candidates.CandidateDetailsUpdate(id, "Ida", lastName, "", "", "", "", "", "", "", 0, 0, "", true, "cv2.pdf", false, "", "", "1", "", "Go",
            false, DateTime.MaxValue, true, 3);
        Assert.DoesNotContain(id, Ids(candidates.GetNewListCandidate(0, 0, "modifiedDate", false, out total)));
    }
}
