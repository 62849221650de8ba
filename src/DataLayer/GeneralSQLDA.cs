/*
 * Runs SQL text over one connection that opens on first use and stays open between calls until
 * Dispose closes it; no transaction is involved.
 */
namespace NetsisEntegrasyon.DataLayer
{
    using System.Data;
    using System.Data.SqlClient;

    /// <summary>
    /// Tek bağlantı üzerinde transaction'sız komut ve sorgu.
    /// </summary>
    public class GeneralSQLDA
    {
        private SqlConnection conn;

        public GeneralSQLDA(string connectionString)
        {
            conn = new SqlConnection(connectionString);
        }

        private void Open()
        {
            if (conn.State != ConnectionState.Open)
                conn.Open();
        }

        public int ExecuteNonQuery(string sql)
        {
            Open();
            SqlCommand cmd = new SqlCommand(sql, conn);
            return cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Rows are appended to the caller's table; existing rows are not cleared first.
        /// </summary>
        public void FillDataTable(string sql, ref DataTable table)
        {
            Open();
            SqlDataAdapter da = new SqlDataAdapter(sql, conn);
            da.Fill(table);
        }

        /// <summary>
        /// A plain method, not IDisposable, so it must be called explicitly.
        /// </summary>
        public void Dispose()
        {
            conn.Close();
        }
    }
}
