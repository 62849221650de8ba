-- NetsisEntegrasyon database: configuration, the tables and procedures of SetData's functions,
-- and the packets that Notify, GetData and SetResult hand to the ERP. T-SQL, run batch by batch at GO.

-- Procedures of each SetData function (FunctionCode)
CREATE TABLE tbl_FunctionCode (FunctionName nvarchar(50) PRIMARY KEY, InsertProcedure nvarchar(128), DeleteProcedure nvarchar(128), ProcessProcedure nvarchar(128))
GO
-- Procedures that run after a SetData function, with @Firm_id, @FunctionName and @Result (FunctionCode.AfterAction)
CREATE TABLE tbl_FunctionAfterAction (FunctionName nvarchar(50), ProcedureName nvarchar(128), ActionOrder int)
GO
-- DataSet, tables and procedures of each GetData function (FunctionCodeM2N)
CREATE TABLE tbl_FunctionCodeM2N (FunctionName nvarchar(50) PRIMARY KEY, DataSetName nvarchar(128), DataTableName nvarchar(128), DataTableName1 nvarchar(128), DataTableName2 nvarchar(128), ProcessProcedure nvarchar(128), ProcessProcedure1 nvarchar(128), ProcessProcedure2 nvarchar(128))
GO
-- Words of the ERP's filter SQL and their counterparts here; Kind S: stock, C: customer (Dictionary)
CREATE TABLE tbl_Dictionary (Kind nvarchar(1), Word nvarchar(128), Counterpart nvarchar(128))
GO
-- SetData CUS
CREATE TABLE tbl_CUS (Firm_id int, CustomerCode nvarchar(255), CustomerName nvarchar(255), TaxOffice nvarchar(255), TaxNumber nvarchar(255), CustomerGroup nvarchar(255), AccountManagement nvarchar(255), AgeingDueDate nvarchar(255), isNew nvarchar(255), PaymentType nvarchar(255), DueDate int, Discount decimal(18,4), AddressCode nvarchar(255), Address nvarchar(255), County nvarchar(255), City nvarchar(255), ZipCode nvarchar(255), AddressType nvarchar(255), CustomerNote nvarchar(255), GroupCode nvarchar(255), Code1 nvarchar(255), Code2 nvarchar(255), Code3 nvarchar(255), Code4 nvarchar(255), Code5 nvarchar(255), Rep_id nvarchar(255), ListPrice decimal(18,4), PriceListCode nvarchar(255), Owner nvarchar(255))
GO
CREATE PROCEDURE sp_CUS_INSERT @Firm_id int, @CustomerCode nvarchar(255), @CustomerName nvarchar(255), @TaxOffice nvarchar(255), @TaxNumber nvarchar(255), @CustomerGroup nvarchar(255), @AccountManagement nvarchar(255), @AgeingDueDate nvarchar(255), @isNew nvarchar(255), @PaymentType nvarchar(255), @DueDate int, @Discount decimal(18,4), @AddressCode nvarchar(255), @Address nvarchar(255), @County nvarchar(255), @City nvarchar(255), @ZipCode nvarchar(255), @AddressType nvarchar(255), @CustomerNote nvarchar(255), @GroupCode nvarchar(255), @Code1 nvarchar(255), @Code2 nvarchar(255), @Code3 nvarchar(255), @Code4 nvarchar(255), @Code5 nvarchar(255), @Rep_id nvarchar(255), @ListPrice decimal(18,4), @PriceListCode nvarchar(255), @Owner nvarchar(255)
AS
BEGIN
    INSERT INTO tbl_CUS (Firm_id, CustomerCode, CustomerName, TaxOffice, TaxNumber, CustomerGroup, AccountManagement, AgeingDueDate, isNew, PaymentType, DueDate, Discount, AddressCode, Address, County, City, ZipCode, AddressType, CustomerNote, GroupCode, Code1, Code2, Code3, Code4, Code5, Rep_id, ListPrice, PriceListCode, Owner)
    VALUES (@Firm_id, @CustomerCode, @CustomerName, @TaxOffice, @TaxNumber, @CustomerGroup, @AccountManagement, @AgeingDueDate, @isNew, @PaymentType, @DueDate, @Discount, @AddressCode, @Address, @County, @City, @ZipCode, @AddressType, @CustomerNote, @GroupCode, @Code1, @Code2, @Code3, @Code4, @Code5, @Rep_id, @ListPrice, @PriceListCode, @Owner);
END
GO
CREATE PROCEDURE sp_CUS_DELETE @Firm_id int
AS
BEGIN
    DELETE FROM tbl_CUS WHERE Firm_id = @Firm_id;
END
GO
-- SetData CUSFCAP
CREATE TABLE tbl_CUSFCAP (Firm_id int, Caption1 nvarchar(255), Caption2 nvarchar(255), Caption3 nvarchar(255), Caption4 nvarchar(255), Caption5 nvarchar(255), Caption6 nvarchar(255), Caption7 nvarchar(255), Caption8 nvarchar(255), Caption9 nvarchar(255), Caption10 nvarchar(255), Caption11 nvarchar(255), Caption12 nvarchar(255), Caption13 nvarchar(255), Caption14 nvarchar(255), Caption15 nvarchar(255), Caption16 nvarchar(255))
GO
CREATE PROCEDURE sp_CUSFCAP_INSERT @Firm_id nvarchar(255), @Caption1 nvarchar(255), @Caption2 nvarchar(255), @Caption3 nvarchar(255), @Caption4 nvarchar(255), @Caption5 nvarchar(255), @Caption6 nvarchar(255), @Caption7 nvarchar(255), @Caption8 nvarchar(255), @Caption9 nvarchar(255), @Caption10 nvarchar(255), @Caption11 nvarchar(255), @Caption12 nvarchar(255), @Caption13 nvarchar(255), @Caption14 nvarchar(255), @Caption15 nvarchar(255), @Caption16 nvarchar(255)
AS
BEGIN
    INSERT INTO tbl_CUSFCAP (Firm_id, Caption1, Caption2, Caption3, Caption4, Caption5, Caption6, Caption7, Caption8, Caption9, Caption10, Caption11, Caption12, Caption13, Caption14, Caption15, Caption16)
    VALUES (@Firm_id, @Caption1, @Caption2, @Caption3, @Caption4, @Caption5, @Caption6, @Caption7, @Caption8, @Caption9, @Caption10, @Caption11, @Caption12, @Caption13, @Caption14, @Caption15, @Caption16);
END
GO
CREATE PROCEDURE sp_CUSFCAP_DELETE @Firm_id int
AS
BEGIN
    DELETE FROM tbl_CUSFCAP WHERE Firm_id = @Firm_id;
END
GO
-- SetData CUSFVAL
CREATE TABLE tbl_CUSFVAL (Firma_id int, Customer_Code nvarchar(255), Value1 nvarchar(255), Value2 nvarchar(255), Value3 nvarchar(255), Value4 nvarchar(255), Value5 nvarchar(255), Value6 nvarchar(255), Value7 nvarchar(255), Value8 nvarchar(255), Value9 bigint, Value10 bigint, Value11 bigint, Value12 bigint, Value13 bigint, Value14 bigint, Value15 bigint, Value16 bigint)
GO
CREATE PROCEDURE sp_CUSFVAL_INSERT @Firma_id nvarchar(255), @Customer_Code nvarchar(255), @Value1 nvarchar(255), @Value2 nvarchar(255), @Value3 nvarchar(255), @Value4 nvarchar(255), @Value5 nvarchar(255), @Value6 nvarchar(255), @Value7 nvarchar(255), @Value8 nvarchar(255), @Value9 bigint, @Value10 bigint, @Value11 bigint, @Value12 bigint, @Value13 bigint, @Value14 bigint, @Value15 bigint, @Value16 bigint
AS
BEGIN
    INSERT INTO tbl_CUSFVAL (Firma_id, Customer_Code, Value1, Value2, Value3, Value4, Value5, Value6, Value7, Value8, Value9, Value10, Value11, Value12, Value13, Value14, Value15, Value16)
    VALUES (@Firma_id, @Customer_Code, @Value1, @Value2, @Value3, @Value4, @Value5, @Value6, @Value7, @Value8, @Value9, @Value10, @Value11, @Value12, @Value13, @Value14, @Value15, @Value16);
END
GO
CREATE PROCEDURE sp_CUSFVAL_DELETE @Firm_id int
AS
BEGIN
    DELETE FROM tbl_CUSFVAL WHERE Firma_id = @Firm_id;
END
GO
-- SetData CUSINV
CREATE TABLE tbl_CUSINV (Firma_id int, InvoiceNumber nvarchar(255), NetsisInvoice_id bigint, CustomerCode nvarchar(255), InvoiceDate nvarchar(255), DueDate nvarchar(255), InvoiceTotal float, RemainderTotal float)
GO
CREATE PROCEDURE sp_CUSINV_INSERT @Firma_id nvarchar(255), @InvoiceNumber nvarchar(255), @NetsisInvoice_id bigint, @CustomerCode nvarchar(255), @InvoiceDate nvarchar(255), @DueDate nvarchar(255), @InvoiceTotal float, @RemainderTotal float
AS
BEGIN
    INSERT INTO tbl_CUSINV (Firma_id, InvoiceNumber, NetsisInvoice_id, CustomerCode, InvoiceDate, DueDate, InvoiceTotal, RemainderTotal)
    VALUES (@Firma_id, @InvoiceNumber, @NetsisInvoice_id, @CustomerCode, @InvoiceDate, @DueDate, @InvoiceTotal, @RemainderTotal);
END
GO
CREATE PROCEDURE sp_CUSINV_DELETE @Firm_id int
AS
BEGIN
    DELETE FROM tbl_CUSINV WHERE Firma_id = @Firm_id;
END
GO
-- SetData CUSVOUCH
CREATE TABLE tbl_CUSVOUCH (Firm_id int, VoucherNumber nvarchar(255), DueDate nvarchar(255), CustomerCode nvarchar(255), RealGiro nvarchar(255), RealDebtor nvarchar(255), Total float, PayedTotal float)
GO
CREATE PROCEDURE sp_CUSVOUCH_INSERT @Firm_id nvarchar(255), @VoucherNumber nvarchar(255), @DueDate nvarchar(255), @CustomerCode nvarchar(255), @RealGiro nvarchar(255), @RealDebtor nvarchar(255), @Total float, @PayedTotal float
AS
BEGIN
    INSERT INTO tbl_CUSVOUCH (Firm_id, VoucherNumber, DueDate, CustomerCode, RealGiro, RealDebtor, Total, PayedTotal)
    VALUES (@Firm_id, @VoucherNumber, @DueDate, @CustomerCode, @RealGiro, @RealDebtor, @Total, @PayedTotal);
END
GO
CREATE PROCEDURE sp_CUSVOUCH_DELETE @Firm_id int
AS
BEGIN
    DELETE FROM tbl_CUSVOUCH WHERE Firm_id = @Firm_id;
END
GO
-- SetData CONMAST
CREATE TABLE tbl_CONMAST (Firm_id int, ConditionTypeCode nvarchar(255), ConditionCode nvarchar(255), ConditionDescription nvarchar(255), ReportCode nvarchar(255))
GO
CREATE PROCEDURE sp_CONMAST_INSERT @Firm_id nvarchar(255), @ConditionTypeCode nvarchar(255), @ConditionCode nvarchar(255), @ConditionDescription nvarchar(255), @ReportCode nvarchar(255)
AS
BEGIN
    INSERT INTO tbl_CONMAST (Firm_id, ConditionTypeCode, ConditionCode, ConditionDescription, ReportCode)
    VALUES (@Firm_id, @ConditionTypeCode, @ConditionCode, @ConditionDescription, @ReportCode);
END
GO
CREATE PROCEDURE sp_CONMAST_DELETE @Firm_id int
AS
BEGIN
    DELETE FROM tbl_CONMAST WHERE Firm_id = @Firm_id;
END
GO
-- SetData CONGEN
CREATE TABLE tbl_CONGEN (Firm_id int, ConditionCode nvarchar(255), ConditionGroupCode nvarchar(255), Description nvarchar(255), StartDate nvarchar(255), StopDate nvarchar(255), DiscountRatio1 float, DiscountRatio2 float, DiscountRatio3 float, ListPrice bigint, Due bigint, CashDiscountRatio float, DelayCoefficient float, DueDays1 bigint, DueDays2 bigint, DueDays3 bigint, DueDays4 bigint, DueListPrice1 bigint, DueListPrice2 bigint, DueListPrice3 bigint, DueListPrice4 bigint, CommonDiscountType1 bigint, CommonDiscountType2 bigint, CommonDiscountType3 bigint, LineDiscountType1 bigint, LineDiscountType2 bigint, LineDiscountType3 bigint, LineDiscountType4 bigint, LineDiscountType5 bigint, LineDiscountType6 bigint, RangeDiscount nvarchar(255), AmountCost nvarchar(255), Value1 float, Value2 float, Value3 float, Value4 float, Value5 float, Value6 float, Discount1 float, Discount2 float, Discount3 float, Discount4 float, Discount5 float, Discount6 float, WhichDiscount bigint, Cancelled nvarchar(255), DueDate nvarchar(255), InterestRatio float, NonRiskDue bigint, PayCode nvarchar(255), DueDiscount nvarchar(255), DueBasedListPrice nvarchar(255))
GO
CREATE PROCEDURE sp_CONGEN_INSERT @Firm_id nvarchar(255), @ConditionCode nvarchar(255), @ConditionGroupCode nvarchar(255), @Description nvarchar(255), @StartDate nvarchar(255), @StopDate nvarchar(255), @DiscountRatio1 float, @DiscountRatio2 float, @DiscountRatio3 float, @ListPrice bigint, @Due bigint, @CashDiscountRatio float, @DelayCoefficient float, @DueDays1 bigint, @DueDays2 bigint, @DueDays3 bigint, @DueDays4 bigint, @DueListPrice1 bigint, @DueListPrice2 bigint, @DueListPrice3 bigint, @DueListPrice4 bigint, @CommonDiscountType1 bigint, @CommonDiscountType2 bigint, @CommonDiscountType3 bigint, @LineDiscountType1 bigint, @LineDiscountType2 bigint, @LineDiscountType3 bigint, @LineDiscountType4 bigint, @LineDiscountType5 bigint, @LineDiscountType6 bigint, @RangeDiscount nvarchar(255), @AmountCost nvarchar(255), @Value1 float, @Value2 float, @Value3 float, @Value4 float, @Value5 float, @Value6 float, @Discount1 float, @Discount2 float, @Discount3 float, @Discount4 float, @Discount5 float, @Discount6 float, @WhichDiscount bigint, @Cancelled nvarchar(255), @DueDate nvarchar(255), @InterestRatio float, @NonRiskDue bigint, @PayCode nvarchar(255), @DueDiscount nvarchar(255), @DueBasedListPrice nvarchar(255)
AS
BEGIN
    INSERT INTO tbl_CONGEN (Firm_id, ConditionCode, ConditionGroupCode, Description, StartDate, StopDate, DiscountRatio1, DiscountRatio2, DiscountRatio3, ListPrice, Due, CashDiscountRatio, DelayCoefficient, DueDays1, DueDays2, DueDays3, DueDays4, DueListPrice1, DueListPrice2, DueListPrice3, DueListPrice4, CommonDiscountType1, CommonDiscountType2, CommonDiscountType3, LineDiscountType1, LineDiscountType2, LineDiscountType3, LineDiscountType4, LineDiscountType5, LineDiscountType6, RangeDiscount, AmountCost, Value1, Value2, Value3, Value4, Value5, Value6, Discount1, Discount2, Discount3, Discount4, Discount5, Discount6, WhichDiscount, Cancelled, DueDate, InterestRatio, NonRiskDue, PayCode, DueDiscount, DueBasedListPrice)
    VALUES (@Firm_id, @ConditionCode, @ConditionGroupCode, @Description, @StartDate, @StopDate, @DiscountRatio1, @DiscountRatio2, @DiscountRatio3, @ListPrice, @Due, @CashDiscountRatio, @DelayCoefficient, @DueDays1, @DueDays2, @DueDays3, @DueDays4, @DueListPrice1, @DueListPrice2, @DueListPrice3, @DueListPrice4, @CommonDiscountType1, @CommonDiscountType2, @CommonDiscountType3, @LineDiscountType1, @LineDiscountType2, @LineDiscountType3, @LineDiscountType4, @LineDiscountType5, @LineDiscountType6, @RangeDiscount, @AmountCost, @Value1, @Value2, @Value3, @Value4, @Value5, @Value6, @Discount1, @Discount2, @Discount3, @Discount4, @Discount5, @Discount6, @WhichDiscount, @Cancelled, @DueDate, @InterestRatio, @NonRiskDue, @PayCode, @DueDiscount, @DueBasedListPrice);
END
GO
CREATE PROCEDURE sp_CONGEN_DELETE @Firm_id int
AS
BEGIN
    DELETE FROM tbl_CONGEN WHERE Firm_id = @Firm_id;
END
GO
-- SetData CONDET
CREATE TABLE tbl_CONDET (Firm_id int, ConditionCode nvarchar(255), StartDate nvarchar(255), StopDate nvarchar(255), StockCode nvarchar(255), ConditionGroupCode nvarchar(255), DueDay bigint, RatioAmount nvarchar(255), DueValue float, DiscountRatio2 float, DiscountRatio3 float, DiscountRatio4 float, DiscountRatio5 float, DiscountRatio6 float, ListPrice bigint, ExtraStockCode nvarchar(255), ExtraStockAmount1 float, ExtraStock1 float, ExtraStockAmount2 float, ExtraStock2 float, RangeDiscount nvarchar(255), AmountCost nvarchar(255), Value1 float, Value2 float, Value3 float, Value4 float, Value5 float, Value6 float, Discount1 float, Discount2 float, Discount3 float, Discount4 float, Discount5 float, Discount6 float, WhichDiscount bigint, Cancelled nvarchar(255), DueDate nvarchar(255), IncKeyNo bigint, CMAccountincluded nvarchar(255), GiroDiscountincluded nvarchar(255), CashDiscountRatio float, DelayCoefficient float, PriceListCode nvarchar(255), DueCode nvarchar(255), DueWhichDiscount nvarchar(255), ExtraStockDiscountIsGroup nvarchar(255), ProcessType nvarchar(255), UpdateDate nvarchar(255), FilterSQL nvarchar(4000), ExtraFilterSQL nvarchar(4000))
GO
CREATE PROCEDURE sp_CONDET_INSERT @Firm_id nvarchar(255), @ConditionCode nvarchar(255), @StartDate nvarchar(255), @StopDate nvarchar(255), @StockCode nvarchar(255), @ConditionGroupCode nvarchar(255), @DueDay bigint, @RatioAmount nvarchar(255), @DueValue float, @DiscountRatio2 float, @DiscountRatio3 float, @DiscountRatio4 float, @DiscountRatio5 float, @DiscountRatio6 float, @ListPrice bigint, @ExtraStockCode nvarchar(255), @ExtraStockAmount1 float, @ExtraStock1 float, @ExtraStockAmount2 float, @ExtraStock2 float, @RangeDiscount nvarchar(255), @AmountCost nvarchar(255), @Value1 float, @Value2 float, @Value3 float, @Value4 float, @Value5 float, @Value6 float, @Discount1 float, @Discount2 float, @Discount3 float, @Discount4 float, @Discount5 float, @Discount6 float, @WhichDiscount bigint, @Cancelled nvarchar(255), @DueDate nvarchar(255), @IncKeyNo bigint, @CMAccountincluded nvarchar(255), @GiroDiscountincluded nvarchar(255), @CashDiscountRatio float, @DelayCoefficient float, @PriceListCode nvarchar(255), @DueCode nvarchar(255), @DueWhichDiscount nvarchar(255), @ExtraStockDiscountIsGroup nvarchar(255), @ProcessType nvarchar(255), @UpdateDate nvarchar(255), @FilterSQL nvarchar(4000), @ExtraFilterSQL nvarchar(4000)
AS
BEGIN
    INSERT INTO tbl_CONDET (Firm_id, ConditionCode, StartDate, StopDate, StockCode, ConditionGroupCode, DueDay, RatioAmount, DueValue, DiscountRatio2, DiscountRatio3, DiscountRatio4, DiscountRatio5, DiscountRatio6, ListPrice, ExtraStockCode, ExtraStockAmount1, ExtraStock1, ExtraStockAmount2, ExtraStock2, RangeDiscount, AmountCost, Value1, Value2, Value3, Value4, Value5, Value6, Discount1, Discount2, Discount3, Discount4, Discount5, Discount6, WhichDiscount, Cancelled, DueDate, IncKeyNo, CMAccountincluded, GiroDiscountincluded, CashDiscountRatio, DelayCoefficient, PriceListCode, DueCode, DueWhichDiscount, ExtraStockDiscountIsGroup, ProcessType, UpdateDate, FilterSQL, ExtraFilterSQL)
    VALUES (@Firm_id, @ConditionCode, @StartDate, @StopDate, @StockCode, @ConditionGroupCode, @DueDay, @RatioAmount, @DueValue, @DiscountRatio2, @DiscountRatio3, @DiscountRatio4, @DiscountRatio5, @DiscountRatio6, @ListPrice, @ExtraStockCode, @ExtraStockAmount1, @ExtraStock1, @ExtraStockAmount2, @ExtraStock2, @RangeDiscount, @AmountCost, @Value1, @Value2, @Value3, @Value4, @Value5, @Value6, @Discount1, @Discount2, @Discount3, @Discount4, @Discount5, @Discount6, @WhichDiscount, @Cancelled, @DueDate, @IncKeyNo, @CMAccountincluded, @GiroDiscountincluded, @CashDiscountRatio, @DelayCoefficient, @PriceListCode, @DueCode, @DueWhichDiscount, @ExtraStockDiscountIsGroup, @ProcessType, @UpdateDate, @FilterSQL, @ExtraFilterSQL);
END
GO
CREATE PROCEDURE sp_CONDET_DELETE @Firm_id int
AS
BEGIN
    DELETE FROM tbl_CONDET WHERE Firm_id = @Firm_id;
END
GO
-- SetData CONDETSQL
CREATE TABLE tbl_CONDETSQL (Firm_id int, IncKeyNo bigint, StockSQL nvarchar(4000), ExtraStockSQL nvarchar(4000))
GO
CREATE PROCEDURE sp_CONDETSQL_INSERT @Firm_id nvarchar(255), @IncKeyNo bigint, @StockSQL nvarchar(4000), @ExtraStockSQL nvarchar(4000)
AS
BEGIN
    INSERT INTO tbl_CONDETSQL (Firm_id, IncKeyNo, StockSQL, ExtraStockSQL)
    VALUES (@Firm_id, @IncKeyNo, @StockSQL, @ExtraStockSQL);
END
GO
CREATE PROCEDURE sp_CONDETSQL_DELETE @Firm_id int
AS
BEGIN
    DELETE FROM tbl_CONDETSQL WHERE Firm_id = @Firm_id;
END
GO
-- SetData CONADD
CREATE TABLE tbl_CONADD (Firm_id int, CodeKind bigint, Code nvarchar(255), StartDate nvarchar(255), StopDate nvarchar(255), Description nvarchar(255), ConditionCode nvarchar(255), WhichData bigint, AdditionType bigint, DiscountTotalType bigint, UpdateDate nvarchar(255), FilterSQL nvarchar(4000))
GO
CREATE PROCEDURE sp_CONADD_INSERT @Firm_id nvarchar(255), @CodeKind bigint, @Code nvarchar(255), @StartDate nvarchar(255), @StopDate nvarchar(255), @Description nvarchar(255), @ConditionCode nvarchar(255), @WhichData bigint, @AdditionType bigint, @DiscountTotalType bigint, @UpdateDate nvarchar(255), @FilterSQL nvarchar(4000)
AS
BEGIN
    INSERT INTO tbl_CONADD (Firm_id, CodeKind, Code, StartDate, StopDate, Description, ConditionCode, WhichData, AdditionType, DiscountTotalType, UpdateDate, FilterSQL)
    VALUES (@Firm_id, @CodeKind, @Code, @StartDate, @StopDate, @Description, @ConditionCode, @WhichData, @AdditionType, @DiscountTotalType, @UpdateDate, @FilterSQL);
END
GO
CREATE PROCEDURE sp_CONADD_DELETE @Firm_id int
AS
BEGIN
    DELETE FROM tbl_CONADD WHERE Firm_id = @Firm_id;
END
GO
-- SetData CONADDSQL
CREATE TABLE tbl_CONADDSQL (Firm_id int, CodeKind bigint, Code nvarchar(255), StartDate nvarchar(255), ConditionCode nvarchar(255), CustomerRelationSQL nvarchar(4000))
GO
CREATE PROCEDURE sp_CONADDSQL_INSERT @Firm_id nvarchar(255), @CodeKind bigint, @Code nvarchar(255), @StartDate nvarchar(255), @ConditionCode nvarchar(255), @CustomerRelationSQL nvarchar(4000)
AS
BEGIN
    INSERT INTO tbl_CONADDSQL (Firm_id, CodeKind, Code, StartDate, ConditionCode, CustomerRelationSQL)
    VALUES (@Firm_id, @CodeKind, @Code, @StartDate, @ConditionCode, @CustomerRelationSQL);
END
GO
CREATE PROCEDURE sp_CONADDSQL_DELETE @Firm_id int
AS
BEGIN
    DELETE FROM tbl_CONADDSQL WHERE Firm_id = @Firm_id;
END
GO
-- SetData CONDUEMAST
CREATE TABLE tbl_CONDUEMAST (Firm_id int, DueCode nvarchar(255), DueDescription nvarchar(255))
GO
CREATE PROCEDURE sp_CONDUEMAST_INSERT @Firm_id nvarchar(255), @DueCode nvarchar(255), @DueDescription nvarchar(255)
AS
BEGIN
    INSERT INTO tbl_CONDUEMAST (Firm_id, DueCode, DueDescription)
    VALUES (@Firm_id, @DueCode, @DueDescription);
END
GO
CREATE PROCEDURE sp_CONDUEMAST_DELETE @Firm_id int
AS
BEGIN
    DELETE FROM tbl_CONDUEMAST WHERE Firm_id = @Firm_id;
END
GO
-- SetData CONDUEDAY
CREATE TABLE tbl_CONDUEDAY (Firm_id int, DueCode nvarchar(255), DueDay bigint, Discount float)
GO
CREATE PROCEDURE sp_CONDUEDAY_INSERT @Firm_id nvarchar(255), @DueCode nvarchar(255), @DueDay bigint, @Discount float
AS
BEGIN
    INSERT INTO tbl_CONDUEDAY (Firm_id, DueCode, DueDay, Discount)
    VALUES (@Firm_id, @DueCode, @DueDay, @Discount);
END
GO
CREATE PROCEDURE sp_CONDUEDAY_DELETE @Firm_id int
AS
BEGIN
    DELETE FROM tbl_CONDUEDAY WHERE Firm_id = @Firm_id;
END
GO
-- SetData STOCK
CREATE TABLE tbl_STOCK (Firm_id int, StockCode nvarchar(255), StockShortName nvarchar(255), StockLongName nvarchar(255), StockGroupCode nvarchar(255), ScreenOrder bigint, TaxRatio float, isRival bigint, isShelf bigint, UnitWeight float, StorageUnit1 nvarchar(255), StorageUnit2 nvarchar(255), StorageUnit3 nvarchar(255), Numerator1 float, Denominator1 float, Numerator2 float, Denominator2 float, Price1 float, Price2 float, Price3 float, Price4 float, GroupCode nvarchar(255), Code1 nvarchar(255), Code2 nvarchar(255), Code3 nvarchar(255), Code4 nvarchar(255), Code5 nvarchar(255), PriceCode nvarchar(255), PriceUnitID bigint)
GO
CREATE PROCEDURE sp_STOCK_INSERT @Firm_id nvarchar(255), @StockCode nvarchar(255), @StockShortName nvarchar(255), @StockLongName nvarchar(255), @StockGroupCode nvarchar(255), @ScreenOrder bigint, @TaxRatio float, @isRival bigint, @isShelf bigint, @UnitWeight float, @StorageUnit1 nvarchar(255), @StorageUnit2 nvarchar(255), @StorageUnit3 nvarchar(255), @Numerator1 float, @Denominator1 float, @Numerator2 float, @Denominator2 float, @Price1 float, @Price2 float, @Price3 float, @Price4 float, @GroupCode nvarchar(255), @Code1 nvarchar(255), @Code2 nvarchar(255), @Code3 nvarchar(255), @Code4 nvarchar(255), @Code5 nvarchar(255), @PriceCode nvarchar(255), @PriceUnitID bigint
AS
BEGIN
    INSERT INTO tbl_STOCK (Firm_id, StockCode, StockShortName, StockLongName, StockGroupCode, ScreenOrder, TaxRatio, isRival, isShelf, UnitWeight, StorageUnit1, StorageUnit2, StorageUnit3, Numerator1, Denominator1, Numerator2, Denominator2, Price1, Price2, Price3, Price4, GroupCode, Code1, Code2, Code3, Code4, Code5, PriceCode, PriceUnitID)
    VALUES (@Firm_id, @StockCode, @StockShortName, @StockLongName, @StockGroupCode, @ScreenOrder, @TaxRatio, @isRival, @isShelf, @UnitWeight, @StorageUnit1, @StorageUnit2, @StorageUnit3, @Numerator1, @Denominator1, @Numerator2, @Denominator2, @Price1, @Price2, @Price3, @Price4, @GroupCode, @Code1, @Code2, @Code3, @Code4, @Code5, @PriceCode, @PriceUnitID);
END
GO
CREATE PROCEDURE sp_STOCK_DELETE @Firm_id int
AS
BEGIN
    DELETE FROM tbl_STOCK WHERE Firm_id = @Firm_id;
END
GO
-- SetData CONTYPEMAST
CREATE TABLE tbl_CONTYPEMAST (Firm_id int, ConditionTypeCode nvarchar(255), Description nvarchar(255), Priority bigint, Ask nvarchar(255))
GO
CREATE PROCEDURE sp_CONTYPEMAST_INSERT @Firm_id nvarchar(255), @ConditionTypeCode nvarchar(255), @Description nvarchar(255), @Priority bigint, @Ask nvarchar(255)
AS
BEGIN
    INSERT INTO tbl_CONTYPEMAST (Firm_id, ConditionTypeCode, Description, Priority, Ask)
    VALUES (@Firm_id, @ConditionTypeCode, @Description, @Priority, @Ask);
END
GO
CREATE PROCEDURE sp_CONTYPEMAST_DELETE @Firm_id int
AS
BEGIN
    DELETE FROM tbl_CONTYPEMAST WHERE Firm_id = @Firm_id;
END
GO
-- SetData CUSCON
CREATE TABLE tbl_CUSCON (Firm_id int, CustomerCode nvarchar(255), ConditionCode nvarchar(255), isDefault bigint)
GO
CREATE PROCEDURE sp_CUSCON_INSERT @Firm_id nvarchar(255), @CustomerCode nvarchar(255), @ConditionCode nvarchar(255), @isDefault bigint
AS
BEGIN
    INSERT INTO tbl_CUSCON (Firm_id, CustomerCode, ConditionCode, isDefault)
    VALUES (@Firm_id, @CustomerCode, @ConditionCode, @isDefault);
END
GO
CREATE PROCEDURE sp_CUSCON_DELETE @Firm_id int
AS
BEGIN
    DELETE FROM tbl_CUSCON WHERE Firm_id = @Firm_id;
END
GO
-- SetData CUSRISK
CREATE TABLE tbl_CUSRISK (Firm_id int, CustomerCode nvarchar(255), Guarantee float, CurrentRemainder float, VoucherRealRisk float, VoucherGiroRisk float, ChequeRealRisk float, ChequeGiroRisk float, WayBillRisk float, OrderRisk float)
GO
CREATE PROCEDURE sp_CUSRISK_INSERT @Firm_id nvarchar(255), @CustomerCode nvarchar(255), @Guarantee float, @CurrentRemainder float, @VoucherRealRisk float, @VoucherGiroRisk float, @ChequeRealRisk float, @ChequeGiroRisk float, @WayBillRisk float, @OrderRisk float
AS
BEGIN
    INSERT INTO tbl_CUSRISK (Firm_id, CustomerCode, Guarantee, CurrentRemainder, VoucherRealRisk, VoucherGiroRisk, ChequeRealRisk, ChequeGiroRisk, WayBillRisk, OrderRisk)
    VALUES (@Firm_id, @CustomerCode, @Guarantee, @CurrentRemainder, @VoucherRealRisk, @VoucherGiroRisk, @ChequeRealRisk, @ChequeGiroRisk, @WayBillRisk, @OrderRisk);
END
GO
CREATE PROCEDURE sp_CUSRISK_DELETE @Firm_id int
AS
BEGIN
    DELETE FROM tbl_CUSRISK WHERE Firm_id = @Firm_id;
END
GO
-- SetData CUSRISKDEF
CREATE TABLE tbl_CUSRISKDEF (Firm_id int, CustomerCode nvarchar(255), RiskGroup nvarchar(255), OrderRiskControl float, WayBillRiskControl float, InvoiceRiskControl float, RiskLimit float, Guarantee float, GuaranteeRatio float, VoucherRealRiskRatio float, VoucherGiroRiskRatio float, ChequeRealRiskRatio float, ChequeGiroRiskRatio float, WayBillRiskRatio float, OrderRiskRatio float)
GO
CREATE PROCEDURE sp_CUSRISKDEF_INSERT @Firm_id nvarchar(255), @CustomerCode nvarchar(255), @RiskGroup nvarchar(255), @OrderRiskControl float, @WayBillRiskControl float, @InvoiceRiskControl float, @RiskLimit float, @Guarantee float, @GuaranteeRatio float, @VoucherRealRiskRatio float, @VoucherGiroRiskRatio float, @ChequeRealRiskRatio float, @ChequeGiroRiskRatio float, @WayBillRiskRatio float, @OrderRiskRatio float
AS
BEGIN
    INSERT INTO tbl_CUSRISKDEF (Firm_id, CustomerCode, RiskGroup, OrderRiskControl, WayBillRiskControl, InvoiceRiskControl, RiskLimit, Guarantee, GuaranteeRatio, VoucherRealRiskRatio, VoucherGiroRiskRatio, ChequeRealRiskRatio, ChequeGiroRiskRatio, WayBillRiskRatio, OrderRiskRatio)
    VALUES (@Firm_id, @CustomerCode, @RiskGroup, @OrderRiskControl, @WayBillRiskControl, @InvoiceRiskControl, @RiskLimit, @Guarantee, @GuaranteeRatio, @VoucherRealRiskRatio, @VoucherGiroRiskRatio, @ChequeRealRiskRatio, @ChequeGiroRiskRatio, @WayBillRiskRatio, @OrderRiskRatio);
END
GO
CREATE PROCEDURE sp_CUSRISKDEF_DELETE @Firm_id int
AS
BEGIN
    DELETE FROM tbl_CUSRISKDEF WHERE Firm_id = @Firm_id;
END
GO
-- SetData REASON
CREATE TABLE tbl_REASON (Firm_id int, Reason_id bigint, Reason nvarchar(255))
GO
CREATE PROCEDURE sp_REASON_INSERT @Firm_id nvarchar(255), @Reason_id bigint, @Reason nvarchar(255)
AS
BEGIN
    INSERT INTO tbl_REASON (Firm_id, Reason_id, Reason)
    VALUES (@Firm_id, @Reason_id, @Reason);
END
GO
CREATE PROCEDURE sp_REASON_DELETE @Firm_id int
AS
BEGIN
    DELETE FROM tbl_REASON WHERE Firm_id = @Firm_id;
END
GO
-- SetData ROUTE
CREATE TABLE tbl_ROUTE (Firma_id int, Rep_id nvarchar(255), RouteDate nvarchar(255), VisitOrder bigint, AddressCode nvarchar(255))
GO
CREATE PROCEDURE sp_ROUTE_INSERT @Firma_id nvarchar(255), @Rep_id nvarchar(255), @RouteDate nvarchar(255), @VisitOrder bigint, @AddressCode nvarchar(255)
AS
BEGIN
    INSERT INTO tbl_ROUTE (Firma_id, Rep_id, RouteDate, VisitOrder, AddressCode)
    VALUES (@Firma_id, @Rep_id, @RouteDate, @VisitOrder, @AddressCode);
END
GO
CREATE PROCEDURE sp_ROUTE_DELETE @Firm_id int
AS
BEGIN
    DELETE FROM tbl_ROUTE WHERE Firma_id = @Firm_id;
END
GO
-- SetData ORD
CREATE TABLE tbl_ORD (Firm_id int, DocType nvarchar(255), CustomerCode nvarchar(255), AddressCode nvarchar(255), VisitCustomerCode nvarchar(255), OrderNumber nvarchar(255), OrderDate nvarchar(255), DueDate nvarchar(255), GeneralDiscount1 float, GeneralDiscount2 float, GeneralDiscount3 float, PaymentType nvarchar(255), DeliveryDate nvarchar(255), ConditionCode nvarchar(255), OrderNote nvarchar(255), StoreCode bigint)
GO
CREATE PROCEDURE sp_ORD_INSERT @Firm_id nvarchar(255), @DocType nvarchar(255), @CustomerCode nvarchar(255), @AddressCode nvarchar(255), @VisitCustomerCode nvarchar(255), @OrderNumber nvarchar(255), @OrderDate nvarchar(255), @DueDate nvarchar(255), @GeneralDiscount1 float, @GeneralDiscount2 float, @GeneralDiscount3 float, @PaymentType nvarchar(255), @DeliveryDate nvarchar(255), @ConditionCode nvarchar(255), @OrderNote nvarchar(255), @StoreCode bigint
AS
BEGIN
    INSERT INTO tbl_ORD (Firm_id, DocType, CustomerCode, AddressCode, VisitCustomerCode, OrderNumber, OrderDate, DueDate, GeneralDiscount1, GeneralDiscount2, GeneralDiscount3, PaymentType, DeliveryDate, ConditionCode, OrderNote, StoreCode)
    VALUES (@Firm_id, @DocType, @CustomerCode, @AddressCode, @VisitCustomerCode, @OrderNumber, @OrderDate, @DueDate, @GeneralDiscount1, @GeneralDiscount2, @GeneralDiscount3, @PaymentType, @DeliveryDate, @ConditionCode, @OrderNote, @StoreCode);
END
GO
CREATE PROCEDURE sp_ORD_DELETE @Firm_id int
AS
BEGIN
    DELETE FROM tbl_ORD WHERE Firm_id = @Firm_id;
END
GO
-- SetData ORDDET
CREATE TABLE tbl_ORDDET (Firma_id int, DocType nvarchar(255), OrderNumber nvarchar(255), StockCode nvarchar(255), Amount float, ExtraStock float, Price float, DueDate nvarchar(255), LineDiscount1 float, LineDiscount2 float, LineDiscount3 float, LineDiscount4 float, LineDiscount5 float, LineDiscount6 float, StorageUnit nvarchar(255), DeliveryDate nvarchar(255), OrderLineNumber bigint, ConditionCode nvarchar(255))
GO
CREATE PROCEDURE sp_ORDDET_INSERT @Firma_id nvarchar(255), @DocType nvarchar(255), @OrderNumber nvarchar(255), @StockCode nvarchar(255), @Amount float, @ExtraStock float, @Price float, @DueDate nvarchar(255), @LineDiscount1 float, @LineDiscount2 float, @LineDiscount3 float, @LineDiscount4 float, @LineDiscount5 float, @LineDiscount6 float, @StorageUnit nvarchar(255), @DeliveryDate nvarchar(255), @OrderLineNumber bigint, @ConditionCode nvarchar(255)
AS
BEGIN
    INSERT INTO tbl_ORDDET (Firma_id, DocType, OrderNumber, StockCode, Amount, ExtraStock, Price, DueDate, LineDiscount1, LineDiscount2, LineDiscount3, LineDiscount4, LineDiscount5, LineDiscount6, StorageUnit, DeliveryDate, OrderLineNumber, ConditionCode)
    VALUES (@Firma_id, @DocType, @OrderNumber, @StockCode, @Amount, @ExtraStock, @Price, @DueDate, @LineDiscount1, @LineDiscount2, @LineDiscount3, @LineDiscount4, @LineDiscount5, @LineDiscount6, @StorageUnit, @DeliveryDate, @OrderLineNumber, @ConditionCode);
END
GO
CREATE PROCEDURE sp_ORDDET_DELETE @Firm_id int
AS
BEGIN
    DELETE FROM tbl_ORDDET WHERE Firma_id = @Firm_id;
END
GO
-- SetData PLA
CREATE TABLE tbl_PLA (Firm_id int, Rep_id nvarchar(255), Name nvarchar(255), PPCPassWord nvarchar(255), WorkingType nvarchar(255), PPCType bigint, PrinterType bigint, NewCustomerInsert bigint, PenetrationFollowUp bigint, KMFollowUp bigint, KDVIncluded bigint, OpenInvoice bigint, WStockAppliable bigint, ShelfObtainAsked bigint, StockOrder nvarchar(255), CustomerOrder nvarchar(255), ExtraStockAsk bigint, ExtraStockEdit bigint, Discount1Ask bigint, Discount1Edit bigint, Discount2Ask bigint, Discount2Edit bigint, Discount3Ask bigint, Discount3Edit bigint, Discount4Ask bigint, Discount4Edit bigint, Discount5Ask bigint, Discount5Edit bigint, Discount6Ask bigint, Discount6Edit bigint, GeneralDiscount1Ask bigint, GeneralDiscount1Edit bigint, GeneralDiscount2Ask bigint, GeneralDiscount2Edit bigint, GeneralDiscount3Ask bigint, GeneralDiscount3Edit bigint, DueAsk bigint, DueEdit bigint, RemoteAccess nvarchar(255), ServerIP nvarchar(255), ConstantCondition bigint, RiskFollowUp bigint, TrustFollowUp bigint, CoverDiscount bigint, CoverLineDiscount bigint, InvoiceEdit bigint, DepartmentCode nvarchar(255), PriceEdit bigint, AmountCheck bigint, InvoiceNumber nvarchar(255), PaymentReceiptNumber nvarchar(255), WayBillNumber nvarchar(255), AskCondition bigint, StockParam bigint, GetPayment bigint, ExceptReturn bigint, OrderNumber nvarchar(255), OutRouteRead bigint, GroupConditionPolicy nvarchar(255))
GO
CREATE PROCEDURE sp_PLA_INSERT @Firm_id nvarchar(255), @Rep_id nvarchar(255), @Name nvarchar(255), @PPCPassWord nvarchar(255), @WorkingType nvarchar(255), @PPCType bigint, @PrinterType bigint, @NewCustomerInsert bigint, @PenetrationFollowUp bigint, @KMFollowUp bigint, @KDVIncluded bigint, @OpenInvoice bigint, @WStockAppliable bigint, @ShelfObtainAsked bigint, @StockOrder nvarchar(255), @CustomerOrder nvarchar(255), @ExtraStockAsk bigint, @ExtraStockEdit bigint, @Discount1Ask bigint, @Discount1Edit bigint, @Discount2Ask bigint, @Discount2Edit bigint, @Discount3Ask bigint, @Discount3Edit bigint, @Discount4Ask bigint, @Discount4Edit bigint, @Discount5Ask bigint, @Discount5Edit bigint, @Discount6Ask bigint, @Discount6Edit bigint, @GeneralDiscount1Ask bigint, @GeneralDiscount1Edit bigint, @GeneralDiscount2Ask bigint, @GeneralDiscount2Edit bigint, @GeneralDiscount3Ask bigint, @GeneralDiscount3Edit bigint, @DueAsk bigint, @DueEdit bigint, @RemoteAccess nvarchar(255), @ServerIP nvarchar(255), @ConstantCondition bigint, @RiskFollowUp bigint, @TrustFollowUp bigint, @CoverDiscount bigint, @CoverLineDiscount bigint, @InvoiceEdit bigint, @DepartmentCode nvarchar(255), @PriceEdit bigint, @AmountCheck bigint, @InvoiceNumber nvarchar(255), @PaymentReceiptNumber nvarchar(255), @WayBillNumber nvarchar(255), @AskCondition bigint, @StockParam bigint, @GetPayment bigint, @ExceptReturn bigint, @OrderNumber nvarchar(255), @OutRouteRead bigint, @GroupConditionPolicy nvarchar(255)
AS
BEGIN
    INSERT INTO tbl_PLA (Firm_id, Rep_id, Name, PPCPassWord, WorkingType, PPCType, PrinterType, NewCustomerInsert, PenetrationFollowUp, KMFollowUp, KDVIncluded, OpenInvoice, WStockAppliable, ShelfObtainAsked, StockOrder, CustomerOrder, ExtraStockAsk, ExtraStockEdit, Discount1Ask, Discount1Edit, Discount2Ask, Discount2Edit, Discount3Ask, Discount3Edit, Discount4Ask, Discount4Edit, Discount5Ask, Discount5Edit, Discount6Ask, Discount6Edit, GeneralDiscount1Ask, GeneralDiscount1Edit, GeneralDiscount2Ask, GeneralDiscount2Edit, GeneralDiscount3Ask, GeneralDiscount3Edit, DueAsk, DueEdit, RemoteAccess, ServerIP, ConstantCondition, RiskFollowUp, TrustFollowUp, CoverDiscount, CoverLineDiscount, InvoiceEdit, DepartmentCode, PriceEdit, AmountCheck, InvoiceNumber, PaymentReceiptNumber, WayBillNumber, AskCondition, StockParam, GetPayment, ExceptReturn, OrderNumber, OutRouteRead, GroupConditionPolicy)
    VALUES (@Firm_id, @Rep_id, @Name, @PPCPassWord, @WorkingType, @PPCType, @PrinterType, @NewCustomerInsert, @PenetrationFollowUp, @KMFollowUp, @KDVIncluded, @OpenInvoice, @WStockAppliable, @ShelfObtainAsked, @StockOrder, @CustomerOrder, @ExtraStockAsk, @ExtraStockEdit, @Discount1Ask, @Discount1Edit, @Discount2Ask, @Discount2Edit, @Discount3Ask, @Discount3Edit, @Discount4Ask, @Discount4Edit, @Discount5Ask, @Discount5Edit, @Discount6Ask, @Discount6Edit, @GeneralDiscount1Ask, @GeneralDiscount1Edit, @GeneralDiscount2Ask, @GeneralDiscount2Edit, @GeneralDiscount3Ask, @GeneralDiscount3Edit, @DueAsk, @DueEdit, @RemoteAccess, @ServerIP, @ConstantCondition, @RiskFollowUp, @TrustFollowUp, @CoverDiscount, @CoverLineDiscount, @InvoiceEdit, @DepartmentCode, @PriceEdit, @AmountCheck, @InvoiceNumber, @PaymentReceiptNumber, @WayBillNumber, @AskCondition, @StockParam, @GetPayment, @ExceptReturn, @OrderNumber, @OutRouteRead, @GroupConditionPolicy);
END
GO
CREATE PROCEDURE sp_PLA_DELETE @Firm_id int
AS
BEGIN
    DELETE FROM tbl_PLA WHERE Firm_id = @Firm_id;
END
GO
-- SetData PLASTO
CREATE TABLE tbl_PLASTO (Firm_id int, Rep_id nvarchar(255), RelationCode nvarchar(255))
GO
CREATE PROCEDURE sp_PLASTO_INSERT @Firm_id nvarchar(255), @Rep_id nvarchar(255), @RelationCode nvarchar(255)
AS
BEGIN
    INSERT INTO tbl_PLASTO (Firm_id, Rep_id, RelationCode)
    VALUES (@Firm_id, @Rep_id, @RelationCode);
END
GO
CREATE PROCEDURE sp_PLASTO_DELETE @Firm_id int
AS
BEGIN
    DELETE FROM tbl_PLASTO WHERE Firm_id = @Firm_id;
END
GO
-- SetData PRICELIST
CREATE TABLE tbl_PRICELIST (Firm_id int, PriceListCode nvarchar(255), StockCode nvarchar(255), Price1 float, Price2 float, Price3 float, Price4 float)
GO
CREATE PROCEDURE sp_PRICELIST_INSERT @Firm_id nvarchar(255), @PriceListCode nvarchar(255), @StockCode nvarchar(255), @Price1 float, @Price2 float, @Price3 float, @Price4 float
AS
BEGIN
    INSERT INTO tbl_PRICELIST (Firm_id, PriceListCode, StockCode, Price1, Price2, Price3, Price4)
    VALUES (@Firm_id, @PriceListCode, @StockCode, @Price1, @Price2, @Price3, @Price4);
END
GO
CREATE PROCEDURE sp_PRICELIST_DELETE @Firm_id int
AS
BEGIN
    DELETE FROM tbl_PRICELIST WHERE Firm_id = @Firm_id;
END
GO
-- SetData STOCKGROUP
CREATE TABLE tbl_STOCKGROUP (Firm_id int, ParentGroupCode nvarchar(255), StockGroupCode nvarchar(255))
GO
CREATE PROCEDURE sp_STOCKGROUP_INSERT @Firm_id nvarchar(255), @ParentGroupCode nvarchar(255), @StockGroupCode nvarchar(255)
AS
BEGIN
    INSERT INTO tbl_STOCKGROUP (Firm_id, ParentGroupCode, StockGroupCode)
    VALUES (@Firm_id, @ParentGroupCode, @StockGroupCode);
END
GO
CREATE PROCEDURE sp_STOCKGROUP_DELETE @Firm_id int
AS
BEGIN
    DELETE FROM tbl_STOCKGROUP WHERE Firm_id = @Firm_id;
END
GO
-- SetData STOCKREM
CREATE TABLE tbl_STOCKREM (Firm_id int, StockCode nvarchar(255), Remainder float, PlakaNo nvarchar(255))
GO
CREATE PROCEDURE sp_STOCKREM_INSERT @Firm_id nvarchar(255), @StockCode nvarchar(255), @Remainder float, @PlakaNo nvarchar(255)
AS
BEGIN
    INSERT INTO tbl_STOCKREM (Firm_id, StockCode, Remainder, PlakaNo)
    VALUES (@Firm_id, @StockCode, @Remainder, @PlakaNo);
END
GO
CREATE PROCEDURE sp_STOCKREM_DELETE @Firm_id int
AS
BEGIN
    DELETE FROM tbl_STOCKREM WHERE Firm_id = @Firm_id;
END
GO
-- SetData FIRM
CREATE TABLE tbl_FIRM (Firm_id int, Firm nvarchar(255), ParentFirm_id bigint)
GO
CREATE PROCEDURE sp_FIRM_INSERT @Firm_id nvarchar(255), @Firm nvarchar(255), @ParentFirm_id bigint
AS
BEGIN
    INSERT INTO tbl_FIRM (Firm_id, Firm, ParentFirm_id)
    VALUES (@Firm_id, @Firm, @ParentFirm_id);
END
GO
CREATE PROCEDURE sp_FIRM_DELETE @Firm_id int
AS
BEGIN
    DELETE FROM tbl_FIRM WHERE Firm_id = @Firm_id;
END
GO
-- SetData REPVEH
CREATE TABLE tbl_REPVEH (Firm_id int, Rep_id nvarchar(255), NumberPlate nvarchar(255))
GO
CREATE PROCEDURE sp_REPVEH_INSERT @Firm_id nvarchar(255), @Rep_id nvarchar(255), @NumberPlate nvarchar(255)
AS
BEGIN
    INSERT INTO tbl_REPVEH (Firm_id, Rep_id, NumberPlate)
    VALUES (@Firm_id, @Rep_id, @NumberPlate);
END
GO
CREATE PROCEDURE sp_REPVEH_DELETE @Firm_id int
AS
BEGIN
    DELETE FROM tbl_REPVEH WHERE Firm_id = @Firm_id;
END
GO
-- SetData MIXPACK
CREATE TABLE tbl_MIXPACK (Firm_id int, PackageStockCode nvarchar(255), SubStockCode nvarchar(255), Amount float, Ratio float, ForInfo nvarchar(255), Price float)
GO
CREATE PROCEDURE sp_MIXPACK_INSERT @Firm_id nvarchar(255), @PackageStockCode nvarchar(255), @SubStockCode nvarchar(255), @Amount float, @Ratio float, @ForInfo nvarchar(255), @Price float
AS
BEGIN
    INSERT INTO tbl_MIXPACK (Firm_id, PackageStockCode, SubStockCode, Amount, Ratio, ForInfo, Price)
    VALUES (@Firm_id, @PackageStockCode, @SubStockCode, @Amount, @Ratio, @ForInfo, @Price);
END
GO
CREATE PROCEDURE sp_MIXPACK_DELETE @Firm_id int
AS
BEGIN
    DELETE FROM tbl_MIXPACK WHERE Firm_id = @Firm_id;
END
GO
-- SetData REPCUS
CREATE TABLE tbl_REPCUS (Firm_id int, Rep_id nvarchar(255), CustomerCode nvarchar(255))
GO
CREATE PROCEDURE sp_REPCUS_INSERT @Firm_id nvarchar(255), @Rep_id nvarchar(255), @CustomerCode nvarchar(255)
AS
BEGIN
    INSERT INTO tbl_REPCUS (Firm_id, Rep_id, CustomerCode)
    VALUES (@Firm_id, @Rep_id, @CustomerCode);
END
GO
CREATE PROCEDURE sp_REPCUS_DELETE @Firm_id int
AS
BEGIN
    DELETE FROM tbl_REPCUS WHERE Firm_id = @Firm_id;
END
GO
-- SetData BANK
CREATE TABLE tbl_BANK (Firm_id int, BankCode nvarchar(255), BankName nvarchar(255))
GO
CREATE PROCEDURE sp_BANK_INSERT @Firm_id nvarchar(255), @BankCode nvarchar(255), @BankName nvarchar(255)
AS
BEGIN
    INSERT INTO tbl_BANK (Firm_id, BankCode, BankName)
    VALUES (@Firm_id, @BankCode, @BankName);
END
GO
CREATE PROCEDURE sp_BANK_DELETE @Firm_id int
AS
BEGIN
    DELETE FROM tbl_BANK WHERE Firm_id = @Firm_id;
END
GO
-- SetData BANKBRANCH
CREATE TABLE tbl_BANKBRANCH (Firm_id int, BankCode nvarchar(255), BranchCode nvarchar(255), BranchName nvarchar(255))
GO
CREATE PROCEDURE sp_BANKBRANCH_INSERT @Firm_id nvarchar(255), @BankCode nvarchar(255), @BranchCode nvarchar(255), @BranchName nvarchar(255)
AS
BEGIN
    INSERT INTO tbl_BANKBRANCH (Firm_id, BankCode, BranchCode, BranchName)
    VALUES (@Firm_id, @BankCode, @BranchCode, @BranchName);
END
GO
CREATE PROCEDURE sp_BANKBRANCH_DELETE @Firm_id int
AS
BEGIN
    DELETE FROM tbl_BANKBRANCH WHERE Firm_id = @Firm_id;
END
GO
-- SetData CUSTEQ
CREATE TABLE tbl_CUSTEQ (Firm_id int, SerialCode nvarchar(255), StockCode nvarchar(255), EquipmentDate nvarchar(255), InputOutput nvarchar(255), Quantity float, CustomerCode nvarchar(255))
GO
CREATE PROCEDURE sp_CUSTEQ_INSERT @Firm_id nvarchar(255), @SerialCode nvarchar(255), @StockCode nvarchar(255), @EquipmentDate nvarchar(255), @InputOutput nvarchar(255), @Quantity float, @CustomerCode nvarchar(255)
AS
BEGIN
    INSERT INTO tbl_CUSTEQ (Firm_id, SerialCode, StockCode, EquipmentDate, InputOutput, Quantity, CustomerCode)
    VALUES (@Firm_id, @SerialCode, @StockCode, @EquipmentDate, @InputOutput, @Quantity, @CustomerCode);
END
GO
CREATE PROCEDURE sp_CUSTEQ_DELETE @Firm_id int
AS
BEGIN
    DELETE FROM tbl_CUSTEQ WHERE Firm_id = @Firm_id;
END
GO
-- SetData CUSFILT
CREATE TABLE tbl_CUSFILT (CustomerCodeType float, CustomerCode nvarchar(255), StockCodeType float, StockCode nvarchar(255))
GO
CREATE PROCEDURE sp_CUSFILT_INSERT @CustomerCodeType float, @CustomerCode nvarchar(255), @StockCodeType float, @StockCode nvarchar(255)
AS
BEGIN
    INSERT INTO tbl_CUSFILT (CustomerCodeType, CustomerCode, StockCodeType, StockCode)
    VALUES (@CustomerCodeType, @CustomerCode, @StockCodeType, @StockCode);
END
GO
CREATE PROCEDURE sp_CUSFILT_DELETE @Firm_id int
AS
BEGIN
    DELETE FROM tbl_CUSFILT;
END
GO
INSERT INTO tbl_FunctionCode (FunctionName, InsertProcedure, DeleteProcedure, ProcessProcedure) VALUES
('CUS', 'sp_CUS_INSERT', 'sp_CUS_DELETE', NULL),
('CUSFCAP', 'sp_CUSFCAP_INSERT', 'sp_CUSFCAP_DELETE', NULL),
('CUSFVAL', 'sp_CUSFVAL_INSERT', 'sp_CUSFVAL_DELETE', NULL),
('CUSINV', 'sp_CUSINV_INSERT', 'sp_CUSINV_DELETE', NULL),
('CUSVOUCH', 'sp_CUSVOUCH_INSERT', 'sp_CUSVOUCH_DELETE', NULL),
('CONMAST', 'sp_CONMAST_INSERT', 'sp_CONMAST_DELETE', NULL),
('CONGEN', 'sp_CONGEN_INSERT', 'sp_CONGEN_DELETE', NULL),
('CONDET', 'sp_CONDET_INSERT', 'sp_CONDET_DELETE', NULL),
('CONDETSQL', 'sp_CONDETSQL_INSERT', 'sp_CONDETSQL_DELETE', NULL),
('CONADD', 'sp_CONADD_INSERT', 'sp_CONADD_DELETE', NULL),
('CONADDSQL', 'sp_CONADDSQL_INSERT', 'sp_CONADDSQL_DELETE', NULL),
('CONDUEMAST', 'sp_CONDUEMAST_INSERT', 'sp_CONDUEMAST_DELETE', NULL),
('CONDUEDAY', 'sp_CONDUEDAY_INSERT', 'sp_CONDUEDAY_DELETE', NULL),
('STOCK', 'sp_STOCK_INSERT', 'sp_STOCK_DELETE', NULL),
('CONTYPEMAST', 'sp_CONTYPEMAST_INSERT', 'sp_CONTYPEMAST_DELETE', NULL),
('CUSCON', 'sp_CUSCON_INSERT', 'sp_CUSCON_DELETE', NULL),
('CUSRISK', 'sp_CUSRISK_INSERT', 'sp_CUSRISK_DELETE', NULL),
('CUSRISKDEF', 'sp_CUSRISKDEF_INSERT', 'sp_CUSRISKDEF_DELETE', NULL),
('REASON', 'sp_REASON_INSERT', 'sp_REASON_DELETE', NULL),
('ROUTE', 'sp_ROUTE_INSERT', 'sp_ROUTE_DELETE', NULL),
('ORD', 'sp_ORD_INSERT', 'sp_ORD_DELETE', NULL),
('ORDDET', 'sp_ORDDET_INSERT', 'sp_ORDDET_DELETE', NULL),
('PLA', 'sp_PLA_INSERT', 'sp_PLA_DELETE', NULL),
('PLASTO', 'sp_PLASTO_INSERT', 'sp_PLASTO_DELETE', NULL),
('PRICELIST', 'sp_PRICELIST_INSERT', 'sp_PRICELIST_DELETE', NULL),
('STOCKGROUP', 'sp_STOCKGROUP_INSERT', 'sp_STOCKGROUP_DELETE', NULL),
('STOCKREM', 'sp_STOCKREM_INSERT', 'sp_STOCKREM_DELETE', NULL),
('FIRM', 'sp_FIRM_INSERT', 'sp_FIRM_DELETE', NULL),
('REPVEH', 'sp_REPVEH_INSERT', 'sp_REPVEH_DELETE', NULL),
('MIXPACK', 'sp_MIXPACK_INSERT', 'sp_MIXPACK_DELETE', NULL),
('REPCUS', 'sp_REPCUS_INSERT', 'sp_REPCUS_DELETE', NULL),
('BANK', 'sp_BANK_INSERT', 'sp_BANK_DELETE', NULL),
('BANKBRANCH', 'sp_BANKBRANCH_INSERT', 'sp_BANKBRANCH_DELETE', NULL),
('CUSTEQ', 'sp_CUSTEQ_INSERT', 'sp_CUSTEQ_DELETE', NULL),
('CUSFILT', 'sp_CUSFILT_INSERT', 'sp_CUSFILT_DELETE', NULL)
GO
-- PLASTO sent with no rows: every representative of the firm (PLA) to every stock of the firm (STOCK)
CREATE PROCEDURE sp_RepStock_INSERTALL @Firm_id int
AS
BEGIN
    DELETE FROM tbl_PLASTO WHERE Firm_id = @Firm_id;
    INSERT INTO tbl_PLASTO (Firm_id, Rep_id, RelationCode)
    SELECT p.Firm_id, p.Rep_id, s.StockCode FROM tbl_PLA p, tbl_STOCK s WHERE p.Firm_id = @Firm_id AND s.Firm_id = @Firm_id;
END
GO

-- Orders that the mobile side records, and the packets that hand them to the ERP
CREATE TABLE tbl_OrderMaster (Firm_id int, PaketNo int, SiparisNo nvarchar(50), Rep_id nvarchar(50), BelgeTipi nvarchar(50), CariKodu nvarchar(50), AdresKodu nvarchar(50), ZiyaretCariKodu nvarchar(50), SiparisTarih nvarchar(50), VadeTarihi nvarchar(50), GenelIsk1 decimal(18,4), GenelIsk2 decimal(18,4), GenelIsk3 decimal(18,4), TeslimTarihi nvarchar(50), KosulKodu nvarchar(50), OdemeTipi int, OrderNote nvarchar(255), StoreCode int)
GO
CREATE TABLE tbl_OrderDetail (Firm_id int, PaketNo int, SiparisNo nvarchar(50), StokKodu nvarchar(50), Miktar decimal(18,4), MalFazlasi decimal(18,4), Price decimal(18,4), Fiyat decimal(18,4), VadeTarihi nvarchar(50), SatirIsk1 decimal(18,4), SatirIsk2 decimal(18,4), SatirIsk3 decimal(18,4), SatirIsk4 decimal(18,4), SatirIsk5 decimal(18,4), SatirIsk6 decimal(18,4), OlcuBirimi int, TeslimTarihi nvarchar(50), SatirNo int, KosulKodu nvarchar(50), RatioAmount nvarchar(50))
GO
-- Status: 1 pending, 2 done, 3 failed
CREATE TABLE tbl_Packets (PaketNo int PRIMARY KEY, Firm_id int, FunctionName nvarchar(50), Status int)
GO
-- Orders in no packet yet go into a new pending packet of their firm
CREATE PROCEDURE sp_create_packets
AS
BEGIN
    INSERT INTO tbl_Packets (PaketNo, Firm_id, FunctionName, Status)
    SELECT (SELECT COALESCE(MAX(PaketNo), 0) FROM tbl_Packets) + (SELECT COUNT(DISTINCT o.Firm_id) FROM tbl_OrderMaster o WHERE o.PaketNo IS NULL AND o.Firm_id <= f.Firm_id), f.Firm_id, 'ORD', 1
    FROM (SELECT DISTINCT Firm_id FROM tbl_OrderMaster WHERE PaketNo IS NULL) f;
    UPDATE tbl_OrderMaster SET PaketNo = (SELECT MAX(p.PaketNo) FROM tbl_Packets p WHERE p.Firm_id = tbl_OrderMaster.Firm_id AND p.FunctionName = 'ORD' AND p.Status = 1)
    WHERE PaketNo IS NULL;
    UPDATE tbl_OrderDetail SET PaketNo = (SELECT MAX(m.PaketNo) FROM tbl_OrderMaster m WHERE m.Firm_id = tbl_OrderDetail.Firm_id AND m.SiparisNo = tbl_OrderDetail.SiparisNo)
    WHERE PaketNo IS NULL;
END
GO
CREATE PROCEDURE sp_GET_pending_packets @Firm_id int
AS
BEGIN
    SELECT PaketNo, FunctionName FROM tbl_Packets WHERE Firm_id = @Firm_id AND Status = 1 ORDER BY PaketNo;
END
GO
CREATE PROCEDURE sp_setresult_packet @PaketNo int, @Firm_id int, @Status int
AS
BEGIN
    UPDATE tbl_Packets SET Status = @Status WHERE PaketNo = @PaketNo AND Firm_id = @Firm_id;
END
GO
CREATE PROCEDURE sp_GET_ORD_Master @Firm_id int, @PaketNo int
AS
BEGIN
    SELECT SiparisNo, Rep_id, BelgeTipi, CariKodu, AdresKodu, ZiyaretCariKodu, SiparisTarih, VadeTarihi, GenelIsk1, GenelIsk2, GenelIsk3, TeslimTarihi, KosulKodu, OdemeTipi, OrderNote, StoreCode
    FROM tbl_OrderMaster WHERE Firm_id = @Firm_id AND PaketNo = @PaketNo ORDER BY SiparisNo;
END
GO
CREATE PROCEDURE sp_GET_ORD_Detail @Firm_id int, @PaketNo int
AS
BEGIN
    SELECT SiparisNo, StokKodu, Miktar, MalFazlasi, Price, Fiyat, VadeTarihi, SatirIsk1, SatirIsk2, SatirIsk3, SatirIsk4, SatirIsk5, SatirIsk6, OlcuBirimi, TeslimTarihi, SatirNo, KosulKodu, RatioAmount
    FROM tbl_OrderDetail WHERE Firm_id = @Firm_id AND PaketNo = @PaketNo ORDER BY SiparisNo, SatirNo;
END
GO
INSERT INTO tbl_FunctionCodeM2N (FunctionName, DataSetName, DataTableName, DataTableName1, DataTableName2, ProcessProcedure, ProcessProcedure1, ProcessProcedure2)
VALUES ('ORD', 'M2NOrderPacket', 'Master', 'Detail', NULL, 'sp_GET_ORD_Master', 'sp_GET_ORD_Detail', NULL)
GO

-- Customer conditions that CreatePackets writes out
CREATE TABLE tbl_tmp_CustomerCondition (CustomerCode nvarchar(50), ConditionCode nvarchar(50), isDefault int)
GO
