/*
 * Takes batches of records from callers as XML text and writes them to SQL Server through stored
 * procedures. It also hands pending packets back out as XML, records each packet's outcome, and
 * keeps one in-memory flag per Firma_ID. SetData parses the XML into a DataSet and checks its
 * column types. Then, inside one transaction, it runs a delete procedure, calls an insert
 * procedure once for each row of the first table, and runs an optional process procedure before
 * committing. FunctionCode chooses these procedures from FunctionName, and a set of after-action
 * procedures runs once the transaction is over. Notify and GetData read packets that database
 * procedures prepare, and SetResult reports a packet's outcome back by PaketNo. LOCK, ISLOCKED and
 * UNLOCK share one HttpApplicationState key per firm, so their flags exist only inside one running
 * application instance.
 */
namespace NetsisEntegrasyon
{
    using System;
    using System.Xml;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Data;
    using System.Data.SqlClient;
    using System.Collections;
    using System.Diagnostics;
    using System.Threading;
    using NetsisEntegrasyon.DataLayer;
    using System.IO;

	/// <summary>
	/// Each WebMethod call gets its own instance of this class. The only state shared between calls
	/// is the Application entries used by the lock methods. Every method that touches the database
	/// creates its own data-access helper, uses it for that call alone and disposes it before
	/// replying, so no connection or transaction outlives a request.
	/// </summary>
	public class NetsisService : System.Web.Services.WebService
    {
        /// <summary>
        /// Designer container. Nothing in this class assigns it, so it stays null and Dispose skips
        /// it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Only calls InitializeComponent, which is empty, so building the service does nothing
        /// beyond the WebService base.
        /// </summary>
        public NetsisService()
        {
            //CODEGEN: This call is required by the ASP.NET Web Services Designer
            InitializeComponent();
        }
        /// <summary>
        /// Empty designer hook. A component created here would also have to go into the components
        /// container for Dispose to release it.
        /// </summary>
        private void InitializeComponent()
        {

        }

        // The column types that the caller's inline schema may name: those that DataSet allows by default, less the
        // object column, whose values would name their own type.
        private static bool IsAllowedDataSetType(Type type)
        {
            // An array column is judged by its element type. A byte[] column passes because byte
            // is primitive, while an object[] column fails just as an object column does.
            if (type.IsArray) type = type.GetElementType();
            // IsPrimitive admits bool, char, every integer width, IntPtr, UIntPtr, float and
            // double. The last test admits the value-type structs of System.Data.SqlTypes, such as
            // SqlInt32 or SqlString. Any other type returns false and makes SetData refuse the
            // whole batch before any row is read. Examples are System.Object or a class from
            // another assembly named in the inline schema.
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime)
                || type == typeof(DateTimeOffset) || type == typeof(TimeSpan) || type == typeof(Guid) || type == typeof(Uri)
                || (type.IsValueType && type.Namespace == "System.Data.SqlTypes");
        }
        /// <summary>
        /// Standard dispose pattern. The container is released only on the Dispose() path, and
        /// base.Dispose runs on both the disposing and the finalizer path so WebService can clean
        /// up its own state.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // components is never set in this class, so this branch does not run and only the base
            // call does work.
            if(disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);		
        }
        #region Test

        [WebMethod]
        public string GetServerDate()
        {
            // Server local time formatted with the current thread culture. The day/month order and
            // separators follow the server's regional settings, so a caller that parses this text
            // has to use the same culture.
            return System.DateTime.Now.ToString();
        }
        #endregion

        [WebMethod]
        public string SetData(int Firma_ID,string FunctionName, string Data)
        {
            // Starts true. It is cleared by a parse or type-check failure, by a FunctionName the
            // switch does not know, or by any exception during the load. It decides whether the
            // commit runs, the @Result text passed to each after-action and which reply is
            // returned.
            bool result = true;
            // Filled from Data further down. The load reads only ds.Tables[0]; any further tables
            // in the XML are parsed but never used.
            DataSet ds = new DataSet();
            
            // Saves the raw request body to disk before parsing, under a file name built from
            // FunctionName: "CUS" writes c:\CUS.xml and overwrites the copy from the previous CUS
            // call. Any I/O failure is swallowed by the empty catch, so parsing continues without
            // the copy. This includes an invalid path character in FunctionName or a missing write
            // permission.
            try
            {
                // Normalizes the root once so that the prefix test below compares two full paths
                // written the same way.
                string dumpBase = Path.GetFullPath("c:\\");
                // Path.Combine drops the base when FunctionName is itself rooted, so "d:\x" gives
                // d:\x.xml. GetFullPath then resolves relative parts such as "..", so the test
                // below sees the final location.
                string dumpPath = Path.GetFullPath(Path.Combine(dumpBase, FunctionName + ".xml"));
                // A file is written only when the resolved path still starts with the c:\ root. A
                // name that resolves to another drive or a network share fails the test silently,
                // and no error reaches the caller.
                if (dumpPath.StartsWith(dumpBase, StringComparison.OrdinalIgnoreCase))
                {
                    // StreamWriter opened on a path overwrites an existing file and writes UTF-8.
                    // The text written is Data exactly as received, before the declaration is
                    // prepended below.
                    StreamWriter sw = new StreamWriter(dumpPath);
                    sw.WriteLine(Data);
                    sw.Close();
                }
            }
            catch{}
            // Parses Data in two passes over the same text. The first reads only the schema so the
            // column types can be vetted; the second loads schema and rows together. Any failure
            // in this block, including a refused type, is logged and ends the call with the NAN
            // reply, before the data-access helper exists.
            try
            {   
                // Start entry in the Application event log, written under the source string used
                // throughout SetData. The matching end entry is written after the transaction has
                // finished.
                System.Diagnostics.EventLog.WriteEntry("MobiNETEntegresyon", FunctionName + " başladı...");
                // Data must begin with its root element and carry no declaration of its own. A
                // second declaration after this one makes the text malformed, so the read fails
                // and the caller gets the NAN reply.
                Data 		= "<?xml version=\"1.0\"  encoding=\"windows-1254\"?>" + Data;
                // Reader for the second, data-loading pass. It stays unread until ReadXml, so that
                // pass starts at the beginning of the text.
                StringReader sr = new StringReader(Data);
                // Scratch DataSet that receives only the inline schema. It never holds rows and
                // exists just for the type check.
                DataSet schemaDs = new DataSet();
                // A new StringReader is needed for the schema pass: a reader cannot be rewound
                // once consumed, and sr must stay untouched for ReadXml.
                schemaDs.ReadXmlSchema(new StringReader(Data));
                // Visits every column of every table the schema declares. The first column whose
                // DataType fails IsAllowedDataSetType throws, and ds.ReadXml is never reached. The
                // assembly-qualified type name in the exception message ends up in the logged
                // error.
                foreach (DataTable schemaTable in schemaDs.Tables)
                    foreach (DataColumn schemaColumn in schemaTable.Columns)
                        if (!IsAllowedDataSetType(schemaColumn.DataType))
                            throw new InvalidOperationException("Type '" + schemaColumn.DataType.AssemblyQualifiedName + "' is not allowed here.");
		        // ReadSchema builds ds's tables and column types from the schema embedded in Data
		        // and then loads the rows into them. The column types the switch meets later are
		        // therefore the ones the caller declared, which the loop above has vetted.
		        ds.ReadXml(sr,XmlReadMode.ReadSchema);
            }
            catch (Exception exp1)
            {
                // Logs the parse or type failure as an Error entry with the message and stack
                // trace. No transaction has been opened and no procedure has run at this point.
                System.Diagnostics.EventLog.WriteEntry("MobiNETEntegresyon","NETSIS DS Bind işlemi: WRITEXML" + exp1.Message + "," + exp1.StackTrace, EventLogEntryType.Error);
                result = false;
            }
            // Parse failures return here. This reply uses different root and child element names
            // from the Info/Data replies at the end of the method, so callers have to recognise
            // both shapes.
            if (!result) 
            return "<?xml version=\"1.0\"  encoding=\"windows-1254\"?> <Bilgi><Islem>NAN</Islem> </Bilgi> ";
            // FunctionName picks every procedure used from here on: deleteprocedure before the
            // rows, insertprocedure for each row, processprocedure after them, and the AfterAction
            // list once the transaction is over.
            FunctionCode fc = new FunctionCode(FunctionName);
            // Transaction-capable helper. BeginTransaction, every statement, and CommitTransaction
            // or RollbackTransaction are all called on this one instance, which is disposed just
            // before the reply.
            GeneralSQLDATRANS Conn = new GeneralSQLDATRANS(Settings.GetConnectionString());
            // Stays empty unless the main catch fills it. The failure reply embeds it, so a batch
            // refused by the default branch comes back with an empty Data element.
            string errorMsg="";
            // Created only in the CONDET and CONADD cases, each with its own constructor argument.
            // It rewrites their filter columns through DODICTO before they are bound.
            Dictionary dict =null;
            // One command object serves every row of the batch: the cases declare its parameters
            // once and then change only their Value between executions. The same object carries
            // into the after-action loop, where its parameters are cleared first.
            SqlCommand cmd = new SqlCommand();
            try
            {
			
                // CommandType stays StoredProcedure for the rest of the method. The after-action
                // calls later change only CommandText and parameters.
                cmd.CommandText = fc.insertprocedure;
                cmd.CommandType=CommandType.StoredProcedure;
                
                // An empty first table skips the begin, the delete, the switch and the commit, and
                // the else branch handles it instead. If the XML produced no table at all,
                // Tables[0] throws and the main catch logs the error and calls
                // RollbackTransaction.
                if (ds.Tables[0].Rows.Count > 0)
                {
       		    // The transaction is opened only for a non-empty batch. The commit further down
       		    // tests the same row count together with result.
       		    Conn.BeginTransaction();
		    // Runs deleteprocedure with Firma_ID as its single argument, inside the transaction
		    // just opened and before any insert. The text is built by concatenation, and Firma_ID
		    // is an int, so its part is only digits with an optional minus sign. This runs before
		    // the switch, so it also runs for a FunctionName that ends in the default branch.
		    Conn.ExecuteNonQuery("exec " + fc.deleteprocedure + " " + Firma_ID.ToString());                
		    // Most cases seed their parameters from this first row. Parameters.Add(name, value)
		    // infers the SQL type from the .NET value: text gives NVarChar and a converted double
		    // gives Float. An empty first-row cell uses Add(name, SqlDbType.BigInt) instead, and
		    // the type chosen here stays for every later row. If column 9 is empty in row one, the
		    // parameter is BigInt and a later row's text "12" is coerced to 12 when that row
		    // executes.
		    DataRow dr = ds.Tables[0].Rows[0];
                // Each case reads columns by position: cell N of a row always feeds one fixed
                // parameter, so the caller's schema must list the columns in the order shown. A
                // row with too few columns throws IndexOutOfRangeException and sends the whole
                // batch to the main catch. Trailing extra columns are never read.
                switch (FunctionName)
                {
                    
                    // The only case that declares its parameters with explicit SQL types and no
                    // seed values, so its types do not depend on the first row. It reads 28
                    // columns, indexes 0 to 27, and binds @Firm_id as an Int. Most other cases
                    // pass Firma_ID as text.
                    case "CUS":
                        cmd.Parameters.Add("@Firm_id",SqlDbType.Int);
                        cmd.Parameters.Add("@CustomerCode",SqlDbType.NVarChar);
                        cmd.Parameters.Add("@CustomerName",SqlDbType.NVarChar);
                        cmd.Parameters.Add("@TaxOffice",SqlDbType.NVarChar);
                        cmd.Parameters.Add("@TaxNumber",SqlDbType.NVarChar);
                        cmd.Parameters.Add("@CustomerGroup",SqlDbType.NVarChar);
                        cmd.Parameters.Add("@AccountManagement",SqlDbType.NVarChar);
                        cmd.Parameters.Add("@AgeingDueDate",SqlDbType.NVarChar);
                        cmd.Parameters.Add("@isNew",SqlDbType.NVarChar);
                        cmd.Parameters.Add("@PaymentType",SqlDbType.NVarChar);
                        cmd.Parameters.Add("@DueDate",SqlDbType.Int);
                        cmd.Parameters.Add("@Discount",SqlDbType.Decimal);
                        cmd.Parameters.Add("@AddressCode",SqlDbType.NVarChar);
                        cmd.Parameters.Add("@Address",SqlDbType.NVarChar);
                        cmd.Parameters.Add("@County",SqlDbType.NVarChar);
                        cmd.Parameters.Add("@City",SqlDbType.NVarChar);
                        cmd.Parameters.Add("@ZipCode",SqlDbType.NVarChar);
                        cmd.Parameters.Add("@AddressType",SqlDbType.NVarChar);
                        cmd.Parameters.Add("@CustomerNote",SqlDbType.NVarChar);
                        cmd.Parameters.Add("@GroupCode",SqlDbType.NVarChar);
                        cmd.Parameters.Add("@Code1",SqlDbType.NVarChar);
                        cmd.Parameters.Add("@Code2",SqlDbType.NVarChar);
                        cmd.Parameters.Add("@Code3",SqlDbType.NVarChar);
                        cmd.Parameters.Add("@Code4",SqlDbType.NVarChar);
                        cmd.Parameters.Add("@Code5",SqlDbType.NVarChar);
                        cmd.Parameters.Add("@Rep_id",SqlDbType.NVarChar);
                        cmd.Parameters.Add("@ListPrice",SqlDbType.Decimal);
                        cmd.Parameters.Add("@PriceListCode",SqlDbType.NVarChar);
						cmd.Parameters.Add("@Owner",SqlDbType.NVarChar);
                        // Each row executes the insert procedure with fresh values. An exception
                        // on any row stops the loop, so no later row is sent, and control moves to
                        // the main catch, which calls RollbackTransaction for the whole batch.
                        foreach (DataRow odr in ds.Tables[0].Rows)
                        {

                            // Firma_ID does not change during the call, but it is reassigned on
                            // every row the same way as the column values.
                            cmd.Parameters["@Firm_id"].Value= Firma_ID;
                            cmd.Parameters["@CustomerCode"].Value= odr[0].ToString();
                            cmd.Parameters["@CustomerName"].Value= odr[1].ToString();
                            cmd.Parameters["@TaxOffice"].Value= odr[2].ToString();
                            cmd.Parameters["@TaxNumber"].Value= odr[3].ToString();
                            cmd.Parameters["@CustomerGroup"].Value= odr[4].ToString();
                            cmd.Parameters["@AccountManagement"].Value= odr[5].ToString();
                            cmd.Parameters["@AgeingDueDate"].Value= odr[6].ToString();
                            cmd.Parameters["@isNew"].Value = odr[7].ToString();                            
                            cmd.Parameters["@PaymentType"].Value= odr[8].ToString();
                            // ToString on a DBNull cell gives an empty string, so missing and
                            // empty cells both take the first branch, which sends 0 to the
                            // Int-typed @DueDate. Text such as "30" takes the second branch and is
                            // coerced to 30 when the row executes; text like "30 days" fails there
                            // and aborts the batch.
                            if (odr[9].ToString() == "" || odr[9].ToString()==null)
                                cmd.Parameters["@DueDate"].Value = 0;else cmd.Parameters["@DueDate"].Value= odr[9].ToString();
                            if (odr[10].ToString() == "" || odr[10].ToString()==null)
                                cmd.Parameters["@Discount"].Value = Convert.ToDouble("0");else cmd.Parameters["@Discount"].Value= Convert.ToDouble(odr[10].ToString());
                            cmd.Parameters["@AddressCode"].Value= odr[11].ToString();
                            cmd.Parameters["@Address"].Value= odr[12].ToString();
                            cmd.Parameters["@County"].Value= odr[13].ToString();
                            cmd.Parameters["@City"].Value= odr[14].ToString();
                            cmd.Parameters["@ZipCode"].Value= odr[15].ToString();
                            cmd.Parameters["@AddressType"].Value= odr[16].ToString();
                            cmd.Parameters["@CustomerNote"].Value= odr[17].ToString();
                            cmd.Parameters["@GroupCode"].Value= odr[18].ToString();
                            cmd.Parameters["@Code1"].Value= odr[19].ToString();
                            cmd.Parameters["@Code2"].Value= odr[20].ToString();
                            cmd.Parameters["@Code3"].Value= odr[21].ToString();
                            cmd.Parameters["@Code4"].Value= odr[22].ToString();
                            cmd.Parameters["@Code5"].Value= odr[23].ToString();
                            cmd.Parameters["@Rep_id"].Value= odr[24].ToString();                            
                            // Same empty-to-zero rule and the same culture-dependent parsing as
                            // @Discount; this value also goes into a Decimal-typed parameter.
                            if (odr[25].ToString() == "" || odr[25].ToString()==null)
                                cmd.Parameters["@ListPrice"].Value = Convert.ToDouble("0");else cmd.Parameters["@ListPrice"].Value= Convert.ToDouble(odr[25].ToString());
                            cmd.Parameters["@PriceListCode"].Value= odr[26].ToString();
                            cmd.Parameters["@Owner"].Value= odr[27].ToString();
		                    Conn.ExecuteNonQuery(ref cmd);
                        }
                    break;
                    // Sixteen caption columns, indexes 0 to 15, all passed as text. Add(string,
                    // object) with a string value makes every parameter NVarChar, so Firma_ID 7 is
                    // sent as "7". The same holds in the other cases that bind the firm, apart
                    // from CUS.
                    case "CUSFCAP":
                        cmd.Parameters.Add("@Firm_id",Firma_ID.ToString());
                        cmd.Parameters.Add("@Caption1",dr[0].ToString());
                        cmd.Parameters.Add("@Caption2",dr[1].ToString());
                        cmd.Parameters.Add("@Caption3",dr[2].ToString());
                        cmd.Parameters.Add("@Caption4",dr[3].ToString());
                        cmd.Parameters.Add("@Caption5",dr[4].ToString());
                        cmd.Parameters.Add("@Caption6",dr[5].ToString());
                        cmd.Parameters.Add("@Caption7",dr[6].ToString());
                        cmd.Parameters.Add("@Caption8",dr[7].ToString());
                        cmd.Parameters.Add("@Caption9",dr[8].ToString());
                        cmd.Parameters.Add("@Caption10",dr[9].ToString());
                        cmd.Parameters.Add("@Caption11",dr[10].ToString());
                        cmd.Parameters.Add("@Caption12",dr[11].ToString());
                        cmd.Parameters.Add("@Caption13",dr[12].ToString());
                        cmd.Parameters.Add("@Caption14",dr[13].ToString());
                        cmd.Parameters.Add("@Caption15",dr[14].ToString());
                        cmd.Parameters.Add("@Caption16",dr[15].ToString());
                        // The seed block and the loop must list the same parameters. One added
                        // above but not reassigned here would resend the first row's value on
                        // every row. One reassigned here but never added above makes the indexer
                        // throw IndexOutOfRangeException.
                        foreach (DataRow odr in ds.Tables[0].Rows)
                        {
                            // Points dr at the current row so the index expressions below read it.
                            // Without this line every execution would resend the first row's
                            // captions.
                            dr = odr;
                            cmd.Parameters["@Firm_id"].Value= Firma_ID.ToString();
                            cmd.Parameters["@Caption1"].Value= dr[0].ToString();
                            cmd.Parameters["@Caption2"].Value= dr[1].ToString();
                            cmd.Parameters["@Caption3"].Value= dr[2].ToString();
                            cmd.Parameters["@Caption4"].Value= dr[3].ToString();
                            cmd.Parameters["@Caption5"].Value= dr[4].ToString();
                            cmd.Parameters["@Caption6"].Value= dr[5].ToString();
                            cmd.Parameters["@Caption7"].Value= dr[6].ToString();
                            cmd.Parameters["@Caption8"].Value= dr[7].ToString();
                            cmd.Parameters["@Caption9"].Value= dr[8].ToString();
                            cmd.Parameters["@Caption10"].Value= dr[9].ToString();
                            cmd.Parameters["@Caption11"].Value= dr[10].ToString();
                            cmd.Parameters["@Caption12"].Value= dr[11].ToString();
                            cmd.Parameters["@Caption13"].Value= dr[12].ToString();
                            cmd.Parameters["@Caption14"].Value= dr[13].ToString();
                            cmd.Parameters["@Caption15"].Value= dr[14].ToString();
                            cmd.Parameters["@Caption16"].Value= dr[15].ToString();
                            Conn.ExecuteNonQuery(ref cmd);
                        }
                    break;
                    // Seventeen columns, indexes 0 to 16. The firm parameter is spelled @Firma_id
                    // in this case, and the loop looks it up with the same spelling. Values 1 to 8
                    // are always text; Values 9 to 16 become BigInt when the first row leaves them
                    // empty and NVarChar otherwise.
                    case "CUSFVAL":
                        cmd.Parameters.Add("@Firma_id",Firma_ID.ToString());
                        cmd.Parameters.Add("@Customer_Code",dr[0].ToString());
                        cmd.Parameters.Add("@Value1",dr[1].ToString());
                        cmd.Parameters.Add("@Value2",dr[2].ToString());
                        cmd.Parameters.Add("@Value3",dr[3].ToString());
                        cmd.Parameters.Add("@Value4",dr[4].ToString());
                        cmd.Parameters.Add("@Value5",dr[5].ToString());
                        cmd.Parameters.Add("@Value6",dr[6].ToString());
                        cmd.Parameters.Add("@Value7",dr[7].ToString());
                        cmd.Parameters.Add("@Value8",dr[8].ToString());
                        // An empty first-row cell declares a BigInt parameter with no value. The
                        // loop assigns a value before the first execution, so the missing seed
                        // value is never sent.
                        if (dr[9].ToString() == "" || dr[9].ToString()==null)
                                cmd.Parameters.Add("@Value9",SqlDbType.BigInt);else cmd.Parameters.Add("@Value9",dr[9].ToString());
                        if (dr[10].ToString() == "" || dr[10].ToString()==null)
                                cmd.Parameters.Add("@Value10",SqlDbType.BigInt);else cmd.Parameters.Add("@Value10",dr[10].ToString());
                        if (dr[11].ToString() == "" || dr[11].ToString()==null)
                                cmd.Parameters.Add("@Value11",SqlDbType.BigInt);else cmd.Parameters.Add("@Value11",dr[11].ToString());
                        if (dr[12].ToString() == "" || dr[12].ToString()==null)
                                cmd.Parameters.Add("@Value12",SqlDbType.BigInt);else cmd.Parameters.Add("@Value12",dr[12].ToString());
                        if (dr[13].ToString() == "" || dr[13].ToString()==null)
                                cmd.Parameters.Add("@Value13",SqlDbType.BigInt);else cmd.Parameters.Add("@Value13",dr[13].ToString());                        
                        if (dr[14].ToString() == "" || dr[14].ToString()==null)
                                cmd.Parameters.Add("@Value14",SqlDbType.BigInt);else cmd.Parameters.Add("@Value14",dr[14].ToString());                        
                        if (dr[15].ToString() == "" || dr[15].ToString()==null)
                                cmd.Parameters.Add("@Value15",SqlDbType.BigInt);else cmd.Parameters.Add("@Value15",dr[15].ToString());                        
                        if (dr[16].ToString() == "" || dr[16].ToString()==null)
                                cmd.Parameters.Add("@Value16",SqlDbType.BigInt);else cmd.Parameters.Add("@Value16",dr[16].ToString());
                        
                        
                        // Later rows decide only values, not types. If row one had Value9 = "5",
                        // the parameter is NVarChar, and a later empty cell's int 0 reaches the
                        // database as the text "0".
                        foreach (DataRow odr in ds.Tables[0].Rows)
                        {
                            dr = odr;
                            cmd.Parameters["@Firma_id"].Value = Firma_ID.ToString();
                            cmd.Parameters["@Customer_Code"].Value= dr[0].ToString();
                            cmd.Parameters["@Value1"].Value= dr[1].ToString();
                            cmd.Parameters["@Value2"].Value= dr[2].ToString();
                            cmd.Parameters["@Value3"].Value= dr[3].ToString();
                            cmd.Parameters["@Value4"].Value= dr[4].ToString();
                            cmd.Parameters["@Value5"].Value= dr[5].ToString();
                            cmd.Parameters["@Value6"].Value= dr[6].ToString();
                            cmd.Parameters["@Value7"].Value= dr[7].ToString();
                            cmd.Parameters["@Value8"].Value= dr[8].ToString();
                            // Empty cells here send the int 0, while filled cells send their text
                            // unchanged and rely on the parameter's type for any conversion.
                            if (dr[9].ToString() == "" || dr[9].ToString()==null)
                                cmd.Parameters["@Value9"].Value = 0;else cmd.Parameters["@Value9"].Value =dr[9].ToString();
                            if (dr[10].ToString() == "" || dr[10].ToString()==null)
                                cmd.Parameters["@Value10"].Value = 0;else cmd.Parameters["@Value10"].Value =dr[10].ToString();
                            if (dr[11].ToString() == "" || dr[11].ToString()==null)
                                cmd.Parameters["@Value11"].Value = 0;else cmd.Parameters["@Value11"].Value =dr[11].ToString();
                            if (dr[12].ToString() == "" || dr[12].ToString()==null)
                                cmd.Parameters["@Value12"].Value = 0;else cmd.Parameters["@Value12"].Value =dr[12].ToString();
                            if (dr[13].ToString() == "" || dr[13].ToString()==null)
                                cmd.Parameters["@Value13"].Value = 0;else cmd.Parameters["@Value13"].Value =dr[13].ToString();
                            if (dr[14].ToString() == "" || dr[14].ToString()==null)
				                cmd.Parameters["@Value14"].Value = 0;else cmd.Parameters["@Value14"].Value =dr[14].ToString();
                            if (dr[15].ToString() == "" || dr[15].ToString()==null)
                                cmd.Parameters["@Value15"].Value = 0;else cmd.Parameters["@Value15"].Value =dr[15].ToString();
                            if (dr[16].ToString() == "" || dr[16].ToString()==null)
                                cmd.Parameters["@Value16"].Value = 0;else cmd.Parameters["@Value16"].Value =dr[16].ToString();
                            Conn.ExecuteNonQuery(ref cmd);
                        }
                    break;
                    // Seven columns, indexes 0 to 6. @NetsisInvoice_id is integer-style, with
                    // BigInt when the first row leaves it empty, and the two totals are doubles.
                    // The invoice and due dates in columns 3 and 4 go on as the caller's text with
                    // no parsing, so their format is whatever the sender used.
                    case "CUSINV":
                        cmd.Parameters.Add("@Firma_id",Firma_ID.ToString());
                        cmd.Parameters.Add("@InvoiceNumber",dr[0].ToString());
                        if (dr[1].ToString() == "" || dr[1].ToString()==null)
                                cmd.Parameters.Add("@NetsisInvoice_id",SqlDbType.BigInt);else cmd.Parameters.Add("@NetsisInvoice_id",dr[1].ToString());
                        cmd.Parameters.Add("@CustomerCode",dr[2].ToString());
                        cmd.Parameters.Add("@InvoiceDate",dr[3].ToString());
                        cmd.Parameters.Add("@DueDate",dr[4].ToString());
                        if (dr[5].ToString() == "" || dr[5].ToString()==null)
                                cmd.Parameters.Add("@InvoiceTotal",Convert.ToDouble("0"));else cmd.Parameters.Add("@InvoiceTotal",Convert.ToDouble(dr[5].ToString()));
                        if (dr[6].ToString() == "" || dr[6].ToString()==null)
                                cmd.Parameters.Add("@RemainderTotal",Convert.ToDouble("0"));else cmd.Parameters.Add("@RemainderTotal",Convert.ToDouble(dr[6].ToString()));
                        // This loop reads odr directly and leaves dr on the first row. It reaches
                        // the same values as the loops that reassign dr.
                        foreach (DataRow odr in ds.Tables[0].Rows)
                        {
                            cmd.Parameters["@Firma_id"].Value= Firma_ID.ToString();
                            cmd.Parameters["@InvoiceNumber"].Value= odr[0].ToString();
                            if (odr[1].ToString() == "" || odr[1].ToString()==null)
                                cmd.Parameters["@NetsisInvoice_id"].Value = 0;else cmd.Parameters["@NetsisInvoice_id"].Value =odr[1].ToString();
                            cmd.Parameters["@CustomerCode"].Value= odr[2].ToString();
                            cmd.Parameters["@InvoiceDate"].Value= odr[3].ToString();
                            cmd.Parameters["@DueDate"].Value= odr[4].ToString();
                            if (odr[5].ToString() == "" || odr[5].ToString()==null)
                                cmd.Parameters["@InvoiceTotal"].Value = Convert.ToDouble("0");else cmd.Parameters["@InvoiceTotal"].Value =Convert.ToDouble(odr[5].ToString());
                            if (odr[6].ToString() == "" || odr[6].ToString()==null)
                                cmd.Parameters["@RemainderTotal"].Value = Convert.ToDouble("0");else cmd.Parameters["@RemainderTotal"].Value =Convert.ToDouble(odr[6].ToString());
                            Conn.ExecuteNonQuery(ref cmd);
                        }

                    break;
                    // Seven columns, indexes 0 to 6. Every column except the two amount columns, 5
                    // and 6, passes through as text, including the due date.
                    case "CUSVOUCH":
                        //CUSVOUCH TANIMINI STRING OLARAK VERME KARARI ALINDI
                        cmd.Parameters.Add("@Firm_id",Firma_ID.ToString());
                        cmd.Parameters.Add("@VoucherNumber",dr[0].ToString());
                        cmd.Parameters.Add("@DueDate",dr[1].ToString());
                        cmd.Parameters.Add("@CustomerCode",dr[2].ToString());
                        cmd.Parameters.Add("@RealGiro",dr[3].ToString());
                        cmd.Parameters.Add("@RealDebtor",dr[4].ToString());
                        if (dr[5].ToString() == "" || dr[5].ToString()==null)
                                cmd.Parameters.Add("@Total",Convert.ToDouble("0"));else cmd.Parameters.Add("@Total",Convert.ToDouble(dr[5].ToString()));
                        if (dr[6].ToString() == "" || dr[6].ToString()==null)
                                cmd.Parameters.Add("@PayedTotal",Convert.ToDouble("0"));else cmd.Parameters.Add("@PayedTotal",Convert.ToDouble(dr[6].ToString()));
                        // Amounts are parsed again for each row, so one unparseable amount
                        // anywhere in the batch stops execution at that row and rolls back
                        // everything sent before it.
                        foreach (DataRow odr in ds.Tables[0].Rows)
                        {
                            cmd.Parameters["@Firm_id"].Value= Firma_ID.ToString();
                            cmd.Parameters["@VoucherNumber"].Value= odr[0].ToString();
                            cmd.Parameters["@DueDate"].Value= odr[1].ToString();
                            cmd.Parameters["@CustomerCode"].Value= odr[2].ToString();
                            cmd.Parameters["@RealGiro"].Value= odr[3].ToString();
                            cmd.Parameters["@RealDebtor"].Value= odr[4].ToString();
                            if (odr[5].ToString() == "" || odr[5].ToString()==null)
                                    cmd.Parameters["@Total"].Value = Convert.ToDouble("0");else cmd.Parameters["@Total"].Value =Convert.ToDouble(odr[5].ToString());
                            if (odr[6].ToString() == "" || odr[6].ToString()==null)
                                 cmd.Parameters["@PayedTotal"].Value = Convert.ToDouble("0");else cmd.Parameters["@PayedTotal"].Value =Convert.ToDouble(odr[6].ToString());
                            Conn.ExecuteNonQuery(ref cmd);
                        }

                    break;
                    // Four text columns, indexes 0 to 3, with no conversion. An empty cell is sent
                    // as an empty string, not as 0 or NULL.
                    case "CONMAST":
                        cmd.Parameters.Add("@Firm_id",Firma_ID.ToString());
                        cmd.Parameters.Add("@ConditionTypeCode",dr[0].ToString());
                        cmd.Parameters.Add("@ConditionCode",dr[1].ToString());                        
                        cmd.Parameters.Add("@ConditionDescription",dr[2].ToString());                                                
                        cmd.Parameters.Add("@ReportCode",dr[3].ToString());                                                                        
                        foreach (DataRow odr in ds.Tables[0].Rows)
                        {
                            cmd.Parameters["@Firm_id"].Value= Firma_ID.ToString();
                            cmd.Parameters["@ConditionTypeCode"].Value= odr[0].ToString();
                            cmd.Parameters["@ConditionCode"].Value= odr[1].ToString();
                            cmd.Parameters["@ConditionDescription"].Value= odr[2].ToString();
                            cmd.Parameters["@ReportCode"].Value= odr[3].ToString();
                            Conn.ExecuteNonQuery(ref cmd);
                        }
                    break;
                    // The widest condition record: 51 columns, indexes 0 to 50, handled three
                    // ways. Dates, RangeDiscount, AmountCost, Cancelled, DueDate, PayCode,
                    // DueDiscount and DueBasedListPrice go as text. DiscountRatio1-3,
                    // CashDiscountRatio, DelayCoefficient, Value1-6, Discount1-6 and InterestRatio
                    // are doubles with empty as 0.0. ListPrice, Due, DueDays1-4, DueListPrice1-4,
                    // the discount-type columns, WhichDiscount and NonRiskDue are integer-style,
                    // switching to BigInt on an empty first-row cell.
                    case "CONGEN":
                        cmd.Parameters.Add("@Firm_id",Firma_ID.ToString());
                        cmd.Parameters.Add("@ConditionCode",dr[0].ToString());
                        cmd.Parameters.Add("@ConditionGroupCode",dr[1].ToString());
                        cmd.Parameters.Add("@Description",dr[2].ToString());
                        cmd.Parameters.Add("@StartDate",dr[3].ToString());
                        cmd.Parameters.Add("@StopDate",dr[4].ToString());
                        if (dr[5].ToString() == "" || dr[5].ToString()==null)
                                cmd.Parameters.Add("@DiscountRatio1",Convert.ToDouble("0"));else cmd.Parameters.Add("@DiscountRatio1",Convert.ToDouble(dr[5].ToString()));
                        if (dr[6].ToString() == "" || dr[6].ToString()==null)
                                cmd.Parameters.Add("@DiscountRatio2",Convert.ToDouble("0"));else cmd.Parameters.Add("@DiscountRatio2",Convert.ToDouble(dr[6].ToString()));
                        if (dr[7].ToString() == "" || dr[7].ToString()==null)
                                cmd.Parameters.Add("@DiscountRatio3",Convert.ToDouble("0"));else cmd.Parameters.Add("@DiscountRatio3",Convert.ToDouble(dr[7].ToString()));
                        // @ListPrice here follows the integer-style rule (BigInt when empty in row
                        // one, text otherwise), unlike the double-valued ListPrice in CUS and the
                        // Price1-4 doubles in STOCK.
                        if (dr[8].ToString() == "" || dr[8].ToString()==null)
                                cmd.Parameters.Add("@ListPrice",SqlDbType.BigInt);else cmd.Parameters.Add("@ListPrice",dr[8].ToString());
                        if (dr[9].ToString() == "" || dr[9].ToString()==null)
                                cmd.Parameters.Add("@Due",SqlDbType.BigInt);else cmd.Parameters.Add("@Due",dr[9].ToString());
                        if (dr[10].ToString() == "" || dr[10].ToString()==null)
                                cmd.Parameters.Add("@CashDiscountRatio",Convert.ToDouble("0"));else cmd.Parameters.Add("@CashDiscountRatio",Convert.ToDouble(dr[10].ToString()));
                        if (dr[11].ToString() == "" || dr[11].ToString()==null)
                                cmd.Parameters.Add("@DelayCoefficient",Convert.ToDouble("0"));else cmd.Parameters.Add("@DelayCoefficient",Convert.ToDouble(dr[11].ToString()));
                        if (dr[12].ToString() == "" || dr[12].ToString()==null)
                                cmd.Parameters.Add("@DueDays1",SqlDbType.BigInt);else cmd.Parameters.Add("@DueDays1",dr[12].ToString());
                        if (dr[13].ToString() == "" || dr[13].ToString()==null)
                                cmd.Parameters.Add("@DueDays2",SqlDbType.BigInt);else cmd.Parameters.Add("@DueDays2",dr[13].ToString());
                        if (dr[14].ToString() == "" || dr[14].ToString()==null)
                                cmd.Parameters.Add("@DueDays3",SqlDbType.BigInt);else cmd.Parameters.Add("@DueDays3",dr[14].ToString());
                        if (dr[15].ToString() == "" || dr[15].ToString()==null)
                                cmd.Parameters.Add("@DueDays4",SqlDbType.BigInt);else cmd.Parameters.Add("@DueDays4",dr[15].ToString());
                        if (dr[16].ToString() == "" || dr[16].ToString()==null)
                                cmd.Parameters.Add("@DueListPrice1",SqlDbType.BigInt);else cmd.Parameters.Add("@DueListPrice1",dr[16].ToString());
                        if (dr[17].ToString() == "" || dr[17].ToString()==null)
                                cmd.Parameters.Add("@DueListPrice2",SqlDbType.BigInt);else cmd.Parameters.Add("@DueListPrice2",dr[17].ToString());
                        if (dr[18].ToString() == "" || dr[18].ToString()==null)
                                cmd.Parameters.Add("@DueListPrice3",SqlDbType.BigInt);else cmd.Parameters.Add("@DueListPrice3",dr[18].ToString());
                        if (dr[19].ToString() == "" || dr[19].ToString()==null)
                                cmd.Parameters.Add("@DueListPrice4",SqlDbType.BigInt);else cmd.Parameters.Add("@DueListPrice4",dr[19].ToString());
                        if (dr[20].ToString() == "" || dr[20].ToString()==null)
                                cmd.Parameters.Add("@CommonDiscountType1",SqlDbType.BigInt);else cmd.Parameters.Add("@CommonDiscountType1",dr[20].ToString());
                        if (dr[21].ToString() == "" || dr[21].ToString()==null)
                                cmd.Parameters.Add("@CommonDiscountType2",SqlDbType.BigInt);else cmd.Parameters.Add("@CommonDiscountType2",dr[21].ToString());
                        if (dr[22].ToString() == "" || dr[22].ToString()==null)
                                cmd.Parameters.Add("@CommonDiscountType3",SqlDbType.BigInt);else cmd.Parameters.Add("@CommonDiscountType3",dr[22].ToString());
                        if (dr[23].ToString() == "" || dr[23].ToString()==null)
                                cmd.Parameters.Add("@LineDiscountType1",SqlDbType.BigInt);else cmd.Parameters.Add("@LineDiscountType1",dr[23].ToString());
                        if (dr[24].ToString() == "" || dr[24].ToString()==null)
                                cmd.Parameters.Add("@LineDiscountType2",SqlDbType.BigInt);else cmd.Parameters.Add("@LineDiscountType2",dr[24].ToString());
                        if (dr[25].ToString() == "" || dr[25].ToString()==null)
                                cmd.Parameters.Add("@LineDiscountType3",SqlDbType.BigInt);else cmd.Parameters.Add("@LineDiscountType3",dr[25].ToString());
                        if (dr[26].ToString() == "" || dr[26].ToString()==null)
                                cmd.Parameters.Add("@LineDiscountType4",SqlDbType.BigInt);else cmd.Parameters.Add("@LineDiscountType4",dr[26].ToString());
                        if (dr[27].ToString() == "" || dr[27].ToString()==null)
                                cmd.Parameters.Add("@LineDiscountType5",SqlDbType.BigInt);else cmd.Parameters.Add("@LineDiscountType5",dr[27].ToString());
                        if (dr[28].ToString() == "" || dr[28].ToString()==null)
                                cmd.Parameters.Add("@LineDiscountType6",SqlDbType.BigInt);else cmd.Parameters.Add("@LineDiscountType6",dr[28].ToString());
                        cmd.Parameters.Add("@RangeDiscount",dr[29].ToString());
                        cmd.Parameters.Add("@AmountCost",dr[30].ToString());
                        if (dr[31].ToString() == "" || dr[31].ToString()==null)
                                cmd.Parameters.Add("@Value1",Convert.ToDouble("0"));else cmd.Parameters.Add("@Value1",Convert.ToDouble(dr[31].ToString()));
                        if (dr[32].ToString() == "" || dr[32].ToString()==null)
                                cmd.Parameters.Add("@Value2",Convert.ToDouble("0"));else cmd.Parameters.Add("@Value2",Convert.ToDouble(dr[32].ToString()));
                        if (dr[33].ToString() == "" || dr[33].ToString()==null)
                                cmd.Parameters.Add("@Value3",Convert.ToDouble("0"));else cmd.Parameters.Add("@Value3",Convert.ToDouble(dr[33].ToString()));
                        if (dr[34].ToString() == "" || dr[34].ToString()==null)
                                cmd.Parameters.Add("@Value4",Convert.ToDouble("0"));else cmd.Parameters.Add("@Value4",Convert.ToDouble(dr[34].ToString()));
                        if (dr[35].ToString() == "" || dr[35].ToString()==null)
                                cmd.Parameters.Add("@Value5",Convert.ToDouble("0"));else cmd.Parameters.Add("@Value5",Convert.ToDouble(dr[35].ToString()));
                        if (dr[36].ToString() == "" || dr[36].ToString()==null)
                                cmd.Parameters.Add("@Value6",Convert.ToDouble("0"));else cmd.Parameters.Add("@Value6",Convert.ToDouble(dr[36].ToString()));
                        if (dr[37].ToString() == "" || dr[37].ToString()==null)
                                cmd.Parameters.Add("@Discount1",Convert.ToDouble("0"));else cmd.Parameters.Add("@Discount1",Convert.ToDouble(dr[37].ToString()));
                        if (dr[38].ToString() == "" || dr[38].ToString()==null)
                                cmd.Parameters.Add("@Discount2",Convert.ToDouble("0"));else cmd.Parameters.Add("@Discount2",Convert.ToDouble(dr[38].ToString()));
                        if (dr[39].ToString() == "" || dr[39].ToString()==null)
                                cmd.Parameters.Add("@Discount3",Convert.ToDouble("0"));else cmd.Parameters.Add("@Discount3",Convert.ToDouble(dr[39].ToString()));
                        if (dr[40].ToString() == "" || dr[40].ToString()==null)
                                cmd.Parameters.Add("@Discount4",Convert.ToDouble("0"));else cmd.Parameters.Add("@Discount4",Convert.ToDouble(dr[40].ToString()));
                        if (dr[41].ToString() == "" || dr[41].ToString()==null)
                                cmd.Parameters.Add("@Discount5",Convert.ToDouble("0"));else cmd.Parameters.Add("@Discount5",Convert.ToDouble(dr[41].ToString()));
                        if (dr[42].ToString() == "" || dr[42].ToString()==null)
                                cmd.Parameters.Add("@Discount6",Convert.ToDouble("0"));else cmd.Parameters.Add("@Discount6",Convert.ToDouble(dr[42].ToString()));
                        if (dr[43].ToString() == "" || dr[43].ToString()==null)
                                cmd.Parameters.Add("@WhichDiscount",SqlDbType.BigInt);else cmd.Parameters.Add("@WhichDiscount",dr[43].ToString());
                        cmd.Parameters.Add("@Cancelled",dr[44].ToString());
                        cmd.Parameters.Add("@DueDate",dr[45].ToString());
                        if (dr[46].ToString() == "" || dr[46].ToString()==null)
                                cmd.Parameters.Add("@InterestRatio",Convert.ToDouble("0"));else cmd.Parameters.Add("@InterestRatio",Convert.ToDouble(dr[46].ToString()));
                        if (dr[47].ToString() == "" || dr[47].ToString()==null)
                                cmd.Parameters.Add("@NonRiskDue",SqlDbType.BigInt);else cmd.Parameters.Add("@NonRiskDue",dr[47].ToString());
                        cmd.Parameters.Add("@PayCode",dr[48].ToString());
                        cmd.Parameters.Add("@DueDiscount",dr[49].ToString());
                        cmd.Parameters.Add("@DueBasedListPrice",dr[50].ToString());
                        // All 51 values are reassigned in the same order as the seed block above.
                        // Adding a column means changing both blocks, and shifting one index
                        // shifts every later value onto the wrong parameter.
                        foreach(DataRow odr in ds.Tables[0].Rows)
                        {
                            cmd.Parameters["@Firm_id"].Value = Firma_ID.ToString();
                            cmd.Parameters["@ConditionCode"].Value = odr[0].ToString();
                            cmd.Parameters["@ConditionGroupCode"].Value = odr[1].ToString();
                            cmd.Parameters["@Description"].Value = odr[2].ToString();
                            cmd.Parameters["@StartDate"].Value = odr[3].ToString();
                            cmd.Parameters["@StopDate"].Value = odr[4].ToString();
                            if (odr[5].ToString() == "" || odr[5].ToString()==null)
                                cmd.Parameters["@DiscountRatio1"].Value = Convert.ToDouble("0");else cmd.Parameters["@DiscountRatio1"].Value = Convert.ToDouble(odr[5].ToString());
                            if (odr[6].ToString() == "" || odr[6].ToString()==null)
                                cmd.Parameters["@DiscountRatio2"].Value = Convert.ToDouble("0");else cmd.Parameters["@DiscountRatio2"].Value = Convert.ToDouble(odr[6].ToString());
                            if (odr[7].ToString() == "" || odr[7].ToString()==null)
                                cmd.Parameters["@DiscountRatio3"].Value = Convert.ToDouble("0");else cmd.Parameters["@DiscountRatio3"].Value = Convert.ToDouble(odr[7].ToString());
                            if (odr[8].ToString() == "" || odr[8].ToString()==null)
                                cmd.Parameters["@ListPrice"].Value = 0;else cmd.Parameters["@ListPrice"].Value = odr[8].ToString();
                            if (odr[9].ToString() == "" || odr[9].ToString()==null)
                                cmd.Parameters["@Due"].Value = 0;else cmd.Parameters["@Due"].Value = odr[9].ToString();
                            if (odr[10].ToString() == "" || odr[10].ToString()==null)
                                cmd.Parameters["@CashDiscountRatio"].Value = Convert.ToDouble("0");else cmd.Parameters["@CashDiscountRatio"].Value = Convert.ToDouble(odr[10].ToString());
                            if (odr[11].ToString() == "" || odr[11].ToString()==null)
                                cmd.Parameters["@DelayCoefficient"].Value = Convert.ToDouble("0");else cmd.Parameters["@DelayCoefficient"].Value = Convert.ToDouble(odr[11].ToString());
                            if (odr[12].ToString() == "" || odr[12].ToString()==null)
                                cmd.Parameters["@DueDays1"].Value = 0;else cmd.Parameters["@DueDays1"].Value = odr[12].ToString();
                            if (odr[13].ToString() == "" || odr[13].ToString()==null)
                                cmd.Parameters["@DueDays2"].Value = 0;else cmd.Parameters["@DueDays2"].Value = odr[13].ToString();
                            if (odr[14].ToString() == "" || odr[14].ToString()==null)
                                cmd.Parameters["@DueDays3"].Value = 0;else cmd.Parameters["@DueDays3"].Value = odr[14].ToString();
                            if (odr[15].ToString() == "" || odr[15].ToString()==null)
                                cmd.Parameters["@DueDays4"].Value = 0;else cmd.Parameters["@DueDays4"].Value = odr[15].ToString();
                            if (odr[16].ToString() == "" || odr[16].ToString()==null)
                                cmd.Parameters["@DueListPrice1"].Value = 0;else cmd.Parameters["@DueListPrice1"].Value = odr[16].ToString();
                            if (odr[17].ToString() == "" || odr[17].ToString()==null)
                                cmd.Parameters["@DueListPrice2"].Value = 0;else cmd.Parameters["@DueListPrice2"].Value = odr[17].ToString();
                            if (odr[18].ToString() == "" || odr[18].ToString()==null)
                                cmd.Parameters["@DueListPrice3"].Value = 0;else cmd.Parameters["@DueListPrice3"].Value = odr[18].ToString();
                            if (odr[19].ToString() == "" || odr[19].ToString()==null)
                                cmd.Parameters["@DueListPrice4"].Value = 0;else cmd.Parameters["@DueListPrice4"].Value = odr[19].ToString();
                            if (odr[20].ToString() == "" || odr[20].ToString()==null)
                                cmd.Parameters["@CommonDiscountType1"].Value = 0;else cmd.Parameters["@CommonDiscountType1"].Value = odr[20].ToString();
                            if (odr[21].ToString() == "" || odr[21].ToString()==null)
                                cmd.Parameters["@CommonDiscountType2"].Value = 0;else cmd.Parameters["@CommonDiscountType2"].Value = odr[21].ToString();
                            if (odr[22].ToString() == "" || odr[22].ToString()==null)
                                cmd.Parameters["@CommonDiscountType3"].Value = 0;else cmd.Parameters["@CommonDiscountType3"].Value = odr[22].ToString();
                            if (odr[23].ToString() == "" || odr[23].ToString()==null)
                                cmd.Parameters["@LineDiscountType1"].Value = 0;else cmd.Parameters["@LineDiscountType1"].Value = odr[23].ToString();
                            if (odr[24].ToString() == "" || odr[24].ToString()==null)
                                cmd.Parameters["@LineDiscountType2"].Value = 0;else cmd.Parameters["@LineDiscountType2"].Value = odr[24].ToString();
                            if (odr[25].ToString() == "" || odr[25].ToString()==null)
                                cmd.Parameters["@LineDiscountType3"].Value = 0;else cmd.Parameters["@LineDiscountType3"].Value = odr[25].ToString();
                            if (odr[26].ToString() == "" || odr[26].ToString()==null)
                                cmd.Parameters["@LineDiscountType4"].Value = 0;else cmd.Parameters["@LineDiscountType4"].Value = odr[26].ToString();
                            if (odr[27].ToString() == "" || odr[27].ToString()==null)
                                cmd.Parameters["@LineDiscountType5"].Value = 0;else cmd.Parameters["@LineDiscountType5"].Value = odr[27].ToString();
                            if (odr[28].ToString() == "" || odr[28].ToString()==null)
                                cmd.Parameters["@LineDiscountType6"].Value = 0;else cmd.Parameters["@LineDiscountType6"].Value = odr[28].ToString();
                            cmd.Parameters["@RangeDiscount"].Value = odr[29].ToString();
                            cmd.Parameters["@AmountCost"].Value = odr[30].ToString();
                            if (odr[31].ToString() == "" || odr[31].ToString()==null)
                                cmd.Parameters["@Value1"].Value = Convert.ToDouble("0");else cmd.Parameters["@Value1"].Value = Convert.ToDouble(odr[31].ToString());
                            if (odr[32].ToString() == "" || odr[32].ToString()==null)
                                cmd.Parameters["@Value2"].Value = Convert.ToDouble("0");else cmd.Parameters["@Value2"].Value = Convert.ToDouble(odr[32].ToString());
                            if (odr[33].ToString() == "" || odr[33].ToString()==null)
                                cmd.Parameters["@Value3"].Value = Convert.ToDouble("0");else cmd.Parameters["@Value3"].Value = Convert.ToDouble(odr[33].ToString());
                            if (odr[34].ToString() == "" || odr[34].ToString()==null)
                                cmd.Parameters["@Value4"].Value = Convert.ToDouble("0");else cmd.Parameters["@Value4"].Value = Convert.ToDouble(odr[34].ToString());
                            if (odr[35].ToString() == "" || odr[35].ToString()==null)
                                cmd.Parameters["@Value5"].Value = Convert.ToDouble("0");else cmd.Parameters["@Value5"].Value = Convert.ToDouble(odr[35].ToString());
                            if (odr[36].ToString() == "" || odr[36].ToString()==null)
                                cmd.Parameters["@Value6"].Value = Convert.ToDouble("0");else cmd.Parameters["@Value6"].Value = Convert.ToDouble(odr[36].ToString());
                            if (odr[37].ToString() == "" || odr[37].ToString()==null)
                                cmd.Parameters["@Discount1"].Value = Convert.ToDouble("0");else cmd.Parameters["@Discount1"].Value = Convert.ToDouble(odr[37].ToString());
                            if (odr[38].ToString() == "" || odr[38].ToString()==null)
                                cmd.Parameters["@Discount2"].Value = Convert.ToDouble("0");else cmd.Parameters["@Discount2"].Value = Convert.ToDouble(odr[38].ToString());
                            if (odr[39].ToString() == "" || odr[39].ToString()==null)
                                cmd.Parameters["@Discount3"].Value = Convert.ToDouble("0");else cmd.Parameters["@Discount3"].Value = Convert.ToDouble(odr[39].ToString());
                            if (odr[40].ToString() == "" || odr[40].ToString()==null)
                                cmd.Parameters["@Discount4"].Value = Convert.ToDouble("0");else cmd.Parameters["@Discount4"].Value = Convert.ToDouble(odr[40].ToString());
                            if (odr[41].ToString() == "" || odr[41].ToString()==null)
                                cmd.Parameters["@Discount5"].Value = Convert.ToDouble("0");else cmd.Parameters["@Discount5"].Value = Convert.ToDouble(odr[41].ToString());
                            if (odr[42].ToString() == "" || odr[42].ToString()==null)
                                cmd.Parameters["@Discount6"].Value = Convert.ToDouble("0");else cmd.Parameters["@Discount6"].Value = Convert.ToDouble(odr[42].ToString());
                            if (odr[43].ToString() == "" || odr[43].ToString()==null)
                                cmd.Parameters["@WhichDiscount"].Value = 0;else cmd.Parameters["@WhichDiscount"].Value = odr[43].ToString();
                            cmd.Parameters["@Cancelled"].Value = odr[44].ToString();
                            cmd.Parameters["@DueDate"].Value = odr[45].ToString();
                            if (odr[46].ToString() == "" || odr[46].ToString()==null)
                                cmd.Parameters["@InterestRatio"].Value = Convert.ToDouble("0");else cmd.Parameters["@InterestRatio"].Value = Convert.ToDouble(odr[46].ToString());
                            if (odr[47].ToString() == "" || odr[47].ToString()==null)
                                cmd.Parameters["@NonRiskDue"].Value = 0;else cmd.Parameters["@NonRiskDue"].Value = odr[47].ToString();
                            cmd.Parameters["@PayCode"].Value = odr[48].ToString();
                            cmd.Parameters["@DueDiscount"].Value = odr[49].ToString();
                            cmd.Parameters["@DueBasedListPrice"].Value = odr[50].ToString();
                            Conn.ExecuteNonQuery(ref cmd);
                        }
                    break;
                    // 49 columns, indexes 0 to 48. Columns 47 and 48 pass through DODICTO of a
                    // Dictionary built with "S" before binding. The remaining columns follow the
                    // same text, double-or-zero and BigInt-when-empty rules as CONGEN, though at
                    // different positions: here DueDay sits at 5 and IncKeyNo at 36.
                    case "CONDET":
                        dict = new Dictionary("S");
                        cmd.Parameters.Add("@Firm_id",Firma_ID.ToString());
                        cmd.Parameters.Add("@ConditionCode",dr[0].ToString());
                        cmd.Parameters.Add("@StartDate",dr[1].ToString());
                        cmd.Parameters.Add("@StopDate",dr[2].ToString());
                        cmd.Parameters.Add("@StockCode",dr[3].ToString());
                        cmd.Parameters.Add("@ConditionGroupCode",dr[4].ToString());
                        if (dr[5].ToString() == "" || dr[5].ToString()==null)
                                cmd.Parameters.Add("@DueDay",SqlDbType.BigInt);else cmd.Parameters.Add("@DueDay",dr[5].ToString());
                        cmd.Parameters.Add("@RatioAmount",dr[6].ToString());
                        if (dr[7].ToString() == "" || dr[7].ToString()==null)
                                cmd.Parameters.Add("@DueValue",Convert.ToDouble("0"));else cmd.Parameters.Add("@DueValue",Convert.ToDouble(dr[7].ToString()));
                        if (dr[8].ToString() == "" || dr[8].ToString()==null)
                                cmd.Parameters.Add("@DiscountRatio2",Convert.ToDouble("0"));else cmd.Parameters.Add("@DiscountRatio2",Convert.ToDouble(dr[8].ToString()));
                        if (dr[9].ToString() == "" || dr[9].ToString()==null)
                                cmd.Parameters.Add("@DiscountRatio3",Convert.ToDouble("0"));else cmd.Parameters.Add("@DiscountRatio3",Convert.ToDouble(dr[9].ToString()));
                        if (dr[10].ToString() == "" || dr[10].ToString()==null)
                                cmd.Parameters.Add("@DiscountRatio4",Convert.ToDouble("0"));else cmd.Parameters.Add("@DiscountRatio4",Convert.ToDouble(dr[10].ToString()));
                        if (dr[11].ToString() == "" || dr[11].ToString()==null)
                                cmd.Parameters.Add("@DiscountRatio5",Convert.ToDouble("0"));else cmd.Parameters.Add("@DiscountRatio5",Convert.ToDouble(dr[11].ToString()));
                        if (dr[12].ToString() == "" || dr[12].ToString()==null)
                                cmd.Parameters.Add("@DiscountRatio6",Convert.ToDouble("0"));else cmd.Parameters.Add("@DiscountRatio6",Convert.ToDouble(dr[12].ToString()));
                        if (dr[13].ToString() == "" || dr[13].ToString()==null)
                                cmd.Parameters.Add("@ListPrice",SqlDbType.BigInt);else cmd.Parameters.Add("@ListPrice",dr[13].ToString());
                        cmd.Parameters.Add("@ExtraStockCode",dr[14].ToString());
                        if (dr[15].ToString() == "" || dr[15].ToString()==null)
                                cmd.Parameters.Add("@ExtraStockAmount1",Convert.ToDouble("0"));else cmd.Parameters.Add("@ExtraStockAmount1",Convert.ToDouble(dr[15].ToString()));
                        if (dr[16].ToString() == "" || dr[16].ToString()==null)
                                cmd.Parameters.Add("@ExtraStock1",Convert.ToDouble("0"));else cmd.Parameters.Add("@ExtraStock1",Convert.ToDouble(dr[16].ToString()));
                        if (dr[17].ToString() == "" || dr[17].ToString()==null)
                                cmd.Parameters.Add("@ExtraStockAmount2",Convert.ToDouble("0"));else cmd.Parameters.Add("@ExtraStockAmount2",Convert.ToDouble(dr[17].ToString()));
                        if (dr[18].ToString() == "" || dr[18].ToString()==null)
                                cmd.Parameters.Add("@ExtraStock2",Convert.ToDouble("0"));else cmd.Parameters.Add("@ExtraStock2",Convert.ToDouble(dr[18].ToString()));
                        cmd.Parameters.Add("@RangeDiscount",dr[19].ToString());
                        cmd.Parameters.Add("@AmountCost",dr[20].ToString());
                        if (dr[21].ToString() == "" || dr[21].ToString()==null)
                                cmd.Parameters.Add("@Value1",Convert.ToDouble("0"));else cmd.Parameters.Add("@Value1",Convert.ToDouble(dr[21].ToString()));
                        if (dr[22].ToString() == "" || dr[22].ToString()==null)
                                cmd.Parameters.Add("@Value2",Convert.ToDouble("0"));else cmd.Parameters.Add("@Value2",Convert.ToDouble(dr[22].ToString()));
                        if (dr[23].ToString() == "" || dr[23].ToString()==null)
                                cmd.Parameters.Add("@Value3",Convert.ToDouble("0"));else cmd.Parameters.Add("@Value3",Convert.ToDouble(dr[23].ToString()));
                        if (dr[24].ToString() == "" || dr[24].ToString()==null)
                                cmd.Parameters.Add("@Value4",Convert.ToDouble("0"));else cmd.Parameters.Add("@Value4",Convert.ToDouble(dr[24].ToString()));
                        if (dr[25].ToString() == "" || dr[25].ToString()==null)
                                cmd.Parameters.Add("@Value5",Convert.ToDouble("0"));else cmd.Parameters.Add("@Value5",Convert.ToDouble(dr[25].ToString()));
                        if (dr[26].ToString() == "" || dr[26].ToString()==null)
                                cmd.Parameters.Add("@Value6",Convert.ToDouble("0"));else cmd.Parameters.Add("@Value6",Convert.ToDouble(dr[26].ToString()));
                        if (dr[27].ToString() == "" || dr[27].ToString()==null)
                                cmd.Parameters.Add("@Discount1",Convert.ToDouble("0"));else cmd.Parameters.Add("@Discount1",Convert.ToDouble(dr[27].ToString()));
                        if (dr[28].ToString() == "" || dr[28].ToString()==null)
                                cmd.Parameters.Add("@Discount2",Convert.ToDouble("0"));else cmd.Parameters.Add("@Discount2",Convert.ToDouble(dr[28].ToString()));
                        if (dr[29].ToString() == "" || dr[29].ToString()==null)
                                cmd.Parameters.Add("@Discount3",Convert.ToDouble("0"));else cmd.Parameters.Add("@Discount3",Convert.ToDouble(dr[29].ToString()));
                        if (dr[30].ToString() == "" || dr[30].ToString()==null)
                                cmd.Parameters.Add("@Discount4",Convert.ToDouble("0"));else cmd.Parameters.Add("@Discount4",Convert.ToDouble(dr[30].ToString()));
                        if (dr[31].ToString() == "" || dr[31].ToString()==null)
                                cmd.Parameters.Add("@Discount5",Convert.ToDouble("0"));else cmd.Parameters.Add("@Discount5",Convert.ToDouble(dr[31].ToString()));
                        if (dr[32].ToString() == "" || dr[32].ToString()==null)
                                cmd.Parameters.Add("@Discount6",Convert.ToDouble("0"));else cmd.Parameters.Add("@Discount6",Convert.ToDouble(dr[32].ToString()));
                        if (dr[33].ToString() == "" || dr[33].ToString()==null)
                                cmd.Parameters.Add("@WhichDiscount",SqlDbType.BigInt);else cmd.Parameters.Add("@WhichDiscount",dr[33].ToString());
                        cmd.Parameters.Add("@Cancelled",dr[34].ToString());
                        cmd.Parameters.Add("@DueDate",dr[35].ToString());
                        if (dr[36].ToString() == "" || dr[36].ToString()==null)
                                cmd.Parameters.Add("@IncKeyNo",SqlDbType.BigInt);else cmd.Parameters.Add("@IncKeyNo",dr[36].ToString());
                        cmd.Parameters.Add("@CMAccountincluded",dr[37].ToString());
                        cmd.Parameters.Add("@GiroDiscountincluded",dr[38].ToString());
                        if (dr[39].ToString() == "" || dr[39].ToString()==null)
                                cmd.Parameters.Add("@CashDiscountRatio",Convert.ToDouble("0"));else cmd.Parameters.Add("@CashDiscountRatio",Convert.ToDouble(dr[39].ToString()));
                        if (dr[40].ToString() == "" || dr[40].ToString()==null)
                                cmd.Parameters.Add("@DelayCoefficient",Convert.ToDouble("0"));else cmd.Parameters.Add("@DelayCoefficient",Convert.ToDouble(dr[40].ToString()));
                        cmd.Parameters.Add("@PriceListCode",dr[41].ToString());
                        cmd.Parameters.Add("@DueCode",dr[42].ToString());
                        cmd.Parameters.Add("@DueWhichDiscount",dr[43].ToString());
                        cmd.Parameters.Add("@ExtraStockDiscountIsGroup",dr[44].ToString());
                        cmd.Parameters.Add("@ProcessType",dr[45].ToString());
                        cmd.Parameters.Add("@UpdateDate",dr[46].ToString());                        
                        // The seed calls DODICTO even when the first-row cell is empty, and
                        // whatever it returns fixes the parameter's type for every row. The loop,
                        // by contrast, tests for blank text before calling it.
                        cmd.Parameters.Add("@FilterSQL",dict.DODICTO(dr[47].ToString()));
                        cmd.Parameters.Add("@ExtraFilterSQL",dict.DODICTO(dr[48].ToString()));
                        // The single dict instance serves every row of the batch. Each non-blank
                        // filter cell makes one DODICTO call.
                        foreach (DataRow odr in ds.Tables[0].Rows)
                        {
                            cmd.Parameters["@Firm_id"].Value = Firma_ID.ToString();
                            cmd.Parameters["@ConditionCode"].Value = odr[0].ToString();
                            cmd.Parameters["@StartDate"].Value = odr[1].ToString();
                            cmd.Parameters["@StopDate"].Value = odr[2].ToString();
                            cmd.Parameters["@StockCode"].Value = odr[3].ToString();
                            cmd.Parameters["@ConditionGroupCode"].Value = odr[4].ToString();
                            if (odr[5].ToString() == "" || odr[5].ToString()==null)
                                cmd.Parameters["@DueDay"].Value = 0;else cmd.Parameters["@DueDay"].Value = odr[5].ToString();
                            cmd.Parameters["@RatioAmount"].Value = odr[6].ToString();
                            if (odr[7].ToString() == "" || odr[7].ToString()==null)
                                cmd.Parameters["@DueValue"].Value = Convert.ToDouble("0");else cmd.Parameters["@DueValue"].Value = Convert.ToDouble(odr[7].ToString());
                            if (odr[8].ToString() == "" || odr[8].ToString()==null)
                                cmd.Parameters["@DiscountRatio2"].Value = Convert.ToDouble("0");else cmd.Parameters["@DiscountRatio2"].Value = Convert.ToDouble(odr[8].ToString());
                            if (odr[9].ToString() == "" || odr[9].ToString()==null)
                                cmd.Parameters["@DiscountRatio3"].Value = Convert.ToDouble("0");else cmd.Parameters["@DiscountRatio3"].Value = Convert.ToDouble(odr[9].ToString());
                            if (odr[10].ToString() == "" || odr[10].ToString()==null)
                                cmd.Parameters["@DiscountRatio4"].Value = Convert.ToDouble("0");else cmd.Parameters["@DiscountRatio4"].Value = Convert.ToDouble(odr[10].ToString());
                            if (odr[11].ToString() == "" || odr[11].ToString()==null)
                                cmd.Parameters["@DiscountRatio5"].Value = Convert.ToDouble("0");else cmd.Parameters["@DiscountRatio5"].Value = Convert.ToDouble(odr[11].ToString());
                            if (odr[12].ToString() == "" || odr[12].ToString()==null)
                                cmd.Parameters["@DiscountRatio6"].Value = Convert.ToDouble("0");else cmd.Parameters["@DiscountRatio6"].Value = Convert.ToDouble(odr[12].ToString());
                            if (odr[13].ToString() == "" || odr[13].ToString()==null)
                                cmd.Parameters["@ListPrice"].Value = 0;else cmd.Parameters["@ListPrice"].Value = odr[13].ToString();
                            cmd.Parameters["@ExtraStockCode"].Value = odr[14].ToString();
                            if (odr[15].ToString() == "" || odr[15].ToString()==null)
                                cmd.Parameters["@ExtraStockAmount1"].Value = Convert.ToDouble("0");else cmd.Parameters["@ExtraStockAmount1"].Value = Convert.ToDouble(odr[15].ToString());
                            if (odr[16].ToString() == "" || odr[16].ToString()==null)
                                cmd.Parameters["@ExtraStock1"].Value = Convert.ToDouble("0");else cmd.Parameters["@ExtraStock1"].Value = Convert.ToDouble(odr[16].ToString());
                            if (odr[17].ToString() == "" || odr[17].ToString()==null)
                                cmd.Parameters["@ExtraStockAmount2"].Value = Convert.ToDouble("0");else cmd.Parameters["@ExtraStockAmount2"].Value = Convert.ToDouble(odr[17].ToString());
                            if (odr[18].ToString() == "" || odr[18].ToString()==null)
                                cmd.Parameters["@ExtraStock2"].Value = Convert.ToDouble("0");else cmd.Parameters["@ExtraStock2"].Value = Convert.ToDouble(odr[18].ToString());
                            cmd.Parameters["@RangeDiscount"].Value = odr[19].ToString();
                            cmd.Parameters["@AmountCost"].Value = odr[20].ToString();
                            if (odr[21].ToString() == "" || odr[21].ToString()==null)
                                cmd.Parameters["@Value1"].Value = Convert.ToDouble("0");else cmd.Parameters["@Value1"].Value = Convert.ToDouble(odr[21].ToString());
                            if (odr[22].ToString() == "" || odr[22].ToString()==null)
                                cmd.Parameters["@Value2"].Value = Convert.ToDouble("0");else cmd.Parameters["@Value2"].Value = Convert.ToDouble(odr[22].ToString());
                            if (odr[23].ToString() == "" || odr[23].ToString()==null)
                                cmd.Parameters["@Value3"].Value = Convert.ToDouble("0");else cmd.Parameters["@Value3"].Value = Convert.ToDouble(odr[23].ToString());
                            if (odr[24].ToString() == "" || odr[24].ToString()==null)
                                cmd.Parameters["@Value4"].Value = Convert.ToDouble("0");else cmd.Parameters["@Value4"].Value = Convert.ToDouble(odr[24].ToString());
                            if (odr[25].ToString() == "" || odr[25].ToString()==null)
                                cmd.Parameters["@Value5"].Value = Convert.ToDouble("0");else cmd.Parameters["@Value5"].Value = Convert.ToDouble(odr[25].ToString());
                            if (odr[26].ToString() == "" || odr[26].ToString()==null)
                                cmd.Parameters["@Value6"].Value = Convert.ToDouble("0");else cmd.Parameters["@Value6"].Value = Convert.ToDouble(odr[26].ToString());
                            if (odr[27].ToString() == "" || odr[27].ToString()==null)
                                cmd.Parameters["@Discount1"].Value = Convert.ToDouble("0");else cmd.Parameters["@Discount1"].Value = Convert.ToDouble(odr[27].ToString());
                            if (odr[28].ToString() == "" || odr[28].ToString()==null)
                                cmd.Parameters["@Discount2"].Value = Convert.ToDouble("0");else cmd.Parameters["@Discount2"].Value = Convert.ToDouble(odr[28].ToString());
                            if (odr[29].ToString() == "" || odr[29].ToString()==null)
                                cmd.Parameters["@Discount3"].Value = Convert.ToDouble("0");else cmd.Parameters["@Discount3"].Value = Convert.ToDouble(odr[29].ToString());
                            if (odr[30].ToString() == "" || odr[30].ToString()==null)
                                cmd.Parameters["@Discount4"].Value = Convert.ToDouble("0");else cmd.Parameters["@Discount4"].Value = Convert.ToDouble(odr[30].ToString());
                            if (odr[31].ToString() == "" || odr[31].ToString()==null)
                                cmd.Parameters["@Discount5"].Value = Convert.ToDouble("0");else cmd.Parameters["@Discount5"].Value = Convert.ToDouble(odr[31].ToString());
                            if (odr[32].ToString() == "" || odr[32].ToString()==null)
                                cmd.Parameters["@Discount6"].Value = Convert.ToDouble("0");else cmd.Parameters["@Discount6"].Value = Convert.ToDouble(odr[32].ToString());
                            if (odr[33].ToString() == "" || odr[33].ToString()==null)
                                cmd.Parameters["@WhichDiscount"].Value = 0;else cmd.Parameters["@WhichDiscount"].Value = odr[33].ToString();
                            cmd.Parameters["@Cancelled"].Value = odr[34].ToString();
                            cmd.Parameters["@DueDate"].Value = odr[35].ToString();
                            if (odr[36].ToString() == "" || odr[36].ToString()==null)
                                cmd.Parameters["@IncKeyNo"].Value = 0;else cmd.Parameters["@IncKeyNo"].Value = odr[36].ToString();
                            cmd.Parameters["@CMAccountincluded"].Value = odr[37].ToString();
                            cmd.Parameters["@GiroDiscountincluded"].Value = odr[38].ToString();
                            if (odr[39].ToString() == "" || odr[39].ToString()==null)
                                cmd.Parameters["@CashDiscountRatio"].Value = Convert.ToDouble("0");else cmd.Parameters["@CashDiscountRatio"].Value = Convert.ToDouble(odr[39].ToString());
                            if (odr[40].ToString() == "" || odr[40].ToString()==null)
                                cmd.Parameters["@DelayCoefficient"].Value = Convert.ToDouble("0");else cmd.Parameters["@DelayCoefficient"].Value = Convert.ToDouble(odr[40].ToString());
                            cmd.Parameters["@PriceListCode"].Value = odr[41].ToString();
                            cmd.Parameters["@DueCode"].Value = odr[42].ToString();
                            cmd.Parameters["@DueWhichDiscount"].Value = odr[43].ToString();
                            cmd.Parameters["@ExtraStockDiscountIsGroup"].Value = odr[44].ToString();
                            cmd.Parameters["@ProcessType"].Value = odr[45].ToString();
                            cmd.Parameters["@UpdateDate"].Value = odr[46].ToString();
                            // Trim means a cell of only spaces also counts as blank. Blank filters
                            // reach the procedure as DBNull and others as DODICTO's output, so "
                            // " sends NULL while any other text is rewritten first.
                            if (odr[47].ToString().Trim()!="")
                                cmd.Parameters["@FilterSQL"].Value = dict.DODICTO(odr[47].ToString());            
                            else cmd.Parameters["@FilterSQL"].Value = System.DBNull.Value;
                            if (odr[48].ToString().Trim()!="")
                                cmd.Parameters["@ExtraFilterSQL"].Value =  dict.DODICTO(odr[48].ToString());
                            else cmd.Parameters["@ExtraFilterSQL"].Value =System.DBNull.Value;
                            Conn.ExecuteNonQuery(ref cmd);
                        }

                    break;
                    // Three columns. @IncKeyNo is integer-style with empty as 0. The two SQL-text
                    // columns are bound exactly as received, without the DODICTO step that CONDET
                    // applies to its filters.
                    case "CONDETSQL":
                        cmd.Parameters.Add("@Firm_id",Firma_ID.ToString());
                        if (dr[0].ToString() == "" || dr[0].ToString()==null)
                            cmd.Parameters.Add("@IncKeyNo",SqlDbType.BigInt);else cmd.Parameters.Add("@IncKeyNo",dr[0].ToString());
                        cmd.Parameters.Add("@StockSQL",dr[1].ToString());                        
                        // The parameter name ends in a space. The lookup in the loop repeats that
                        // exact string, and the two must stay identical or the indexer throws.
                        cmd.Parameters.Add("@ExtraStockSQL ",dr[2].ToString());                                                                        
                        foreach(DataRow odr in ds.Tables[0].Rows)
                        {
                            cmd.Parameters["@Firm_id"].Value = Firma_ID.ToString();
                            if (odr[0].ToString() == "" || odr[0].ToString()==null)
                                cmd.Parameters["@IncKeyNo"].Value = 0;else cmd.Parameters["@IncKeyNo"].Value = odr[0].ToString();
                            cmd.Parameters["@StockSQL"].Value = odr[1].ToString();
                            cmd.Parameters["@ExtraStockSQL "].Value = odr[2].ToString();                                                                        
                            Conn.ExecuteNonQuery(ref cmd);
                        }
                    break;
                    // Eleven columns, indexes 0 to 10. A Dictionary built with "C" rewrites filter
                    // column 10 through DODICTO. Columns 0, 6, 7 and 8 are integer-style with
                    // empty as 0, and the rest are text.
                    case "CONADD":
                        dict = new Dictionary("C");
                        cmd.Parameters.Add("@Firm_id",Firma_ID.ToString());
                        if (dr[0].ToString() == "" || dr[0].ToString()==null)
                                cmd.Parameters.Add("@CodeKind",SqlDbType.BigInt);else cmd.Parameters.Add("@CodeKind",dr[0].ToString());
                        cmd.Parameters.Add("@Code",dr[1].ToString());
                        cmd.Parameters.Add("@StartDate",dr[2].ToString());
                        cmd.Parameters.Add("@StopDate",dr[3].ToString());
                        cmd.Parameters.Add("@Description",dr[4].ToString());
                        cmd.Parameters.Add("@ConditionCode",dr[5].ToString());
                        if (dr[6].ToString() == "" || dr[6].ToString()==null)
                                cmd.Parameters.Add("@WhichData",SqlDbType.BigInt);else cmd.Parameters.Add("@WhichData",dr[6].ToString());
                        if (dr[7].ToString() == "" || dr[7].ToString()==null)
                                cmd.Parameters.Add("@AdditionType",SqlDbType.BigInt);else cmd.Parameters.Add("@AdditionType",dr[7].ToString());
                        if (dr[8].ToString() == "" || dr[8].ToString()==null)
                                cmd.Parameters.Add("@DiscountTotalType",SqlDbType.BigInt);else cmd.Parameters.Add("@DiscountTotalType",dr[8].ToString());
                        cmd.Parameters.Add("@UpdateDate",dr[9].ToString());                        
                        cmd.Parameters.Add("@FilterSQL",dict.DODICTO(dr[10].ToString()));
                        foreach (DataRow odr in ds.Tables[0].Rows)
                        {
                            cmd.Parameters["@Firm_id"].Value = Firma_ID.ToString();
                            if (odr[0].ToString() == "" || odr[0].ToString()==null)
                                cmd.Parameters["@CodeKind"].Value = 0;else cmd.Parameters["@CodeKind"].Value = odr[0].ToString();
                            cmd.Parameters["@Code"].Value = odr[1].ToString();
                            cmd.Parameters["@StartDate"].Value = odr[2].ToString();
                            cmd.Parameters["@StopDate"].Value = odr[3].ToString();
                            cmd.Parameters["@Description"].Value = odr[4].ToString();
                            cmd.Parameters["@ConditionCode"].Value = odr[5].ToString();
                            if (odr[6].ToString() == "" || odr[6].ToString()==null)
                                cmd.Parameters["@WhichData"].Value = 0;else cmd.Parameters["@WhichData"].Value = odr[6].ToString();
                            if (odr[7].ToString() == "" || odr[7].ToString()==null)
                                cmd.Parameters["@AdditionType"].Value = 0;else cmd.Parameters["@AdditionType"].Value = odr[7].ToString();
                            if (odr[8].ToString() == "" || odr[8].ToString()==null)
                                cmd.Parameters["@DiscountTotalType"].Value = 0;else cmd.Parameters["@DiscountTotalType"].Value = odr[8].ToString();
                            cmd.Parameters["@UpdateDate"].Value = odr[9].ToString();                            
                            // Same Trim test as in CONDET: a blank or space-only filter sends
                            // DBNull, and any other text goes through this case's own dictionary.
                            if (odr[10].ToString().Trim()!="")
                                cmd.Parameters["@FilterSQL"].Value = dict.DODICTO(odr[10].ToString());
                            else cmd.Parameters["@FilterSQL"].Value = System.DBNull.Value;
                            Conn.ExecuteNonQuery(ref cmd);
                        }

                    break;
                    // Five columns. Only @CodeKind is numeric; the relation SQL in column 4 is
                    // passed exactly as sent.
                    case "CONADDSQL":
                        cmd.Parameters.Add("@Firm_id",Firma_ID.ToString());
                        if (dr[0].ToString() == "" || dr[0].ToString()==null)
                                cmd.Parameters.Add("@CodeKind",SqlDbType.BigInt);else cmd.Parameters.Add("@CodeKind",dr[0].ToString());
                        cmd.Parameters.Add("@Code",dr[1].ToString());
                        cmd.Parameters.Add("@StartDate",dr[2].ToString());
                        cmd.Parameters.Add("@ConditionCode",dr[3].ToString());
                        cmd.Parameters.Add("@CustomerRelationSQL",dr[4].ToString());                                                                        
                        foreach (DataRow odr in ds.Tables[0].Rows)
                        {
                            cmd.Parameters["@Firm_id"].Value = Firma_ID.ToString();
                            if (odr[0].ToString() == "" || odr[0].ToString()==null)
                                cmd.Parameters["@CodeKind"].Value = 0;else cmd.Parameters["@CodeKind"].Value = odr[0].ToString();
                            cmd.Parameters["@Code"].Value = odr[1].ToString();
                            cmd.Parameters["@StartDate"].Value = odr[2].ToString();
                            cmd.Parameters["@ConditionCode"].Value = odr[3].ToString();
                            cmd.Parameters["@CustomerRelationSQL"].Value = odr[4].ToString();                                                                        
                            Conn.ExecuteNonQuery(ref cmd);
                        }
                    break;
                    // Two text columns, due code and description, with no conversion.
                    case "CONDUEMAST":
                        cmd.Parameters.Add("@Firm_id",Firma_ID.ToString());
                        cmd.Parameters.Add("@DueCode",dr[0].ToString());
                        cmd.Parameters.Add("@DueDescription",dr[1].ToString());
                        foreach(DataRow odr in ds.Tables[0].Rows)
                        {
                            cmd.Parameters["@Firm_id"].Value= Firma_ID.ToString();
                            cmd.Parameters["@DueCode"].Value= odr[0].ToString();
                            cmd.Parameters["@DueDescription"].Value= odr[1].ToString();
                            Conn.ExecuteNonQuery(ref cmd);
                        }
                    break;
                    // Three columns: the due code as text, @DueDay integer-style with empty as 0,
                    // and @Discount a double with empty as 0.0.
                    case "CONDUEDAY":
                        cmd.Parameters.Add("@Firm_id",Firma_ID.ToString());
                        cmd.Parameters.Add("@DueCode",dr[0].ToString());
                        if (dr[1].ToString() == "" || dr[1].ToString()==null)
                                cmd.Parameters.Add("@DueDay",SqlDbType.BigInt);else cmd.Parameters.Add("@DueDay",dr[1].ToString());
                        if (dr[2].ToString() == "" || dr[2].ToString()==null)
                                cmd.Parameters.Add("@Discount",Convert.ToDouble("0"));else cmd.Parameters.Add("@Discount",Convert.ToDouble(dr[2].ToString()));
                        foreach (DataRow odr in ds.Tables[0].Rows)
                        {
                            cmd.Parameters["@Firm_id"].Value= Firma_ID.ToString();
                            cmd.Parameters["@DueCode"].Value= odr[0].ToString();
                            if (odr[1].ToString() == "" || odr[1].ToString()==null)
                                cmd.Parameters["@DueDay"].Value = 0;else cmd.Parameters["@DueDay"].Value = odr[1].ToString();
                            if (odr[2].ToString() == "" || odr[2].ToString()==null)
                                 cmd.Parameters["@Discount"].Value = Convert.ToDouble("0");else cmd.Parameters["@Discount"].Value = Convert.ToDouble(odr[2].ToString());
                            Conn.ExecuteNonQuery(ref cmd);
                            
                        }
                break;
					// 28 columns, indexes 0 to 27, the same width as CUS but seeded from the first
					// row. Doubles cover TaxRatio, UnitWeight, the two numerator and denominator
					// pairs and Price1 to Price4, all with empty as 0.0. ScreenOrder, isRival,
					// isShelf and PriceUnitID are integer-style; storage units, group and code
					// columns are text.
					case "STOCK":
                        cmd.Parameters.Add("@Firm_id",Firma_ID.ToString());
                        cmd.Parameters.Add("@StockCode",dr[0].ToString());
                        cmd.Parameters.Add("@StockShortName",dr[1].ToString());
                        cmd.Parameters.Add("@StockLongName",dr[2].ToString());
                        cmd.Parameters.Add("@StockGroupCode",dr[3].ToString());
                        if (dr[4].ToString() == "" || dr[4].ToString()==null)
                            cmd.Parameters.Add("@ScreenOrder",SqlDbType.BigInt);else cmd.Parameters.Add("@ScreenOrder",dr[4].ToString());
                        if (dr[5].ToString() == "" || dr[5].ToString()==null)
                                cmd.Parameters.Add("@TaxRatio",Convert.ToDouble("0"));else cmd.Parameters.Add("@TaxRatio",Convert.ToDouble(dr[5].ToString()));
                        if (dr[6].ToString() == "" || dr[6].ToString()==null)
                            cmd.Parameters.Add("@isRival",SqlDbType.BigInt);else cmd.Parameters.Add("@isRival",dr[6].ToString());                        
                        if (dr[7].ToString() == "" || dr[7].ToString()==null)
                            cmd.Parameters.Add("@isShelf",SqlDbType.BigInt);else cmd.Parameters.Add("@isShelf",dr[7].ToString());                        
                        if (dr[8].ToString() == "" || dr[8].ToString()==null)
                            cmd.Parameters.Add("@UnitWeight",Convert.ToDouble("0"));else cmd.Parameters.Add("@UnitWeight",Convert.ToDouble(dr[8].ToString()));                        
                        cmd.Parameters.Add("@StorageUnit1",dr[9].ToString());
                        cmd.Parameters.Add("@StorageUnit2",dr[10].ToString());
                        cmd.Parameters.Add("@StorageUnit3",dr[11].ToString());
                        if (dr[12].ToString() == "" || dr[12].ToString()==null)
                                cmd.Parameters.Add("@Numerator1",Convert.ToDouble("0"));else cmd.Parameters.Add("@Numerator1",Convert.ToDouble(dr[12].ToString()));
                        if (dr[13].ToString() == "" || dr[13].ToString()==null)
                                cmd.Parameters.Add("@Denominator1",Convert.ToDouble("0"));else cmd.Parameters.Add("@Denominator1",Convert.ToDouble(dr[13].ToString()));
                        if (dr[14].ToString() == "" || dr[14].ToString()==null)
                            cmd.Parameters.Add("@Numerator2",Convert.ToDouble("0"));else cmd.Parameters.Add("@Numerator2",Convert.ToDouble(dr[14].ToString()));                        
                        if (dr[15].ToString() == "" || dr[15].ToString()==null)
                                cmd.Parameters.Add("@Denominator2",Convert.ToDouble("0"));else cmd.Parameters.Add("@Denominator2",Convert.ToDouble(dr[15].ToString()));
                        if (dr[16].ToString() == "" || dr[16].ToString()==null)
                                cmd.Parameters.Add("@Price1",Convert.ToDouble("0"));else cmd.Parameters.Add("@Price1",Convert.ToDouble(dr[16].ToString()));
                        if (dr[17].ToString() == "" || dr[17].ToString()==null)
                                cmd.Parameters.Add("@Price2",Convert.ToDouble("0"));else cmd.Parameters.Add("@Price2",Convert.ToDouble(dr[17].ToString()));
                        if (dr[18].ToString() == "" || dr[18].ToString()==null)
                                cmd.Parameters.Add("@Price3",Convert.ToDouble("0"));else cmd.Parameters.Add("@Price3",Convert.ToDouble(dr[18].ToString()));
                        if (dr[19].ToString() == "" || dr[19].ToString()==null)
                                cmd.Parameters.Add("@Price4",Convert.ToDouble("0"));else cmd.Parameters.Add("@Price4",Convert.ToDouble(dr[19].ToString()));
                        cmd.Parameters.Add("@GroupCode",dr[20].ToString());
                        cmd.Parameters.Add("@Code1",dr[21].ToString());
                        cmd.Parameters.Add("@Code2",dr[22].ToString());
                        cmd.Parameters.Add("@Code3",dr[23].ToString());
                        cmd.Parameters.Add("@Code4",dr[24].ToString());
                        cmd.Parameters.Add("@Code5",dr[25].ToString());
                        cmd.Parameters.Add("@PriceCode",dr[26].ToString());
                        if (dr[27].ToString() == "" || dr[27].ToString()==null)
                                cmd.Parameters.Add("@PriceUnitID",SqlDbType.BigInt);else cmd.Parameters.Add("@PriceUnitID",dr[27].ToString());
                          
                        // Every value is reassigned per row in seed order. An empty denominator
                        // cell is sent as 0.0, the same as any other empty double here.
                        foreach (DataRow odr in ds.Tables[0].Rows)
                        {
                            cmd.Parameters["@Firm_id"].Value= Firma_ID.ToString();
                            cmd.Parameters["@StockCode"].Value= odr[0].ToString();
                            cmd.Parameters["@StockShortName"].Value= odr[1].ToString();
                            cmd.Parameters["@StockLongName"].Value= odr[2].ToString();
                            cmd.Parameters["@StockGroupCode"].Value= odr[3].ToString();
                            if (odr[4].ToString() == "" || odr[4].ToString()==null)
                                cmd.Parameters["@ScreenOrder"].Value = 0;else cmd.Parameters["@ScreenOrder"].Value = odr[4].ToString();
                            if (odr[5].ToString() == "" || odr[5].ToString()==null)
                                 cmd.Parameters["@TaxRatio"].Value = Convert.ToDouble("0");else cmd.Parameters["@TaxRatio"].Value = Convert.ToDouble(odr[5].ToString());
                            if (odr[6].ToString() == "" || odr[6].ToString()==null)
                                cmd.Parameters["@isRival"].Value = 0;else cmd.Parameters["@isRival"].Value = odr[6].ToString();                                                        
                            if (odr[7].ToString() == "" || odr[7].ToString()==null)
                                cmd.Parameters["@isShelf"].Value = 0;else cmd.Parameters["@isShelf"].Value = odr[7].ToString();                                                        
                            if (odr[8].ToString() == "" || odr[8].ToString()==null)
                                cmd.Parameters["@UnitWeight"].Value = Convert.ToDouble("0");else cmd.Parameters["@UnitWeight"].Value = Convert.ToDouble(odr[8].ToString());                                                        
                            cmd.Parameters["@StorageUnit1"].Value= odr[9].ToString();
                            cmd.Parameters["@StorageUnit2"].Value= odr[10].ToString();
                            cmd.Parameters["@StorageUnit3"].Value= odr[11].ToString();
                            if (odr[12].ToString() == "" || odr[12].ToString()==null)
                                 cmd.Parameters["@Numerator1"].Value = Convert.ToDouble("0");else cmd.Parameters["@Numerator1"].Value = Convert.ToDouble(odr[12].ToString());
                            if (odr[13].ToString() == "" || odr[13].ToString()==null)
                                 cmd.Parameters["@Denominator1"].Value = Convert.ToDouble("0");else cmd.Parameters["@Denominator1"].Value = Convert.ToDouble(odr[13].ToString());
                            if (odr[14].ToString() == "" || odr[14].ToString()==null)
                                cmd.Parameters["@Numerator2"].Value = Convert.ToDouble("0");else cmd.Parameters["@Numerator2"].Value = Convert.ToDouble(odr[14].ToString());                                                        
                            if (odr[15].ToString() == "" || odr[15].ToString()==null)
                                 cmd.Parameters["@Denominator2"].Value = Convert.ToDouble("0");else cmd.Parameters["@Denominator2"].Value = Convert.ToDouble(odr[15].ToString());
                            if (odr[16].ToString() == "" || odr[16].ToString()==null)
                                 cmd.Parameters["@Price1"].Value = Convert.ToDouble("0");else cmd.Parameters["@Price1"].Value = Convert.ToDouble(odr[16].ToString());
                            if (odr[17].ToString() == "" || odr[17].ToString()==null)
                                 cmd.Parameters["@Price2"].Value = Convert.ToDouble("0");else cmd.Parameters["@Price2"].Value = Convert.ToDouble(odr[17].ToString());
                            if (odr[18].ToString() == "" || odr[18].ToString()==null)
                                 cmd.Parameters["@Price3"].Value = Convert.ToDouble("0");else cmd.Parameters["@Price3"].Value = Convert.ToDouble(odr[18].ToString());
                            if (odr[19].ToString() == "" || odr[19].ToString()==null)
                                 cmd.Parameters["@Price4"].Value = Convert.ToDouble("0");else cmd.Parameters["@Price4"].Value = Convert.ToDouble(odr[19].ToString());
                            cmd.Parameters["@GroupCode"].Value= odr[20].ToString();
                            cmd.Parameters["@Code1"].Value= odr[21].ToString();
                            cmd.Parameters["@Code2"].Value= odr[22].ToString();
                            cmd.Parameters["@Code3"].Value= odr[23].ToString();
                            cmd.Parameters["@Code4"].Value= odr[24].ToString();
                            cmd.Parameters["@Code5"].Value= odr[25].ToString();
                            cmd.Parameters["@PriceCode"].Value= odr[26].ToString();
                            if (odr[27].ToString() == "" || odr[27].ToString()==null)
                                cmd.Parameters["@PriceUnitID"].Value = 0;else cmd.Parameters["@PriceUnitID"].Value = odr[27].ToString();
		                    Conn.ExecuteNonQuery(ref cmd);
                        }
                    break;
                    
                    // Four columns. Only @Priority is numeric, integer-style with empty as 0; @Ask
                    // passes as text.
                    case "CONTYPEMAST":
                        cmd.Parameters.Add("@Firm_id",Firma_ID.ToString());
                        cmd.Parameters.Add("@ConditionTypeCode",dr[0].ToString());
                        cmd.Parameters.Add("@Description",dr[1].ToString());
                        if (dr[2].ToString() == "" || dr[2].ToString()==null)
                                cmd.Parameters.Add("@Priority",SqlDbType.BigInt);else cmd.Parameters.Add("@Priority",dr[2].ToString());
                        cmd.Parameters.Add("@Ask",dr[3].ToString());                        
                        foreach (DataRow odr in ds.Tables[0].Rows)
                        {
                            cmd.Parameters["@Firm_id"].Value= Firma_ID.ToString();
                            cmd.Parameters["@ConditionTypeCode"].Value= odr[0].ToString();
                            cmd.Parameters["@Description"].Value= odr[1].ToString();
                            if (odr[2].ToString() == "" || odr[2].ToString()==null)
                                 cmd.Parameters["@Priority"].Value = 0;else cmd.Parameters["@Priority"].Value = odr[2].ToString();
                            cmd.Parameters["@Ask"].Value= odr[3].ToString();                            
                            Conn.ExecuteNonQuery(ref cmd);
                        }
                    break;
                    
                    // Three columns. The @isDefault flag is integer-style, so an empty cell is
                    // sent as 0 rather than an empty string.
                    case "CUSCON":
                        cmd.Parameters.Add("@Firm_id",Firma_ID.ToString());
                        cmd.Parameters.Add("@CustomerCode",dr[0].ToString());
                        cmd.Parameters.Add("@ConditionCode",dr[1].ToString());                        
                        if (dr[2].ToString() == "" || dr[2].ToString()==null)
                                cmd.Parameters.Add("@isDefault",SqlDbType.BigInt);else cmd.Parameters.Add("@isDefault",dr[2].ToString());
                        foreach (DataRow odr in ds.Tables[0].Rows)
                        {
                            cmd.Parameters["@Firm_id"].Value= Firma_ID.ToString();
                            cmd.Parameters["@CustomerCode"].Value= odr[0].ToString();
                            cmd.Parameters["@ConditionCode"].Value= odr[1].ToString();                            
                            if (odr[2].ToString() == "" || odr[2].ToString()==null)
                                cmd.Parameters["@isDefault"].Value = 0;else cmd.Parameters["@isDefault"].Value = odr[2].ToString();
                            Conn.ExecuteNonQuery(ref cmd);
                        }
                    break;
                    // Nine columns: the customer code, then eight risk amounts, each a double with
                    // empty as 0.0.
                    case "CUSRISK":
                        cmd.Parameters.Add("@Firm_id",Firma_ID.ToString());
                        cmd.Parameters.Add("@CustomerCode",dr[0].ToString());
                        if (dr[1].ToString() == "" || dr[1].ToString()==null)
                                cmd.Parameters.Add("@Guarantee",Convert.ToDouble("0"));else cmd.Parameters.Add("@Guarantee",Convert.ToDouble(dr[1].ToString()));
                        if (dr[2].ToString() == "" || dr[2].ToString()==null)
                                cmd.Parameters.Add("@CurrentRemainder",Convert.ToDouble("0"));else cmd.Parameters.Add("@CurrentRemainder",Convert.ToDouble(dr[2].ToString()));
                        if (dr[3].ToString() == "" || dr[3].ToString()==null)
                                cmd.Parameters.Add("@VoucherRealRisk",Convert.ToDouble("0"));else cmd.Parameters.Add("@VoucherRealRisk",Convert.ToDouble(dr[3].ToString()));
                        if (dr[4].ToString() == "" || dr[4].ToString()==null)
                                cmd.Parameters.Add("@VoucherGiroRisk",Convert.ToDouble("0"));else cmd.Parameters.Add("@VoucherGiroRisk",Convert.ToDouble(dr[4].ToString()));
                        if (dr[5].ToString() == "" || dr[5].ToString()==null)
                                cmd.Parameters.Add("@ChequeRealRisk",Convert.ToDouble("0"));else cmd.Parameters.Add("@ChequeRealRisk",Convert.ToDouble(dr[5].ToString()));
                        if (dr[6].ToString() == "" || dr[6].ToString()==null)
                                cmd.Parameters.Add("@ChequeGiroRisk",Convert.ToDouble("0"));else cmd.Parameters.Add("@ChequeGiroRisk",Convert.ToDouble(dr[6].ToString()));
                        if (dr[7].ToString() == "" || dr[7].ToString()==null)
                                cmd.Parameters.Add("@WayBillRisk",Convert.ToDouble("0"));else cmd.Parameters.Add("@WayBillRisk",Convert.ToDouble(dr[7].ToString()));
                        if (dr[8].ToString() == "" || dr[8].ToString()==null)
                                cmd.Parameters.Add("@OrderRisk",Convert.ToDouble("0"));else cmd.Parameters.Add("@OrderRisk",Convert.ToDouble(dr[8].ToString()));
                        foreach (DataRow odr in ds.Tables[0].Rows)
                        {
                            cmd.Parameters["@Firm_id"].Value= Firma_ID.ToString();
                            cmd.Parameters["@CustomerCode"].Value= odr[0].ToString();
                            if (odr[1].ToString() == "" || odr[1].ToString()==null)
                                 cmd.Parameters["@Guarantee"].Value = Convert.ToDouble("0");else cmd.Parameters["@Guarantee"].Value = Convert.ToDouble(odr[1].ToString());
                            if (odr[2].ToString() == "" || odr[2].ToString()==null)
                                 cmd.Parameters["@CurrentRemainder"].Value = Convert.ToDouble("0");else cmd.Parameters["@CurrentRemainder"].Value = Convert.ToDouble(odr[2].ToString());
                            if (odr[3].ToString() == "" || odr[3].ToString()==null)
                                 cmd.Parameters["@VoucherRealRisk"].Value = Convert.ToDouble("0");else cmd.Parameters["@VoucherRealRisk"].Value = Convert.ToDouble(odr[3].ToString());
                            if (odr[4].ToString() == "" || odr[4].ToString()==null)
                                 cmd.Parameters["@VoucherGiroRisk"].Value = Convert.ToDouble("0");else cmd.Parameters["@VoucherGiroRisk"].Value = Convert.ToDouble(odr[4].ToString());
                            if (odr[5].ToString() == "" || odr[5].ToString()==null)
                                 cmd.Parameters["@ChequeRealRisk"].Value = Convert.ToDouble("0");else cmd.Parameters["@ChequeRealRisk"].Value = Convert.ToDouble(odr[5].ToString());
                            if (odr[6].ToString() == "" || odr[6].ToString()==null)
                                 cmd.Parameters["@ChequeGiroRisk"].Value = Convert.ToDouble("0");else cmd.Parameters["@ChequeGiroRisk"].Value = Convert.ToDouble(odr[6].ToString());
                            if (odr[7].ToString() == "" || odr[7].ToString()==null)
                                 cmd.Parameters["@WayBillRisk"].Value = Convert.ToDouble("0");else cmd.Parameters["@WayBillRisk"].Value = Convert.ToDouble(odr[7].ToString());
                            if (odr[8].ToString() == "" || odr[8].ToString()==null)
                                 cmd.Parameters["@OrderRisk"].Value = Convert.ToDouble("0");else cmd.Parameters["@OrderRisk"].Value = Convert.ToDouble(odr[8].ToString());
                            Conn.ExecuteNonQuery(ref cmd);
                        }
                    break;
                    // Fourteen columns: customer code and risk group as text, then twelve doubles
                    // with empty as 0.0. The three risk-control columns are among these doubles,
                    // so a cell like "1" is sent as 1.0.
                    case "CUSRISKDEF":
                        cmd.Parameters.Add("@Firm_id",Firma_ID.ToString());
                        cmd.Parameters.Add("@CustomerCode",dr[0].ToString());
                        cmd.Parameters.Add("@RiskGroup",dr[1].ToString());
                        if (dr[2].ToString() == "" || dr[2].ToString()==null)
                                cmd.Parameters.Add("@OrderRiskControl",Convert.ToDouble("0"));else cmd.Parameters.Add("@OrderRiskControl",Convert.ToDouble(dr[2].ToString()));
                        if (dr[3].ToString() == "" || dr[3].ToString()==null)
                                cmd.Parameters.Add("@WayBillRiskControl",Convert.ToDouble("0"));else cmd.Parameters.Add("@WayBillRiskControl",Convert.ToDouble(dr[3].ToString()));
                        if (dr[4].ToString() == "" || dr[4].ToString()==null)
                                cmd.Parameters.Add("@InvoiceRiskControl",Convert.ToDouble("0"));else cmd.Parameters.Add("@InvoiceRiskControl",Convert.ToDouble(dr[4].ToString()));
                        if (dr[5].ToString() == "" || dr[5].ToString()==null)
                                cmd.Parameters.Add("@RiskLimit",Convert.ToDouble("0"));else cmd.Parameters.Add("@RiskLimit",Convert.ToDouble(dr[5].ToString()));
                        if (dr[6].ToString() == "" || dr[6].ToString()==null)
                                cmd.Parameters.Add("@Guarantee",Convert.ToDouble("0"));else cmd.Parameters.Add("@Guarantee",Convert.ToDouble(dr[6].ToString()));
                        if (dr[7].ToString() == "" || dr[7].ToString()==null)
                                cmd.Parameters.Add("@GuaranteeRatio",Convert.ToDouble("0"));else cmd.Parameters.Add("@GuaranteeRatio",Convert.ToDouble(dr[7].ToString()));
                        if (dr[8].ToString() == "" || dr[8].ToString()==null)
                                cmd.Parameters.Add("@VoucherRealRiskRatio",Convert.ToDouble("0"));else cmd.Parameters.Add("@VoucherRealRiskRatio",Convert.ToDouble(dr[8].ToString()));
                        if (dr[9].ToString() == "" || dr[9].ToString()==null)
                                cmd.Parameters.Add("@VoucherGiroRiskRatio",Convert.ToDouble("0"));else cmd.Parameters.Add("@VoucherGiroRiskRatio",Convert.ToDouble(dr[9].ToString()));
                        if (dr[10].ToString() == "" || dr[10].ToString()==null)
                                cmd.Parameters.Add("@ChequeRealRiskRatio",Convert.ToDouble("0"));else cmd.Parameters.Add("@ChequeRealRiskRatio",Convert.ToDouble(dr[10].ToString()));
                        if (dr[11].ToString() == "" || dr[11].ToString()==null)
                                cmd.Parameters.Add("@ChequeGiroRiskRatio",Convert.ToDouble("0"));else cmd.Parameters.Add("@ChequeGiroRiskRatio",Convert.ToDouble(dr[11].ToString()));
                        if (dr[12].ToString() == "" || dr[12].ToString()==null)
                                cmd.Parameters.Add("@WayBillRiskRatio",Convert.ToDouble("0"));else cmd.Parameters.Add("@WayBillRiskRatio",Convert.ToDouble(dr[12].ToString()));
                        if (dr[13].ToString() == "" || dr[13].ToString()==null)
                                cmd.Parameters.Add("@OrderRiskRatio",Convert.ToDouble("0"));else cmd.Parameters.Add("@OrderRiskRatio",Convert.ToDouble(dr[13].ToString()));
                        foreach (DataRow odr in ds.Tables[0].Rows)
                        {
                            cmd.Parameters["@Firm_id"].Value= Firma_ID.ToString();
                            cmd.Parameters["@CustomerCode"].Value= odr[0].ToString();
                            cmd.Parameters["@RiskGroup"].Value= odr[1].ToString();
                            if (odr[2].ToString() == "" || odr[2].ToString()==null)
                                 cmd.Parameters["@OrderRiskControl"].Value = Convert.ToDouble("0");else cmd.Parameters["@OrderRiskControl"].Value = Convert.ToDouble(odr[2].ToString());
                            if (odr[3].ToString() == "" || odr[3].ToString()==null)
                                 cmd.Parameters["@WayBillRiskControl"].Value = Convert.ToDouble("0");else cmd.Parameters["@WayBillRiskControl"].Value = Convert.ToDouble(odr[3].ToString());
                            if (odr[4].ToString() == "" || odr[4].ToString()==null)
                                 cmd.Parameters["@InvoiceRiskControl"].Value = Convert.ToDouble("0");else cmd.Parameters["@InvoiceRiskControl"].Value = Convert.ToDouble(odr[4].ToString());
                            if (odr[5].ToString() == "" || odr[5].ToString()==null)
                                 cmd.Parameters["@RiskLimit"].Value = Convert.ToDouble("0");else cmd.Parameters["@RiskLimit"].Value = Convert.ToDouble(odr[5].ToString());
                            if (odr[6].ToString() == "" || odr[6].ToString()==null)
                                 cmd.Parameters["@Guarantee"].Value = Convert.ToDouble("0");else cmd.Parameters["@Guarantee"].Value = Convert.ToDouble(odr[6].ToString());
                            if (odr[7].ToString() == "" || odr[7].ToString()==null)
                                 cmd.Parameters["@GuaranteeRatio"].Value = Convert.ToDouble("0");else cmd.Parameters["@GuaranteeRatio"].Value = Convert.ToDouble(odr[7].ToString());
                            if (odr[8].ToString() == "" || odr[8].ToString()==null)
                                 cmd.Parameters["@VoucherRealRiskRatio"].Value = Convert.ToDouble("0");else cmd.Parameters["@VoucherRealRiskRatio"].Value = Convert.ToDouble(odr[8].ToString());
                            if (odr[9].ToString() == "" || odr[9].ToString()==null)
                                 cmd.Parameters["@VoucherGiroRiskRatio"].Value = Convert.ToDouble("0");else cmd.Parameters["@VoucherGiroRiskRatio"].Value = Convert.ToDouble(odr[9].ToString());
                            if (odr[10].ToString() == "" || odr[10].ToString()==null)
                                 cmd.Parameters["@ChequeRealRiskRatio"].Value = Convert.ToDouble("0");else cmd.Parameters["@ChequeRealRiskRatio"].Value = Convert.ToDouble(odr[10].ToString());
                            if (odr[11].ToString() == "" || odr[11].ToString()==null)
                                 cmd.Parameters["@ChequeGiroRiskRatio"].Value = Convert.ToDouble("0");else cmd.Parameters["@ChequeGiroRiskRatio"].Value = Convert.ToDouble(odr[11].ToString());
                            if (odr[12].ToString() == "" || odr[12].ToString()==null)
                                 cmd.Parameters["@WayBillRiskRatio"].Value = Convert.ToDouble("0");else cmd.Parameters["@WayBillRiskRatio"].Value = Convert.ToDouble(odr[12].ToString());
                            if (odr[13].ToString() == "" || odr[13].ToString()==null)
                                 cmd.Parameters["@OrderRiskRatio"].Value = Convert.ToDouble("0");else cmd.Parameters["@OrderRiskRatio"].Value = Convert.ToDouble(odr[13].ToString());
                            Conn.ExecuteNonQuery(ref cmd);
                        }
                        
                    break;
                     // Two columns. @Reason_id is integer-style with empty as 0, and the reason
                     // text passes unchanged.
                     case "REASON":
                        cmd.Parameters.Add("@Firm_id",Firma_ID.ToString());
                        if (dr[0].ToString() == "" || dr[0].ToString()==null)
                                cmd.Parameters.Add("@Reason_id",SqlDbType.BigInt);else cmd.Parameters.Add("@Reason_id",dr[0].ToString());
                        cmd.Parameters.Add("@Reason",dr[1].ToString());
                        foreach (DataRow odr in ds.Tables[0].Rows)
                        {
                            cmd.Parameters["@Firm_id"].Value= Firma_ID.ToString();
                            if (odr[0].ToString() == "" || odr[0].ToString()==null)
                                 cmd.Parameters["@Reason_id"].Value = 0;else cmd.Parameters["@Reason_id"].Value = odr[0].ToString();
                            cmd.Parameters["@Reason"].Value= odr[1].ToString();
                            Conn.ExecuteNonQuery(ref cmd);
                        }
                    break;
                    // Four columns, with the firm parameter spelled @Firma_id. @VisitOrder is
                    // integer-style with empty as 0, and RouteDate passes on as the caller's text.
                    case "ROUTE":
                        cmd.Parameters.Add("@Firma_id",Firma_ID.ToString());
                        cmd.Parameters.Add("@Rep_id",dr[0].ToString());
                        cmd.Parameters.Add("@RouteDate",dr[1].ToString());
                        if (dr[2].ToString() == "" || dr[2].ToString()==null)
                                cmd.Parameters.Add("@VisitOrder",SqlDbType.BigInt);else cmd.Parameters.Add("@VisitOrder",dr[2].ToString());
                        cmd.Parameters.Add("@AddressCode",dr[3].ToString());
                        foreach (DataRow odr in ds.Tables[0].Rows)
                        {
                            cmd.Parameters["@Firma_id"].Value= Firma_ID.ToString();
                            cmd.Parameters["@Rep_id"].Value= odr[0].ToString();
                            cmd.Parameters["@RouteDate"].Value= odr[1].ToString();
                            if (odr[2].ToString() == "" || odr[2].ToString()==null)
                                 cmd.Parameters["@VisitOrder"].Value = 0;else cmd.Parameters["@VisitOrder"].Value = odr[2].ToString();
                            cmd.Parameters["@AddressCode"].Value= odr[3].ToString();
                            Conn.ExecuteNonQuery(ref cmd);
                        }
                    break;
                    // Fifteen columns, indexes 0 to 14. Document type, codes, order number and the
                    // three date columns are text, the three general discounts are doubles, and
                    // @StoreCode is integer-style.
                    case "ORD":
                        cmd.Parameters.Add("@Firm_id",Firma_ID.ToString());
                        cmd.Parameters.Add("@DocType",dr[0].ToString());
                        cmd.Parameters.Add("@CustomerCode",dr[1].ToString());
                        cmd.Parameters.Add("@AddressCode",dr[2].ToString());
                        cmd.Parameters.Add("@VisitCustomerCode",dr[3].ToString());
                        cmd.Parameters.Add("@OrderNumber",dr[4].ToString());
                        cmd.Parameters.Add("@OrderDate",dr[5].ToString());
                        cmd.Parameters.Add("@DueDate",dr[6].ToString());
                        if (dr[7].ToString() == "" || dr[7].ToString()==null)
                                cmd.Parameters.Add("@GeneralDiscount1",Convert.ToDouble("0"));else cmd.Parameters.Add("@GeneralDiscount1",Convert.ToDouble(dr[7].ToString()));
                        if (dr[8].ToString() == "" || dr[8].ToString()==null)
                                cmd.Parameters.Add("@GeneralDiscount2",Convert.ToDouble("0"));else cmd.Parameters.Add("@GeneralDiscount2",Convert.ToDouble(dr[8].ToString()));
                        if (dr[9].ToString() == "" || dr[9].ToString()==null)
                                cmd.Parameters.Add("@GeneralDiscount3",Convert.ToDouble("0"));else cmd.Parameters.Add("@GeneralDiscount3",Convert.ToDouble(dr[9].ToString()));
                        cmd.Parameters.Add("@PaymentType",dr[10].ToString());
                        cmd.Parameters.Add("@DeliveryDate",dr[11].ToString());
                        cmd.Parameters.Add("@ConditionCode",dr[12].ToString());
                        cmd.Parameters.Add("@OrderNote",dr[13].ToString());
                        if (dr[14].ToString() == "" || dr[14].ToString()==null)
                                cmd.Parameters.Add("@StoreCode",SqlDbType.BigInt);else cmd.Parameters.Add("@StoreCode",dr[14].ToString());
                        foreach (DataRow odr in ds.Tables[0].Rows)
                        {
                            cmd.Parameters["@Firm_id"].Value= Firma_ID.ToString();
                            cmd.Parameters["@DocType"].Value= odr[0].ToString();
                            cmd.Parameters["@CustomerCode"].Value= odr[1].ToString();
                            cmd.Parameters["@AddressCode"].Value= odr[2].ToString();
                            cmd.Parameters["@VisitCustomerCode"].Value= odr[3].ToString();
                            cmd.Parameters["@OrderNumber"].Value= odr[4].ToString();
                            cmd.Parameters["@OrderDate"].Value= odr[5].ToString();
                            cmd.Parameters["@DueDate"].Value= odr[6].ToString();
                            if (odr[7].ToString() == "" || odr[7].ToString()==null)
                                 cmd.Parameters["@GeneralDiscount1"].Value = Convert.ToDouble("0");else cmd.Parameters["@GeneralDiscount1"].Value = Convert.ToDouble(odr[7].ToString());
                            if (odr[8].ToString() == "" || odr[8].ToString()==null)
                                 cmd.Parameters["@GeneralDiscount2"].Value = Convert.ToDouble("0");else cmd.Parameters["@GeneralDiscount2"].Value = Convert.ToDouble(odr[8].ToString());
                            if (odr[9].ToString() == "" || odr[9].ToString()==null)
                                 cmd.Parameters["@GeneralDiscount3"].Value = Convert.ToDouble("0");else cmd.Parameters["@GeneralDiscount3"].Value = Convert.ToDouble(odr[9].ToString());
                            cmd.Parameters["@PaymentType"].Value= odr[10].ToString();
                            cmd.Parameters["@DeliveryDate"].Value= odr[11].ToString();
                            cmd.Parameters["@ConditionCode"].Value= odr[12].ToString();
                            cmd.Parameters["@OrderNote"].Value= odr[13].ToString();
                            if (odr[14].ToString() == "" || odr[14].ToString()==null)
                                 cmd.Parameters["@StoreCode"].Value = 0;else cmd.Parameters["@StoreCode"].Value = odr[14].ToString();
                            Conn.ExecuteNonQuery(ref cmd);
                        }
                        
                    break;
                    // Seventeen columns, with the firm parameter spelled @Firma_id. Amount, extra
                    // stock, price and six line discounts are doubles, and @OrderLineNumber is
                    // integer-style. Order headers (ORD) and their lines (ORDDET) arrive in
                    // separate SetData calls, each with its own transaction.
                    case "ORDDET":
                        cmd.Parameters.Add("@Firma_id",Firma_ID.ToString());
                        cmd.Parameters.Add("@DocType",dr[0].ToString());
                        cmd.Parameters.Add("@OrderNumber",dr[1].ToString());
                        cmd.Parameters.Add("@StockCode",dr[2].ToString());
                        if (dr[3].ToString() == "" || dr[3].ToString()==null)
                                cmd.Parameters.Add("@Amount",Convert.ToDouble("0"));else cmd.Parameters.Add("@Amount",Convert.ToDouble(dr[3].ToString()));
                        if (dr[4].ToString() == "" || dr[4].ToString()==null)
                                cmd.Parameters.Add("@ExtraStock",Convert.ToDouble("0"));else cmd.Parameters.Add("@ExtraStock",Convert.ToDouble(dr[4].ToString()));
                        if (dr[5].ToString() == "" || dr[5].ToString()==null)
                                cmd.Parameters.Add("@Price",Convert.ToDouble("0"));else cmd.Parameters.Add("@Price",Convert.ToDouble(dr[5].ToString()));
                        cmd.Parameters.Add("@DueDate",dr[6].ToString());
                        if (dr[7].ToString() == "" || dr[7].ToString()==null)
                                cmd.Parameters.Add("@LineDiscount1",Convert.ToDouble("0"));else cmd.Parameters.Add("@LineDiscount1",Convert.ToDouble(dr[7].ToString()));
                        if (dr[8].ToString() == "" || dr[8].ToString()==null)
                                cmd.Parameters.Add("@LineDiscount2",Convert.ToDouble("0"));else cmd.Parameters.Add("@LineDiscount2",Convert.ToDouble(dr[8].ToString()));
                        if (dr[9].ToString() == "" || dr[9].ToString()==null)
                                cmd.Parameters.Add("@LineDiscount3",Convert.ToDouble("0"));else cmd.Parameters.Add("@LineDiscount3",Convert.ToDouble(dr[9].ToString()));
                        if (dr[10].ToString() == "" || dr[10].ToString()==null)
                                cmd.Parameters.Add("@LineDiscount4",Convert.ToDouble("0"));else cmd.Parameters.Add("@LineDiscount4",Convert.ToDouble(dr[10].ToString()));
                        if (dr[11].ToString() == "" || dr[11].ToString()==null)
                                cmd.Parameters.Add("@LineDiscount5",Convert.ToDouble("0"));else cmd.Parameters.Add("@LineDiscount5",Convert.ToDouble(dr[11].ToString()));
                        if (dr[12].ToString() == "" || dr[12].ToString()==null)
                                cmd.Parameters.Add("@LineDiscount6",Convert.ToDouble("0"));else cmd.Parameters.Add("@LineDiscount6",Convert.ToDouble(dr[12].ToString()));
                        cmd.Parameters.Add("@StorageUnit",dr[13].ToString());
                        cmd.Parameters.Add("@DeliveryDate",dr[14].ToString());
                        if (dr[15].ToString() == "" || dr[15].ToString()==null)
                                cmd.Parameters.Add("@OrderLineNumber",SqlDbType.BigInt);else cmd.Parameters.Add("@OrderLineNumber",dr[15].ToString());
                        cmd.Parameters.Add("@ConditionCode",dr[16].ToString());                        
                        foreach (DataRow odr in ds.Tables[0].Rows)
                        {
                            cmd.Parameters["@Firma_id"].Value= Firma_ID.ToString();
                            cmd.Parameters["@DocType"].Value= odr[0].ToString();
                            cmd.Parameters["@OrderNumber"].Value= odr[1].ToString();
                            cmd.Parameters["@StockCode"].Value= odr[2].ToString();
                            if (odr[3].ToString() == "" || odr[3].ToString()==null)
                                 cmd.Parameters["@Amount"].Value = Convert.ToDouble("0");else cmd.Parameters["@Amount"].Value = Convert.ToDouble(odr[3].ToString());
                            if (odr[4].ToString() == "" || odr[4].ToString()==null)
                                 cmd.Parameters["@ExtraStock"].Value = Convert.ToDouble("0");else cmd.Parameters["@ExtraStock"].Value = Convert.ToDouble(odr[4].ToString());
                            if (odr[5].ToString() == "" || odr[5].ToString()==null)
                                 cmd.Parameters["@Price"].Value = Convert.ToDouble("0");else cmd.Parameters["@Price"].Value = Convert.ToDouble(odr[5].ToString());
                            cmd.Parameters["@DueDate"].Value= odr[6].ToString();
                            if (odr[7].ToString() == "" || odr[7].ToString()==null)
                                 cmd.Parameters["@LineDiscount1"].Value = Convert.ToDouble("0");else cmd.Parameters["@LineDiscount1"].Value = Convert.ToDouble(odr[7].ToString());
                            if (odr[8].ToString() == "" || odr[8].ToString()==null)
                                 cmd.Parameters["@LineDiscount2"].Value = Convert.ToDouble("0");else cmd.Parameters["@LineDiscount2"].Value = Convert.ToDouble(odr[8].ToString());
                            if (odr[9].ToString() == "" || odr[9].ToString()==null)
                                 cmd.Parameters["@LineDiscount3"].Value = Convert.ToDouble("0");else cmd.Parameters["@LineDiscount3"].Value = Convert.ToDouble(odr[9].ToString());
                            if (odr[10].ToString() == "" || odr[10].ToString()==null)
                                 cmd.Parameters["@LineDiscount4"].Value = Convert.ToDouble("0");else cmd.Parameters["@LineDiscount4"].Value = Convert.ToDouble(odr[10].ToString());
                            if (odr[11].ToString() == "" || odr[11].ToString()==null)
                                 cmd.Parameters["@LineDiscount5"].Value = Convert.ToDouble("0");else cmd.Parameters["@LineDiscount5"].Value = Convert.ToDouble(odr[11].ToString());
                            if (odr[12].ToString() == "" || odr[12].ToString()==null)
                                 cmd.Parameters["@LineDiscount6"].Value = Convert.ToDouble("0");else cmd.Parameters["@LineDiscount6"].Value = Convert.ToDouble(odr[12].ToString());
                            cmd.Parameters["@StorageUnit"].Value= odr[13].ToString();
                            cmd.Parameters["@DeliveryDate"].Value= odr[14].ToString();
                            if (odr[15].ToString() == "" || odr[15].ToString()==null)
                                 cmd.Parameters["@OrderLineNumber"].Value = 0;else cmd.Parameters["@OrderLineNumber"].Value = odr[15].ToString();
                            cmd.Parameters["@ConditionCode"].Value= odr[16].ToString();                            
                            Conn.ExecuteNonQuery(ref cmd);
                        }
                        
                    break;
					// The widest record in the switch: 58 columns, indexes 0 to 57, none of them
					// parsed as doubles. The type, flag and Ask/Edit setting columns are
					// integer-style with empty as 0. Rep_id, Name, PPCPassWord, WorkingType,
					// StockOrder, CustomerOrder, RemoteAccess, ServerIP, DepartmentCode, the three
					// document numbers, OrderNumber and GroupConditionPolicy go as text.
					case "PLA":
                        cmd.Parameters.Add("@Firm_id",Firma_ID.ToString());
                        cmd.Parameters.Add("@Rep_id",dr[0].ToString());
                        cmd.Parameters.Add("@Name",dr[1].ToString());
                        cmd.Parameters.Add("@PPCPassWord",dr[2].ToString());
                        cmd.Parameters.Add("@WorkingType",dr[3].ToString());
                        if (dr[4].ToString() == "" || dr[4].ToString()==null)
                                cmd.Parameters.Add("@PPCType",SqlDbType.BigInt);else cmd.Parameters.Add("@PPCType",dr[4].ToString());
                        if (dr[5].ToString() == "" || dr[5].ToString()==null)
                                cmd.Parameters.Add("@PrinterType",SqlDbType.BigInt);else cmd.Parameters.Add("@PrinterType",dr[5].ToString());
                        if (dr[6].ToString() == "" || dr[6].ToString()==null)
                                cmd.Parameters.Add("@NewCustomerInsert",SqlDbType.BigInt);else cmd.Parameters.Add("@NewCustomerInsert",dr[6].ToString());
                        if (dr[7].ToString() == "" || dr[7].ToString()==null)
                                cmd.Parameters.Add("@PenetrationFollowUp",SqlDbType.BigInt);else cmd.Parameters.Add("@PenetrationFollowUp",dr[7].ToString());
                        if (dr[8].ToString() == "" || dr[8].ToString()==null)
                                cmd.Parameters.Add("@KMFollowUp",SqlDbType.BigInt);else cmd.Parameters.Add("@KMFollowUp",dr[8].ToString());
                        if (dr[9].ToString() == "" || dr[9].ToString()==null)
                                cmd.Parameters.Add("@KDVIncluded",SqlDbType.BigInt);else cmd.Parameters.Add("@KDVIncluded",dr[9].ToString());
                        if (dr[10].ToString() == "" || dr[10].ToString()==null)
                                cmd.Parameters.Add("@OpenInvoice",SqlDbType.BigInt);else cmd.Parameters.Add("@OpenInvoice",dr[10].ToString());
                        if (dr[11].ToString() == "" || dr[11].ToString()==null)
                                cmd.Parameters.Add("@WStockAppliable",SqlDbType.BigInt);else cmd.Parameters.Add("@WStockAppliable",dr[11].ToString());
                        if (dr[12].ToString() == "" || dr[12].ToString()==null)
                                cmd.Parameters.Add("@ShelfObtainAsked",SqlDbType.BigInt);else cmd.Parameters.Add("@ShelfObtainAsked",dr[12].ToString());
                        cmd.Parameters.Add("@StockOrder",dr[13].ToString());
                        cmd.Parameters.Add("@CustomerOrder",dr[14].ToString());
                        if (dr[15].ToString() == "" || dr[15].ToString()==null)
                                cmd.Parameters.Add("@ExtraStockAsk",SqlDbType.BigInt);else cmd.Parameters.Add("@ExtraStockAsk",dr[15].ToString());
                        if (dr[16].ToString() == "" || dr[16].ToString()==null)
                                cmd.Parameters.Add("@ExtraStockEdit",SqlDbType.BigInt);else cmd.Parameters.Add("@ExtraStockEdit",dr[16].ToString());
                        if (dr[17].ToString() == "" || dr[17].ToString()==null)
                                cmd.Parameters.Add("@Discount1Ask",SqlDbType.BigInt);else cmd.Parameters.Add("@Discount1Ask",dr[17].ToString());
                        if (dr[18].ToString() == "" || dr[18].ToString()==null)
                                cmd.Parameters.Add("@Discount1Edit",SqlDbType.BigInt);else cmd.Parameters.Add("@Discount1Edit",dr[18].ToString());
                        if (dr[19].ToString() == "" || dr[19].ToString()==null)
                                cmd.Parameters.Add("@Discount2Ask",SqlDbType.BigInt);else cmd.Parameters.Add("@Discount2Ask",dr[19].ToString());
                        if (dr[20].ToString() == "" || dr[20].ToString()==null)
                                cmd.Parameters.Add("@Discount2Edit",SqlDbType.BigInt);else cmd.Parameters.Add("@Discount2Edit",dr[20].ToString());
                        if (dr[21].ToString() == "" || dr[21].ToString()==null)
                                cmd.Parameters.Add("@Discount3Ask",SqlDbType.BigInt);else cmd.Parameters.Add("@Discount3Ask",dr[21].ToString());
                        if (dr[22].ToString() == "" || dr[22].ToString()==null)
                                cmd.Parameters.Add("@Discount3Edit",SqlDbType.BigInt);else cmd.Parameters.Add("@Discount3Edit",dr[22].ToString());
                        if (dr[23].ToString() == "" || dr[23].ToString()==null)
                                cmd.Parameters.Add("@Discount4Ask",SqlDbType.BigInt);else cmd.Parameters.Add("@Discount4Ask",dr[23].ToString());
                        if (dr[24].ToString() == "" || dr[24].ToString()==null)
                                cmd.Parameters.Add("@Discount4Edit",SqlDbType.BigInt);else cmd.Parameters.Add("@Discount4Edit",dr[24].ToString());
                        if (dr[25].ToString() == "" || dr[25].ToString()==null)
                                cmd.Parameters.Add("@Discount5Ask",SqlDbType.BigInt);else cmd.Parameters.Add("@Discount5Ask",dr[25].ToString());
                        if (dr[26].ToString() == "" || dr[26].ToString()==null)
                                cmd.Parameters.Add("@Discount5Edit",SqlDbType.BigInt);else cmd.Parameters.Add("@Discount5Edit",dr[26].ToString());
                        if (dr[27].ToString() == "" || dr[27].ToString()==null)
                                cmd.Parameters.Add("@Discount6Ask",SqlDbType.BigInt);else cmd.Parameters.Add("@Discount6Ask",dr[27].ToString());
                        if (dr[28].ToString() == "" || dr[28].ToString()==null)
                                cmd.Parameters.Add("@Discount6Edit",SqlDbType.BigInt);else cmd.Parameters.Add("@Discount6Edit",dr[28].ToString());
                        if (dr[29].ToString() == "" || dr[29].ToString()==null)
                                cmd.Parameters.Add("@GeneralDiscount1Ask",SqlDbType.BigInt);else cmd.Parameters.Add("@GeneralDiscount1Ask",dr[29].ToString());
                        if (dr[30].ToString() == "" || dr[30].ToString()==null)
                                cmd.Parameters.Add("@GeneralDiscount1Edit",SqlDbType.BigInt);else cmd.Parameters.Add("@GeneralDiscount1Edit",dr[30].ToString());
                        if (dr[31].ToString() == "" || dr[31].ToString()==null)
                                cmd.Parameters.Add("@GeneralDiscount2Ask",SqlDbType.BigInt);else cmd.Parameters.Add("@GeneralDiscount2Ask",dr[31].ToString());
                        if (dr[32].ToString() == "" || dr[32].ToString()==null)
                                cmd.Parameters.Add("@GeneralDiscount2Edit",SqlDbType.BigInt);else cmd.Parameters.Add("@GeneralDiscount2Edit",dr[32].ToString());
                        if (dr[33].ToString() == "" || dr[33].ToString()==null)
                                cmd.Parameters.Add("@GeneralDiscount3Ask",SqlDbType.BigInt);else cmd.Parameters.Add("@GeneralDiscount3Ask",dr[33].ToString());
                        if (dr[34].ToString() == "" || dr[34].ToString()==null)
                                cmd.Parameters.Add("@GeneralDiscount3Edit",SqlDbType.BigInt);else cmd.Parameters.Add("@GeneralDiscount3Edit",dr[34].ToString());
                        if (dr[35].ToString() == "" || dr[35].ToString()==null)
                                cmd.Parameters.Add("@DueAsk",SqlDbType.BigInt);else cmd.Parameters.Add("@DueAsk",dr[35].ToString());
                        if (dr[36].ToString() == "" || dr[36].ToString()==null)
                                cmd.Parameters.Add("@DueEdit",SqlDbType.BigInt);else cmd.Parameters.Add("@DueEdit",dr[36].ToString());
                        cmd.Parameters.Add("@RemoteAccess",dr[37].ToString());
                        cmd.Parameters.Add("@ServerIP",dr[38].ToString());
                        if (dr[39].ToString() == "" || dr[39].ToString()==null)
                                cmd.Parameters.Add("@ConstantCondition",SqlDbType.BigInt);else cmd.Parameters.Add("@ConstantCondition",dr[39].ToString());
                        if (dr[40].ToString() == "" || dr[40].ToString()==null)
                                cmd.Parameters.Add("@RiskFollowUp",SqlDbType.BigInt);else cmd.Parameters.Add("@RiskFollowUp",dr[40].ToString());
                        if (dr[41].ToString() == "" || dr[41].ToString()==null)
                                cmd.Parameters.Add("@TrustFollowUp",SqlDbType.BigInt);else cmd.Parameters.Add("@TrustFollowUp",dr[41].ToString());
                        if (dr[42].ToString() == "" || dr[42].ToString()==null)
                                cmd.Parameters.Add("@CoverDiscount",SqlDbType.BigInt);else cmd.Parameters.Add("@CoverDiscount",dr[42].ToString());
                        if (dr[43].ToString() == "" || dr[43].ToString()==null)
                                cmd.Parameters.Add("@CoverLineDiscount",SqlDbType.BigInt);else cmd.Parameters.Add("@CoverLineDiscount",dr[43].ToString());
                        if (dr[44].ToString() == "" || dr[44].ToString()==null)
                                cmd.Parameters.Add("@InvoiceEdit",SqlDbType.BigInt);else cmd.Parameters.Add("@InvoiceEdit",dr[44].ToString());
                        cmd.Parameters.Add("@DepartmentCode",dr[45].ToString());
                        if (dr[46].ToString() == "" || dr[46].ToString()==null)
                                cmd.Parameters.Add("@PriceEdit",SqlDbType.BigInt);else cmd.Parameters.Add("@PriceEdit",dr[46].ToString());
                        if (dr[47].ToString() == "" || dr[47].ToString()==null)
                                cmd.Parameters.Add("@AmountCheck",SqlDbType.BigInt);else cmd.Parameters.Add("@AmountCheck",dr[47].ToString());
                        cmd.Parameters.Add("@InvoiceNumber",dr[48].ToString());
                        cmd.Parameters.Add("@PaymentReceiptNumber",dr[49].ToString());
                        cmd.Parameters.Add("@WayBillNumber",dr[50].ToString());
                        if (dr[51].ToString() == "" || dr[51].ToString()==null)
                                cmd.Parameters.Add("@AskCondition",SqlDbType.BigInt);else cmd.Parameters.Add("@AskCondition",dr[51].ToString());
                        if (dr[52].ToString() == "" || dr[52].ToString()==null)
                                cmd.Parameters.Add("@StockParam",SqlDbType.BigInt);else cmd.Parameters.Add("@StockParam",dr[52].ToString());
                        if (dr[53].ToString() == "" || dr[53].ToString()==null)
                                cmd.Parameters.Add("@GetPayment",SqlDbType.BigInt);else cmd.Parameters.Add("@GetPayment",dr[53].ToString());
                        if (dr[54].ToString() == "" || dr[54].ToString()==null)
                                cmd.Parameters.Add("@ExceptReturn",SqlDbType.BigInt);else cmd.Parameters.Add("@ExceptReturn",dr[54].ToString());
                        cmd.Parameters.Add("@OrderNumber",dr[55].ToString());
                        if (dr[56].ToString() == "" || dr[56].ToString()==null)
                                cmd.Parameters.Add("@OutRouteRead",SqlDbType.BigInt);else cmd.Parameters.Add("@OutRouteRead",dr[56].ToString());
                        cmd.Parameters.Add("@GroupConditionPolicy",dr[57].ToString());
                        // All 58 values are reassigned per row in seed order. With this many
                        // positions, one column inserted in the caller's schema shifts every later
                        // value onto the wrong parameter.
                        foreach (DataRow odr in ds.Tables[0].Rows)
                        {
                            cmd.Parameters["@Firm_id"].Value= Firma_ID.ToString();
                            cmd.Parameters["@Rep_id"].Value= odr[0].ToString();
                            cmd.Parameters["@Name"].Value= odr[1].ToString();
                            cmd.Parameters["@PPCPassWord"].Value= odr[2].ToString();
                            cmd.Parameters["@WorkingType"].Value= odr[3].ToString();
                            if (odr[4].ToString() == "" || odr[4].ToString()==null)
                                 cmd.Parameters["@PPCType"].Value = 0;else cmd.Parameters["@PPCType"].Value = odr[4].ToString();
                            if (odr[5].ToString() == "" || odr[5].ToString()==null)
                                 cmd.Parameters["@PrinterType"].Value = 0;else cmd.Parameters["@PrinterType"].Value = odr[5].ToString();
                            if (odr[6].ToString() == "" || odr[6].ToString()==null)
                                 cmd.Parameters["@NewCustomerInsert"].Value = 0;else cmd.Parameters["@NewCustomerInsert"].Value = odr[6].ToString();
                            if (odr[7].ToString() == "" || odr[7].ToString()==null)
                                 cmd.Parameters["@PenetrationFollowUp"].Value = 0;else cmd.Parameters["@PenetrationFollowUp"].Value = odr[7].ToString();
                            if (odr[8].ToString() == "" || odr[8].ToString()==null)
                                 cmd.Parameters["@KMFollowUp"].Value = 0;else cmd.Parameters["@KMFollowUp"].Value = odr[8].ToString();
                            if (odr[9].ToString() == "" || odr[9].ToString()==null)
                                 cmd.Parameters["@KDVIncluded"].Value = 0;else cmd.Parameters["@KDVIncluded"].Value = odr[9].ToString();
                            if (odr[10].ToString() == "" || odr[10].ToString()==null)
                                 cmd.Parameters["@OpenInvoice"].Value = 0;else cmd.Parameters["@OpenInvoice"].Value = odr[10].ToString();
                            if (odr[11].ToString() == "" || odr[11].ToString()==null)
                                 cmd.Parameters["@WStockAppliable"].Value = 0;else cmd.Parameters["@WStockAppliable"].Value = odr[11].ToString();
                            if (odr[12].ToString() == "" || odr[12].ToString()==null)
                                 cmd.Parameters["@ShelfObtainAsked"].Value = 0;else cmd.Parameters["@ShelfObtainAsked"].Value = odr[12].ToString();
                            cmd.Parameters["@StockOrder"].Value= odr[13].ToString();
                            cmd.Parameters["@CustomerOrder"].Value= odr[14].ToString();
                            if (odr[15].ToString() == "" || odr[15].ToString()==null)
                                cmd.Parameters["@ExtraStockAsk"].Value = 0;else cmd.Parameters["@ExtraStockAsk"].Value = odr[15].ToString();
                            if (odr[16].ToString() == "" || odr[16].ToString()==null)
                                 cmd.Parameters["@ExtraStockEdit"].Value = 0;else cmd.Parameters["@ExtraStockEdit"].Value = odr[16].ToString();
                            if (odr[17].ToString() == "" || odr[17].ToString()==null)
                                 cmd.Parameters["@Discount1Ask"].Value = 0;else cmd.Parameters["@Discount1Ask"].Value = odr[17].ToString();
                            if (odr[18].ToString() == "" || odr[18].ToString()==null)
                                 cmd.Parameters["@Discount1Edit"].Value = 0;else cmd.Parameters["@Discount1Edit"].Value = odr[18].ToString();
                            if (odr[19].ToString() == "" || odr[19].ToString()==null)
                                 cmd.Parameters["@Discount2Ask"].Value = 0;else cmd.Parameters["@Discount2Ask"].Value = odr[19].ToString();
                            if (odr[20].ToString() == "" || odr[20].ToString()==null)
                                 cmd.Parameters["@Discount2Edit"].Value = 0;else cmd.Parameters["@Discount2Edit"].Value = odr[20].ToString();
                            if (odr[21].ToString() == "" || odr[21].ToString()==null)
                                 cmd.Parameters["@Discount3Ask"].Value = 0;else cmd.Parameters["@Discount3Ask"].Value = odr[21].ToString();
                            if (odr[22].ToString() == "" || odr[22].ToString()==null)
                                 cmd.Parameters["@Discount3Edit"].Value = 0;else cmd.Parameters["@Discount3Edit"].Value = odr[22].ToString();
                            if (odr[23].ToString() == "" || odr[23].ToString()==null)
                                 cmd.Parameters["@Discount4Ask"].Value = 0;else cmd.Parameters["@Discount4Ask"].Value = odr[23].ToString();
                            if (odr[24].ToString() == "" || odr[24].ToString()==null)
                                 cmd.Parameters["@Discount4Edit"].Value = 0;else cmd.Parameters["@Discount4Edit"].Value = odr[24].ToString();
                            if (odr[25].ToString() == "" || odr[25].ToString()==null)
                                 cmd.Parameters["@Discount5Ask"].Value = 0;else cmd.Parameters["@Discount5Ask"].Value = odr[25].ToString();
                            if (odr[26].ToString() == "" || odr[26].ToString()==null)
                                 cmd.Parameters["@Discount5Edit"].Value = 0;else cmd.Parameters["@Discount5Edit"].Value = odr[26].ToString();
                            if (odr[27].ToString() == "" || odr[27].ToString()==null)
                                 cmd.Parameters["@Discount6Ask"].Value = 0;else cmd.Parameters["@Discount6Ask"].Value = odr[27].ToString();
                            if (odr[28].ToString() == "" || odr[28].ToString()==null)
                                 cmd.Parameters["@Discount6Edit"].Value = 0;else cmd.Parameters["@Discount6Edit"].Value = odr[28].ToString();
                            if (odr[29].ToString() == "" || odr[29].ToString()==null)
                                 cmd.Parameters["@GeneralDiscount1Ask"].Value = 0;else cmd.Parameters["@GeneralDiscount1Ask"].Value = odr[29].ToString();
                            if (odr[30].ToString() == "" || odr[30].ToString()==null)
                                 cmd.Parameters["@GeneralDiscount1Edit"].Value = 0;else cmd.Parameters["@GeneralDiscount1Edit"].Value = odr[30].ToString();
                            if (odr[31].ToString() == "" || odr[31].ToString()==null)
                                 cmd.Parameters["@GeneralDiscount2Ask"].Value = 0;else cmd.Parameters["@GeneralDiscount2Ask"].Value = odr[31].ToString();
                            if (odr[32].ToString() == "" || odr[32].ToString()==null)
                                 cmd.Parameters["@GeneralDiscount2Edit"].Value = 0;else cmd.Parameters["@GeneralDiscount2Edit"].Value = odr[32].ToString();
                            if (odr[33].ToString() == "" || odr[33].ToString()==null)
                                 cmd.Parameters["@GeneralDiscount3Ask"].Value = 0;else cmd.Parameters["@GeneralDiscount3Ask"].Value = odr[33].ToString();
                            if (odr[34].ToString() == "" || odr[34].ToString()==null)
                                 cmd.Parameters["@GeneralDiscount3Edit"].Value = 0;else cmd.Parameters["@GeneralDiscount3Edit"].Value = odr[34].ToString();
                            if (odr[35].ToString() == "" || odr[35].ToString()==null)
                                 cmd.Parameters["@DueAsk"].Value = 0;else cmd.Parameters["@DueAsk"].Value = odr[35].ToString();
                            if (odr[36].ToString() == "" || odr[36].ToString()==null)
                                 cmd.Parameters["@DueEdit"].Value = 0;else cmd.Parameters["@DueEdit"].Value = odr[36].ToString();
                            cmd.Parameters["@RemoteAccess"].Value= odr[37].ToString();
                            cmd.Parameters["@ServerIP"].Value= odr[38].ToString();
                            if (odr[39].ToString() == "" || odr[39].ToString()==null)
                                 cmd.Parameters["@ConstantCondition"].Value = 0;else cmd.Parameters["@ConstantCondition"].Value = odr[39].ToString();
                            if (odr[40].ToString() == "" || odr[40].ToString()==null)
                                 cmd.Parameters["@RiskFollowUp"].Value = 0;else cmd.Parameters["@RiskFollowUp"].Value = odr[40].ToString();
                            if (odr[41].ToString() == "" || odr[41].ToString()==null)
                                 cmd.Parameters["@TrustFollowUp"].Value = 0;else cmd.Parameters["@TrustFollowUp"].Value = odr[41].ToString();
                            if (odr[42].ToString() == "" || odr[42].ToString()==null)
                                 cmd.Parameters["@CoverDiscount"].Value = 0;else cmd.Parameters["@CoverDiscount"].Value = odr[42].ToString();
                            if (odr[43].ToString() == "" || odr[43].ToString()==null)
                                 cmd.Parameters["@CoverLineDiscount"].Value = 0;else cmd.Parameters["@CoverLineDiscount"].Value = odr[43].ToString();
                            if (odr[44].ToString() == "" || odr[44].ToString()==null)
                                 cmd.Parameters["@InvoiceEdit"].Value = 0;else cmd.Parameters["@InvoiceEdit"].Value = odr[44].ToString();
                            cmd.Parameters["@DepartmentCode"].Value= odr[45].ToString();
                            if (odr[46].ToString() == "" || odr[46].ToString()==null)
                                 cmd.Parameters["@PriceEdit"].Value = 0;else cmd.Parameters["@PriceEdit"].Value = odr[46].ToString();
                            if (odr[47].ToString() == "" || odr[47].ToString()==null)
                                 cmd.Parameters["@AmountCheck"].Value = 0;else cmd.Parameters["@AmountCheck"].Value = odr[47].ToString();
                            cmd.Parameters["@InvoiceNumber"].Value= odr[48].ToString();
                            cmd.Parameters["@PaymentReceiptNumber"].Value= odr[49].ToString();
                            cmd.Parameters["@WayBillNumber"].Value= odr[50].ToString();
                            if (odr[51].ToString() == "" || odr[51].ToString()==null)
                                 cmd.Parameters["@AskCondition"].Value = 0;else cmd.Parameters["@AskCondition"].Value = odr[51].ToString();
                            if (odr[52].ToString() == "" || odr[52].ToString()==null)
                                 cmd.Parameters["@StockParam"].Value = 0;else cmd.Parameters["@StockParam"].Value = odr[52].ToString();
                            if (odr[53].ToString() == "" || odr[53].ToString()==null)
                                 cmd.Parameters["@GetPayment"].Value = 0;else cmd.Parameters["@GetPayment"].Value = odr[53].ToString();
                            if (odr[54].ToString() == "" || odr[54].ToString()==null)
                                 cmd.Parameters["@ExceptReturn"].Value = 0;else cmd.Parameters["@ExceptReturn"].Value = odr[54].ToString();
                            cmd.Parameters["@OrderNumber"].Value= odr[55].ToString();
                            if (odr[56].ToString() == "" || odr[56].ToString()==null)
                                 cmd.Parameters["@OutRouteRead"].Value = 0;else cmd.Parameters["@OutRouteRead"].Value = odr[56].ToString();
                            cmd.Parameters["@GroupConditionPolicy"].Value= odr[57].ToString();
                            Conn.ExecuteNonQuery(ref cmd);
                        }
                        
                    break;
                    // Two text columns, Rep_id and RelationCode. PLASTO is also the only name with
                    // special handling for an empty batch, in the else branch below.
                    case "PLASTO":
                        cmd.Parameters.Add("@Firm_id",Firma_ID.ToString());
                        cmd.Parameters.Add("@Rep_id",dr[0].ToString());
                        cmd.Parameters.Add("@RelationCode",dr[1].ToString());                        
                        foreach (DataRow odr in ds.Tables[0].Rows)
                        {
                            cmd.Parameters["@Firm_id"].Value= Firma_ID.ToString();
                            cmd.Parameters["@Rep_id"].Value= odr[0].ToString();
                            cmd.Parameters["@RelationCode"].Value= odr[1].ToString();
                            Conn.ExecuteNonQuery(ref cmd);
                        }
                        
                    break;
                    // Six columns: price list code and stock code as text, then Price1 to Price4
                    // as doubles with empty as 0.0.
                    case "PRICELIST":
                        cmd.Parameters.Add("@Firm_id",Firma_ID.ToString());
                        cmd.Parameters.Add("@PriceListCode",dr[0].ToString());
                        cmd.Parameters.Add("@StockCode",dr[1].ToString());
                        if (dr[2].ToString() == "" || dr[2].ToString()==null)
                                cmd.Parameters.Add("@Price1",Convert.ToDouble("0"));else cmd.Parameters.Add("@Price1",Convert.ToDouble(dr[2].ToString()));
                        if (dr[3].ToString() == "" || dr[3].ToString()==null)
                                cmd.Parameters.Add("@Price2",Convert.ToDouble("0"));else cmd.Parameters.Add("@Price2",Convert.ToDouble(dr[3].ToString()));
                        if (dr[4].ToString() == "" || dr[4].ToString()==null)
                                cmd.Parameters.Add("@Price3",Convert.ToDouble("0"));else cmd.Parameters.Add("@Price3",Convert.ToDouble(dr[4].ToString()));
                        if (dr[5].ToString() == "" || dr[5].ToString()==null)
                                cmd.Parameters.Add("@Price4",Convert.ToDouble("0"));else cmd.Parameters.Add("@Price4",Convert.ToDouble(dr[5].ToString()));
                        foreach (DataRow odr in ds.Tables[0].Rows)
                        {
                            cmd.Parameters["@Firm_id"].Value= Firma_ID.ToString();
                            cmd.Parameters["@PriceListCode"].Value= odr[0].ToString();
                            cmd.Parameters["@StockCode"].Value= odr[1].ToString();
                            if (odr[2].ToString() == "" || odr[2].ToString()==null)
                                 cmd.Parameters["@Price1"].Value = Convert.ToDouble("0");else cmd.Parameters["@Price1"].Value = Convert.ToDouble(odr[2].ToString());
                            if (odr[3].ToString() == "" || odr[3].ToString()==null)
                                 cmd.Parameters["@Price2"].Value = Convert.ToDouble("0");else cmd.Parameters["@Price2"].Value = Convert.ToDouble(odr[3].ToString());
                            if (odr[4].ToString() == "" || odr[4].ToString()==null)
                                 cmd.Parameters["@Price3"].Value = Convert.ToDouble("0");else cmd.Parameters["@Price3"].Value = Convert.ToDouble(odr[4].ToString());
                            if (odr[5].ToString() == "" || odr[5].ToString()==null)
                                 cmd.Parameters["@Price4"].Value = Convert.ToDouble("0");else cmd.Parameters["@Price4"].Value = Convert.ToDouble(odr[5].ToString());
                            Conn.ExecuteNonQuery(ref cmd);
                        }
                        
                    break;
                    // Two text columns, the parent group code first and then the group's own code.
                    case "STOCKGROUP":
                        cmd.Parameters.Add("@Firm_id",Firma_ID.ToString());
                        cmd.Parameters.Add("@ParentGroupCode",dr[0].ToString());
                        cmd.Parameters.Add("@StockGroupCode",dr[1].ToString());                        
                        foreach (DataRow odr in ds.Tables[0].Rows)
                        {
                            cmd.Parameters["@Firm_id"].Value= Firma_ID.ToString();
                            cmd.Parameters["@ParentGroupCode"].Value= odr[0].ToString();
                            cmd.Parameters["@StockGroupCode"].Value= odr[1].ToString();
                            Conn.ExecuteNonQuery(ref cmd);
                        }
                    break;
                    
                    // Three columns. @Remainder is a double with empty as 0.0, and @PlakaNo passes
                    // as text.
                    case "STOCKREM":
                        cmd.Parameters.Add("@Firm_id",Firma_ID.ToString());
                        cmd.Parameters.Add("@StockCode",dr[0].ToString());
                        if (dr[1].ToString() == "" || dr[1].ToString()==null)
                                cmd.Parameters.Add("@Remainder",Convert.ToDouble("0"));else cmd.Parameters.Add("@Remainder",Convert.ToDouble(dr[1].ToString()));
                        cmd.Parameters.Add("@PlakaNo",dr[2].ToString());                        
                        foreach (DataRow odr in ds.Tables[0].Rows)
                        {
                            cmd.Parameters["@Firm_id"].Value= Firma_ID.ToString();
                            cmd.Parameters["@StockCode"].Value= odr[0].ToString();
                            if (odr[1].ToString() == "" || odr[1].ToString()==null)
                                 cmd.Parameters["@Remainder"].Value = Convert.ToDouble("0");else cmd.Parameters["@Remainder"].Value = Convert.ToDouble(odr[1].ToString());
                            cmd.Parameters["@PlakaNo"].Value= odr[2].ToString();
                            Conn.ExecuteNonQuery(ref cmd);
                        }
                    break;
                    // Two columns. @Firm_id is bound once, before the loop, and not reassigned,
                    // which gives the same result because Firma_ID is fixed for the call.
                    // @ParentFirm_id is integer-style with empty as 0.
                    case "FIRM":
                        cmd.Parameters.Add("@Firm_id",Firma_ID.ToString());
                        cmd.Parameters.Add("@Firm",dr[0].ToString());
                        if (dr[1].ToString() == "" || dr[1].ToString()==null)
                                cmd.Parameters.Add("@ParentFirm_id",SqlDbType.BigInt);else cmd.Parameters.Add("@ParentFirm_id",dr[1].ToString());
                        foreach (DataRow odr in ds.Tables[0].Rows)
                        {
                            cmd.Parameters["@Firm"].Value= odr[0].ToString();
                            if (odr[1].ToString() == "" || odr[1].ToString()==null)
                                 cmd.Parameters["@ParentFirm_id"].Value = 0;else cmd.Parameters["@ParentFirm_id"].Value = odr[1].ToString();
                            Conn.ExecuteNonQuery(ref cmd);
                        }
                    break;
                    // Two text columns, Rep_id and NumberPlate, with no conversion.
                    case "REPVEH":
                        cmd.Parameters.Add("@Firm_id",Firma_ID.ToString());
                        cmd.Parameters.Add("@Rep_id",dr[0].ToString());
                        cmd.Parameters.Add("@NumberPlate",dr[1].ToString());                        
                        foreach(DataRow odr in ds.Tables[0].Rows)
                        {
                            cmd.Parameters["@Firm_id"].Value = Firma_ID.ToString();
                            cmd.Parameters["@Rep_id"].Value= odr[0].ToString();
                            cmd.Parameters["@NumberPlate"].Value= odr[1].ToString();                            
                            Conn.ExecuteNonQuery(ref cmd);
                        }
                        
                    break;
                    // Six columns. Amount, ratio and price are doubles with empty as 0.0, and
                    // ForInfo is text. The @PackageStockCode name carries a trailing space both
                    // where it is added and where it is looked up, so the two spellings must keep
                    // matching.
                    case "MIXPACK":
                        cmd.Parameters.Add("@Firm_id",Firma_ID.ToString());
                        cmd.Parameters.Add("@PackageStockCode ",dr[0].ToString());
                        cmd.Parameters.Add("@SubStockCode",dr[1].ToString());
                        if (dr[2].ToString() == "" || dr[2].ToString()==null)
                                cmd.Parameters.Add("@Amount",Convert.ToDouble("0"));else cmd.Parameters.Add("@Amount",Convert.ToDouble(dr[2].ToString()));
                        if (dr[3].ToString() == "" || dr[3].ToString()==null)
                                cmd.Parameters.Add("@Ratio",Convert.ToDouble("0"));else cmd.Parameters.Add("@Ratio",Convert.ToDouble(dr[3].ToString()));
                        cmd.Parameters.Add("@ForInfo",dr[4].ToString());
                        if (dr[5].ToString() == "" || dr[5].ToString()==null)
                                cmd.Parameters.Add("@Price",Convert.ToDouble("0"));else cmd.Parameters.Add("@Price",Convert.ToDouble(dr[5].ToString()));
                        foreach (DataRow odr in ds.Tables[0].Rows)
                        {
                            cmd.Parameters["@Firm_id"].Value= Firma_ID.ToString();
                            cmd.Parameters["@PackageStockCode "].Value= odr[0].ToString();
                            cmd.Parameters["@SubStockCode"].Value= odr[1].ToString();
                            if (odr[2].ToString() == "" || odr[2].ToString()==null)
                                 cmd.Parameters["@Amount"].Value = Convert.ToDouble("0");else cmd.Parameters["@Amount"].Value = Convert.ToDouble(odr[2].ToString());
                            if (odr[3].ToString() == "" || odr[3].ToString()==null)
                                 cmd.Parameters["@Ratio"].Value = Convert.ToDouble("0");else cmd.Parameters["@Ratio"].Value = Convert.ToDouble(odr[3].ToString());
                            cmd.Parameters["@ForInfo"].Value= odr[4].ToString();
                            if (odr[5].ToString() == "" || odr[5].ToString()==null)
                                 cmd.Parameters["@Price"].Value = Convert.ToDouble("0");else cmd.Parameters["@Price"].Value = Convert.ToDouble(odr[5].ToString());
                            Conn.ExecuteNonQuery(ref cmd);
                        }
                    break;
                    // Two text columns pairing a Rep_id with a CustomerCode.
                    case "REPCUS":
                        cmd.Parameters.Add("@Firm_id",Firma_ID.ToString());
                        cmd.Parameters.Add("@Rep_id",dr[0].ToString());
                        cmd.Parameters.Add("@CustomerCode",dr[1].ToString());                        
                        foreach (DataRow odr in ds.Tables[0].Rows)
                        {
                            cmd.Parameters["@Firm_id"].Value = Firma_ID.ToString();
                            cmd.Parameters["@Rep_id"].Value = odr[0].ToString();
                            cmd.Parameters["@CustomerCode"].Value = odr[1].ToString();
                            Conn.ExecuteNonQuery(ref cmd);
                        }
                    break;
                    // Two text columns, bank code and bank name, with no conversion.
                    case "BANK":
                        cmd.Parameters.Add("@Firm_id",Firma_ID.ToString());
                        cmd.Parameters.Add("@BankCode",dr[0].ToString());
                        cmd.Parameters.Add("@BankName",dr[1].ToString());                        
                        foreach (DataRow odr in ds.Tables[0].Rows)
                        {
                            cmd.Parameters["@Firm_id"].Value = Firma_ID.ToString();
                            cmd.Parameters["@BankCode"].Value = odr[0].ToString();
                            cmd.Parameters["@BankName"].Value = odr[1].ToString();
                            Conn.ExecuteNonQuery(ref cmd);
                        }
                    break;
                    // Three text columns: bank code, branch code, branch name.
                    case "BANKBRANCH":
                        cmd.Parameters.Add("@Firm_id",Firma_ID.ToString());
                        cmd.Parameters.Add("@BankCode",dr[0].ToString());
                        cmd.Parameters.Add("@BranchCode",dr[1].ToString());
                        cmd.Parameters.Add("@BranchName",dr[2].ToString());
                        foreach(DataRow odr in ds.Tables[0].Rows)
                        {
                            cmd.Parameters["@Firm_id"].Value = Firma_ID.ToString();
                            cmd.Parameters["@BankCode"].Value = odr[0].ToString();
                            cmd.Parameters["@BranchCode"].Value = odr[1].ToString();
                            cmd.Parameters["@BranchName"].Value = odr[2].ToString();
                            Conn.ExecuteNonQuery(ref cmd);
                        }
                    break;
                    // Six columns. Only @Quantity is converted, as a double with empty as 0.0. The
                    // equipment date and the input/output marker pass as text.
                    case "CUSTEQ":
                        cmd.Parameters.Add("@Firm_id",Firma_ID.ToString());
                        cmd.Parameters.Add("@SerialCode",dr[0].ToString());
                        cmd.Parameters.Add("@StockCode",dr[1].ToString());
                        cmd.Parameters.Add("@EquipmentDate",dr[2].ToString());
                        cmd.Parameters.Add("@InputOutput",dr[3].ToString());
                        if (dr[4].ToString() == "" || dr[4].ToString()==null)
                            cmd.Parameters.Add("@Quantity",Convert.ToDouble("0"));else cmd.Parameters.Add("@Quantity",Convert.ToDouble(dr[4].ToString()));
                        cmd.Parameters.Add("@CustomerCode",dr[5].ToString());
                        foreach(DataRow odr in ds.Tables[0].Rows)
                        {
                            cmd.Parameters["@Firm_id"].Value = Firma_ID.ToString();
                            cmd.Parameters["@SerialCode"].Value = odr[0].ToString();
                            cmd.Parameters["@StockCode"].Value = odr[1].ToString();
                            cmd.Parameters["@EquipmentDate"].Value = odr[2].ToString();
                            cmd.Parameters["@InputOutput"].Value = odr[3].ToString();
                            if (odr[4].ToString() == "" || odr[4].ToString()==null)
                                cmd.Parameters["@Quantity"].Value = Convert.ToDouble("0");else cmd.Parameters["@Quantity"].Value = Convert.ToDouble(odr[4].ToString());
                            cmd.Parameters["@CustomerCode"].Value = odr[5].ToString();
                            Conn.ExecuteNonQuery(ref cmd);
                        }
                    break;
                    // Four columns and no firm parameter: here Firma_ID reaches the database only
                    // through the delete and process procedures. Both code-type columns are parsed
                    // as doubles, so "2" is sent as 2.0.
                    case "CUSFILT":
                        if (dr[0].ToString() == "" || dr[0].ToString()==null)
                                cmd.Parameters.Add("@CustomerCodeType",Convert.ToDouble("0"));else cmd.Parameters.Add("@CustomerCodeType",Convert.ToDouble(dr[0].ToString()));
                        cmd.Parameters.Add("@CustomerCode",dr[1].ToString());
                        if (dr[2].ToString() == "" || dr[2].ToString()==null)
                                cmd.Parameters.Add("@StockCodeType",Convert.ToDouble("0"));else cmd.Parameters.Add("@StockCodeType",Convert.ToDouble(dr[2].ToString()));
                        cmd.Parameters.Add("@StockCode",dr[3].ToString());
                        foreach(DataRow odr in ds.Tables[0].Rows)
                        {
                            if (odr[0].ToString() == "" || odr[0].ToString()==null)
                                cmd.Parameters["@CustomerCodeType"].Value = Convert.ToDouble("0");else cmd.Parameters["@CustomerCodeType"].Value = Convert.ToDouble(odr[0].ToString());
                            cmd.Parameters["@CustomerCode"].Value = odr[1].ToString();
                            if (odr[2].ToString() == "" || odr[2].ToString()==null)
                                cmd.Parameters["@StockCodeType"].Value = Convert.ToDouble("0");else cmd.Parameters["@StockCodeType"].Value = Convert.ToDouble(odr[2].ToString());
                            cmd.Parameters["@StockCode"].Value = odr[3].ToString();
                            Conn.ExecuteNonQuery(ref cmd);
                        }
                    break;
                    // An unknown FunctionName sets result false. No insert runs, the commit below
                    // is skipped, and the reply carries an empty error text.
                    default:
                        result = false;
                        break;
                    

                }
                    // Logs the batch size as a Warning entry after the switch, for known and
                    // unknown names alike. A CUS batch of 250 rows logs "CUS:250".
                    System.Diagnostics.EventLog.WriteEntry("MobiNETEntegresyon","Gelen Kayıt: " + FunctionName+":"+ds.Tables[0].Rows.Count.ToString(),EventLogEntryType.Warning);
                }
                else
                {
                    // Empty-batch path: no BeginTransaction and no delete have run. For PLASTO
                    // only, sp_RepStock_INSERTALL is still called with the firm.
                    if (FunctionName=="PLASTO")
                    {
                        // cmd has no parameters yet on this path, because every Add sits in the
                        // non-empty branch, so @Firm_id is the only one sent.
                        cmd.CommandText = "sp_RepStock_INSERTALL";
                        cmd.CommandType=CommandType.StoredProcedure;
                    cmd.Parameters.Add("@Firm_id",Firma_ID.ToString());
                        
                    Conn.ExecuteNonQuery(ref cmd);
                        
                    }
                    // Every empty batch, PLASTO's included, is logged as an Error entry, yet
                    // result stays true and the reply below is OK.
                    System.Diagnostics.EventLog.WriteEntry("MobiNETEntegresyon", "NETSIS WS SetData: "+ FunctionName + " Kayıt Yok ", EventLogEntryType.Error);
                }
            // Commits only a non-empty batch that the switch recognised. When a process procedure
            // is named, it runs first, inside the same transaction, with Firma_ID as its argument.
            // A failure there or in the commit reaches the catch below.
            if (result && ds.Tables[0].Rows.Count>0 )
            {
		        // An empty processprocedure name means this FunctionName has no follow-up step, so
		        // the commit follows directly.
		        if (fc.processprocedure.Length > 0)
                	Conn.ExecuteNonQuery("exec "+fc.processprocedure + " " + Firma_ID.ToString());
                Conn.CommitTransaction();
            }
        }

        catch (Exception exp)
        {
            // Every failure after the helper exists lands here: a short row, a number that does
            // not parse, a procedure error or the commit itself. The message and stack trace are
            // logged and also kept in errorMsg for the reply.
            errorMsg = "NETSIS WS SetData: " + FunctionName + " " + exp.Message+ " " + exp.StackTrace;
            System.Diagnostics.EventLog.WriteEntry("MobiNETEntegresyon",errorMsg, EventLogEntryType.Error);
            result = false;
            // Called whichever step failed. result is already false, so the after-actions below
            // receive "False".
            Conn.RollbackTransaction();
        }
        // After-actions run once the transaction has been committed or rolled back, and receive
        // the outcome as @Result. Their errors are only logged and change neither result nor the
        // reply.
        try
        {
            // End entry, written whether the load succeeded or not, so a start entry without one
            // points at a call that stopped at the NAN reply.
            System.Diagnostics.EventLog.WriteEntry("MobiNETEntegresyon",FunctionName + " bitti...");
            // fc.AfterAction is a collection of rows, each naming a procedure in its ProcedureName
            // column. An empty collection skips the loop.
            if (fc.AfterAction.Length>0)
            {
                foreach(DataRow odr in fc.AfterAction)
                {
                    // Removes the insert parameters still on cmd from the switch; without this
                    // each after-action procedure would receive them too. CommandType is still
                    // StoredProcedure from the start of the load or from the PLASTO empty-batch
                    // path.
                    cmd.Parameters.Clear();
                    cmd.CommandText=odr["ProcedureName"].ToString();
                    cmd.Parameters.Add("@Firm_id",Firma_ID.ToString());
                    cmd.Parameters.Add("@FunctionName",FunctionName);
                    // bool.ToString gives "True" or "False", sent as text. A batch refused by the
                    // default branch passes "False".
                    cmd.Parameters.Add("@Result",result.ToString());
                    Conn.ExecuteNonQuery(ref cmd);
                }
            }
        }
        catch(Exception exp)
        {
            System.Diagnostics.EventLog.WriteEntry("MobiNETEntegresyon", "NETSIS WS SetData: " + FunctionName + " " + exp.Message+ ","+exp.StackTrace, EventLogEntryType.Error);
        }
        // Runs after the load and the after-actions, whether the load succeeded or failed, and
        // before the reply string is built.
        Conn.Dispose();
        // The failure reply passes errorMsg through SecurityElement.Escape, which turns &, <, >,
        // quote and apostrophe into entities. A message containing a<b therefore arrives as a&lt;b
        // and the document stays well formed.
        if (result)
        return "<?xml version=\"1.0\"  encoding=\"windows-1254\"?> <Info><Data>OK</Data> </Info> ";
        else
        return "<?xml version=\"1.0\"  encoding=\"windows-1254\"?> <Info><Data>" + System.Security.SecurityElement.Escape(errorMsg) + "</Data> </Info>";
        }

        //NOTIFY
        [WebMethod]
        public string Notify(int Firma_ID, bool ERPdeverivar)
        {
            // Becomes true only when the pending-packet query succeeds. The packet-creation step
            // before it can fail without changing the reply.
            bool result = false;
            XmlDocument doc = new XmlDocument();
            // These names become the element names of the reply: rows come back as
            // <Notify><Packets>…</Packets></Notify>, with one Packets element per row and one
            // child element per column.
            DataSet ds = new DataSet("Notify");
            DataTable dt = new DataTable("Packets");

            // Plain helper; nothing here opens a transaction, so each statement stands on its own.
            GeneralSQLDA Conn = new GeneralSQLDA(Settings.GetConnectionString());

            try
            {
                // Runs with no argument before the read. A failure is logged, and the
                // pending-packet query still goes ahead with whatever packets already exist.
                Conn.ExecuteNonQuery("exec sp_create_packets");
            }

            catch (Exception exp1)
            {
                // This source string is spelled differently from the one SetData logs under.
                // Entries from these methods land under two source names, so event-log searches
                // need both.
                System.Diagnostics.EventLog.WriteEntry("MobiNETEntegrasyon", "NETSIS WS : Notify : Create Packets" + exp1.Message);
            }

            try
            {
                // Built by concatenation: Firma_ID 7 gives "exec sp_GET_pending_packets 7". The
                // columns of dt come from whatever result set the procedure returns.
                Conn.FillDataTable("exec sp_GET_pending_packets " + Firma_ID.ToString(), ref dt);
                // The table joins ds only after a successful fill. A query that returns no rows
                // still counts as success and yields a Notify root with no rows.
                ds.Tables.Add(dt);
                result = true;
            }

            catch (Exception exp1)
            {
                System.Diagnostics.EventLog.WriteEntry("MobiNETEntegrasyon", "NETSIS WS : Notify : Get Pending Packets" + exp1.Message);
            }

            // Disposed before the reply is built; GetXml works only on the in-memory DataSet.
            Conn.Dispose();


            // The success reply is a standalone declaration followed by GetXml output, which holds
            // data only and no schema, so column types are not sent. The failure reply is the NAN
            // document with a windows-1254 declaration.
            if (result)
                return "<?xml version=\"1.0\" standalone=\"yes\"?>" + ds.GetXml();
            else
                return "<?xml version=\"1.0\"  encoding=\"windows-1254\"?> <Info><Data>NAN</Data> </Info> ";
        }

        #region GetData

        [WebMethod]
        public string GetData(int Firma_ID, string FunctionName, int PaketNo)
        {
            // Returns one packet as a DataSet document with its schema inline. It has a master
            // table and up to two detail tables, filled by procedures that FunctionCodeM2N names
            // for FunctionName and called with Firma_ID and PaketNo.
            System.Diagnostics.EventLog.WriteEntry("MobiNETEntegresyon", "GetData:" + FunctionName + " başladı...");
            // Supplies the DataSet name, up to three table names and the matching procedures. An
            // empty datatablename1 or datatablename2 switches off that detail step.
            FunctionCodeM2N fc = new FunctionCodeM2N(FunctionName);
            GeneralSQLDA Conn = new GeneralSQLDA(Settings.GetConnectionString());
            DataTable MasterTable = new DataTable();
            DataTable DetailTable = new DataTable();
            DataTable Detail2Table = new DataTable();
            DataSet ds = new DataSet();
            // Set only after every fill and relation step succeeds. Any exception leaves it false,
            // and the NAN reply goes out even though the XML is still generated.
            bool result = false;

            // ds and MasterTable are rebuilt with the names from fc, replacing the unnamed
            // instances created above. These names become the root element and the master row
            // elements of the returned document.
            ds = new DataSet(fc.datasetname);
            MasterTable = new DataTable(fc.datatablename);
            ds.Tables.Add(MasterTable);
            try
            {
                // With Firma_ID 5 and PaketNo 12 this runs "exec P 5,12", where P is
                // fc.processprocedure. The master columns and rows are whatever that procedure
                // returns.
                Conn.FillDataTable("exec " + fc.processprocedure + " " + Firma_ID.ToString() + "," + PaketNo.ToString(), ref MasterTable);

                // A detail step runs only when fc names a second table; otherwise the reply
                // carries the master table alone.
                if (!fc.datatablename1.Equals(""))
                {

                    DetailTable = new DataTable(fc.datatablename1);
                    ds.Tables.Add(DetailTable);
                    Conn.FillDataTable("exec " + fc.processprocedure1 + " " + Firma_ID.ToString() + "," + PaketNo.ToString(), ref DetailTable);
                    // The relation is added only when detail rows came back. An empty detail table
                    // stays in ds, with ORD as the exception handled below.
                    if (DetailTable.Rows.Count > 0)
                    {
                        // The tables are looked up by the fixed names Master and Detail, not by
                        // fc's names. This works only when fc.datatablename is "Master" and
                        // fc.datatablename1 is "Detail"; otherwise the lookup returns null, the
                        // Columns access throws and the reply is NAN. Column 0 of each table is
                        // the key pair.
                        DataColumn parentCol = ds.Tables["Master"].Columns[0];
                        DataColumn childCol = ds.Tables["Detail"].Columns[0];

                        // A nested relation makes WriteXml write each detail row inside its master
                        // row. This two-argument constructor also creates constraints, so adding
                        // the relation throws, and the reply becomes NAN, when master keys repeat
                        // or a detail key has no master.
                        DataRelation dr = new DataRelation("MasterDetail", parentCol, childCol);
                        dr.Nested = true;

                        ds.Relations.Add(dr);
                    }
                    else if (FunctionName == "ORD")
                    {
                        // For ORD with no detail rows, this fixed text is returned instead. It
                        // holds no rows, only an inline schema for the M2NOrderPacket layout:
                        // Master elements nesting Detail elements, a unique key on Master's
                        // SiparisNo and a nested keyref from Detail's SiparisNo. Any master rows
                        // filled above are not part of this reply, and unlike the other replies
                        // the text has no XML declaration.
                        String BosStr;
                        BosStr = "<M2NOrderPacket>";
                        BosStr = BosStr + " <xs:schema id=\"M2NOrderPacket\" xmlns=\"\" xmlns:xs=\"http://www.w3.org/2001/XMLSchema\" xmlns:msdata=\"urn:schemas-microsoft-com:xml-msdata\">";
                        BosStr = BosStr + " <xs:element name=\"M2NOrderPacket\" msdata:IsDataSet=\"true\" msdata:Locale=\"tr-TR\">";
                        BosStr = BosStr + " <xs:complexType>";
                        BosStr = BosStr + " <xs:choice maxOccurs=\"unbounded\"> ";
                        BosStr = BosStr + "<xs:element name=\"Master\"> <xs:complexType> <xs:sequence> <xs:element name=\"SiparisNo\" type=\"xs:string\" minOccurs=\"0\" /> <xs:element name=\"Rep_id\" type=\"xs:string\" minOccurs=\"0\" /> <xs:element name=\"BelgeTipi\" type=\"xs:string\" minOccurs=\"0\" /> <xs:element name=\"CariKodu\" type=\"xs:string\" minOccurs=\"0\" /> <xs:element name=\"AdresKodu\" type=\"xs:string\" minOccurs=\"0\" /> <xs:element name=\"ZiyaretCariKodu\" type=\"xs:string\" minOccurs=\"0\" /> <xs:element name=\"SiparisTarih\" type=\"xs:string\" minOccurs=\"0\" /> <xs:element name=\"VadeTarihi\" type=\"xs:string\" minOccurs=\"0\" /> <xs:element name=\"GenelIsk1\" type=\"xs:decimal\" minOccurs=\"0\" /> <xs:element name=\"GenelIsk2\" type=\"xs:decimal\" minOccurs=\"0\" /> <xs:element name=\"GenelIsk3\" type=\"xs:decimal\" minOccurs=\"0\" /> <xs:element name=\"TeslimTarihi\" type=\"xs:string\" minOccurs=\"0\" /> <xs:element name=\"KosulKodu\" type=\"xs:string\" minOccurs=\"0\" /> <xs:element name=\"OdemeTipi\" type=\"xs:int\" minOccurs=\"0\" /> <xs:element name=\"OrderNote\" type=\"xs:string\" minOccurs=\"0\" /> " +
                            "<xs:element name=\"StoreCode\" type=\"xs:int\" minOccurs=\"0\" /> " +
                            "<xs:element name=\"Detail\" minOccurs=\"0\" maxOccurs=\"unbounded\"> " +
                            "<xs:complexType> " +
                            "<xs:sequence> " +
                            "<xs:element name=\"SiparisNo\" type=\"xs:string\" minOccurs=\"0\" /> " +
                            "<xs:element name=\"StokKodu\" type=\"xs:string\" minOccurs=\"0\" /> " +
                            "<xs:element name=\"Miktar\" type=\"xs:decimal\" minOccurs=\"0\" /> " +
                            "<xs:element name=\"MalFazlasi\" type=\"xs:decimal\" minOccurs=\"0\" /> " +
                            "<xs:element name=\"Price\" type=\"xs:decimal\" minOccurs=\"0\" /> " +
                            "<xs:element name=\"Fiyat\" type=\"xs:decimal\" minOccurs=\"0\" /> " +
                            "<xs:element name=\"VadeTarihi\" type=\"xs:string\" minOccurs=\"0\" /> " +
                            "<xs:element name=\"SatirIsk1\" type=\"xs:decimal\" minOccurs=\"0\" /> " +
                            "<xs:element name=\"SatirIsk2\" type=\"xs:decimal\" minOccurs=\"0\" /> " +
                            "<xs:element name=\"SatirIsk3\" type=\"xs:decimal\" minOccurs=\"0\" /> " +
                            "<xs:element name=\"SatirIsk4\" type=\"xs:decimal\" minOccurs=\"0\" /> " +
                            "<xs:element name=\"SatirIsk5\" type=\"xs:decimal\" minOccurs=\"0\" /> " +
                            "<xs:element name=\"SatirIsk6\" type=\"xs:decimal\" minOccurs=\"0\" /> " +
                            "<xs:element name=\"OlcuBirimi\" type=\"xs:int\" minOccurs=\"0\" /> " +
                            "<xs:element name=\"TeslimTarihi\" type=\"xs:string\" minOccurs=\"0\" /> " +
                            "<xs:element name=\"SatirNo\" type=\"xs:int\" minOccurs=\"0\" /> " +
                            "<xs:element name=\"KosulKodu\" type=\"xs:string\" minOccurs=\"0\" /> " +
                            "<xs:element name=\"RatioAmount\" type=\"xs:string\" minOccurs=\"0\" /> " +
                            "</xs:sequence> " +
                            "</xs:complexType> " +
                            "</xs:element> " +
                            "</xs:sequence> " +
                            "</xs:complexType> " +
                            "</xs:element> " +
                        "</xs:choice> " +
                    "</xs:complexType> " +
                    "<xs:unique name=\"Constraint1\"> " +
                    "<xs:selector xpath=\".//Master\" /> " +
                    "<xs:field xpath=\"SiparisNo\" /> " +
                    "</xs:unique> " +
                    "<xs:keyref name=\"MasterDetail\" refer=\"Constraint1\" msdata:IsNested=\"true\"> " +
                    "<xs:selector xpath=\".//Detail\" /> " +
                    "<xs:field xpath=\"SiparisNo\" /> " +
                    "</xs:keyref> " +
                    "</xs:element> " +
                    "</xs:schema> " +
                    " </M2NOrderPacket>";

                        // Early return, so the helper is disposed here; the dispose further down
                        // is not reached on this path.
                        Conn.Dispose();
                        return (BosStr);
                    }

                }
                // Second detail step. Unlike the first, an empty result removes its table from ds,
                // so neither an empty element nor its schema entry appears in the reply.
                if (!fc.datatablename2.Equals(""))
                {

                    Detail2Table = new DataTable(fc.datatablename2);
                    ds.Tables.Add(Detail2Table);
                    Conn.FillDataTable("exec " + fc.processprocedure2 + " " + Firma_ID.ToString() + "," + PaketNo.ToString(), ref Detail2Table);
                    if (Detail2Table.Rows.Count > 0)
                    {
                        // Same fixed-name lookup as above: fc.datatablename2 must be "Detail2" for
                        // this table to resolve. The key is again column 0 against Master's column
                        // 0.
                        DataColumn parentCol = ds.Tables["Master"].Columns[0];
                        DataColumn childCol = ds.Tables["Detail2"].Columns[0];

                        // A second nested relation off the same master column. The reply can then
                        // hold both Detail and Detail2 rows inside each Master row, each checked
                        // against the master keys as above.
                        DataRelation dr = new DataRelation("MasterDetail2", parentCol, childCol);
                        dr.Nested = true;

                        ds.Relations.Add(dr);
                    }
                    else ds.Tables.Remove(fc.datatablename2);

                }
                // Reached only when the master fill and every active detail step finished without
                // an exception.
                result = true;
            }
            catch (Exception exp1)
            {
                // This WriteEntry overload sets no entry type, so the failure appears as an
                // Information entry; only its message shows it is an error.
                System.Diagnostics.EventLog.WriteEntry("MobiNETEntegrasyon", "NETSIS WS : GetData :Hata Oluştu" + FunctionName + "," + exp1.Message);
            }
            // Reached on every path except the ORD empty-detail return, which disposes the helper
            // itself.
            Conn.Dispose();
            // Returned whenever result is false, so the caller cannot tell a failed fill from a
            // failed relation step.
            string strEmpty = "<?xml version=\"1.0\"  encoding=\"windows-1254\"?> <Info><Data>NAN</Data> </Info> ";
            string XML = "";
            try
            {
                // WriteSchema puts the schema ahead of the data, so a caller's ReadXml can rebuild
                // the typed tables and nested relations. The stream is moved back to its start
                // before it is read back as text.
                MemoryStream mStream = new MemoryStream();
                ds.WriteXml(mStream, XmlWriteMode.WriteSchema);
                mStream.Position = 0;
                mStream.Seek(0, SeekOrigin.Begin);
                // StreamReader detects the encoding WriteXml used and returns the whole document
                // as one .NET string.
                StreamReader sr = new StreamReader(mStream);
                XML = sr.ReadToEnd();
            }
            catch (Exception exp1)
            {
                // A generation failure is logged with its message, and XML stays empty.
                System.Diagnostics.EventLog.WriteEntry("MobiNETEntegrasyon", "NETSIS WS : GetData : XML Generate" + exp1.Message);

            }

            if (result)
                return XML;
            else
                return strEmpty;
        } //GetData Sonu

        
        #endregion

        #region processcontrol
        [WebMethod]
        public bool SetResult(int Firma_ID, int PaketNo, bool Basari)
        {
            // Outcome code passed to the procedure: 2 when Basari is true, 3 otherwise.
            int Basarili = 3;
            bool result = false;
            if (Basari)
                Basarili = 2;
            GeneralSQLDA Conn = new GeneralSQLDA(Settings.GetConnectionString());
            try
            {

                // Argument order is PaketNo, then Firma_ID, then the code, the reverse of
                // GetData's Firma_ID then PaketNo. SetResult(5, 12, true) runs "exec
                // sp_setresult_packet 12,5,2".
                Conn.ExecuteNonQuery("exec sp_setresult_packet " + PaketNo.ToString() + "," + Firma_ID.ToString() + "," + Basarili.ToString());
                // The method returns true only when the call did not throw. What the procedure did
                // with the packet is not checked.
                result = true;
            }

            catch (Exception exp1)
            {
                System.Diagnostics.EventLog.WriteEntry("MobiNETEntegrasyon", "NETSIS WS : SetResult : CANT INSERT" + exp1.Message);

            }
            // Disposed on both the success and the failure path, before the boolean is returned.
            Conn.Dispose();
            if (result)
                return true;
            else
                return false;
        }

        [WebMethod]
        public bool ISLOCKED(int Firma_ID)
        {
            // Reports whether LOCK holds a flag for Firma_ID, stored under its decimal text such
            // as "7". Application state lives in memory in one application domain, so a restart or
            // a separate worker process starts with no flags.
            try
            {
                // Application.Lock serializes this read against LOCK, so the answer never reflects
                // a LOCK that is only halfway through.
                Application.Lock();
                try
                {
                    if (Application[Firma_ID.ToString()] != null)
                    {
                        return true;
                    }
                    else
                        return false;
                }
                finally
                {
                    // finally releases the lock on both return paths; a held lock would block
                    // every later call that locks application state.
                    Application.UnLock();
                }

            }
            catch (Exception exp1)
            {
                // Any error answers false, the same as "not locked", so a caller cannot tell the
                // two apart from the result alone.
                System.Diagnostics.EventLog.WriteEntry("MobiNETEntegrasyon", "NETSIS WS : LOCK : CANT INSERT" + exp1.Message);
                return false;
            }
        }


        /// <summary>
        /// Kilitleme işlemi :Başka bir mobinet ws idis tarafından çalışırken diğer sistemi bekletmek için
        /// </summary>
        /// <param name="Firma_ID"></param>
        /// <returns></returns>
        [WebMethod]
        public bool LOCK(int Firma_ID)
        {
            try
            {
                // The test and the set happen under one Application.Lock, so when two LOCK calls
                // for the same firm overlap, only one sees null and gets true. LOCK(7) returns
                // true, and a second LOCK(7) returns false until UNLOCK(7) removes the entry.
                Application.Lock();
                try
                {
                    if (Application[Firma_ID.ToString()]==null)
                    {
                        // The stored object carries no data; only the presence of the key matters,
                        // and no record of the caller is kept.
                        Application[Firma_ID.ToString()] = new object();
                        return true;
                    }
                    else
                        return false;
                }
                finally
                {
                    // Released in finally so both the true and the false return leave application
                    // state unlocked.
                    Application.UnLock();
                }

            }
            catch (Exception exp1)
            {
                // An error returns false, which looks the same to the caller as a firm already
                // locked.
                System.Diagnostics.EventLog.WriteEntry("MobiNETEntegrasyon", "NETSIS WS : LOCK : CANT INSERT" + exp1.Message);
                return false;
            }
        }


        /// <summary>
        /// Kilitlemeyi kaldır : Paket verilerini her seferinde yenilersek kilitle kaldır demek gerekmeyebilir
        /// </summary>
        /// <param name="Firma_ID"></param>
        /// <returns></returns>
        [WebMethod]
        public bool UNLOCK(int Firma_ID)
        {
            try
            {
                // Removes the key without any check on who set it, so any caller can release a
                // firm's flag.
                if (Application[Firma_ID.ToString()]!=null)
                {
                    Application.Remove(Firma_ID.ToString());
                    // true means an entry existed and is now gone. false means there was nothing
                    // to release, as with a second UNLOCK(7) in a row.
                    return true;
                }
                else
                    return false;
            }
            catch(Exception exp1)
            {
                // Any error answers false, the same as "no flag existed".
                System.Diagnostics.EventLog.WriteEntry("MobiNETEntegrasyon", "NETSIS WS : LOCK : CANT DELETE" + exp1.Message);
                return false;
            }

          
        }

        /// <summary>
        /// DENEME PAKETLER
        /// </summary>
        [WebMethod]
        public void CreatePackets()
        {
            // Writes the rows of tbl_tmp_CustomerCondition to c:\cuscon.xml with the schema
            // inline. Nothing is returned, and an exception leaves the method and reaches the
            // caller as a SOAP fault.
            System.Data.DataSet ds = new System.Data.DataSet("CustomerConditionPacket");
            System.Data.DataTable dt = new System.Data.DataTable("CustomerCondition");
            // This helper is disposed right after the fill; the file is written from the in-memory
            // table afterwards.
            GeneralSQLDA da = new GeneralSQLDA(Settings.GetConnectionString());

            // Fixed query with no firm filter, so the file holds every row of the table.
            da.FillDataTable("SELECT     CustomerCode, ConditionCode, isDefault FROM         tbl_tmp_CustomerCondition", ref dt);

            da.Dispose();
            ds.Tables.Add(dt);
            // FileMode.Create truncates an existing file, so each call replaces the previous
            // output completely.
            System.IO.FileStream myXml = new System.IO.FileStream("c:\\cuscon.xml",
                System.IO.FileMode.Create);
            // Closing this writer below also closes the FileStream underneath it.
            System.Xml.XmlTextWriter writer = new System.Xml.XmlTextWriter(myXml, System.Text.Encoding.UTF8);
           
            // The schema comes first, then one CustomerCondition element per row inside a
            // CustomerConditionPacket root, with CustomerCode, ConditionCode and isDefault as
            // child elements.
            ds.WriteXml(writer, System.Data.XmlWriteMode.WriteSchema);
            writer.Close();

            // Releases the DataSet and the table once the file is closed; neither is used after
            // this.
            ds.Dispose();
            dt.Dispose();
        }
        #endregion
    }
}
