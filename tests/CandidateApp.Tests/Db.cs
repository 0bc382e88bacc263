using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CandidateApp.Web;
using MySqlConnector;
using Xunit;

// The tests share one database and one mail folder, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Makes the rows that come from outside the project's code (zip codes, submitted applications)
/// and unique names, so that each test finds its own rows, and reads the IDs of a result.
/// </summary>
static class Db
{
    public static void Execute(string sql, params object[] values)
    {
        using (MySqlConnection connection = new MySqlConnection(GlobalConfigurationSettings.ConnectionString))
        using (MySqlCommand command = new MySqlCommand(sql, connection))
        {
            for (int i = 0; i < values.Length; i++)
                command.Parameters.AddWithValue("@p" + i, values[i]);
            connection.Open();
            command.ExecuteNonQuery();
        }
    }

    public static List<long> Ids(DataSet ds, string idColumn)
    {
        return ds.Tables[0].Rows.Cast<DataRow>().Select(r => (long)r[idColumn]).ToList();
    }

    public static string Unique(string prefix)
    {
        return prefix + Guid.NewGuid().ToString("N").Substring(0, 12);
    }
}
