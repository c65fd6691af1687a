// Stand-in for Microsoft.ApplicationBlocks.Data.SqlHelper on MariaDB (through MySqlConnector):
// runs the named stored procedure, its parameters derived from the database, the values in order.
using System;
using System.Data;
using MySqlConnector;

namespace Microsoft.ApplicationBlocks.Data
{
    public static class SqlHelper
    {
        public static int ExecuteNonQuery(string connectionString, string spName, params object[] parameterValues)
        {
            using (MySqlConnection connection = new MySqlConnection(connectionString))
            {
                connection.Open();
                return CreateCommand(connection, spName, parameterValues).ExecuteNonQuery();
            }
        }

        /// <summary>The reader closes its connection when it is closed.</summary>
        public static IDataReader ExecuteReader(string connectionString, string spName, params object[] parameterValues)
        {
            MySqlConnection connection = new MySqlConnection(connectionString);
            try
            {
                connection.Open();
                return CreateCommand(connection, spName, parameterValues).ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch
            {
                connection.Dispose();
                throw;
            }
        }

        private static MySqlCommand CreateCommand(MySqlConnection connection, string spName, object[] parameterValues)
        {
            MySqlCommand command = new MySqlCommand(spName, connection) { CommandType = CommandType.StoredProcedure };
            // Parameters are derived from the database on every call, where the application block
            // caches the derived set per connection string and procedure.
            MySqlCommandBuilder.DeriveParameters(command);
            for (int i = 0; i < parameterValues.Length; i++)
            {
                command.Parameters[i].Value = parameterValues[i] ?? DBNull.Value;
            }
            return command;
        }
    }
}
