/*
 * Wraps the distribution stored procedures: insert, update, delete, fetch by id, a paged search
 * list and a full list. Each method builds a SqlParameter array and passes it with the instance's
 * connection to SqlHelper as a StoredProcedure call. Output parameters are read back only after
 * that call returns. DistributionDelete is the only method that catches exceptions, turning them
 * into a status string; in every other method, database errors reach the caller.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Web;
using NLog;
/// <summary>
/// Summary description for DataDistribution
/// </summary>
namespace CandidateApp.DataAccess
{
    public class Distribution
    {
        /// <summary>
        /// SqlParameter binds by name, so each of these strings must match the parameter name
        /// declared by the stored procedure.
        /// </summary>
        private const string DISTRIBUTIONID_PARAM = "@distributionID";
        private const string DISTRIBUTIONEMAIL_PARAM = "@distributionEmail";
        private const string CREATEDBY_PARAM = "@createdBy";
        private const string MODIFIEDBY_PARAM = "@modifiedBy";
        private const string PAGEINDEX_PARAM = "@pageIndex";
        private const string PAGESIZE_PARAM = "@pageSize";
        private const string SORTFIELD_PARAM = "@sortField";
        private const string ORDER_PARAM = "@order";
        private const string TOTALRECORDS_PARAM = "@totalRecords";
        private const string SEARCHTEXT_PARAM = "@searchText";
        /// <summary>
        /// Created once in the constructor and handed to SqlHelper by every method, so all calls on
        /// one instance share this connection object.
        /// </summary>
        private SqlConnection connection;
        private NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
        public Distribution()
        {
            connection = new SqlConnection(CandidateApp.Web.GlobalConfigurationSettings.ConnectionString);
        }
        // Distribution Insert -- START
        public long DistributionInsert(string email, int modifiedBy)
        {
            long distributionID = 0;
            // @distributionID is Output-only here, so the procedure supplies the new key and no
            // input value is sent.
            SqlParameter[] _arrPara = new SqlParameter[3];
            _arrPara[0] = new SqlParameter(DISTRIBUTIONID_PARAM, SqlDbType.BigInt);
            _arrPara[0].Direction = ParameterDirection.Output;
            _arrPara[1] = new SqlParameter(DISTRIBUTIONEMAIL_PARAM, SqlDbType.NVarChar, 500);
            // An empty email is sent as SQL NULL rather than as an empty string.
            _arrPara[1].Value = (email != "") ? (object)email : DBNull.Value;
            _arrPara[2] = new SqlParameter(MODIFIEDBY_PARAM, SqlDbType.Int);
            _arrPara[2].Value = modifiedBy;
            SqlHelper.ExecuteNonQuery(connection, CommandType.StoredProcedure, "DistributionInsert", _arrPara);
            // The output value is converted through its string form; if the procedure leaves it
            // NULL, DBNull gives "" and Int64.Parse throws FormatException.
            distributionID = Int64.Parse(_arrPara[0].Value.ToString());
            return distributionID;
        }
        // Distribution Insert -- END
        // Distribution Update -- START
        public long DistributionUpdate(long distributionID, string email, int modifiedBy)
        {
            long retDistributionID = 0;
            SqlParameter[] _arrPara = new SqlParameter[3];
            _arrPara[0] = new SqlParameter(DISTRIBUTIONID_PARAM, SqlDbType.BigInt);
            // InputOutput sends the given id in and returns whatever the procedure writes back, so
            // the result can differ from the argument.
            _arrPara[0].Direction = ParameterDirection.InputOutput;
            _arrPara[0].Value = distributionID;
            _arrPara[1] = new SqlParameter(DISTRIBUTIONEMAIL_PARAM, SqlDbType.NVarChar, 500);
            _arrPara[1].Value = (email != "") ? (object)email : DBNull.Value;
            _arrPara[2] = new SqlParameter(MODIFIEDBY_PARAM, SqlDbType.Int);
            _arrPara[2].Value = modifiedBy;
            SqlHelper.ExecuteNonQuery(connection, CommandType.StoredProcedure, "DistributionUpdate", _arrPara);
            retDistributionID = Int64.Parse(_arrPara[0].Value.ToString());
            return retDistributionID;
        }
        // Distribution Update -- END
        // Distribution Delete -- START
        public string DistributionDelete(long distributionID)
        {
            // Failures are logged under the "App_Code" tag and reported as the string "Error";
            // callers must compare against "Success" rather than expect an exception.
            try
            {
                SqlParameter[] _arrPara = new SqlParameter[1];
                _arrPara[0] = new SqlParameter(DISTRIBUTIONID_PARAM, SqlDbType.BigInt);
                _arrPara[0].Value = distributionID;
                SqlHelper.ExecuteNonQuery(connection, CommandType.StoredProcedure, "DistributionDelete", _arrPara);
                return "Success";
            }
            catch (Exception ex)
            {
                logger.Log(LogLevel.Error, "{0}({1}) - {2}", "App_Code", "DistributionDelete", ex.Message);
                return "Error";
            }
        }
        // Distribution Delete -- END
        // Distribution GetByID -- START
        public DataSet GetDistributionByID(long distributionID)
        {
            SqlParameter[] _arrPara = new SqlParameter[1];
            _arrPara[0] = new SqlParameter(DISTRIBUTIONID_PARAM, SqlDbType.BigInt);
            _arrPara[0].Value = distributionID;
            // The DataSet is returned as the procedure produced it; its tables and columns are
            // defined by "DistributionGetByID".
            return SqlHelper.ExecuteDataset(connection, CommandType.StoredProcedure, "DistributionGetByID", _arrPara);
        }
        // Distribution GetByID -- END
        // Distribution GetDisplayList -- START
        public DataSet GetDistributionDisplayList(string searchText, int pageIndex, int pageSize, string sortField, bool order, out long totalRecords)
        {
            SqlParameter[] _arrPara = new SqlParameter[6];
            _arrPara[0] = new SqlParameter(SEARCHTEXT_PARAM, SqlDbType.NVarChar, 255);
            _arrPara[0].Value = searchText;
            _arrPara[1] = new SqlParameter(PAGEINDEX_PARAM, SqlDbType.Int);
            _arrPara[1].Value = pageIndex;
            _arrPara[2] = new SqlParameter(PAGESIZE_PARAM, SqlDbType.Int);
            // A pageSize of 0 is sent as NULL, leaving the procedure to decide how an unset page
            // size behaves.
            _arrPara[2].Value = (pageSize == 0) ? DBNull.Value : (object)pageSize;
            _arrPara[3] = new SqlParameter(SORTFIELD_PARAM, SqlDbType.NVarChar, 50);
            _arrPara[3].Value = sortField;
            _arrPara[4] = new SqlParameter(ORDER_PARAM, SqlDbType.Bit);
            _arrPara[4].Value = order;
            _arrPara[5] = new SqlParameter(TOTALRECORDS_PARAM, SqlDbType.BigInt);
            _arrPara[5].Direction = ParameterDirection.Output;
            DataSet _dsResult = SqlHelper.ExecuteDataset(connection, CommandType.StoredProcedure, "DistributionGetDisplayList", _arrPara);
            // The total count is available only after the dataset has been read; it is parsed the
            // same way as the insert key, so a NULL total throws.
            totalRecords = Int64.Parse(_arrPara[5].Value.ToString());
            return _dsResult;
        }
        // Distribution GetDisplayList -- END
        // Distribution GetAllList -- START
        public DataSet GetDistributionAllList()
        {
            // The procedure takes no arguments, so no parameter array is passed.
            return SqlHelper.ExecuteDataset(connection, CommandType.StoredProcedure, "DistributionGetAllList", null);
        }
        // Distribution GetAllList -- END
    }
}
