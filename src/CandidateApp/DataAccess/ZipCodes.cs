/*
 * Reads every zip code row through a stored procedure and maps it into ZipCodeData objects by
 * reflection. The mapping creates one T per row with Activator.CreateInstance, so T needs a public
 * parameterless constructor. Each public property is filled from the column whose name matches it
 * case-insensitively, with DBNull becoming null. A failure on one property is logged and skipped,
 * so the row is still added with that property left at its default. One overload maps a DataTable;
 * the other maps the first table of a DataSet the same way.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Web;
using NLog;
/// <summary>
/// Summary description for DataZipCodes
/// </summary>
namespace CandidateApp.DataAccess
{
    public class ZipCodes
    {
        private const string PAGEINDEX_PARAM = "@pageIndex";
        private const string PAGESIZE_PARAM = "@pageSize";
        private const string SORTFIELD_PARAM = "@sortField";
        private const string ORDER_PARAM = "@order";
        private const string TOTALRECORDS_PARAM = "@totalRecords";
        private const string SEARCHTEXT_PARAM = "@searchText";
        private const string RESULT_PARAM = "@result";
        private SqlConnection connection;
        private NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
        public ZipCodes()
        {
            connection = new SqlConnection(CandidateApp.Web.GlobalConfigurationSettings.ConnectionString);
        }

        public List<ZipCodeData> GetZipCodesAllList()
        {
            var result = SqlHelper.ExecuteDataset(connection, CommandType.StoredProcedure, "ZipCodesGetAllList", null);
            return ToCollection<ZipCodeData>(result);
        }

        public List<T> ToCollection<T>(DataTable dt)
        {
            List<T> lst = new List<T>();

            Type tClass = typeof(T);
            // Property list is fetched once per call and reused for every row.
            PropertyInfo[] pClass = tClass.GetProperties();
            List<DataColumn> dc = dt.Columns.Cast<DataColumn>().ToList();
            T cn;
            foreach (DataRow item in dt.Rows)
            {
                cn = (T)Activator.CreateInstance(tClass);
                foreach (var pc in pClass)
                {

                    try
                    {
                        // Properties with no matching column are left untouched at their default
                        // value.
                        DataColumn d = dc.Find(c => c.ColumnName.ToLower() == pc.Name.ToLower());
                        // A column whose type cannot be assigned to the property, such as an Int64
                        // column into an int property, makes SetValue throw; the catch below
                        // handles it.
                        if (d != null)
                            pc.SetValue(cn, (item[pc.Name] == DBNull.Value) ? null : item[pc.Name], null);
                    }
                    catch (Exception ex)
                    {
                        // Catching inside the property loop keeps one bad column from dropping the
                        // whole row or the rest of the list.
                        logger.Log(LogLevel.Error, "{0}({1}) - {2}", "App_Code", "ToCollection", ex.Message);
                    }
                }
                lst.Add(cn);
            }
            return lst;
        }
        public List<T> ToCollection<T>(DataSet ds)
        {
            // Only the first table is mapped; a DataSet with no tables throws here before any
            // mapping starts.
            DataTable dt = ds.Tables[0];
            List<T> lst = new List<T>();

            Type tClass = typeof(T);
            PropertyInfo[] pClass = tClass.GetProperties();
            List<DataColumn> dc = dt.Columns.Cast<DataColumn>().ToList();
            T cn;
            foreach (DataRow item in dt.Rows)
            {
                cn = (T)Activator.CreateInstance(tClass);
                foreach (var pc in pClass)
                {

                    try
                    {
                        DataColumn d = dc.Find(c => c.ColumnName.ToLower() == pc.Name.ToLower());
                        if (d != null)
                            pc.SetValue(cn, (item[pc.Name] == DBNull.Value) ? null : item[pc.Name], null);
                    }
                    catch (Exception ex)
                    {
                        logger.Log(LogLevel.Error, "{0}({1}) - {2}", "App_Code", "ToCollection", ex.Message);
                    }
                }
                lst.Add(cn);
            }
            return lst;
        }

    }
}
