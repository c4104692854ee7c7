/*
 * Runs SQL against the site's database, opening a new connection for each call and binding args by
 * position.
 */
using System.Configuration;
using Npgsql;

namespace GIM.Tests
{
    /// <summary>
    /// The site's database, through the connection string of its Web.config (copied beside the tests).
    /// </summary>
    public static class Db
    {
        public static string Conn => ConfigurationManager.ConnectionStrings["AppConnectionString"].ConnectionString;

        public static object Scalar(string sql, params object[] args)
        {
            using (var c = new NpgsqlConnection(Conn))
            using (var cmd = Command(c, sql, args))
            {
                c.Open();
                return cmd.ExecuteScalar();
            }
        }

        /// <summary>
        /// Returns the affected row count reported by ExecuteNonQuery.
        /// </summary>
        public static int Exec(string sql, params object[] args)
        {
            using (var c = new NpgsqlConnection(Conn))
            using (var cmd = Command(c, sql, args))
            {
                c.Open();
                return cmd.ExecuteNonQuery();
            }
        }

        static NpgsqlCommand Command(NpgsqlConnection c, string sql, object[] args)
        {
            var cmd = new NpgsqlCommand(sql, c);
            // Names follow array position, so args[0] is @p0 and args[1] is @p1; null is sent as
            // DBNull, the ADO.NET value for SQL null.
            for (int i = 0; i < args.Length; i++) cmd.Parameters.AddWithValue("p" + i, args[i] ?? System.DBNull.Value);
            return cmd;
        }
    }
}
