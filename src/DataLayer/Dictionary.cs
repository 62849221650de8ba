/*
 * Loads the word pairs of one kind from tbl_Dictionary when constructed. DODICTO then rewrites a
 * SQL string token by token, swapping each word found there, ignoring case, for its counterpart
 * and leaving other tokens and punctuation as they were.
 */
namespace NetsisEntegrasyon.DataLayer
{
    using System.Collections;
    using System.Collections.Specialized;
    using System.Data;
    using System.Data.SqlClient;
    using System.Text.RegularExpressions;

    /// <summary>
    /// ERP'nin filtre SQL'indeki kelimeleri mobil veritabanındaki karşılıklarına çevirir.
    /// Kelimeler tbl_Dictionary tablosundan türüne göre okunur ("S" stok, "C" cari).
    /// </summary>
    public class Dictionary
    {
        private Hashtable words = CollectionsUtil.CreateCaseInsensitiveHashtable();

        public Dictionary(string kind)
        {
            SqlDataAdapter da = new SqlDataAdapter("SELECT Word, Counterpart FROM tbl_Dictionary WHERE Kind = @Kind", Settings.GetConnectionString());
            // Kind is sent as NVarChar(1), so SqlClient keeps only the first character of a longer
            // kind.
            da.SelectCommand.Parameters.Add("@Kind", SqlDbType.NVarChar, 1).Value = kind;
            DataTable dt = new DataTable();
            da.Fill(dt);
            foreach (DataRow row in dt.Rows)
                words[row["Word"].ToString()] = row["Counterpart"].ToString();
        }

        public string DODICTO(string sql)
        {
            // \w+ takes whole runs of letters, digits and underscores, so with KOD mapped,
            // STOK_KODU is one token and stays unchanged.
            return Regex.Replace(sql, @"\w+", new MatchEvaluator(Translate));
        }

        private string Translate(Match word)
        {
            if (words.ContainsKey(word.Value))
                return (string)words[word.Value];
            return word.Value;
        }
    }
}
