/*
 * Shared harness for every test class in the "service" collection. On construction it removes the
 * run folder's database files and launches start.sh, and it runs "start.sh stop" on dispose. Soap
 * turns a method name and named arguments into a SOAP 1.1 envelope in the tempuri namespace, posts
 * it to the local endpoint and answers the result element's text. Query and Execute open the run
 * folder's SQLite database, so tests can seed rows and check what calls stored. DataSetXml builds
 * the DataSet text that SetData receives.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using Microsoft.Data.Sqlite;
using Xunit;

namespace NetsisService.Tests
{
    // Starts the service in its host, with the SQL Server stand-in on a new database (start.sh), for all tests.
    public class ServiceFixture : IDisposable
    {
        /// <summary>
        /// Found by walking up from the test binaries to the first folder holding start.sh. The
        /// scripts and the run folder are both taken relative to it.
        /// </summary>
        public static readonly string Root = FindRoot();
        public static readonly string Run = Path.Combine(Root, "run");
        const string Url = "http://127.0.0.1:8088/NetsisService.asmx";
        static readonly XNamespace Tempuri = "http://tempuri.org/";
        readonly HttpClient http = new HttpClient();

        public ServiceFixture()
        {
            // Deletes every file whose name begins NetsisEntegrasyon.db so start.sh begins on a
            // new database. When the run folder is missing, this step is skipped.
            foreach (string f in Directory.Exists(Run) ? Directory.GetFiles(Run, "NetsisEntegrasyon.db*") : new string[0]) File.Delete(f);
            Bash("start.sh");
        }

        public void Dispose() => Bash("start.sh stop");

        static string FindRoot()
        {
            string dir = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "start.sh"))) dir = Path.GetDirectoryName(dir);
            return dir;
        }

        static void Bash(string args)
        {
            // The whole string is bash's argument list, so "start.sh stop" passes stop to the
            // script. A non-zero exit fails the fixture.
            var p = Process.Start(new ProcessStartInfo("bash", args) { WorkingDirectory = Root });
            p.WaitForExit();
            Assert.Equal(0, p.ExitCode);
        }

        // A SOAP 1.1 call; answers the text of the method's result element.
        public string Soap(string method, params (string Name, object Value)[] args)
        {
            // Each argument becomes a child element in the tempuri namespace, with bools written
            // as lowercase true or false.
            var body = new XElement(Tempuri + method, args.Select(a => new XElement(Tempuri + a.Name, a.Value is bool b ? (b ? "true" : "false") : a.Value)));
            var envelope = new XDocument(new XElement(XName.Get("Envelope", "http://schemas.xmlsoap.org/soap/envelope/"),
                new XElement(XName.Get("Body", "http://schemas.xmlsoap.org/soap/envelope/"), body)));
            var request = new HttpRequestMessage(HttpMethod.Post, Url) { Content = new StringContent(envelope.ToString(), Encoding.UTF8, "text/xml") };
            // ASMX picks the method from the quoted SOAPAction header, which must equal the
            // tempuri namespace plus the method name.
            request.Headers.Add("SOAPAction", "\"http://tempuri.org/" + method + "\"");
            var response = http.Send(request);
            string text = response.Content.ReadAsStringAsync().Result;
            // A failing status fails the test, with the response body, such as a SOAP fault, as
            // the message.
            Assert.True(response.IsSuccessStatusCode, text);
            // Null when the answer has no element named after the method plus Result.
            var result = XDocument.Parse(text).Descendants(Tempuri + method + "Result").FirstOrDefault();
            return result == null ? null : result.Value;
        }

        // SetData's Data: a DataSet of one table with the given rows of string columns, with its inline schema.
        public static string DataSetXml(int columns, params string[][] rows)
        {
            // Makes columns C0 to Cn-1, all strings, and each row array fills them in order. A
            // shorter row leaves the remaining columns null, while a longer one makes Rows.Add
            // throw.
            var ds = new DataSet("NewDataSet");
            var table = ds.Tables.Add("T");
            for (int i = 0; i < columns; i++) table.Columns.Add("C" + i, typeof(string));
            foreach (var row in rows) table.Rows.Add(row);
            var text = new StringWriter();
            // WriteSchema puts the xs:schema ahead of the rows. Leaving out the XML declaration
            // leaves only the NewDataSet element as text.
            using (var w = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true }))
                ds.WriteXml(w, XmlWriteMode.WriteSchema);
            return text.ToString();
        }

        public DataTable Query(string sql)
        {
            // Opens a new connection on every call. Default Timeout=30 lets a command wait up to
            // 30 seconds while the database is busy.
            using (var db = new SqliteConnection("Data Source=" + Path.Combine(Run, "NetsisEntegrasyon.db") + ";Default Timeout=30"))
            using (var cmd = db.CreateCommand())
            {
                db.Open();
                cmd.CommandText = sql;
                var table = new DataTable();
                using (var reader = cmd.ExecuteReader()) table.Load(reader);
                return table;
            }
        }

        /// <summary>
        /// Runs statements through the same reader path and discards the empty table.
        /// </summary>
        public void Execute(string sql) => Query(sql);
    }

    /// <summary>
    /// Binds the fixture to the "service" collection, so every class marked with it shares one
    /// running service and their tests never run in parallel.
    /// </summary>
    [CollectionDefinition("service")]
    public class ServiceCollection : ICollectionFixture<ServiceFixture> { }
}
