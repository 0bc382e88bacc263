/*
 * Runs stored procedures that look up zipcode data by state or by zipcode, and that read or update
 * the email server settings. Each instance builds one SqlConnection from
 * GlobalConfigurationSettings.ConnectionString, and every method hands that same connection to
 * SqlHelper. Lookups return the procedure's DataSet. The update builds typed parameters, fills
 * them by array index and returns nothing.
 */
using System.Data;
using System.Data.SqlClient;

using CandidateApp.Web;

namespace CandidateApp.DataAccess
{
    public class GeneralDataAccess
    {
        private const string STATENAME_PARAM = "@stateName";
        private const string ZIPCODE_PARAM = "@zipcode";
        private const string FROMDATE_PARAM = "@fromDate";
        private const string TODATE_PARAM = "@toDate";
        private const string PAGEINDEX_PARAM = "@pageIndex";
        private const string PAGESIZE_PARAM = "@pageSize";
        private const string SORTFIELD_PARAM = "@sortField";
        private const string ORDER_PARAM = "@order";
        private const string TOTALRECORDS_PARAM = "@totalRecords";

        private const string ID_PARAM = "@ID";
        private const string TOEMAIL_PARAM = "@toEmail";
        private const string FROMEMAIL_PARAM = "@fromEmail";
        private const string AUTHEMAIL_PARAM = "@authEmail";
        private const string AUTHPASSWORD_PARAM = "@authPassword";
        private const string SERVERNAME_PARAM = "@serverName";
        private const string PORT_PARAM = "@port";
        private const string ISSSL_PARAM = "@isSSL";
        private const string MODIFIEDBY_PARAM = "@modifiedBy";

        /// <summary>
        /// Shared by every call on this instance; this class itself never opens, closes or disposes
        /// it.
        /// </summary>
        SqlConnection connection;

        public GeneralDataAccess()
        {
            connection = new SqlConnection(GlobalConfigurationSettings.ConnectionString);
        }

        public DataSet GetZipcodeStateList()
        {
            return SqlHelper.ExecuteDataset(connection, CommandType.StoredProcedure, "ZipcodeStateGetList");
        }

        public DataSet GetZipcodeCityListByStateName(string stateName)
        {
            // The state name goes in as VarChar(50), so this parameter is non-Unicode, unlike the
            // NVarChar email settings.
            SqlParameter[] parameters = new SqlParameter[] {
                new SqlParameter(STATENAME_PARAM, SqlDbType.VarChar, 50)
            };

            parameters[0].Value = stateName;

            return SqlHelper.ExecuteDataset(connection, CommandType.StoredProcedure, "ZipcodeCityGetByState", parameters);
        }

        public DataSet GetZipcodeDetailsByZipcode(string zipcode)
        {
            // The zipcode is passed as a string rather than a number, so leading zeros are kept in
            // the value sent.
            SqlParameter[] parameters = new SqlParameter[] {
                new SqlParameter(ZIPCODE_PARAM, SqlDbType.VarChar, 50)
            };

            parameters[0].Value = zipcode;

            return SqlHelper.ExecuteDataset(connection, CommandType.StoredProcedure, "ZipcodeDetailsGetByZipcode", parameters);
        }

        public DataSet GetEmailServerDetails()
        {
            return SqlHelper.ExecuteDataset(connection, CommandType.StoredProcedure, "EmailServerGetDetails");
        }

        /// <summary>
        /// Sends all eight settings in one call, so each must be supplied even when unchanged.
        /// </summary>
        public void EmailServerUpdate(string toEmail, string fromEmail, string authEmail, string authPassword, string serverName, int port, bool isSSL, int modifiedBy)
        {
            // The order here must match the index-based assignments below, from index 0 for
            // toEmail through index 7 for modifiedBy, so inserting a parameter means renumbering
            // every assignment.
            SqlParameter[] parameters = new SqlParameter[] {
                new SqlParameter(TOEMAIL_PARAM, SqlDbType.NVarChar, 255),
                new SqlParameter(FROMEMAIL_PARAM, SqlDbType.NVarChar, 255),
                new SqlParameter(AUTHEMAIL_PARAM, SqlDbType.NVarChar, 255),
                new SqlParameter(AUTHPASSWORD_PARAM, SqlDbType.NVarChar, 50),
                new SqlParameter(SERVERNAME_PARAM, SqlDbType.NVarChar, 255),
                new SqlParameter(PORT_PARAM, SqlDbType.Int),
                new SqlParameter(ISSSL_PARAM, SqlDbType.Bit),
                new SqlParameter(MODIFIEDBY_PARAM, SqlDbType.Int)
            };

            parameters[0].Value = toEmail;
            parameters[1].Value = fromEmail;
            parameters[2].Value = authEmail;
            // The password parameter is sized at 50 characters, while the other text settings
            // allow 255.
            parameters[3].Value = authPassword;
            parameters[4].Value = serverName;
            parameters[5].Value = port;
            // The bool maps to the Bit type and is sent as 1 or 0.
            parameters[6].Value = isSSL;
            parameters[7].Value = modifiedBy;

            // The call's result is not used, so the caller gets no signal of how many rows the
            // procedure changed.
            SqlHelper.ExecuteNonQuery(connection, CommandType.StoredProcedure, "EmailServerUpdate", parameters);
        }
    }
}
