// Stand-in for the Data Access Application Block's SqlHelper, which no registry serves and whose
// SQL Server cannot run here. It runs the same stored procedure, by name, on MariaDB through
// MySqlConnector, with the connection string of the SqlConnection it is given.
using System;
using System.Data;
using System.Data.SqlClient;
using MySqlConnector;

public static class SqlHelper
{
    public static DataSet ExecuteDataset(SqlConnection connection, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
    {
        DataSet dataSet = new DataSet();
        Execute(connection, commandType, commandText, commandParameters, command => new MySqlDataAdapter(command).Fill(dataSet));
        return dataSet;
    }

    public static int ExecuteNonQuery(SqlConnection connection, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
    {
        int rows = 0;
        Execute(connection, commandType, commandText, commandParameters, command => rows = command.ExecuteNonQuery());
        return rows;
    }

    private static void Execute(SqlConnection connection, CommandType commandType, string commandText, SqlParameter[] commandParameters, Action<MySqlCommand> run)
    {
        commandParameters = commandParameters ?? new SqlParameter[0];
        // Unlike the real SqlHelper, which runs on the connection it is given, this opens its own
        // MariaDB connection from that string and closes it afterwards.
        using (MySqlConnection mySqlConnection = new MySqlConnection(connection.ConnectionString))
        using (MySqlCommand command = new MySqlCommand(commandText, mySqlConnection))
        {
            command.CommandType = commandType;
            foreach (SqlParameter parameter in commandParameters)
                command.Parameters.AddWithValue(parameter.ParameterName, parameter.Value ?? DBNull.Value).Direction = parameter.Direction;
            mySqlConnection.Open();
            run(command);
            for (int i = 0; i < commandParameters.Length; i++)
            {
                if (commandParameters[i].Direction == ParameterDirection.Input)
                    continue;
                object value = command.Parameters[i].Value;
                if (value == null || value == DBNull.Value)
                    commandParameters[i].Value = DBNull.Value;
                else if (commandParameters[i].SqlDbType == SqlDbType.Bit)
                    commandParameters[i].Value = Convert.ToBoolean(value);
                else if (commandParameters[i].SqlDbType == SqlDbType.BigInt)
                    commandParameters[i].Value = Convert.ToInt64(value);
                else if (commandParameters[i].SqlDbType == SqlDbType.Int)
                    commandParameters[i].Value = Convert.ToInt32(value);
                else
                    commandParameters[i].Value = value;
            }
        }
    }
}
