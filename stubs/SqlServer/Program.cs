// Stand-in for Microsoft SQL Server, for running NetsisEntegrasyon where no SQL Server can be had.
// It listens for TDS 7.4 on 127.0.0.1 and keeps its data in a SQLite file: statements go to SQLite as they
// are; CREATE PROCEDURE is kept in the table stub_procedures and its statements run, with the parameters
// bound, when EXEC or an RPC calls it; transactions of a connection are SQLite transactions.
//   dotnet SqlServer.dll PORT DATABASE_FILE SCRIPT.sql   (the script runs, batch by batch at GO, on a new file)
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
    static class Program
    {
        static void Main(string[] args)
        {
            int port = int.Parse(args[0]);
            string file = Path.GetFullPath(args[1]);
            bool created = !File.Exists(file);
            var setup = new Session(null, file);
            setup.Sql("PRAGMA journal_mode=WAL; CREATE TABLE IF NOT EXISTS stub_procedures (Name nvarchar(128) PRIMARY KEY COLLATE NOCASE, Definition nvarchar(4000))", null, false);
            if (created && args.Length > 2)
                foreach (string batch in Regex.Split(File.ReadAllText(args[2]), @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
                {
                    if (batch.Trim().Length == 0) continue;
                    setup.Batch(batch);
                    if (setup.LastError != null) Console.Error.WriteLine("script: " + setup.LastError);
                    setup.Tokens.Take();
                }
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("SQL Server stand-in on 127.0.0.1:" + port + ", data in " + file);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => new Session(client, file).Run()) { IsBackground = true }.Start();
            }
        }
    }

    class Session
    {
        const byte Done = 0xFD, DoneProc = 0xFE, DoneInProc = 0xFF;
        readonly TcpClient client;
        readonly SqliteConnection db;
        SqliteTransaction tx;
        long transactionId;
        public readonly TokenWriter Tokens = new TokenWriter();
        public string LastError;

        public Session(TcpClient client, string file)
        {
            this.client = client;
            db = new SqliteConnection("Data Source=" + file + ";Default Timeout=30;Pooling=False");
            db.Open();
        }

        public void Run()
        {
            var io = new TdsStream(client.GetStream());
            try
            {
                while (io.Read(out byte type, out byte status, out byte[] message))
                {
                    // The reset-connection bit only rolls back an open transaction here, whereas
                    // SQL Server also resets the rest of the session state.
                    if ((status & 0x08) != 0 && tx != null) { tx.Rollback(); tx = null; }
                    var m = new MessageReader(message);
                    switch (type)
                    {
                        case 0x12:   // PRELOGIN: version, encryption not supported, instance, MARS off
                            io.Write(0x04, new byte[] { 0, 0, 21, 0, 6, 1, 0, 27, 0, 1, 2, 0, 28, 0, 1, 4, 0, 29, 0, 1, 0xFF,
                                11, 0, 0x0C, 0x38, 0, 0, 2, 0, 0 });
                            continue;
                        case 0x10:   // LOGIN7
                            // Credentials in LOGIN7 are not read, and the requested database is
                            // reported as current without a check, while SQL Server authenticates
                            // the login and refuses an unknown database.
                            Tokens.EnvChange(1, m.LoginDatabase(), "master");
                            Tokens.CollationChange();
                            Tokens.LoginAck();
                            Tokens.EnvChange(4, io.PacketSize.ToString(), io.PacketSize.ToString());
                            Tokens.Done(Done, 0, 0);
                            break;
                        case 0x01:   // SQLBatch
                            m.SkipAllHeaders();
                            Batch(m.Rest());
                            break;
                        case 0x03:   // RPC
                            m.SkipAllHeaders();
                            Rpc(m);
                            break;
                        case 0x0E:   // transaction manager request
                            m.SkipAllHeaders();
                            Transaction(m.UShort());
                            break;
                        case 0x06:   // attention
                            Tokens.Done(Done, TokenWriter.DoneAttention, 0);
                            break;
                        default:
                            Fail(new NotSupportedException("The stand-in does not take TDS messages of type " + type + "."), Done);
                            break;
                    }
                    io.Write(0x04, Tokens.Take());
                }
            }
            catch (IOException) { }
            finally
            {
                if (tx != null) tx.Rollback();
                db.Close();
                client.Close();
            }
        }

        void Transaction(ushort request)
        {
            try
            {
                var descriptor = BitConverter.GetBytes(transactionId);
                switch (request)
                {
                    case 5:   // begin
                        tx = db.BeginTransaction();
                        Tokens.EnvChange(8, BitConverter.GetBytes(++transactionId), new byte[0]);
                        break;
                    case 7:   // commit
                        tx.Commit(); tx = null;
                        Tokens.EnvChange(9, new byte[0], descriptor);
                        break;
                    case 8:   // rollback
                        tx.Rollback(); tx = null;
                        Tokens.EnvChange(10, new byte[0], descriptor);
                        break;
                    default:
                        throw new NotSupportedException("The stand-in does not take transaction requests of type " + request + ".");
                }
                Tokens.Done(Done, 0, 0);
            }
            catch (Exception e) { Fail(e, Done); }
        }

        void Rpc(MessageReader m)
        {
            ushort length = m.UShort();
            // Of the RPC procedure IDs only 10, sp_executesql, is known; any other ID yields the
            // name "?" and fails as an unknown procedure, unlike SQL Server.
            string name = length == 0xFFFF ? (m.UShort() == 10 ? "sp_executesql" : "?") : m.Chars(length);
            m.UShort();
            var parameters = new List<KeyValuePair<string, object>>();
            try
            {
                while (!m.AtEnd) parameters.Add(m.Parameter());
                if (name.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
                {
                    // The statement text goes to SQLite unchanged and the parameter declarations
                    // in the second argument are skipped, so T-SQL-only syntax that SQL Server
                    // would run fails here.
                    long rows = Sql((string)parameters[0].Value, parameters.Skip(2).ToList(), true);
                    Tokens.Done(DoneProc, TokenWriter.DoneCount, rows);
                }
                else
                {
                    long rows = Call(name, parameters, true);
                    // The return status is always 0 and output parameters are not sent back,
                    // unlike SQL Server, which returns the procedure's RETURN value and output
                    // values.
                    Tokens.ReturnStatus(0);
                    Tokens.Done(DoneProc, TokenWriter.DoneCount, rows);
                }
            }
            catch (Exception e) { Fail(e, DoneProc); }
        }

        // A batch: CREATE PROCEDURE, one EXEC with positional literals, or statements for SQLite.
        public void Batch(string text)
        {
            LastError = null;
            text = Regex.Replace(text, @"^(\s*--[^\n]*\n)+", "");
            try
            {
                Match create = Regex.Match(text, @"^\s*CREATE\s+PROC(?:EDURE)?\s+([\w\.\[\]]+)", RegexOptions.IgnoreCase);
                Match exec = Regex.Match(text, @"^\s*EXEC(?:UTE)?\s+([\w\.\[\]]*)(.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                long rows;
                if (create.Success)
                    rows = Sql("INSERT OR REPLACE INTO stub_procedures (Name, Definition) VALUES (@Name, @Definition)", new List<KeyValuePair<string, object>> {
                        new KeyValuePair<string, object>("@Name", ProcedureName(create.Groups[1].Value)),
                        new KeyValuePair<string, object>("@Definition", text) }, false);
                else if (exec.Success)
                    rows = Call(exec.Groups[1].Value, Literals(exec.Groups[2].Value), false);
                else
                    rows = Sql(text, null, false);
                Tokens.Done(Done, TokenWriter.DoneCount, rows);
            }
            catch (Exception e) { Fail(e, Done); }
        }

        static string ProcedureName(string name)
        {
            name = name.Replace("[", "").Replace("]", "");
            return name.StartsWith("dbo.", StringComparison.OrdinalIgnoreCase) ? name.Substring(4) : name;
        }

        // EXEC's arguments: 'text' (N'text'), numbers and NULL, by position.
        static List<KeyValuePair<string, object>> Literals(string text)
        {
            var args = new List<KeyValuePair<string, object>>();
            foreach (Match a in Regex.Matches(text, @"\s*(?:N?'((?:[^']|'')*)'|([-+]?[\d\.]+)|(NULL))\s*(?:,|;?\s*$)", RegexOptions.IgnoreCase))
            {
                object value = null;
                if (a.Groups[1].Success) value = a.Groups[1].Value.Replace("''", "'");
                else if (a.Groups[2].Success) value = a.Groups[2].Value.Contains('.') ? (object)decimal.Parse(a.Groups[2].Value, System.Globalization.CultureInfo.InvariantCulture) : long.Parse(a.Groups[2].Value);
                args.Add(new KeyValuePair<string, object>(null, value));
            }
            return args;
        }

        // Runs a kept procedure: arguments by position (null name) or by name, as SQL Server compares names.
        long Call(string name, List<KeyValuePair<string, object>> args, bool rpc)
        {
            name = ProcedureName(name);
            var found = new List<KeyValuePair<string, object>> { new KeyValuePair<string, object>("@Name", name) };
            string definition = null;
            using (var cmd = Command("SELECT Definition FROM stub_procedures WHERE Name = @Name", found))
                definition = cmd.ExecuteScalar() as string;
            if (definition == null) throw new StandInException(2812, "Could not find stored procedure '" + name + "'.");
            // Only the parameter list and the statements after AS are taken from the kept
            // definition, and those statements run as SQLite statements, so T-SQL control flow
            // such as IF or DECLARE fails instead of running as on SQL Server.
            Match head = Regex.Match(definition, @"^\s*CREATE\s+PROC(?:EDURE)?\s+[\w\.\[\]]+\s*\(?(.*?)\)?\s+AS\s+(?:BEGIN\b(.*)\bEND\s*;?\s*$|(.*)$)", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            var declared = Regex.Matches(head.Groups[1].Value, @"(@\w+)\s+\w+(?:\s*\([^)]*\))?(?:\s*=\s*('(?:[^']|'')*'|[^,\s]+))?");
            var bound = new List<KeyValuePair<string, object>>();
            var given = new bool[args.Count];
            for (int i = 0; i < declared.Count; i++)
            {
                string p = declared[i].Groups[1].Value;
                int at = -1;
                for (int j = 0; j < args.Count && at < 0; j++)
                    if (args[j].Key == null ? j == i : string.Equals(args[j].Key.TrimEnd(), p, StringComparison.OrdinalIgnoreCase)) at = j;
                if (at >= 0) { given[at] = true; bound.Add(new KeyValuePair<string, object>(p, args[at].Value)); }
                else if (declared[i].Groups[2].Success) bound.Add(new KeyValuePair<string, object>(p, Literals(declared[i].Groups[2].Value)[0].Value));
                else throw new StandInException(201, "Procedure or function '" + name + "' expects parameter '" + p + "', which was not supplied.");
            }
            for (int i = 0; i < args.Count; i++)
                if (!given[i])
                    throw args[i].Key == null
                        ? new StandInException(8144, "Procedure or function " + name + " has too many arguments specified.")
                        : new StandInException(8145, args[i].Key + " is not a parameter for procedure " + name + ".");
            string body = head.Groups[2].Success ? head.Groups[2].Value : head.Groups[3].Value;
            return body.Trim().Length == 0 ? 0 : Sql(body, bound, true);
        }

        SqliteCommand Command(string sql, List<KeyValuePair<string, object>> parameters)
        {
            var cmd = db.CreateCommand();
            cmd.CommandText = sql;
            cmd.Transaction = tx;
            if (parameters != null)
                foreach (var p in parameters) cmd.Parameters.AddWithValue(p.Key.TrimEnd(), p.Value ?? DBNull.Value);
            return cmd;
        }

        // Statements for SQLite; each result goes back as COLMETADATA, ROWs and DONE (DONEINPROC in a procedure).
        public long Sql(string sql, List<KeyValuePair<string, object>> parameters, bool inProcedure)
        {
            using (var cmd = Command(sql, parameters))
            using (var reader = cmd.ExecuteReader())
            {
                do
                {
                    if (reader.FieldCount == 0) continue;
                    var names = new string[reader.FieldCount];
                    var types = new ColumnType[reader.FieldCount];
                    for (int i = 0; i < names.Length; i++)
                    {
                        names[i] = reader.GetName(i);
                        types[i] = TypeOf(reader.GetDataTypeName(i));
                    }
                    Tokens.ColumnMetadata(names, types);
                    long count = 0;
                    while (reader.Read())
                    {
                        var values = new object[names.Length];
                        for (int i = 0; i < names.Length; i++)
                        {
                            if (reader.IsDBNull(i)) continue;
                            switch (types[i])
                            {
                                case ColumnType.Int: case ColumnType.BigInt: values[i] = reader.GetInt64(i); break;
                                case ColumnType.Float: values[i] = reader.GetDouble(i); break;
                                // Decimal values pass through a double, so digits beyond a
                                // double's precision are lost, while SQL Server returns decimals
                                // exactly.
                                case ColumnType.Decimal: values[i] = (decimal)reader.GetDouble(i); break;
                                default: values[i] = reader.GetString(i); break;
                            }
                        }
                        Tokens.Row(values, types);
                        count++;
                    }
                    Tokens.Done(inProcedure ? DoneInProc : Done, TokenWriter.DoneCount | TokenWriter.DoneMore, count);
                } while (reader.NextResult());
                return Math.Max(reader.RecordsAffected, 0);
            }
        }

        static ColumnType TypeOf(string declared)
        {
            declared = declared.ToUpperInvariant();
            if (declared == "BIGINT") return ColumnType.BigInt;
            if (declared.Contains("INT") || declared == "BIT") return ColumnType.Int;
            if (declared == "FLOAT" || declared == "REAL" || declared == "DOUBLE") return ColumnType.Float;
            if (declared == "DECIMAL" || declared == "NUMERIC" || declared == "MONEY") return ColumnType.Decimal;
            // Declared types other than the integer, float and decimal names here, such as
            // datetime, are sent as nvarchar text, unlike SQL Server, which sends each column in
            // its own type.
            return ColumnType.NVarChar;
        }

        void Fail(Exception e, byte doneToken)
        {
            var known = e as StandInException;
            LastError = e.Message;
            // Errors not raised by the code here get number 50000, and every error gets severity
            // 16 and state 1, while SQL Server reports each error's own number, state and
            // severity.
            Tokens.Error(known != null ? known.Number : 50000, e.Message, "");
            Tokens.Done(doneToken, TokenWriter.DoneError, 0);
        }
    }

    class StandInException : Exception
    {
        public readonly int Number;
        public StandInException(int number, string message) : base(message) { Number = number; }
    }
}
