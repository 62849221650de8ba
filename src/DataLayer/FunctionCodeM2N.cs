/*
 * The constructor loads the DataSet name, three DataTable names and three process procedure names
 * set for one function name in tbl_FunctionCodeM2N; callers read them from the public fields
 * afterwards.
 */
namespace NetsisEntegrasyon.DataLayer
{
    using System.Data;
    using System.Data.SqlClient;

    /// <summary>
    /// GetData fonksiyonunun DataSet, tablo ve prosedür adları: tbl_FunctionCodeM2N tablosundan okunur.
    /// Tanımı olmayan ad "" olur.
    /// </summary>
    public class FunctionCodeM2N
    {
        public string datasetname = "";
        public string datatablename = "";
        public string datatablename1 = "";
        public string datatablename2 = "";
        public string processprocedure = "";
        public string processprocedure1 = "";
        public string processprocedure2 = "";

        public FunctionCodeM2N(string functionName)
        {
            SqlDataAdapter da = new SqlDataAdapter("SELECT DataSetName, DataTableName, DataTableName1, DataTableName2, ProcessProcedure, ProcessProcedure1, ProcessProcedure2 FROM tbl_FunctionCodeM2N WHERE FunctionName = @FunctionName", Settings.GetConnectionString());
            // The value goes out with size 50, so SqlClient truncates a longer function name
            // before the match.
            da.SelectCommand.Parameters.Add("@FunctionName", SqlDbType.NVarChar, 50).Value = functionName;
            DataTable dt = new DataTable();
            da.Fill(dt);
            // With no match all seven fields keep "", and with several matches only the first row
            // is read, so callers cannot tell a missing row from NULL or empty columns.
            if (dt.Rows.Count > 0)
            {
                DataRow row = dt.Rows[0];
                datasetname = row["DataSetName"].ToString();
                datatablename = row["DataTableName"].ToString();
                datatablename1 = row["DataTableName1"].ToString();
                datatablename2 = row["DataTableName2"].ToString();
                processprocedure = row["ProcessProcedure"].ToString();
                processprocedure1 = row["ProcessProcedure1"].ToString();
                processprocedure2 = row["ProcessProcedure2"].ToString();
            }
        }
    }
}
