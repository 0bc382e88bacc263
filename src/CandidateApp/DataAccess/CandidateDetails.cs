/*
 * Wraps a set of SQL Server stored procedures for candidate records. Each public method builds a
 * SqlParameter array named by the constants below, fills the values by array index and passes one
 * shared SqlConnection to SqlHelper. Write methods read an output or input-output parameter after
 * the call and return an ID or a flag. Read methods return the DataSet, and the paged ones also
 * return a total row count through an out argument. Empty strings, DateTime.MaxValue and a zero
 * page size become database NULLs before sending. Only the delete and disable methods catch
 * exceptions, logging them and returning a status string; every other method lets a failure reach
 * its caller.
 */
using CandidateApp.Web;
using NLog;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
namespace CandidateApp.DataAccess
{
    /// <summary>
    /// Each instance builds its own SqlConnection in the constructor and hands that same object to
    /// every SqlHelper call. No method here opens, closes or disposes it.
    /// </summary>
    public class CandidateDetails
    {
        /// <summary>
        /// Shared by every method of the instance, so all calls made through one CandidateDetails
        /// object go over this single connection object.
        /// </summary>
        private SqlConnection connection;
        /// <summary>
        /// NLog logger named after this class; only the catch blocks of the delete and disable
        /// methods write to it.
        /// </summary>
        private Logger logger = LogManager.GetCurrentClassLogger();
        #region Constants
        //SP Input Parameters
        private const string APPLICATIONID_PARAM = "@applicationID";
        /// <summary>
        /// These strings must match the stored procedures' parameter names. With
        /// CommandType.StoredProcedure, SqlClient binds parameters by name, so a renamed constant
        /// breaks the call even if the array position is unchanged.
        /// </summary>
        private const string FIRSTNAME_PARAM = "@firstName";
        private const string LASTNAME_PARAM = "@lastName";
        private const string EMAIL_PARAM = "@email";
        private const string SKYPE_PARAM = "@skype";
        private const string MOBILEPHONE_PARAM = "@mobilePhone";
        private const string HOMEPHONE_PARAM = "@homePhone";
        private const string CITY_PARAM = "@city";
        private const string LOCATION_PARAM = "@location";
        private const string COUNTRY_PARAM = "@country";
        private const string TOTALEXPERIENCE_PARAM = "@totalExperience";
        private const string SALARYEXPECTED_PARAM = "@salaryExpected";
        private const string THIRDPARTYPHONE_PARAM = "@thirdPartyPhone";
        private const string ISCVUPLOADED_PARAM = "@isCvUploaded";
        private const string CVUPLOADEDFILENAME_PARAM = "@cvUploadedFilename";
        private const string ISRELOCATE_PARAM = "@isRelocate";
        private const string COMMENTS_PARAM = "@comments";
        private const string NOTES_PARAM = "@notes";
        private const string VISASTATUS_PARAM = "@visaStatus";
        private const string VISAFILENAME_PARAM = "@visaFilename";
        private const string SKILLS_PARAM = "@skills";
        private const string ISHOTLIST_PARAM = "@isHotlist";
        private const string AVAILABLEFROM_PARAM = "@availableFrom";
        private const string CREATEDBY_PARAM = "@createdBy";
        private const string MODIFIEDBY_PARAM = "@modifiedBy";
        private const string ISNEW_PARAM = "@isNew";
        private const string ISACTIVE_PARAM = "@isActive";
        private const string PAGEINDEX_PARAM = "@pageIndex";
        private const string PAGESIZE_PARAM = "@pageSize";
        private const string SORTFIELD_PARAM = "@sortField";
        private const string ORDER_PARAM = "@order";
        private const string TOTALRECORDS_PARAM = "@totalRecords";
        private const string SEARCHTEXT_PARAM = "@searchText";
        private const string CANDIDATEGUID_PARAM = "@candidateGUID";

        //SP output Parameters
        private const string RESULT_PARAM = "@result";
        #endregion

        /// <summary>
        /// Only builds the connection object from the configured string; nothing is opened here. A
        /// malformed connection string makes the SqlConnection constructor throw, so the failure
        /// surfaces when this class is created, not when a query runs.
        /// </summary>
        public CandidateDetails()
        {
            connection = new SqlConnection(GlobalConfigurationSettings.ConnectionString);
        }
        public long CandidateDetailsInsert(string firstName, string lastName, string email, string skype, string mobilePhone, string homePhone,
           string city, string location, string country, decimal totalExperience, decimal salaryExpected, string thirdPartyPhone, bool isCvUploaded,
           string cvUploadedFilename, bool isRelocate, string comments, string notes, string visaStatus, string visaUPloadedFilename, string skills,
           bool isHotlist, DateTime availableFrom, bool isActive, int modifiedBy)
        {
            long result = 0;
            // The values below are assigned by index. Adding or reordering an entry here means
            // renumbering every pms[n] assignment that follows. The database side binds by name,
            // so only this array and those indexes must stay aligned; for example, comments and
            // notes sit at slots 21 and 22 even though they come earlier in the signature.
            SqlParameter[] pms = {
                new SqlParameter(APPLICATIONID_PARAM,SqlDbType.BigInt),
				new SqlParameter(FIRSTNAME_PARAM,SqlDbType.NVarChar,100),
				new SqlParameter(LASTNAME_PARAM,SqlDbType.NVarChar,100),
				new SqlParameter(EMAIL_PARAM, SqlDbType.NVarChar, 500),
                new SqlParameter(SKYPE_PARAM, SqlDbType.NVarChar, 500),
                new SqlParameter(MOBILEPHONE_PARAM, SqlDbType.NVarChar, 50),
                new SqlParameter(HOMEPHONE_PARAM, SqlDbType.NVarChar, 50),
                new SqlParameter(CITY_PARAM, SqlDbType.NVarChar, 50),
                new SqlParameter(LOCATION_PARAM, SqlDbType.NVarChar, 50),
                new SqlParameter(COUNTRY_PARAM, SqlDbType.NVarChar, 50),
                new SqlParameter(TOTALEXPERIENCE_PARAM, SqlDbType.Decimal),
                new SqlParameter(SALARYEXPECTED_PARAM, SqlDbType.Decimal),
                new SqlParameter(THIRDPARTYPHONE_PARAM, SqlDbType.NVarChar,50),
                new SqlParameter(ISCVUPLOADED_PARAM,SqlDbType.Bit),
                new SqlParameter(CVUPLOADEDFILENAME_PARAM,SqlDbType.NVarChar,-1),
                new SqlParameter(ISRELOCATE_PARAM,SqlDbType.Bit),
                new SqlParameter(VISASTATUS_PARAM,SqlDbType.NVarChar,10),
                new SqlParameter(VISAFILENAME_PARAM,SqlDbType.NVarChar,-1),
                new SqlParameter(SKILLS_PARAM,SqlDbType.NVarChar,500),
                new SqlParameter(ISHOTLIST_PARAM,SqlDbType.Bit),
                new SqlParameter(AVAILABLEFROM_PARAM,SqlDbType.DateTime2),
                new SqlParameter(COMMENTS_PARAM, SqlDbType.NVarChar,-1),
                new SqlParameter(NOTES_PARAM, SqlDbType.NVarChar,-1),
                new SqlParameter(ISACTIVE_PARAM,SqlDbType.Bit),
                new SqlParameter(MODIFIEDBY_PARAM,SqlDbType.Int)
            };
            // An Output parameter sends no value; it only receives what the procedure assigns.
            pms[0].Direction = ParameterDirection.Output;
            pms[1].Value = firstName;
            pms[2].Value = lastName;
            pms[3].Value = email == "" ? (object)DBNull.Value : email;
            pms[4].Value = skype == "" ? (object)DBNull.Value : skype;
            pms[5].Value = mobilePhone == "" ? (object)DBNull.Value : mobilePhone;
            pms[6].Value = homePhone == "" ? (object)DBNull.Value : homePhone;
            pms[7].Value = city == "" ? (object)DBNull.Value : city;
            pms[8].Value = location == "" ? (object)DBNull.Value : location;
            pms[9].Value = country == "" ? (object)DBNull.Value : country;
            // Decimals and booleans are always sent as given, so 0 is stored as 0 rather than
            // NULL, unlike the empty-string text fields.
            pms[10].Value = totalExperience;
            pms[11].Value = salaryExpected;
            pms[12].Value = thirdPartyPhone == "" ? (object)DBNull.Value : thirdPartyPhone;
            pms[13].Value = isCvUploaded;
            pms[14].Value = cvUploadedFilename == "" ? (object)DBNull.Value : cvUploadedFilename;
            pms[15].Value = isRelocate;
            pms[16].Value = visaStatus == "" ? (object)DBNull.Value : visaStatus;
            pms[17].Value = visaUPloadedFilename == "" ? (object)DBNull.Value : visaUPloadedFilename;
            pms[18].Value = skills == "" ? (object)DBNull.Value : skills;
            pms[19].Value = isHotlist;
            // DateTime.MaxValue is the sentinel for "no date". Any other value, including
            // DateTime.MinValue, is sent as a real date.
            pms[20].Value = availableFrom == DateTime.MaxValue ? (object)DBNull.Value : availableFrom;
            pms[21].Value = comments == "" ? (object)DBNull.Value : comments;
            pms[22].Value = notes == "" ? (object)DBNull.Value : notes;
            pms[23].Value = isActive;
            pms[24].Value = modifiedBy;
            // There is no try/catch, so a SqlException or connection failure propagates to the
            // caller and the ID is never read.
            SqlHelper.ExecuteNonQuery(this.connection, CommandType.StoredProcedure, "CandidateDetailsInsert", pms);
            // Goes through the string form of the output value. For example, an output of 57 gives
            // "57" and then 57. If the procedure leaves the output NULL, DBNull's string is empty
            // and long.Parse throws a FormatException.
            result = long.Parse(pms[0].Value.ToString());
            return result;
        }

        public long CandidateDetailsUpdate(long applicationID, string firstName, string lastName, string email, string skype, string mobilePhone, string homePhone,
            string city, string location, string country, decimal totalExperience, decimal salaryExpected, string thirdPartyPhone, bool isCvUploaded,
            string cvUploadedFilename, bool isRelocate, string comments, string notes, string visaStatus, string visaUPloadedFilename, string skills,
            bool isHotlist, DateTime availableFrom, bool isActive, int modifiedBy)
        {
            long result = 0;
            SqlParameter[] pms = {
                new SqlParameter(APPLICATIONID_PARAM,SqlDbType.Int),
				new SqlParameter(FIRSTNAME_PARAM,SqlDbType.NVarChar,100),
				new SqlParameter(LASTNAME_PARAM,SqlDbType.NVarChar,100),
				new SqlParameter(EMAIL_PARAM, SqlDbType.NVarChar, 500),
                new SqlParameter(SKYPE_PARAM, SqlDbType.NVarChar, 500),
                new SqlParameter(MOBILEPHONE_PARAM, SqlDbType.NVarChar, 50),
                new SqlParameter(HOMEPHONE_PARAM, SqlDbType.NVarChar, 50),
                new SqlParameter(CITY_PARAM, SqlDbType.NVarChar, 50),
                new SqlParameter(LOCATION_PARAM, SqlDbType.NVarChar, 50),
                new SqlParameter(COUNTRY_PARAM, SqlDbType.NVarChar, 50),
                new SqlParameter(TOTALEXPERIENCE_PARAM, SqlDbType.Decimal),
                new SqlParameter(SALARYEXPECTED_PARAM, SqlDbType.Decimal),
                new SqlParameter(THIRDPARTYPHONE_PARAM, SqlDbType.NVarChar,50),
                new SqlParameter(ISCVUPLOADED_PARAM,SqlDbType.Bit),
                new SqlParameter(CVUPLOADEDFILENAME_PARAM,SqlDbType.NVarChar,-1),
                new SqlParameter(ISRELOCATE_PARAM,SqlDbType.Bit),
                new SqlParameter(VISASTATUS_PARAM,SqlDbType.NVarChar,10),
                new SqlParameter(VISAFILENAME_PARAM,SqlDbType.NVarChar,-1),
                new SqlParameter(SKILLS_PARAM,SqlDbType.NVarChar,500),
                new SqlParameter(ISHOTLIST_PARAM,SqlDbType.Bit),
                new SqlParameter(AVAILABLEFROM_PARAM,SqlDbType.DateTime2),
                new SqlParameter(COMMENTS_PARAM, SqlDbType.NVarChar,-1),
                new SqlParameter(NOTES_PARAM, SqlDbType.NVarChar,-1),
                new SqlParameter(ISACTIVE_PARAM,SqlDbType.Bit),
                new SqlParameter(MODIFIEDBY_PARAM,SqlDbType.Int)
            };
            // InputOutput both sends the ID and reads it back after execution. If the procedure
            // never assigns it, the caller gets back the ID it passed in.
            pms[0].Direction = ParameterDirection.InputOutput;
            pms[0].Value = applicationID;
            pms[1].Value = firstName;
            pms[2].Value = lastName;
            pms[3].Value = email == "" ? (object)DBNull.Value : email;
            pms[4].Value = skype == "" ? (object)DBNull.Value : skype;
            pms[5].Value = mobilePhone == "" ? (object)DBNull.Value : mobilePhone;
            pms[6].Value = homePhone == "" ? (object)DBNull.Value : homePhone;
            pms[7].Value = city == "" ? (object)DBNull.Value : city;
            pms[8].Value = location == "" ? (object)DBNull.Value : location;
            pms[9].Value = country == "" ? (object)DBNull.Value : country;
            pms[10].Value = totalExperience;
            pms[11].Value = salaryExpected;
            pms[12].Value = thirdPartyPhone == "" ? (object)DBNull.Value : thirdPartyPhone;
            pms[13].Value = isCvUploaded;
            pms[14].Value = cvUploadedFilename == "" ? (object)DBNull.Value : cvUploadedFilename;
            pms[15].Value = isRelocate;
            pms[16].Value = visaStatus == "" ? (object)DBNull.Value : visaStatus;
            pms[17].Value = visaUPloadedFilename == "" ? (object)DBNull.Value : visaUPloadedFilename;
            pms[18].Value = skills == "" ? (object)DBNull.Value : skills;
            pms[19].Value = isHotlist;
            pms[20].Value = availableFrom == DateTime.MaxValue ? (object)DBNull.Value : availableFrom;
            pms[21].Value = comments == "" ? (object)DBNull.Value : comments;
            pms[22].Value = notes == "" ? (object)DBNull.Value : notes;
            pms[23].Value = isActive;
            pms[24].Value = modifiedBy;
            SqlHelper.ExecuteNonQuery(this.connection, CommandType.StoredProcedure, "CandidateDetailsUpdate", pms);
            // The same parsing rule as the insert applies: a NULL left in @applicationID makes
            // long.Parse throw.
            result = long.Parse(pms[0].Value.ToString());
            return result;
        }

        /// <summary>
        /// Reports the outcome as the string "Success" or "Error" rather than throwing, so callers
        /// must compare the returned text.
        /// </summary>
        public string CandidateDetailsDelete(long applicationID)
        {
            try
            {
                SqlParameter[] pms = {
                new SqlParameter(APPLICATIONID_PARAM,SqlDbType.BigInt)
                };
                pms[0].Value = applicationID;
                // "Success" only means the call did not throw. A delete that matches no row still
                // returns "Success".
                SqlHelper.ExecuteNonQuery(this.connection, CommandType.StoredProcedure, "CandidateDetailsDelete", pms);
                return "Success";
            }
            catch (Exception ex)
            {
                // Only the log keeps the exception detail, so the caller cannot tell which failure
                // happened.
                logger.Log(LogLevel.Error, "{0}({1}) - {2}", "App_Code", "CandidateDetailsDelete", ex.Message);
                return "Error";
            }
        }
        /// <summary>
        /// The isActive flag is sent exactly as given, so the same call can switch a candidate off
        /// or back on. The result is reported with the same "Success"/"Error" strings as the
        /// delete.
        /// </summary>
        public string CandidateDetailsDisable(long applicationID, bool isActive, int modifiedBy)
        {
            try
            {
                SqlParameter[] pms = {
                new SqlParameter(APPLICATIONID_PARAM,SqlDbType.BigInt),
                new SqlParameter(ISACTIVE_PARAM,SqlDbType.Bit),
                new SqlParameter(MODIFIEDBY_PARAM,SqlDbType.Int)
            };
                pms[0].Value = applicationID;
                pms[1].Value = isActive;
                pms[2].Value = modifiedBy;
                SqlHelper.ExecuteNonQuery(this.connection, CommandType.StoredProcedure, "CandidateDetailsDisable", pms);
                return "Success";
            }
            catch (Exception ex)
            {
                // Only ex.Message is logged. The fixed "App_Code" label and the method name are
                // the only clues to where the entry came from.
                logger.Log(LogLevel.Error, "{0}({1}) - {2}", "App_Code", "CandidateDetailsDisable", ex.Message);
                return "Error";
            }
        }

        /// <summary>
        /// Returns the procedure's result sets unchanged. An unknown ID gives whatever the
        /// procedure returns for no match, so callers should check table and row counts before
        /// indexing.
        /// </summary>
        public DataSet GetCandidateDetailsGetByID(long applicationID)
        {
            SqlParameter[] pms = {
                new SqlParameter(APPLICATIONID_PARAM,SqlDbType.BigInt)
            };
            pms[0].Value = applicationID;
            return SqlHelper.ExecuteDataset(this.connection, CommandType.StoredProcedure, "CandidateDetailsGetByID", pms);
        }

        public DataSet GetCandidateDetailsDisplayList(string searchText, string lastName, string location, string email, string skills, string visaStatus, bool isHotList, bool isNew, bool isActive, int pageIndex, int pageSize, string sortField, bool order, out long totalRecords)
        {
            SqlParameter[] pms = {
                new SqlParameter(SEARCHTEXT_PARAM,SqlDbType.NVarChar,50),
                new SqlParameter(LASTNAME_PARAM,SqlDbType.NVarChar,50),
                new SqlParameter(LOCATION_PARAM,SqlDbType.NVarChar,50),
                new SqlParameter(EMAIL_PARAM,SqlDbType.NVarChar,250),
                new SqlParameter(SKILLS_PARAM,SqlDbType.NVarChar,1000),
                new SqlParameter(VISASTATUS_PARAM,SqlDbType.NVarChar,10),
                new SqlParameter(ISHOTLIST_PARAM,SqlDbType.Bit),
                new SqlParameter(ISNEW_PARAM,SqlDbType.Bit),
                new SqlParameter(ISACTIVE_PARAM,SqlDbType.Bit),
                new SqlParameter(PAGEINDEX_PARAM,SqlDbType.Int),
                new SqlParameter(PAGESIZE_PARAM,SqlDbType.Int),
                new SqlParameter(SORTFIELD_PARAM,SqlDbType.NVarChar,50),
                new SqlParameter(ORDER_PARAM,SqlDbType.Bit),
                new SqlParameter(TOTALRECORDS_PARAM,SqlDbType.BigInt)
            };
            // Search text and last name are sent exactly as passed, so an empty value reaches the
            // procedure as an empty string, not NULL. The filters from location on turn "" into
            // NULL.
            pms[0].Value = searchText;
            pms[1].Value = lastName;
            pms[2].Value = location == "" ? (object)DBNull.Value : location;
            pms[3].Value = email == "" ? (object)DBNull.Value : email;
            pms[4].Value = skills == "" ? (object)DBNull.Value : skills;
            pms[5].Value = visaStatus == "" ? (object)DBNull.Value : visaStatus;
            pms[6].Value = isHotList;
            pms[7].Value = isNew;
            pms[8].Value = isActive;
            pms[9].Value = pageIndex;
            // A page size of 0 is sent as NULL, which leaves the procedure to decide how many rows
            // to return. For example, pageSize 25 is sent as 25, while pageSize 0 is sent as NULL.
            pms[10].Value = (pageSize == 0) ? (object)DBNull.Value : pageSize;
            pms[11].Value = sortField;
            // The boolean is passed straight through as a Bit; the procedure decides what each
            // value means for the sort.
            pms[12].Value = order;
            // Marked Output only after the inputs are set. Its slot must stay at index 13, because
            // the count is read from that index after the call.
            pms[13].Direction = ParameterDirection.Output;

            DataSet ds = SqlHelper.ExecuteDataset(this.connection, CommandType.StoredProcedure, "CandidateDetailsGetDisplayList", pms);
            // The count is read only after ExecuteDataset has returned. If the procedure leaves
            // @totalRecords NULL, long.Parse throws a FormatException and the fetched DataSet is
            // lost.
            totalRecords = long.Parse(pms[13].Value.ToString());
            return ds;
        }

        public DataSet GetSkillsWiseTotalCandidate()
        {
            // Takes no parameters; null is passed in place of a parameter array.
            return SqlHelper.ExecuteDataset(this.connection, CommandType.StoredProcedure, "SkillsWiseGetTotalCandidate", null);
        }

        public DataSet GetVisaWiseTotalCandidate()
        {
            return SqlHelper.ExecuteDataset(this.connection, CommandType.StoredProcedure, "VisaWiseGetTotalCandidate", null);
        }

        /// <summary>
        /// Uses the same paging and sorting contract as the display list but has no filters. Slot 4
        /// receives the total count and is parsed the same way.
        /// </summary>
        public DataSet GetHotListCandidate(int pageIndex, int pageSize, string sortField, bool order, out long totalRecords)
        {
            SqlParameter[] pms = {
                new SqlParameter(PAGEINDEX_PARAM,SqlDbType.Int),
                new SqlParameter(PAGESIZE_PARAM,SqlDbType.Int),
                new SqlParameter(SORTFIELD_PARAM,SqlDbType.NVarChar,50),
                new SqlParameter(ORDER_PARAM,SqlDbType.Bit),
                new SqlParameter(TOTALRECORDS_PARAM,SqlDbType.BigInt)
            };
            pms[0].Value = pageIndex;
            // Uses the same zero-to-NULL page size rule as the display list.
            pms[1].Value = (pageSize == 0) ? (object)DBNull.Value : pageSize;
            pms[2].Value = sortField;
            pms[3].Value = order;
            pms[4].Direction = ParameterDirection.Output;

            DataSet ds = SqlHelper.ExecuteDataset(this.connection, CommandType.StoredProcedure, "HotListGetCandidate", pms);
            totalRecords = long.Parse(pms[4].Value.ToString());
            return ds;
        }

        /// <summary>
        /// Has the same shape and indexes as the hot-list method but calls a different procedure,
        /// so a change to one parameter layout should be checked against the other.
        /// </summary>
        public DataSet GetNewListCandidate(int pageIndex, int pageSize, string sortField, bool order, out long totalRecords)
        {
            SqlParameter[] pms = {
                new SqlParameter(PAGEINDEX_PARAM,SqlDbType.Int),
                new SqlParameter(PAGESIZE_PARAM,SqlDbType.Int),
                new SqlParameter(SORTFIELD_PARAM,SqlDbType.NVarChar,50),
                new SqlParameter(ORDER_PARAM,SqlDbType.Bit),
                new SqlParameter(TOTALRECORDS_PARAM,SqlDbType.BigInt)
            };
            pms[0].Value = pageIndex;
            pms[1].Value = (pageSize == 0) ? (object)DBNull.Value : pageSize;
            pms[2].Value = sortField;
            pms[3].Value = order;
            pms[4].Direction = ParameterDirection.Output;

            DataSet ds = SqlHelper.ExecuteDataset(this.connection, CommandType.StoredProcedure, "NewListGetCandidate", pms);
            totalRecords = long.Parse(pms[4].Value.ToString());
            return ds;
        }

        /// <summary>
        /// Looks up a candidate by GUID instead of numeric ID. The DataSet is returned unchanged,
        /// so an unknown GUID yields whatever the procedure produces for no match.
        /// </summary>
        public DataSet GetCandidateDetailsByGuid(Guid cguid)
        {
            SqlParameter[] pms = {
                new SqlParameter(CANDIDATEGUID_PARAM,SqlDbType.UniqueIdentifier)
            };
            pms[0].Value = cguid;
            return SqlHelper.ExecuteDataset(this.connection, CommandType.StoredProcedure, "CandidateDetailsGetByGuid", pms);
        }
        public bool CandidateImport(Guid candidateGUID, int modifiedBy)
        {
            bool result = false;
            SqlParameter[] pms = {
                new SqlParameter(RESULT_PARAM,SqlDbType.Bit),
                new SqlParameter(CANDIDATEGUID_PARAM,SqlDbType.UniqueIdentifier),
                new SqlParameter(MODIFIEDBY_PARAM,SqlDbType.Int),
            };
            // @result sits at index 0 as output only; the inputs follow it at indexes 1 and 2.
            pms[0].Direction = ParameterDirection.Output;
            pms[1].Value = candidateGUID;
            pms[2].Value = modifiedBy;
            SqlHelper.ExecuteNonQuery(this.connection, CommandType.StoredProcedure, "CandidateImport", pms);
            // A Bit output reads back as a boolean whose string form is "True" or "False", which
            // bool.Parse accepts. A NULL output becomes an empty string and makes bool.Parse throw
            // a FormatException.
            result = bool.Parse(pms[0].Value.ToString());
            return result;
        }

        public long CandidateDetailsFileNamesUpdate(long applicationID, string cvUploadedFilename, string visaUploadedFilename, Guid candidateGUID, int modifiedBy)
        {
            long result = 0;
            SqlParameter[] pms = {
                new SqlParameter(APPLICATIONID_PARAM,SqlDbType.Int),
                new SqlParameter(CVUPLOADEDFILENAME_PARAM, SqlDbType.NVarChar,-1),
                new SqlParameter(VISAFILENAME_PARAM,SqlDbType.NVarChar,-1),
                new SqlParameter(CANDIDATEGUID_PARAM,SqlDbType.UniqueIdentifier),
                new SqlParameter(MODIFIEDBY_PARAM,SqlDbType.Int)
            };
            pms[0].Direction = ParameterDirection.InputOutput;
            pms[0].Value = applicationID;
            // An empty file name is stored as NULL, matching the insert and update paths. Passing
            // "" therefore clears the value rather than keeping the old one, unless the procedure
            // treats NULL differently.
            pms[1].Value = cvUploadedFilename == "" ? (object)DBNull.Value : cvUploadedFilename;
            pms[2].Value = visaUploadedFilename == "" ? (object)DBNull.Value : visaUploadedFilename;
            pms[3].Value = candidateGUID;
            pms[4].Value = modifiedBy;
            SqlHelper.ExecuteNonQuery(this.connection, CommandType.StoredProcedure, "CandidateDetailsFileNamesUpdate", pms);
            // Parsed the same way as the other ID results: a NULL output throws instead of
            // returning 0.
            result = long.Parse(pms[0].Value.ToString());
            return result;
        }

        public DataSet GetHotListEmailCandidate()
        {
            // Takes no parameters and returns the procedure's result sets unchanged.
            return SqlHelper.ExecuteDataset(this.connection, CommandType.StoredProcedure, "HotListEmailGetCandidate", null);
        }

        public DataSet GetAvailableFromCandidateDetails()
        {
            // Takes no parameters. Any filtering by the available-from date happens inside the
            // procedure, not here.
            return SqlHelper.ExecuteDataset(this.connection, CommandType.StoredProcedure, "CandidateDetailsGetAvailableFrom", null);
        }
    }
}
