/*
 * Runs commands over one connection that opens on first use. Between BeginTransaction and
 * CommitTransaction or RollbackTransaction each command joins that transaction; outside it the
 * transaction is null, so each command commits on its own.
 */
namespace NetsisEntegrasyon.DataLayer
{
    using System.Data;
    using System.Data.SqlClient;

    /// <summary>
    /// Tek bağlantı ve onun transaction'ı; transaction açıkken komutlar onun içinde çalışır.
    /// </summary>
    public class GeneralSQLDATRANS
    {
        private SqlConnection conn;
        private SqlTransaction trans = null;

        public GeneralSQLDATRANS(string connectionString)
        {
            conn = new SqlConnection(connectionString);
        }

        private void Open()
        {
            if (conn.State != ConnectionState.Open)
                conn.Open();
        }

        public void BeginTransaction()
        {
            Open();
            trans = conn.BeginTransaction();
        }

        public int ExecuteNonQuery(string sql)
        {
            SqlCommand cmd = new SqlCommand(sql);
            return ExecuteNonQuery(ref cmd);
        }

        /// <summary>
        /// The caller's command is changed in place: its Connection and Transaction are
        /// overwritten, so only its text and parameters need setting.
        /// </summary>
        public int ExecuteNonQuery(ref SqlCommand cmd)
        {
            Open();
            cmd.Connection = conn;
            cmd.Transaction = trans;
            return cmd.ExecuteNonQuery();
        }

        public void CommitTransaction()
        {
            // Without a prior BeginTransaction trans is null and this throws, while
            // RollbackTransaction then does nothing.
            trans.Commit();
            trans = null;
        }

        public void RollbackTransaction()
        {
            if (trans != null)
            {
                trans.Rollback();
                trans = null;
            }
        }

        public void Dispose()
        {
            conn.Close();
        }
    }
}
