/*
 * Tests the Distribution, Job and Vendor data access classes against the shared database. Each
 * test inserts three tagged rows and reads them back by ID. It then updates, filters, sorts and
 * pages them through the display lists, and finally disables or deletes one. The list checks rely
 * on the tag prefix, so a sort on name or email orders only this test's rows. A page index and
 * size of 0 return every match, and total always counts all matches, not just the page.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CandidateApp.DataAccess;
using Xunit;

public class ListTests
{
    [Fact]
    public void DistributionEmailIsAddedUpdatedListedAndDeleted()
    {
        var distribution = new Distribution();
        string tag = Db.Unique("dist");
        // Arguments are the email and createdBy; the new distributionID is returned.
        long a = distribution.DistributionInsert(tag + "a@example.test", 1);
        long b = distribution.DistributionInsert(tag + "b@example.test", 1);
        long c = distribution.DistributionInsert(tag + "c@example.test", 1);
        Assert.Equal(tag + "a@example.test", distribution.GetDistributionByID(a).Tables[0].Rows[0]["distributionEmail"]);

        Assert.Equal(b, distribution.DistributionUpdate(b, tag + "d@example.test", 2));
        DataRow row = distribution.GetDistributionByID(b).Tables[0].Rows[0];
        Assert.Equal(new object[] { tag + "d@example.test", 2 }, new[] { row["distributionEmail"], row["modifiedBy"] });

        long total;
        // After the update, b's email ends in "d", so by email ascending the order is a, c, b.
        Assert.Equal(new[] { a, c, b }, Db.Ids(distribution.GetDistributionDisplayList(tag, 0, 0, "distributionEmail", true, out total), "distributionID"));
        Assert.Equal(3, total);
        // Descending gives b, c, a; page 1 of size 1 is c, while total stays 3.
        Assert.Equal(new[] { c }, Db.Ids(distribution.GetDistributionDisplayList(tag, 1, 1, "distributionEmail", false, out total), "distributionID"));
        Assert.Equal(3, total);
        Assert.Contains(c, Db.Ids(distribution.GetDistributionAllList(), "distributionID"));

        Assert.Equal("Success", distribution.DistributionDelete(a));
        Assert.Empty(distribution.GetDistributionByID(a).Tables[0].Rows);
        Assert.DoesNotContain(a, Db.Ids(distribution.GetDistributionAllList(), "distributionID"));
    }

    [Fact]
    public void JobIsAddedUpdatedDisabledListedAndDeleted()
    {
        var job = new Job();
        string tag = Db.Unique("job");
        // Arguments: title, vacancies, location, visa, description, interview mode, special note,
        // assignTo, isActive, createdBy.
        long a = job.JobInsert(tag + "a", 2, "Austin", "1", "Build", "Phone", "", 7, true, 1);
        long b = job.JobInsert(tag + "b", 1, "Denver", "2", "", "", "", 7, true, 1);
        long c = job.JobInsert(tag + "c", 1, "Austin", "1", "", "", "", 7, true, 1);
        DataRow row = job.GetJobGetByID(a).Tables[0].Rows[0];
        // The empty special note comes back as DBNull, and assignTo as long.
        Assert.Equal(new object[] { tag + "a", 2, "Austin", "1", "Build", "Phone", DBNull.Value, 7L, true },
            new[] { row["jobTitle"], row["noOfVacancy"], row["location"], row["visaStatus"], row["jobDescription"], row["interviewMode"], row["specialNote"], row["assignTo"], row["isActive"] });

        Assert.Equal(a, job.JobUpdate(a, tag + "a", 3, "Austin", "1", "", "Onsite", "Urgent", 8, true, 2));
        row = job.GetJobGetByID(a).Tables[0].Rows[0];
        Assert.Equal(new object[] { 3, DBNull.Value, "Onsite", "Urgent", 8L }, new[] { row["noOfVacancy"], row["jobDescription"], row["interviewMode"], row["specialNote"], row["assignTo"] });
        // A null title makes the update return 0 instead of throwing.
        Assert.Equal(0, job.JobUpdate(a, null, 3, "", "", "", "", "", 8, true, 2));

        Assert.Equal("Success", job.JobDisable(c, false, 2));
        Assert.Equal(false, job.GetJobGetByID(c).Tables[0].Rows[0]["isActive"]);

        long total;
        // With the active flag false, disabled c is still listed; by title descending the order is
        // c, b, a.
        Assert.Equal(new[] { c, b, a }, Db.Ids(job.GetJobDisplayList(tag, "", "", false, 0, 0, "jobTitle", false, out total), "jobID"));
        Assert.Equal(3, total);
        // Location "Austin" and visa "1" match a and c.
        Assert.Equal(new[] { a, c }, Db.Ids(job.GetJobDisplayList(tag, "Austin", "1", false, 0, 0, "jobTitle", true, out total), "jobID"));
        // Active only drops c.
        Assert.Equal(new[] { a, b }, Db.Ids(job.GetJobDisplayList(tag, "", "", true, 0, 0, "jobTitle", true, out total), "jobID"));
        // Page 1 of size 1, ascending, is b.
        Assert.Equal(new[] { b }, Db.Ids(job.GetJobDisplayList(tag, "", "", false, 1, 1, "jobTitle", true, out total), "jobID"));
        Assert.Equal(3, total);

        // Current openings hold active jobs only, so disabled c is missing.
        List<long> openings = Db.Ids(job.GetCurrentOpeningJob(0, 0, "jobTitle", true, out total), "jobID");
        Assert.Equal(openings.Count, total);
        Assert.Contains(a, openings);
        Assert.DoesNotContain(c, openings);

        Assert.Equal("Success", job.JobDelete(a));
        Assert.Empty(job.GetJobGetByID(a).Tables[0].Rows);
    }

    [Fact]
    public void VendorIsAddedUpdatedDisabledListedAndDeleted()
    {
        var vendor = new Vendor();
        string tag = Db.Unique("vendor");
        // Arguments: name, contact, phone, email, address, state, isStar, special note,
        // specialization, isActive, createdBy.
        long a = vendor.VendorInsert(tag + "a", "Jo", "555-0100", "a@example.test", "1 Main St", "Texas", true, "", "Java", true, 1);
        long b = vendor.VendorInsert(tag + "b", "Al", "555-0200", "b@example.test", "", "Ohio", false, "", "", true, 1);
        long c = vendor.VendorInsert(tag + "c", "Ed", "555-0300", "c@example.test", "", "Texas", true, "", "", true, 1);
        DataRow row = vendor.GetVendorByID(a).Tables[0].Rows[0];
        Assert.Equal(new object[] { tag + "a", "Jo", "555-0100", "a@example.test", "1 Main St", "Texas", true, DBNull.Value, "Java", true },
            new[] { row["vendorName"], row["contactName"], row["phoneNumber"], row["email"], row["vendorAddress"], row["stateName"], row["isStar"], row["specialNote"], row["specialization"], row["isActive"] });

        Assert.Equal(b, vendor.VendorUpdate(b, tag + "b", "Al", "555-0200", "b@example.test", "2 Elm St", "Ohio", false, "Good", "", true, 2));
        row = vendor.GetVendorByID(b).Tables[0].Rows[0];
        // The empty specialization is stored as DBNull; modifiedBy comes back as int.
        Assert.Equal(new object[] { "2 Elm St", "Good", DBNull.Value, 2 }, new[] { row["vendorAddress"], row["specialNote"], row["specialization"], row["modifiedBy"] });

        Assert.Equal("Success", vendor.VendorDisable(c, false, 2));
        Assert.Equal(false, vendor.GetVendorByID(c).Tables[0].Rows[0]["isActive"]);

        long total;
        Assert.Equal(new[] { a, b, c }, Db.Ids(vendor.GetVendorDisplayList(tag, "", "", "", false, false, 0, 0, "vendorName", true, out total), "vendorID"));
        Assert.Equal(3, total);
        // State "Texas", descending, gives c, a.
        Assert.Equal(new[] { c, a }, Db.Ids(vendor.GetVendorDisplayList(tag, "Texas", "", "", false, false, 0, 0, "vendorName", false, out total), "vendorID"));
        Assert.Equal(new[] { b }, Db.Ids(vendor.GetVendorDisplayList(tag, "", "555-0200", "", false, false, 0, 0, "vendorName", true, out total), "vendorID"));
        // The email filter matches a part of the address.
        Assert.Equal(new[] { c }, Db.Ids(vendor.GetVendorDisplayList(tag, "", "", "c@example", false, false, 0, 0, "vendorName", true, out total), "vendorID"));
        // Star and active only: c is a star but disabled, and b is no star.
        Assert.Equal(new[] { a }, Db.Ids(vendor.GetVendorDisplayList(tag, "", "", "", true, true, 0, 0, "vendorName", true, out total), "vendorID"));
        Assert.Equal(new[] { b }, Db.Ids(vendor.GetVendorDisplayList(tag, "", "", "", false, false, 1, 1, "vendorName", true, out total), "vendorID"));
        Assert.Equal(3, total);

        // An empty search lists every vendor, disabled c included.
        var all = vendor.GetVendorDisplayList("", "", "", "", false, false, 0, 0, "modifiedDate", false, out total).Tables[0].Rows.Cast<DataRow>().ToList();
        Assert.Equal(all.Count, total);
        // Sorting on modifiedDate descending keeps the newest first.
        Assert.Equal(all.OrderByDescending(r => (DateTime)r["modifiedDate"]).Select(r => r["vendorID"]), all.Select(r => r["vendorID"]));
        Assert.Contains(c, all.Select(r => (long)r["vendorID"]));

        // The star list leaves out b (not a star) and c (disabled).
        List<long> stars = Db.Ids(vendor.GetStarListVendor(0, 0, "vendorName", true, out total), "vendorID");
        Assert.Equal(stars.Count, total);
        Assert.Contains(a, stars);
        Assert.DoesNotContain(b, stars);
        Assert.DoesNotContain(c, stars);

        Assert.Equal("Success", vendor.VendorDelete(a));
        Assert.Empty(vendor.GetVendorByID(a).Tables[0].Rows);
    }
}
