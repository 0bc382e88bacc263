/*
 * Wraps the admin-user stored procedures. Each public method builds a fixed-size SqlParameter
 * array and passes it to SqlHelper together with the one SqlConnection created in the constructor.
 * It returns either a DataSet or a value read back from an output parameter. Insert and update
 * return the admin ID found in @adminID after the call, and the paged list reports its row count
 * through the @totalRecords output. Every call made on one instance goes through that same
 * connection object, so the connection string is read once per instance.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using CandidateApp.Web;

namespace CandidateApp.DataAccess
{
    /// <summary>
    /// Raw access to the data in dbo.AdminUsers
    /// </summary>
    public class AdminUsers
    {

        #region Supporting Storedprocedure Fields

        /// <summary>
        /// Each procedure's parameters are matched against these names, so spelling must agree with
        /// the procedure, while the position in the array carries no meaning.
        /// </summary>
        private const string ADMINID_PARAM = "@adminID";
        private const string NAME_PARAM = "@name";
        private const string EMAIL_PARAM = "@email";
        private const string PASSWORD_PARAM = "@password";
        private const string ISACTIVE_PARAM = "@isActive";
        private const string ISADMIN_PARAM = "@isAdmin";
        private const string RIGHTSID_PARAM = "@rightsID";	
        private const string CREATEDBY_PARAM = "@createdBy";
        private const string MODIFIEDBY_PARAM = "@modifiedBy";
        private const string PAGEINDEX_PARAM = "@pageIndex";
        private const string PAGESIZE_PARAM = "@pageSize";
        private const string SORTFIELD_PARAM = "@sortField";
        private const string ORDER_PARAM = "@order";
        private const string TOTALRECORDS_PARAM = "@totalRecords";
        private const string SEARCHTEXT_PARAM = "@searchText";


        #endregion
        /// <summary>
        /// Built once in the constructor and handed to every SqlHelper call below, so all calls on
        /// one instance share this single connection object.
        /// </summary>
        SqlConnection connection = null;
        private NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
        public AdminUsers()
        {
            connection = new SqlConnection(GlobalConfigurationSettings.ConnectionString);
        }

      
        //*********************************************************************
        //
        //  AdminUserInsert Method
        //
        //  Data insert .
        //
        //*********************************************************************
        public long AdminUserInsert(string name,string email, string password, bool isActive, bool isAdmin, int rightsID, long modifiedBy)
        {
            long result = 0;

            // The length must equal the number of slots filled below; slot 0 is the output slot
            // read back after execution.
            SqlParameter[] arParms = new SqlParameter[8];

            arParms[0] = new SqlParameter(ADMINID_PARAM, SqlDbType.BigInt);
            // Output only: no value goes in, and the procedure is expected to assign the new ID,
            // which becomes the method's result.
            arParms[0].Direction = ParameterDirection.Output;

            arParms[1] = new SqlParameter(NAME_PARAM, SqlDbType.NVarChar, 100);
            arParms[1].Value = name;

            arParms[2] = new SqlParameter(EMAIL_PARAM, SqlDbType.NVarChar, 510);
            // Only the exact empty string is turned into SQL NULL; a value of " " is sent
            // unchanged as a one-space email.
            arParms[2].Value = ((email != "") ? email : (object)DBNull.Value); ;

            arParms[3] = new SqlParameter(PASSWORD_PARAM, SqlDbType.NVarChar, 100);
            // An empty password is sent as NULL, just like the email; what NULL means on insert is
            // left to the procedure.
            arParms[3].Value = ((password != "") ? password : (object)DBNull.Value); ;

            arParms[4] = new SqlParameter(ISACTIVE_PARAM, SqlDbType.Bit);
            arParms[4].Value = isActive;

            arParms[5] = new SqlParameter(ISADMIN_PARAM, SqlDbType.Bit);
            arParms[5].Value = isAdmin;

            arParms[6] = new SqlParameter(RIGHTSID_PARAM, SqlDbType.Int);
            arParms[6].Value = rightsID;

            arParms[7] = new SqlParameter(MODIFIEDBY_PARAM, SqlDbType.BigInt);
            arParms[7].Value = modifiedBy; // Modified By or Created By


            SqlHelper.ExecuteNonQuery(connection, CommandType.StoredProcedure, "AdminUserInsert", arParms);

            // The output is converted through ToString and long.Parse; if the procedure leaves it
            // NULL, DBNull's ToString gives an empty string and long.Parse throws a
            // FormatException.
            result = long.Parse(arParms[0].Value.ToString());


            return result;
        }

        //*********************************************************************
        //
        //  AdminUserUpdate Method
        //
        //  Data udpate .
        //
        //*********************************************************************
        public long AdminUserUpdate(long adminID, string name, string email, string password, bool isActive, bool isAdmin, int rightsID, long modifiedBy)
        {
            long result = 0;

            SqlParameter[] arParms = new SqlParameter[8];

            arParms[0] = new SqlParameter(ADMINID_PARAM, SqlDbType.BigInt);
            // InputOutput both passes the ID of the row to update and lets the procedure write a
            // value back; if it writes nothing, the ID passed in is returned unchanged.
            arParms[0].Direction = ParameterDirection.InputOutput;
            arParms[0].Value = adminID;

            arParms[1] = new SqlParameter(NAME_PARAM, SqlDbType.NVarChar, 100);
            arParms[1].Value = name;

            arParms[2] = new SqlParameter(EMAIL_PARAM, SqlDbType.NVarChar, 510);
            arParms[2].Value = ((email != "") ? email : (object)DBNull.Value); ;

            arParms[3] = new SqlParameter(PASSWORD_PARAM, SqlDbType.NVarChar, 100);
            // An empty password is sent as NULL, so callers that keep the stored password pass ""
            // rather than the old value.
            arParms[3].Value = ((password != "") ? password : (object)DBNull.Value); ;

            arParms[4] = new SqlParameter(ISACTIVE_PARAM, SqlDbType.Bit);
            arParms[4].Value = isActive;

            arParms[5] = new SqlParameter(ISADMIN_PARAM, SqlDbType.Bit);
            arParms[5].Value = isAdmin;

            arParms[6] = new SqlParameter(RIGHTSID_PARAM, SqlDbType.Int);
            arParms[6].Value = rightsID;

            arParms[7] = new SqlParameter(MODIFIEDBY_PARAM, SqlDbType.BigInt);
            arParms[7].Value = modifiedBy; // Modified By or Created By


            SqlHelper.ExecuteNonQuery(connection, CommandType.StoredProcedure, "AdminUserUpdate", arParms);

            // Parsed the same way as on insert, so a NULL written back by the procedure throws a
            // FormatException here.
            result = long.Parse(arParms[0].Value.ToString());


            return result;
        }


        /// <summary>
        /// Sends the search text, email filter, active flag and paging and sorting settings in one
        /// call; the rows for the requested page come back in the DataSet and the total count
        /// through totalRecords.
        /// </summary>
        public DataSet GetAdminUserDisplayList(string searchText,string email, bool isActive,int pageIndex, int pageSize, string sortField, bool order, out long totalRecords)
        {
            SqlParameter[] arParms = new SqlParameter[8];


            arParms[0] = new SqlParameter(SEARCHTEXT_PARAM, SqlDbType.NVarChar, 50);
            arParms[0].Value = searchText;

            arParms[1] = new SqlParameter(EMAIL_PARAM, SqlDbType.NVarChar, 250);
            // As on insert, an empty email filter becomes NULL, while searchText is sent as given.
            arParms[1].Value = ((email != "") ? email : (object)DBNull.Value); ;

            

            arParms[2] = new SqlParameter(ISACTIVE_PARAM, SqlDbType.Bit);
            arParms[2].Value = isActive;

            arParms[3] = new SqlParameter(PAGEINDEX_PARAM, SqlDbType.Int); //Page Index
            arParms[3].Value = pageIndex;

            arParms[4] = new SqlParameter(PAGESIZE_PARAM, SqlDbType.Int); //Page Size
            // A page size of 0 is sent as NULL, for example pageSize 0 gives DBNull while pageSize
            // 20 gives 20; how NULL is treated is up to the procedure.
            arParms[4].Value = (pageSize == 0) ? DBNull.Value : (object)(pageSize);

            arParms[5] = new SqlParameter(SORTFIELD_PARAM, SqlDbType.NVarChar, 50); //SortField
            arParms[5].Value = sortField;

            arParms[6] = new SqlParameter(ORDER_PARAM, SqlDbType.Bit); //order
            arParms[6].Value = order;

            arParms[7] = new SqlParameter(TOTALRECORDS_PARAM, SqlDbType.BigInt); //totalRecords
            arParms[7].Direction = ParameterDirection.Output;


            DataSet objdSet = SqlHelper.ExecuteDataset(connection, CommandType.StoredProcedure, "AdminUserGetDisplayList", arParms);

            // Output values are only filled once the call returns, so this read must come after
            // ExecuteDataset; a NULL here throws a FormatException as in the insert.
            totalRecords = long.Parse(arParms[7].Value.ToString());

            return objdSet;
        }


       

        //*********************************************************************
        //
        //  GetAdminUserByID Method
        //
        //  Data read.
        //
        //*********************************************************************
        public DataSet GetAdminUserByID(long adminID)
        {

            SqlParameter[] arParms = new SqlParameter[1];

            arParms[0] = new SqlParameter(ADMINID_PARAM, SqlDbType.Int);
            arParms[0].Value = adminID;

            // The rows are returned exactly as the procedure produced them; an unknown ID is not
            // checked here, so callers must test the table for rows.
            return SqlHelper.ExecuteDataset(connection, CommandType.StoredProcedure, "AdminUserGetByID", arParms);
        }
        /// <summary>
        /// Unlike insert, no empty-to-NULL mapping happens here, so an empty email is sent as an
        /// empty string.
        /// </summary>
        public DataSet GetAdminUserByEmail(string email)
        {

            SqlParameter[] arParms = new SqlParameter[1];

            arParms[0] = new SqlParameter(EMAIL_PARAM, SqlDbType.NVarChar,255);
            arParms[0].Value = email;

            return SqlHelper.ExecuteDataset(connection, CommandType.StoredProcedure, "AdminUserGetByEmail", arParms);
        }
        /// <summary>
        /// Looks up by name; the value is sent as given, with no NULL mapping and no trimming.
        /// </summary>
        public DataSet GetAdminUserByName(string name)
        {

            SqlParameter[] arParms = new SqlParameter[1];

            arParms[0] = new SqlParameter(NAME_PARAM, SqlDbType.NVarChar, 50);
            arParms[0].Value = name;

            return SqlHelper.ExecuteDataset(connection, CommandType.StoredProcedure, "AdminUserGetByName", arParms);
        }
        public DataSet GetAdminUserAllList()
        {

            // A null parameter array calls the procedure with no arguments.
            return SqlHelper.ExecuteDataset(connection, CommandType.StoredProcedure, "AdminUserGetAllList", null);
        }
        public DataSet GetAdminUserManagerUser()
        {

            // Also called with no arguments; the rows come back exactly as the procedure selects
            // them.
            return SqlHelper.ExecuteDataset(connection, CommandType.StoredProcedure, "AdminUserGetManagerUser", null);
        }
    }
}
