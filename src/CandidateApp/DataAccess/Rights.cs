/*
 * Fetches the rights list by running the stored procedure RightsGetAllList with no parameters and
 * returns the result as a DataSet, using the connection built in the constructor.
 */
using System.Data;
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
    public class Rights
    {
        #region private utility methods & constructors

        private const string ID_PARAM = "@ID";
        private const string RIGHTSNAME_PARAM = "@rightsName";
       
        private SqlConnection connection = null;
        private Logger logger = LogManager.GetCurrentClassLogger();

        public Rights()
        {
            // Each Rights instance builds its own SqlConnection from the shared connection string
            // and hands it to SqlHelper; nothing here opens, closes or disposes it.
            connection = new SqlConnection(GlobalConfigurationSettings.ConnectionString);
        }

        #endregion

        /*-----------------------------------------------------------*\
                 Get All List
        \*-----------------------------------------------------------*/
        public DataSet GetRightsAllList()
        {
            // Execute the Procedure

            return SqlHelper.ExecuteDataset(connection, CommandType.StoredProcedure, "RightsGetAllList",null);
        }
    }
}
