/*
 * The constructor looks up the insert, delete and process procedure names for one function name
 * and the procedures to run after it, ordered by ActionOrder; callers then read the public fields.
 */
namespace NetsisEntegrasyon.DataLayer
{
    using System.Data;
    using System.Data.SqlClient;

    /// <summary>
    /// SetData fonksiyonunun prosedürleri: tbl_FunctionCode ve tbl_FunctionAfterAction tablolarından okunur.
    /// Tanımı olmayan prosedür "" olur.
    /// </summary>
    public class FunctionCode
    {
        public string insertprocedure = "";
        public string deleteprocedure = "";
        public string processprocedure = "";
        public DataRow[] AfterAction = new DataRow[0];

        public FunctionCode(string functionName)
        {
            SqlDataAdapter da = new SqlDataAdapter("SELECT InsertProcedure, DeleteProcedure, ProcessProcedure FROM tbl_FunctionCode WHERE FunctionName = @FunctionName", Settings.GetConnectionString());
            da.SelectCommand.Parameters.Add("@FunctionName", SqlDbType.NVarChar, 50).Value = functionName;
            DataTable dt = new DataTable();
            da.Fill(dt);
            if (dt.Rows.Count > 0)
            {
                // Only the first matching row counts, and a NULL column also becomes "", since
                // DBNull converts to an empty string.
                insertprocedure = dt.Rows[0]["InsertProcedure"].ToString();
                deleteprocedure = dt.Rows[0]["DeleteProcedure"].ToString();
                processprocedure = dt.Rows[0]["ProcessProcedure"].ToString();
            }

            // The same adapter and @FunctionName parameter are reused; only the query text
            // changes.
            da.SelectCommand.CommandText = "SELECT ProcedureName FROM tbl_FunctionAfterAction WHERE FunctionName = @FunctionName ORDER BY ActionOrder";
            DataTable after = new DataTable();
            da.Fill(after);
            // Select() without a filter returns every row in table order, or an empty array when
            // nothing matched.
            AfterAction = after.Select();
        }
    }
}
