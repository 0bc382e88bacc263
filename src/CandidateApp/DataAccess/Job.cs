/*
 * Wraps the job stored procedures JobInsert, JobUpdate, JobDelete, JobDisable, JobGetByID,
 * JobGetDisplayList and CurrentOpeningGetJob behind typed methods. Each method builds a
 * SqlParameter array, then sets values by index in the same order, turning the exact empty string
 * of optional text into DBNull. It runs the procedure through SqlHelper on the one SqlConnection
 * created in the constructor. Insert and update read the job ID back from an output parameter, and
 * the two list methods read a total count the same way for the caller's paging. Update, delete and
 * disable catch and log failures, while insert and the read methods let exceptions reach the
 * caller.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.ServiceModel.Activation;
using System.Data.SqlClient;
using System.ServiceModel;
using CandidateApp.Web;
using NLog;

namespace CandidateApp.DataAccess 
{
    /// <summary>
    /// Each instance owns one SqlConnection and one logger; the methods share nothing else, so they
    /// can be called in any order on the same instance.
    /// </summary>
    public class Job
    {
        #region private utility methods & constructors

        /// <summary>
        /// Parameter names sent to the stored procedures; with CommandType.StoredProcedure
        /// SqlClient matches them by name, so each must equal the procedure's declared parameter
        /// name.
        /// </summary>
        private const string JOBID_PARAM="@jobID";
        private const string JOBTITLE_PARAM="@jobTitle";
        private const string NOOFVACANCY_PARAM="@noOfVacancy";
        private const string LOCATION_PARAM="@location";
        private const string VISASTATUS_PARAM="@visaStatus";
        private const string JOBDESCRIPTION_PARAM="@jobDescription";
        private const string INTERVIEWMODE_PARAM="@interviewMode";
        private const string SPECIALNOTE_PARAM="@specialNote";
        private const string ASSIGNTO_PARAM="@assignTo";
        private const string ISACTIVE_PARAM="@isActive";
        private const string CREATEDBY_PARAM="@createdBy";
        private const string MODIFIEDBY_PARAM="@modifiedBy";
        private const string PAGEINDEX_PARAM="@pageIndex";
        private const string PAGESIZE_PARAM="@pageSize";
        private const string SORTFIELD_PARAM="@sortField";
        private const string ORDER_PARAM="@order";
        private const string TOTALRECORDS_PARAM="@totalRecords";
        private const string SEARCHTEXT_PARAM="@searchText";

        /// <summary>
        /// Created in the constructor and passed to every SqlHelper call; nothing in this class
        /// opens, closes or disposes it.
        /// </summary>
        private SqlConnection connection = null;
        /// <summary>
        /// Used only in the catch blocks of JobUpdate, JobDelete and JobDisable.
        /// </summary>
        private Logger logger = LogManager.GetCurrentClassLogger();

        public Job()
        {
            // The connection string is read here once per instance, so each new Job gets its own
            // connection object.
            connection = new SqlConnection(GlobalConfigurationSettings.ConnectionString);
        }

        #endregion

        #region public methods

        /*-----------------------------------------------------------*\
                 Insert Job
        \*-----------------------------------------------------------*/
        public long JobInsert(string jobTitle, Int32 noOfVacancy, string location, string visaStatus, string jobDescription, string interviewMode, string specialNote,Int64 assignTo, bool isActive, int modifiedBy)
        {
            // JobInsert has no try block, so a SQL error or an output it cannot parse reaches the
            // caller as an exception rather than as 0.
            long returnStatus = 0;
            //Setting up the parameters
            SqlParameter[] parameters = new SqlParameter[] {
                new SqlParameter(JOBID_PARAM, SqlDbType.BigInt),
                    new SqlParameter(JOBTITLE_PARAM, SqlDbType.NVarChar, 200),
                    new SqlParameter(NOOFVACANCY_PARAM, SqlDbType.Int),
                    new SqlParameter(LOCATION_PARAM, SqlDbType.NVarChar, 50),
                    new SqlParameter(VISASTATUS_PARAM, SqlDbType.NVarChar, 10),
                    new SqlParameter(JOBDESCRIPTION_PARAM, SqlDbType.NVarChar, 2000),
                    new SqlParameter(INTERVIEWMODE_PARAM, SqlDbType.NVarChar, 50),
                    new SqlParameter(SPECIALNOTE_PARAM, SqlDbType.NVarChar, 2000),
                    new SqlParameter(ASSIGNTO_PARAM, SqlDbType.BigInt), 
                    new SqlParameter(ISACTIVE_PARAM, SqlDbType.Bit),
                    new SqlParameter(MODIFIEDBY_PARAM, SqlDbType.Int)};
            // @jobID is output only: nothing is sent, and the procedure sets the new ID, which is
            // read back after the call. If the procedure leaves @jobID NULL, DBNull becomes "" and
            // long.Parse throws FormatException.
            parameters[0].Direction = ParameterDirection.Output;
            // Values are set by index, so this order must match the array above; adding a
            // parameter in the middle shifts every later index. jobTitle is sent as given, with no
            // empty-string mapping.
            parameters[1].Value = jobTitle;
            parameters[2].Value = noOfVacancy;
            // Only the exact empty string becomes DBNull, so the column is stored as NULL; null
            // and whitespace pass through unchanged. Example: location "" sends NULL, while
            // "Remote" sends "Remote".
            parameters[3].Value = location == "" ? DBNull.Value : (object)location;
            parameters[4].Value = visaStatus == "" ? DBNull.Value : (object)visaStatus;
            parameters[5].Value = jobDescription == "" ? DBNull.Value : (object)jobDescription;
            parameters[6].Value = interviewMode == "" ? DBNull.Value : (object)interviewMode;
            parameters[7].Value = specialNote == "" ? DBNull.Value : (object)specialNote;
            // Numeric and bit values have no empty case, so an assignTo of 0 is sent as 0, not
            // NULL.
            parameters[8].Value = assignTo;
            parameters[9].Value = isActive;
            parameters[10].Value = modifiedBy;
           
            // Execute the Procedure
            SqlHelper.ExecuteNonQuery(connection, CommandType.StoredProcedure, "JobInsert", parameters);

            //get the returning job id
            returnStatus = long.Parse(parameters[0].Value.ToString());

            return returnStatus;
        }


        /*-----------------------------------------------------------*\
                Update Job
        \*-----------------------------------------------------------*/
        public long JobUpdate(long jobID, string jobTitle, Int32 noOfVacancy, string location, string visaStatus, string jobDescription, string interviewMode, string specialNote,Int64 assignTo, bool isActive, int modifiedBy)
        {
            // Every failure, including an unparseable output, is logged and returned as 0, so a
            // caller cannot tell a failed update from an ID of 0.
            try
            {

                long returnStatus = 0;

                SqlParameter[] parameters = new SqlParameter[] {
                    new SqlParameter(JOBID_PARAM, SqlDbType.BigInt),
                    new SqlParameter(JOBTITLE_PARAM, SqlDbType.NVarChar, 200),
                    new SqlParameter(NOOFVACANCY_PARAM, SqlDbType.Int),
                    new SqlParameter(LOCATION_PARAM, SqlDbType.NVarChar, 50),
                    new SqlParameter(VISASTATUS_PARAM, SqlDbType.NVarChar, 10),
                    new SqlParameter(JOBDESCRIPTION_PARAM, SqlDbType.NVarChar, 2000),
                    new SqlParameter(INTERVIEWMODE_PARAM, SqlDbType.NVarChar, 50),
                    new SqlParameter(SPECIALNOTE_PARAM, SqlDbType.NVarChar, 2000),
                    new SqlParameter(ASSIGNTO_PARAM, SqlDbType.BigInt), 
                    new SqlParameter(ISACTIVE_PARAM, SqlDbType.Bit),
                    new SqlParameter(MODIFIEDBY_PARAM, SqlDbType.Int)};
                // InputOutput sends jobID in and reads @jobID back after the call; the method
                // returns whatever the procedure leaves there, not necessarily the ID it was
                // given.
                parameters[0].Direction = ParameterDirection.InputOutput;
                parameters[0].Value=jobID;
                parameters[1].Value = jobTitle;
                parameters[2].Value = noOfVacancy;
                // Same mapping as JobInsert: "" becomes DBNull, and any other string, null
                // included, is sent as is.
                parameters[3].Value = location == "" ? DBNull.Value : (object)location;
                parameters[4].Value = visaStatus == "" ? DBNull.Value : (object)visaStatus;
                parameters[5].Value = jobDescription == "" ? DBNull.Value : (object)jobDescription;
                parameters[6].Value = interviewMode == "" ? DBNull.Value : (object)interviewMode;
                parameters[7].Value = specialNote == "" ? DBNull.Value : (object)specialNote;
                parameters[8].Value = assignTo;
                parameters[9].Value = isActive;
                parameters[10].Value = modifiedBy;

                // Execute the Procedure
                SqlHelper.ExecuteNonQuery(connection, CommandType.StoredProcedure, "JobUpdate", parameters);

                returnStatus = long.Parse(parameters[0].Value.ToString());
                return returnStatus;
            }
            catch (Exception ex)
            {
                // Logs the fixed tag App_Code, the method name and ex.Message only; the stack
                // trace and inner exceptions are not recorded.
                logger.Log(LogLevel.Error, "{0}({1}) - {2}", "App_Code", "JobUpdate", ex.Message);
                
                return 0;
            }
        }


        /*-----------------------------------------------------------*\
                Delete Job
        \*-----------------------------------------------------------*/
        public string JobDelete(long jobID)
        {
            // Every exception is logged; callers see only the strings "Success" or "Error".
            try
            {

                SqlParameter[] parameters = new SqlParameter[] {           
                    new SqlParameter(JOBID_PARAM, SqlDbType.BigInt)
                };
                // "Success" below only means no exception came back; a jobID that matches no row
                // still yields "Success" unless the procedure itself raises an error.
                parameters[0].Value = jobID;
                SqlHelper.ExecuteNonQuery(connection, CommandType.StoredProcedure, "JobDelete", parameters);

                return "Success";
            }
            catch (Exception ex) {
                logger.Log(LogLevel.Error, "{0}({1}) - {2}", "App_Code", "JobDelete", ex.Message);
                return "Error";
            }
        }

        /*-----------------------------------------------------------*\
                Disable Job
        \*-----------------------------------------------------------*/
        public string JobDisable(long jobID, bool isActive, int modifiedBy)
        {
            // Sets the active flag only; like JobDelete, failures are logged and reduced to "Error".
            try
            {
                //Setting up the parameters
                SqlParameter[] parameters = new SqlParameter[] {
                   
                    new SqlParameter(JOBID_PARAM, SqlDbType.BigInt),
                    new SqlParameter(ISACTIVE_PARAM, SqlDbType.Bit),
                    new SqlParameter(MODIFIEDBY_PARAM, SqlDbType.Int)};

                
                // isActive is sent as passed, so this same call re-enables a job when given true.
                parameters[0].Value = jobID;
                parameters[1].Value = isActive;
                parameters[2].Value = modifiedBy;

                // Execute the Procedure
                SqlHelper.ExecuteNonQuery(connection, CommandType.StoredProcedure, "JobDisable", parameters);

                return "Success";
            }
            catch (Exception ex) { 
                logger.Log(LogLevel.Error, "{0}({1}) - {2}", "App_Code", "JobDisable", ex.Message);
                return "Error";
            }
        }

        /*---------------------------------------------------------------------------*\
            Get Job
        \*---------------------------------------------------------------------------*/
        public DataSet GetJobGetByID(long jobID)
        {
            SqlParameter[] parameters = new SqlParameter[] {
                   
                new SqlParameter(JOBID_PARAM, SqlDbType.BigInt)
            };
            // No try block here: errors reach the caller, and the DataSet holds whatever tables
            // JobGetByID selects.
            parameters[0].Value = jobID;

            return SqlHelper.ExecuteDataset(connection, CommandType.StoredProcedure, "JobGetByID", parameters);
        }

        /*---------------------------------------------------------------------------*\
            Get Job Display List
        \*---------------------------------------------------------------------------*/
        public DataSet GetJobDisplayList(string searchText, string location, string visaStatus, bool isActive, int pageIndex, int pageSize, string sortField, bool order, out long totalRecords)
        {
            SqlParameter[] parameters = new SqlParameter[] {
                new SqlParameter(SEARCHTEXT_PARAM, SqlDbType.NVarChar, 50), 
                new SqlParameter(LOCATION_PARAM, SqlDbType.NVarChar, 50),
                new SqlParameter(VISASTATUS_PARAM, SqlDbType.NVarChar, 10),
                new SqlParameter(ISACTIVE_PARAM, SqlDbType.Bit),
                new SqlParameter(PAGEINDEX_PARAM, SqlDbType.Int),
                new SqlParameter(PAGESIZE_PARAM, SqlDbType.Int),
                new SqlParameter(SORTFIELD_PARAM, SqlDbType.NVarChar, 50),
                new SqlParameter(ORDER_PARAM, SqlDbType.Bit),
                new SqlParameter(TOTALRECORDS_PARAM, SqlDbType.BigInt)};
            // searchText and sortField are sent unchanged, so "" stays an empty string, while
            // location and visaStatus turn "" into DBNull; how each filter is applied is up to the
            // procedure.
            parameters[0].Value = searchText;
            parameters[1].Value = location == "" ? DBNull.Value : (object)location;
            parameters[2].Value = visaStatus == "" ? DBNull.Value : (object)visaStatus;
            parameters[3].Value = isActive;
            parameters[4].Value = pageIndex;
            // A pageSize of 0 becomes DBNull. Example: pageIndex 2 with pageSize 0 sends
            // @pageIndex 2 and @pageSize NULL, while pageSize 25 sends 25. Negative sizes are not
            // checked.
            parameters[5].Value = pageSize == 0 ? DBNull.Value : (object)pageSize;
            parameters[6].Value = sortField;
            // The bool order is sent as bit 1 or 0; which one means ascending is decided by the
            // procedure.
            parameters[7].Value = order;
            // @totalRecords is output only; its value is read after ExecuteDataset returns and
            // handed back through the out parameter.
            parameters[8].Direction = ParameterDirection.Output;

            DataSet dataset = SqlHelper.ExecuteDataset(connection, CommandType.StoredProcedure, "JobGetDisplayList", parameters);
            // If the procedure leaves @totalRecords NULL, long.Parse throws FormatException and
            // the filled DataSet is lost along with the call.
            totalRecords = long.Parse(parameters[8].Value.ToString());
            return dataset;
        }

        /*---------------------------------------------------------------------------*\
            Current Opening Get Job
        \*---------------------------------------------------------------------------*/
        public DataSet GetCurrentOpeningJob(int pageIndex, int pageSize, string sortField, bool order, out long totalRecords)
        {
            // Same paging contract as GetJobDisplayList without the filter parameters, so here
            // indices 0 to 4 are pageIndex, pageSize, sortField, order and totalRecords.
            SqlParameter[] parameters = new SqlParameter[] {
                new SqlParameter(PAGEINDEX_PARAM, SqlDbType.Int),
                new SqlParameter(PAGESIZE_PARAM, SqlDbType.Int),
                new SqlParameter(SORTFIELD_PARAM, SqlDbType.NVarChar, 50),
                new SqlParameter(ORDER_PARAM, SqlDbType.Bit),
                new SqlParameter(TOTALRECORDS_PARAM, SqlDbType.BigInt)};
            parameters[0].Value = pageIndex;
            // pageSize 0 becomes DBNull, as in GetJobDisplayList; pageIndex is always sent as
            // given.
            parameters[1].Value = pageSize == 0 ? DBNull.Value : (object)pageSize;
            parameters[2].Value = sortField;
            parameters[3].Value = order;
            parameters[4].Direction = ParameterDirection.Output;

            DataSet ds=SqlHelper.ExecuteDataset(connection, CommandType.StoredProcedure, "CurrentOpeningGetJob", parameters);
            // totalRecords is parsed from the output after ExecuteDataset; as in the other list
            // method, a NULL value throws FormatException.
            totalRecords = long.Parse(parameters[4].Value.ToString());
            return ds;
        }
        
        #endregion

    }
}
