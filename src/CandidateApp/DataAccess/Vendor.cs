/*
 * Wraps the vendor stored procedures for insert, update, delete, disable, fetch by ID, a filtered
 * paged list and the star-list page behind typed methods. Each method fills a SqlParameter array
 * by index, maps the exact empty string of optional text to DBNull, and runs the procedure through
 * SqlHelper on the single SqlConnection made in the constructor. Insert and update return the
 * vendor ID read from @vendorID. The two list methods return a DataSet and pass a total count back
 * through an out parameter. Only delete and disable catch exceptions, logging them and returning
 * "Error"; every other method lets failures reach the caller.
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
    /// Each instance owns one SqlConnection and one logger; no other state is shared between calls.
    /// </summary>
    public class Vendor
    {
        #region private utility methods & constructors


        private const string VENDORID_PARAM = "@vendorID";
        private const string VENDORNAME_PARAM = "@vendorName";
        private const string CONTACTNAME_PARAM = "@contactName";
        private const string PHONENUMBER_PARAM = "@phoneNumber";
        private const string EMAIL_PARAM = "@email";
        private const string VENDORADDRESS_PARAM = "@vendorAddress";
        private const string STATENAME_PARAM="@stateName";
        private const string ISSTAR_PARAM = "@isStar";
        private const string SPECIALNOTE_PARAM="@specialNote";
        private const string SPECIALIZATION_PARAM = "@specialization";
        private const string ISACTIVE_PARAM = "@isActive";
        private const string CREATEDBY_PARAM="@createdBy";
        private const string MODIFIEDBY_PARAM="@modifiedBy";
        private const string PAGEINDEX_PARAM = "@pageIndex";
        private const string PAGESIZE_PARAM = "@pageSize";
        private const string SORTFIELD_PARAM = "@sortField";
        private const string ORDER_PARAM = "@order";
        private const string TOTALRECORDS_PARAM = "@totalRecords";
        private const string SEARCHTEXT_PARAM = "@searchText";

        /// <summary>
        /// Passed to each SqlHelper call; this class never opens, closes or disposes it.
        /// </summary>
        private SqlConnection connection = null;
        /// <summary>
        /// Written only by the catch blocks of VendorDelete and VendorDisable, with the method name
        /// and ex.Message.
        /// </summary>
        private Logger logger = LogManager.GetCurrentClassLogger();

        public Vendor()
        {
            // The connection string is read once per instance.
            connection = new SqlConnection(GlobalConfigurationSettings.ConnectionString);
        }

        #endregion


        /*-----------------------------------------------------------*\
                 Insert Vendor
        \*-----------------------------------------------------------*/
        public long VendorInsert(string vendorName, string contactName, string phoneNumber, string email, string vendorAddress,string state, bool isStar, string specialNote, string specialization, bool isActive, int modifiedBy)
        {
            // VendorInsert has no try block, so SQL errors, and a NULL @vendorID that long.Parse
            // cannot read, surface as exceptions instead of a 0 return.
            long returnStatus = 0;
            //Setting up the parameters
            SqlParameter[] parameters = new SqlParameter[] {
                new SqlParameter(VENDORID_PARAM, SqlDbType.BigInt),
                new SqlParameter(VENDORNAME_PARAM, SqlDbType.NVarChar, 250),
                 new SqlParameter(CONTACTNAME_PARAM, SqlDbType.NVarChar, 50),
                new SqlParameter(PHONENUMBER_PARAM, SqlDbType.NVarChar, 50),
                new SqlParameter(EMAIL_PARAM, SqlDbType.NVarChar, 255),
                new SqlParameter(VENDORADDRESS_PARAM, SqlDbType.NVarChar, 500),
                new SqlParameter(STATENAME_PARAM, SqlDbType.NVarChar, 50),
                new SqlParameter(ISSTAR_PARAM, SqlDbType.Bit),
                new SqlParameter(SPECIALNOTE_PARAM, SqlDbType.NVarChar, 1000),
                new SqlParameter(SPECIALIZATION_PARAM, SqlDbType.NVarChar, 500),
                new SqlParameter(ISACTIVE_PARAM, SqlDbType.Bit),
                new SqlParameter(MODIFIEDBY_PARAM, SqlDbType.Int)};
            // @vendorID is output only; the procedure's value is read back after the call and
            // parsed as the new vendor's ID.
            parameters[0].Direction = ParameterDirection.Output;
            // Indices follow the array order above, so adding or moving a parameter means
            // renumbering every later assignment. vendorName is sent as given, without the
            // empty-string mapping.
            parameters[1].Value = vendorName;
            // Only the exact empty string maps to DBNull and is stored as NULL; null and
            // whitespace go through unchanged. Example: contactName "" sends NULL, while "x" sends
            // "x".
            parameters[2].Value = contactName == "" ? DBNull.Value : (object)contactName;
            parameters[3].Value = phoneNumber == "" ? DBNull.Value : (object)phoneNumber;
            parameters[4].Value = email == "" ? DBNull.Value : (object)email;
            parameters[5].Value = vendorAddress == "" ? DBNull.Value : (object)vendorAddress;
            parameters[6].Value = state == "" ? DBNull.Value : (object)state;
            // isStar, isActive and modifiedBy always carry a value, so false and 0 are stored as
            // such, never as NULL.
            parameters[7].Value = isStar;
            parameters[8].Value = specialNote == "" ? DBNull.Value : (object)specialNote;
            parameters[9].Value = specialization == "" ? DBNull.Value : (object)specialization;
            parameters[10].Value = isActive;
            parameters[11].Value = modifiedBy;

            // Execute the Procedure
            SqlHelper.ExecuteNonQuery(connection, CommandType.StoredProcedure, "VendorInsert", parameters);

            //get the returning vendor id
            returnStatus = long.Parse(parameters[0].Value.ToString());

            return returnStatus;

        }


        /*-----------------------------------------------------------*\
                Update Vendor
        \*-----------------------------------------------------------*/
        public long VendorUpdate(long vendorID, string vendorName, string contactName, string phoneNumber, string email, string vendorAddress, string state,bool isStar, string specialNote, string specialization, bool isActive, int modifiedBy)
        {
            // Unlike JobUpdate, VendorUpdate has no try block, so any failure reaches the caller
            // rather than returning 0.
            long returnStatus = 0;

            SqlParameter[] parameters = new SqlParameter[] {
                new SqlParameter(VENDORID_PARAM, SqlDbType.BigInt),
                new SqlParameter(VENDORNAME_PARAM, SqlDbType.NVarChar, 250),
                new SqlParameter(CONTACTNAME_PARAM, SqlDbType.NVarChar, 50),
                new SqlParameter(PHONENUMBER_PARAM, SqlDbType.NVarChar, 50),
                new SqlParameter(EMAIL_PARAM, SqlDbType.NVarChar, 255),
                new SqlParameter(VENDORADDRESS_PARAM, SqlDbType.NVarChar, 500),
                new SqlParameter(STATENAME_PARAM, SqlDbType.NVarChar, 50),
                new SqlParameter(ISSTAR_PARAM, SqlDbType.Bit),
                new SqlParameter(SPECIALNOTE_PARAM, SqlDbType.NVarChar, 1000),
                new SqlParameter(SPECIALIZATION_PARAM, SqlDbType.NVarChar, 500),
                new SqlParameter(ISACTIVE_PARAM, SqlDbType.Bit),
                new SqlParameter(MODIFIEDBY_PARAM, SqlDbType.Int)};
            // With InputOutput, vendorID goes in, and the value the procedure leaves in @vendorID
            // comes back as the return.
            parameters[0].Direction = ParameterDirection.InputOutput;
            parameters[0].Value=vendorID;
            parameters[1].Value = vendorName;
            // Same empty-string mapping as VendorInsert for every optional text field.
            parameters[2].Value = contactName == "" ? DBNull.Value : (object)contactName;
            parameters[3].Value = phoneNumber == "" ? DBNull.Value : (object)phoneNumber;
            parameters[4].Value = email == "" ? DBNull.Value : (object)email;
            parameters[5].Value = vendorAddress == "" ? DBNull.Value : (object)vendorAddress;
             parameters[6].Value = state == "" ? DBNull.Value : (object)state;
             parameters[7].Value = isStar;
            parameters[8].Value = specialNote == "" ? DBNull.Value : (object)specialNote;
            parameters[9].Value = specialization == "" ? DBNull.Value : (object)specialization;
            parameters[10].Value = isActive;
            parameters[11].Value = modifiedBy;

            // Execute the Procedure
            SqlHelper.ExecuteNonQuery(connection, CommandType.StoredProcedure, "VendorUpdate", parameters);

            // A NULL @vendorID after the call makes long.Parse throw FormatException.
            returnStatus = long.Parse(parameters[0].Value.ToString());
            return returnStatus;

        }


        /*-----------------------------------------------------------*\
                Delete Vendor
        \*-----------------------------------------------------------*/
        public string VendorDelete(long vendorID)
        {
            // Every exception is logged and becomes "Error".
            try
            {

                SqlParameter[] parameters = new SqlParameter[] {           
                    new SqlParameter(VENDORID_PARAM, SqlDbType.BigInt)
                };
                // Success only means no exception came back; an ID that matches no row still
                // returns "Success" unless the procedure raises an error.
                parameters[0].Value = vendorID;
                SqlHelper.ExecuteNonQuery(connection, CommandType.StoredProcedure, "VendorDelete", parameters);

                return "Success";
            }
            catch (Exception ex)
            {
                // Only ex.Message is logged, under the fixed tag App_Code; the stack trace is not
                // kept.
                logger.Log(LogLevel.Error, "{0}({1}) - {2}", "App_Code", "VendorDelete", ex.Message);
                return "Error";
            }
        }

        /*-----------------------------------------------------------*\
                Disable Vendor
        \*-----------------------------------------------------------*/
        public string VendorDisable(long vendorID, bool isActive, int modifiedBy)
        {
            try
            {
                //Setting up the parameters
                SqlParameter[] parameters = new SqlParameter[] {
                   
                    new SqlParameter(VENDORID_PARAM, SqlDbType.BigInt),
                    new SqlParameter(ISACTIVE_PARAM, SqlDbType.Bit),
                    new SqlParameter(MODIFIEDBY_PARAM, SqlDbType.Int)};

                
                // isActive is sent as passed, so true re-enables the vendor through the same
                // procedure.
                parameters[0].Value = vendorID;
                parameters[1].Value = isActive;
                parameters[2].Value = modifiedBy;

                // Execute the Procedure
                SqlHelper.ExecuteNonQuery(connection, CommandType.StoredProcedure, "VendorDisable", parameters);

                return "Success";
            }
            catch (Exception ex){ 
                // Any exception, including a failed connection, is logged and reduced to "Error".
                logger.Log(LogLevel.Error, "{0}({1}) - {2}", "App_Code", "VendorDisable", ex.Message);
                return "Error";
            }
        }

        /*---------------------------------------------------------------------------*\
        Get Vendor
        \*---------------------------------------------------------------------------*/
        public DataSet GetVendorByID(long vendorID)
        {
            SqlParameter[] parameters = new SqlParameter[] {
                new SqlParameter(VENDORID_PARAM, SqlDbType.BigInt)
            };
            // No try block: errors reach the caller, and the DataSet's tables are whatever
            // VendorGetByID selects.
            parameters[0].Value = vendorID;
            
            return SqlHelper.ExecuteDataset(connection, CommandType.StoredProcedure, "VendorGetByID", parameters);
        }

        /*---------------------------------------------------------------------------*\
            Get Vendor Display List
        \*---------------------------------------------------------------------------*/
        public DataSet GetVendorDisplayList(string searchText, string state, string phoneNumber, string email, bool isStar, bool isActive, int pageIndex, int pageSize, string sortField, bool order, out long totalRecords)
        {
            SqlParameter[] parameters = new SqlParameter[] {
                new SqlParameter(SEARCHTEXT_PARAM, SqlDbType.NVarChar, 50), 
                new SqlParameter(STATENAME_PARAM, SqlDbType.NVarChar, 50),
                new SqlParameter(PHONENUMBER_PARAM, SqlDbType.NVarChar, 50),
                new SqlParameter(EMAIL_PARAM, SqlDbType.NVarChar, 255),
                 new SqlParameter(ISSTAR_PARAM, SqlDbType.Bit),
                new SqlParameter(ISACTIVE_PARAM, SqlDbType.Bit),
                new SqlParameter(PAGEINDEX_PARAM, SqlDbType.Int),
                new SqlParameter(PAGESIZE_PARAM, SqlDbType.Int),
                new SqlParameter(SORTFIELD_PARAM, SqlDbType.NVarChar, 50),
                new SqlParameter(ORDER_PARAM, SqlDbType.Bit),
                new SqlParameter(TOTALRECORDS_PARAM, SqlDbType.BigInt)};
            // searchText and sortField are sent unchanged, so "" stays an empty string; state,
            // phoneNumber and email map "" to DBNull.
            parameters[0].Value = searchText;
            parameters[1].Value = state == "" ? DBNull.Value : (object)state;
            parameters[2].Value = phoneNumber == "" ? DBNull.Value : (object)phoneNumber;
            parameters[3].Value = email == "" ? DBNull.Value : (object)email;
            // isStar and isActive cannot be left out: each is always sent as bit 1 or 0, so how
            // false filters is up to the procedure.
            parameters[4].Value =isStar;
            parameters[5].Value = isActive;
            parameters[6].Value = pageIndex;
            // pageSize 0 becomes DBNull. Example: pageIndex 1 with pageSize 0 sends @pageSize
            // NULL, while pageSize 10 sends 10. Negative values are not checked.
            parameters[7].Value = pageSize == 0 ? DBNull.Value : (object)pageSize;
            parameters[8].Value = sortField;
            parameters[9].Value = order;
            // @totalRecords is output only, read after ExecuteDataset returns.
            parameters[10].Direction = ParameterDirection.Output;

            DataSet dataset = SqlHelper.ExecuteDataset(connection, CommandType.StoredProcedure, "VendorGetDisplayList", parameters);
            // If the procedure leaves @totalRecords NULL, DBNull gives "" and long.Parse throws,
            // so the caller gets an exception and not the DataSet.
            totalRecords = long.Parse(parameters[10].Value.ToString());
            return dataset;
        }

         /*---------------------------------------------------------------------------*\
            Get StarList
        \*---------------------------------------------------------------------------*/
        public DataSet GetStarListVendor(int pageIndex, int pageSize, string sortField, bool order, out long totalRecords)
        {
            // Same paging contract as GetVendorDisplayList with no filters; indices 0 to 4 are
            // pageIndex, pageSize, sortField, order and totalRecords.
            SqlParameter[] parameters = new SqlParameter[] {
                new SqlParameter(PAGEINDEX_PARAM, SqlDbType.Int),
                new SqlParameter(PAGESIZE_PARAM, SqlDbType.Int),
                new SqlParameter(SORTFIELD_PARAM, SqlDbType.NVarChar, 50),
                new SqlParameter(ORDER_PARAM, SqlDbType.Bit),
                new SqlParameter(TOTALRECORDS_PARAM, SqlDbType.BigInt)};
            parameters[0].Value = pageIndex;
            // pageSize 0 is sent as NULL; order goes as bit 1 or 0.
            parameters[1].Value = pageSize == 0 ? DBNull.Value : (object)pageSize;
            parameters[2].Value = sortField;
            parameters[3].Value = order;
            parameters[4].Direction = ParameterDirection.Output;

            DataSet ds= SqlHelper.ExecuteDataset(connection, CommandType.StoredProcedure, "StarListGetVendor", parameters);
            // Parsed only after the DataSet is filled; a NULL count throws FormatException.
            totalRecords = long.Parse(parameters[4].Value.ToString());

            return ds;
        }
    }
}
