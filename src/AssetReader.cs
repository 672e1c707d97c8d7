using System;
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace Intermec.Application.SmartSystems.AssetViewer
{
    /// <summary>
    /// The database layer that Global.DBReader holds: one connection and one current statement.
    /// Query sets the statement; ReadTable, ReadCount and Execute run it and return false when it
    /// fails.
    /// </summary>
    public class AssetReader
    {
        private MySqlConnection connection;
        private MySqlCommand command;

        /// <summary>
        /// Takes a SQL Server style string such as "Server=S;Database=IDRS;Integrated
        /// Security=SSPI;". Server and Database carry over; integrated security signs in as the
        /// account that runs the program, with no password.
        /// </summary>
        public bool Connect(string connectionString)
        {
            DbConnectionStringBuilder given = new DbConnectionStringBuilder();
            given.ConnectionString = connectionString;
            MySqlConnectionStringBuilder builder = new MySqlConnectionStringBuilder();
            builder.Server = given["Server"].ToString();
            builder.Database = given["Database"].ToString();
            builder.UserID = Environment.UserName;
            try
            {
                connection = new MySqlConnection(builder.ConnectionString);
                connection.Open();
                return true;
            }
            catch (Exception)
            {
                connection = null;
                return false;
            }
        }

        /// <summary>
        /// Keeps the SQL as written, except that a T-SQL procedure call "exec Name a, b" is sent as
        /// "CALL Name(a, b)". The parameters of the previous statement are dropped.
        /// </summary>
        public void Query(string sql)
        {
            Match call = Regex.Match(sql, @"^\s*exec\s+(\w+)\s*(.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (call.Success)
            {
                sql = "CALL " + call.Groups[1].Value + "(" + call.Groups[2].Value + ")";
            }
            command = new MySqlCommand(sql, connection);
        }

        /// <summary>
        /// Adds a value for a @name placeholder of the current statement.
        /// </summary>
        public void AddParameter(string name, object value)
        {
            command.Parameters.AddWithValue(name, value);
        }

        public bool ReadTable(DataTable table)
        {
            try
            {
                new MySqlDataAdapter(command).Fill(table);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool ReadCount(ref int count)
        {
            try
            {
                count = Convert.ToInt32(command.ExecuteScalar());
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool Execute()
        {
            try
            {
                command.ExecuteNonQuery();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
