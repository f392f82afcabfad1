/*
 * Runs the DAL classes' SQL against PostgreSQL through Npgsql. Each call opens its own connection
 * from the StudentHostel connection string and disposes of it at the end, so no connection or
 * transaction spans two calls. CreateCommand prepares the parameters for both ExecuteQuery, which
 * fills a DataTable, and ExecuteNonQuery, which reduces the row count to a bool.
 */
using System;
using System.Configuration;
using System.Data;
using Npgsql;

namespace StudentHostel.DataObjectLayer
{
    /// <summary>
    /// Runs SQL on the StudentHostel database. A null or DateTime.MinValue parameter goes as NULL.
    /// </summary>
    public class DataProvider
    {
        /// <summary>
        /// Changes the caller's parameter objects in place before adding them, so a parameter
        /// passed in comes back holding DBNull.Value.
        /// </summary>
        private static NpgsqlCommand CreateCommand(NpgsqlConnection connection, String sql, NpgsqlParameter[] parameters)
        {
            NpgsqlCommand command = new NpgsqlCommand(sql, connection);
            foreach (NpgsqlParameter parameter in parameters)
            {
                // A DateTime? that holds MinValue boxes as a plain DateTime, so Equals catches it
                // too; values of other types, such as 0 or "", are kept.
                if (parameter.Value == null || DateTime.MinValue.Equals(parameter.Value))
                {
                    parameter.Value = DBNull.Value;
                }
                command.Parameters.Add(parameter);
            }
            return command;
        }

        private static NpgsqlConnection OpenConnection()
        {
            // A configuration without a StudentHostel entry makes the indexer return null, and
            // reading ConnectionString then throws.
            NpgsqlConnection connection = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["StudentHostel"].ConnectionString);
            connection.Open();
            return connection;
        }

        public DataTable ExecuteQuery(String sql, params NpgsqlParameter[] parameters)
        {
            using (NpgsqlConnection connection = OpenConnection())
            {
                DataTable dt = new DataTable();
                // The connection is already open, so Fill leaves it open, and the using block
                // closes it after the table is filled.
                new NpgsqlDataAdapter(CreateCommand(connection, sql, parameters)).Fill(dt);
                return dt;
            }
        }

        /// <summary>
        /// True when rows were changed; false when none were or the database refuses the command.
        /// </summary>
        public bool ExecuteNonQuery(String sql, params NpgsqlParameter[] parameters)
        {
            using (NpgsqlConnection connection = OpenConnection())
            {
                try
                {
                    // Only a PostgresException from the server becomes false; failures in
                    // OpenConnection, which runs outside the try, still throw.
                    return CreateCommand(connection, sql, parameters).ExecuteNonQuery() > 0;
                }
                catch (PostgresException)
                {
                    return false;
                }
            }
        }
    }
}
