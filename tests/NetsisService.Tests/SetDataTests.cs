/*
 * Checks SetData, which receives a DataSet as XML with its inline schema and stores the rows in
 * tbl_ plus the function name. The theory sends one row per function, with values 1, 2, 3 and so
 * on in data-column order, and reads each column back, so a value landing in the wrong column
 * shows by its number. The facts cover replacement per firm, rollback of a failing batch, and NAN
 * or error answers for unreadable data, disallowed schema types and unknown functions. They also
 * cover empty numeric fields, FilterSQL translation through tbl_Dictionary and filling PLASTO from
 * tbl_PLA and tbl_STOCK.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using Xunit;

namespace NetsisService.Tests
{
    [Collection("service")]
    public class SetDataTests
    {
        // Each function's insert parameters in the order that SetData adds them; the firm first, where it has one.
        static readonly Dictionary<string, string> Parameters = new Dictionary<string, string>
        {
            { "CUS", "Firm_id CustomerCode CustomerName TaxOffice TaxNumber CustomerGroup AccountManagement AgeingDueDate isNew PaymentType DueDate Discount AddressCode Address County City ZipCode AddressType CustomerNote GroupCode Code1 Code2 Code3 Code4 Code5 Rep_id ListPrice PriceListCode Owner" },
            { "CUSFCAP", "Firm_id Caption1 Caption2 Caption3 Caption4 Caption5 Caption6 Caption7 Caption8 Caption9 Caption10 Caption11 Caption12 Caption13 Caption14 Caption15 Caption16" },
            { "CUSFVAL", "Firma_id Customer_Code Value1 Value2 Value3 Value4 Value5 Value6 Value7 Value8 Value9 Value10 Value11 Value12 Value13 Value14 Value15 Value16" },
            { "CUSINV", "Firma_id InvoiceNumber NetsisInvoice_id CustomerCode InvoiceDate DueDate InvoiceTotal RemainderTotal" },
            { "CUSVOUCH", "Firm_id VoucherNumber DueDate CustomerCode RealGiro RealDebtor Total PayedTotal" },
            { "CONMAST", "Firm_id ConditionTypeCode ConditionCode ConditionDescription ReportCode" },
            { "CONGEN", "Firm_id ConditionCode ConditionGroupCode Description StartDate StopDate DiscountRatio1 DiscountRatio2 DiscountRatio3 ListPrice Due CashDiscountRatio DelayCoefficient DueDays1 DueDays2 DueDays3 DueDays4 DueListPrice1 DueListPrice2 DueListPrice3 DueListPrice4 CommonDiscountType1 CommonDiscountType2 CommonDiscountType3 LineDiscountType1 LineDiscountType2 LineDiscountType3 LineDiscountType4 LineDiscountType5 LineDiscountType6 RangeDiscount AmountCost Value1 Value2 Value3 Value4 Value5 Value6 Discount1 Discount2 Discount3 Discount4 Discount5 Discount6 WhichDiscount Cancelled DueDate InterestRatio NonRiskDue PayCode DueDiscount DueBasedListPrice" },
            { "CONDET", "Firm_id ConditionCode StartDate StopDate StockCode ConditionGroupCode DueDay RatioAmount DueValue DiscountRatio2 DiscountRatio3 DiscountRatio4 DiscountRatio5 DiscountRatio6 ListPrice ExtraStockCode ExtraStockAmount1 ExtraStock1 ExtraStockAmount2 ExtraStock2 RangeDiscount AmountCost Value1 Value2 Value3 Value4 Value5 Value6 Discount1 Discount2 Discount3 Discount4 Discount5 Discount6 WhichDiscount Cancelled DueDate IncKeyNo CMAccountincluded GiroDiscountincluded CashDiscountRatio DelayCoefficient PriceListCode DueCode DueWhichDiscount ExtraStockDiscountIsGroup ProcessType UpdateDate FilterSQL ExtraFilterSQL" },
            { "CONDETSQL", "Firm_id IncKeyNo StockSQL ExtraStockSQL" },
            { "CONADD", "Firm_id CodeKind Code StartDate StopDate Description ConditionCode WhichData AdditionType DiscountTotalType UpdateDate FilterSQL" },
            { "CONADDSQL", "Firm_id CodeKind Code StartDate ConditionCode CustomerRelationSQL" },
            { "CONDUEMAST", "Firm_id DueCode DueDescription" },
            { "CONDUEDAY", "Firm_id DueCode DueDay Discount" },
            { "STOCK", "Firm_id StockCode StockShortName StockLongName StockGroupCode ScreenOrder TaxRatio isRival isShelf UnitWeight StorageUnit1 StorageUnit2 StorageUnit3 Numerator1 Denominator1 Numerator2 Denominator2 Price1 Price2 Price3 Price4 GroupCode Code1 Code2 Code3 Code4 Code5 PriceCode PriceUnitID" },
            { "CONTYPEMAST", "Firm_id ConditionTypeCode Description Priority Ask" },
            { "CUSCON", "Firm_id CustomerCode ConditionCode isDefault" },
            { "CUSRISK", "Firm_id CustomerCode Guarantee CurrentRemainder VoucherRealRisk VoucherGiroRisk ChequeRealRisk ChequeGiroRisk WayBillRisk OrderRisk" },
            { "CUSRISKDEF", "Firm_id CustomerCode RiskGroup OrderRiskControl WayBillRiskControl InvoiceRiskControl RiskLimit Guarantee GuaranteeRatio VoucherRealRiskRatio VoucherGiroRiskRatio ChequeRealRiskRatio ChequeGiroRiskRatio WayBillRiskRatio OrderRiskRatio" },
            { "REASON", "Firm_id Reason_id Reason" },
            { "ROUTE", "Firma_id Rep_id RouteDate VisitOrder AddressCode" },
            { "ORD", "Firm_id DocType CustomerCode AddressCode VisitCustomerCode OrderNumber OrderDate DueDate GeneralDiscount1 GeneralDiscount2 GeneralDiscount3 PaymentType DeliveryDate ConditionCode OrderNote StoreCode" },
            { "ORDDET", "Firma_id DocType OrderNumber StockCode Amount ExtraStock Price DueDate LineDiscount1 LineDiscount2 LineDiscount3 LineDiscount4 LineDiscount5 LineDiscount6 StorageUnit DeliveryDate OrderLineNumber ConditionCode" },
            { "PLA", "Firm_id Rep_id Name PPCPassWord WorkingType PPCType PrinterType NewCustomerInsert PenetrationFollowUp KMFollowUp KDVIncluded OpenInvoice WStockAppliable ShelfObtainAsked StockOrder CustomerOrder ExtraStockAsk ExtraStockEdit Discount1Ask Discount1Edit Discount2Ask Discount2Edit Discount3Ask Discount3Edit Discount4Ask Discount4Edit Discount5Ask Discount5Edit Discount6Ask Discount6Edit GeneralDiscount1Ask GeneralDiscount1Edit GeneralDiscount2Ask GeneralDiscount2Edit GeneralDiscount3Ask GeneralDiscount3Edit DueAsk DueEdit RemoteAccess ServerIP ConstantCondition RiskFollowUp TrustFollowUp CoverDiscount CoverLineDiscount InvoiceEdit DepartmentCode PriceEdit AmountCheck InvoiceNumber PaymentReceiptNumber WayBillNumber AskCondition StockParam GetPayment ExceptReturn OrderNumber OutRouteRead GroupConditionPolicy" },
            { "PLASTO", "Firm_id Rep_id RelationCode" },
            { "PRICELIST", "Firm_id PriceListCode StockCode Price1 Price2 Price3 Price4" },
            { "STOCKGROUP", "Firm_id ParentGroupCode StockGroupCode" },
            { "STOCKREM", "Firm_id StockCode Remainder PlakaNo" },
            { "FIRM", "Firm_id Firm ParentFirm_id" },
            { "REPVEH", "Firm_id Rep_id NumberPlate" },
            { "MIXPACK", "Firm_id PackageStockCode SubStockCode Amount Ratio ForInfo Price" },
            { "REPCUS", "Firm_id Rep_id CustomerCode" },
            { "BANK", "Firm_id BankCode BankName" },
            { "BANKBRANCH", "Firm_id BankCode BranchCode BranchName" },
            { "CUSTEQ", "Firm_id SerialCode StockCode EquipmentDate InputOutput Quantity CustomerCode" },
            { "CUSFILT", "CustomerCodeType CustomerCode StockCodeType StockCode" },
        };

        readonly ServiceFixture service;
        public SetDataTests(ServiceFixture service) { this.service = service; }

        /// <summary>
        /// One theory case per key of Parameters, fed to OneRowLandsInItsColumns through
        /// MemberData.
        /// </summary>
        public static IEnumerable<object[]> Functions() => Parameters.Keys.Select(f => new object[] { f });

        string SetData(int firm, string function, string data) =>
            service.Soap("SetData", ("Firma_ID", firm), ("FunctionName", function), ("Data", data));

        /// <summary>
        /// Success shows as a Data element holding OK somewhere in the answer text.
        /// </summary>
        static void AssertOk(string answer) => Assert.Contains("<Data>OK</Data>", answer);

        [Theory]
        [MemberData(nameof(Functions))]
        public void OneRowLandsInItsColumns(string function)
        {
            string[] columns = Parameters[function].Split(' ');
            // A first name beginning with "Firm" covers both the Firm_id and Firma_id spellings.
            // That column is left out of the DataSet because the firm goes in Firma_ID. CUSFILT
            // has no firm column, so it sends every column.
            bool hasFirm = columns[0].StartsWith("Firm");
            string[] data = columns.Skip(hasFirm ? 1 : 0).ToArray();
            // Each function's firm id comes from its position among the keys, starting at 100,
            // which keeps the theory's rows apart in the shared database.
            int firm = 100 + Parameters.Keys.ToList().IndexOf(function);
            // Values are 1-based positions as text. For BANK, BankCode gets "1" and BankName gets
            // "2".
            string[] values = data.Select((c, i) => (i + 1).ToString()).ToArray();

            AssertOk(SetData(firm, function, ServiceFixture.DataSetXml(data.Length, values)));

            // For CUSFILT the whole table is read, so its single-row check holds only while no
            // other test writes to that table.
            DataTable rows = service.Query("SELECT * FROM tbl_" + function + (hasFirm ? " WHERE " + columns[0] + " = " + firm : ""));
            Assert.Single(rows.Rows);
            if (hasFirm) Assert.Equal(firm, Convert.ToInt32(rows.Rows[0][columns[0]]));
            for (int i = 0; i < data.Length; i++)
                Assert.True(i + 1 == Convert.ToDouble(rows.Rows[0][data[i]], CultureInfo.InvariantCulture), function + "." + data[i] + " = " + rows.Rows[0][data[i]]);
        }

        [Fact]
        public void SecondSetDataReplacesThatFirmsRowsOnly()
        {
            // Firm 201 sends two banks, firm 202 sends one, then firm 201 sends again. Only A3
            // should remain for 201, while 202 keeps B1.
            AssertOk(SetData(201, "BANK", ServiceFixture.DataSetXml(2, new[] { "A1", "First" }, new[] { "A2", "Second" })));
            AssertOk(SetData(202, "BANK", ServiceFixture.DataSetXml(2, new[] { "B1", "Other" })));
            AssertOk(SetData(201, "BANK", ServiceFixture.DataSetXml(2, new[] { "A3", "Third" })));

            Assert.Equal(new[] { "A3" }, Codes("SELECT BankCode FROM tbl_BANK WHERE Firm_id = 201"));
            Assert.Equal(new[] { "B1" }, Codes("SELECT BankCode FROM tbl_BANK WHERE Firm_id = 202"));
        }

        /// <summary>
        /// Takes the first column of each row as text and sorts it, so the checks do not depend on
        /// the order rows are stored.
        /// </summary>
        string[] Codes(string sql) => service.Query(sql).Rows.Cast<DataRow>().Select(r => r[0].ToString()).OrderBy(c => c).ToArray();

        [Fact]
        public void FailingRowRollsBackTheWholeBatch()
        {
            // A good first load stores S1. The next batch's second row has "seven" where Remainder
            // expects a number.
            AssertOk(SetData(211, "STOCKREM", ServiceFixture.DataSetXml(3, new[] { "S1", "5", "P1" })));

            string answer = SetData(211, "STOCKREM", ServiceFixture.DataSetXml(3, new[] { "S2", "6", "P2" }, new[] { "S3", "seven", "P3" }));

            // The error answer names the function. Nothing from the failed batch is kept, not even
            // the valid S2, and the earlier S1 stays.
            Assert.Contains("NETSIS WS SetData: STOCKREM", answer);
            Assert.DoesNotContain("<Data>OK</Data>", answer);
            Assert.Equal(new[] { "S1" }, Codes("SELECT StockCode FROM tbl_STOCKREM WHERE Firm_id = 211"));
        }

        [Fact]
        public void DataThatIsNotXmlAnswersNan()
        {
            // An Islem element holding NAN is the answer when the Data text cannot be read as XML.
            Assert.Contains("<Islem>NAN</Islem>", SetData(212, "BANK", "not xml at all"));
        }

        [Fact]
        public void SchemaThatNamesATypeOutsideTheAllowedOnesAnswersNan()
        {
            // Replaces C1's string type with a schema entry naming ArrayList through
            // msdata:DataType. The test expects a NAN answer and no stored bank for firm 214.
            string data = ServiceFixture.DataSetXml(2, new[] { "B1", "Bank One" })
                .Replace("name=\"C1\" type=\"xs:string\"", "name=\"C1\" msdata:DataType=\"System.Collections.ArrayList, mscorlib\" type=\"xs:anyType\"");

            Assert.Contains("<Islem>NAN</Islem>", SetData(214, "BANK", data));
            Assert.Empty(Codes("SELECT BankCode FROM tbl_BANK WHERE Firm_id = 214"));
        }

        [Fact]
        public void CustomerWithEmptyDueDateDiscountAndListPriceLandsWithZeros()
        {
            // These are 28 values for CUS's columns after Firm_id. By Parameters, index 9 is
            // DueDate, 10 is Discount and 25 is ListPrice, and those three are sent empty.
            string[] cus = Enumerable.Range(0, 28).Select(i => "c" + i).ToArray();
            cus[9] = cus[10] = cus[25] = "";

            AssertOk(SetData(215, "CUS", ServiceFixture.DataSetXml(28, cus)));

            DataRow row = service.Query("SELECT DueDate, Discount, ListPrice FROM tbl_CUS WHERE Firm_id = 215").Rows[0];
            // Those three empty fields are stored as zero instead of failing the row.
            Assert.Equal(new[] { 0.0, 0.0, 0.0 }, row.ItemArray.Select(v => Convert.ToDouble(v, CultureInfo.InvariantCulture)));
        }

        [Fact]
        public void FunctionThatIsNotConfiguredAnswersAnError()
        {
            // An unknown function answers an error that names it, and no OK.
            string answer = SetData(213, "NOSUCH", ServiceFixture.DataSetXml(2, new[] { "X1", "Name" }));
            Assert.Contains("NETSIS WS SetData: NOSUCH", answer);
            Assert.DoesNotContain("<Data>OK</Data>", answer);
        }

        [Fact]
        public void FilterSqlIsStoredAsTheDictionaryTranslatesIt()
        {
            // Kind S maps STOK_KODU and GRUP_KODU, and kind C maps CARI_KOD.
            service.Execute("INSERT INTO tbl_Dictionary (Kind, Word, Counterpart) VALUES ('S', 'STOK_KODU', 'StockCode'), ('S', 'GRUP_KODU', 'StockGroupCode'), ('C', 'CARI_KOD', 'CustomerCode')");
            // CONDET has 49 data columns, so FilterSQL is at index 47 and ExtraFilterSQL at 48.
            // CONADD has 11, with FilterSQL at index 10.
            var condet = Enumerable.Repeat("1", 49).ToArray();
            condet[47] = "STOK_KODU = 'A1' AND GRUP_KODU LIKE 'G%'";
            condet[48] = "stok_kodu <> 'B2'";
            var conadd = Enumerable.Repeat("1", 11).ToArray();
            conadd[10] = "CARI_KOD IN ('C1') AND GRUP_KODU = 'G'";

            AssertOk(SetData(221, "CONDET", ServiceFixture.DataSetXml(49, condet)));
            AssertOk(SetData(221, "CONADD", ServiceFixture.DataSetXml(11, conadd)));

            DataRow det = service.Query("SELECT FilterSQL, ExtraFilterSQL FROM tbl_CONDET WHERE Firm_id = 221").Rows[0];
            // CONDET's filters are translated with kind S words, ignoring case, so stok_kodu also
            // becomes StockCode. CONADD's filter takes only the kind C word, so its GRUP_KODU
            // stays as sent.
            Assert.Equal("StockCode = 'A1' AND StockGroupCode LIKE 'G%'", det["FilterSQL"]);
            Assert.Equal("StockCode <> 'B2'", det["ExtraFilterSQL"]);
            Assert.Equal("CustomerCode IN ('C1') AND GRUP_KODU = 'G'", service.Query("SELECT FilterSQL FROM tbl_CONADD WHERE Firm_id = 221").Rows[0][0]);
        }

        [Fact]
        public void PlastoWithNoRowsRelatesEveryStockToEveryRepresentative()
        {
            // Firm 232's representative and stock must not appear among firm 231's relations.
            service.Execute("INSERT INTO tbl_PLA (Firm_id, Rep_id) VALUES (231, 'R1'), (231, 'R2'), (232, 'R9')");
            service.Execute("INSERT INTO tbl_STOCK (Firm_id, StockCode) VALUES (231, 'K1'), (231, 'K2'), (231, 'K3'), (232, 'K9')");

            // An empty PLASTO DataSet makes firm 231 relate each of its representatives to each of
            // its stocks: 2 × 3 = 6 rows, with the stock code as RelationCode.
            AssertOk(SetData(231, "PLASTO", ServiceFixture.DataSetXml(2)));

            // In SQLite, || joins strings, giving one sortable "rep stock" string per pair.
            Assert.Equal(new[] { "R1 K1", "R1 K2", "R1 K3", "R2 K1", "R2 K2", "R2 K3" },
                Codes("SELECT Rep_id || ' ' || RelationCode FROM tbl_PLASTO WHERE Firm_id = 231"));
        }
    }
}
