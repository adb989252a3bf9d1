-- 基础信息
CREATE TABLE BaseInfo (MdsType TEXT, NodeType TEXT, Code TEXT, Name TEXT);
-- 系统参数设置(参数名/值)
CREATE TABLE SysDisposition (Name TEXT PRIMARY KEY, Value TEXT);
-- 会员日
CREATE TABLE MemberDay (ID INTEGER PRIMARY KEY AUTOINCREMENT, StartDate DATETIME, EndDate DATETIME, CreateDate DATETIME);
-- 角色权限(Code:题头字母+权限编码,如 X23 模块、X2301 取药)
CREATE TABLE RolePermission (RoleID INTEGER, Code TEXT);
-- 患者(State:15 尚有药未取,16 已取药)
CREATE TABLE PatientInfo (ID TEXT PRIMARY KEY, Name TEXT, ChsCode TEXT, Sex BIT, Age INTEGER, AgeUnit TEXT, State INTEGER DEFAULT 0);
-- 患者收费单(已结算,ID 以 M 开头)
CREATE TABLE PatientFees (ID TEXT PRIMARY KEY, PatientID TEXT, FeesDate DATETIME);
-- 收费单所收的处方/消费单(ItemID 含 X 为西药,State:0 未取,6 已取)
CREATE TABLE RetailFees (PatientFeesID TEXT, ItemID TEXT, State INTEGER DEFAULT 0);
-- 处方(ID 为 XR/ZR 开头的处方编号,State:4 已完成)
CREATE TABLE PrescriptionInfo (ID TEXT PRIMARY KEY, PatientID TEXT, ClinicalDiagnosis TEXT, SubjectType TEXT, PrescribingDoctor TEXT, AllocateDruggist TEXT, ReviewDruggist TEXT, Recipes INTEGER DEFAULT 1, State INTEGER DEFAULT 0);
-- 用户
CREATE TABLE UserInfo (ID TEXT PRIMARY KEY, Name TEXT, RoleID INTEGER);
INSERT INTO UserInfo (ID, Name, RoleID) VALUES ('admin', '管理员', 0);
-- 药品库存
CREATE TABLE MdcRoom (BarCode TEXT PRIMARY KEY, Name TEXT, ChsCode TEXT, TypeCode TEXT, UnitCode TEXT, ProductionFactoryCode TEXT, DrugFormCode TEXT, LicenseTitle TEXT, Standards TEXT, IsUnSell BIT, WorkMoney REAL, IsDiscount BIT, Discount REAL, IsFraction BIT, FractionBase REAL, Location TEXT);
CREATE TABLE MdcBatch (BarCode TEXT, InStorageDate DATETIME, InPrice REAL, OutPrice REAL, PriceCode TEXT, Count INTEGER, InCount INTEGER, BatchNumber TEXT, ProductionDate DATETIME, EffectiveDate DATETIME, SupplyFactoryCode TEXT);
CREATE TABLE InStorageHistory (InStorageID TEXT, BarCode TEXT, InStorageDate DATETIME, Name TEXT, ChsCode TEXT, TypeCode TEXT, UnitCode TEXT, ProductionFactoryCode TEXT, DrugFormCode TEXT, LicenseTitle TEXT, Standards TEXT, SupplyFactoryCode TEXT, Price REAL, Count INTEGER, BatchNumber TEXT, ProductionDate DATETIME, EffectiveDate DATETIME, Worker TEXT);
CREATE TABLE MdcInVouchers (ID TEXT PRIMARY KEY, VoucherDate DATETIME, SupplyFactoryCode TEXT, PayState INTEGER);
CREATE TABLE InterPlan (InDate DATETIME, Name TEXT, TypeCode TEXT, UnitCode TEXT, ProductionFactoryCode TEXT, SupplyFactoryCode TEXT, LicenseTitle TEXT, Standards TEXT, Price REAL, Count INTEGER);
CREATE TABLE OutMdcStorage (BarCode TEXT, OutPrice REAL, SellCount INTEGER);
CREATE TABLE MdcMaintenance (ID TEXT PRIMARY KEY, BarCode TEXT, InStorageDate DATETIME, BatchNumber TEXT, MaintenancePerson TEXT, MaintenanceCount INTEGER, MaintenanceDate DATETIME, MaintenanceInfo TEXT, Memo TEXT);
-- 中药库存
CREATE TABLE MdcChsRoom (ID TEXT PRIMARY KEY, Name TEXT, ChsCode TEXT, TypeCode TEXT, UnitCode TEXT, ProductionAreaCode TEXT, ProductionFactoryCode TEXT, Standards TEXT, MinStorage REAL, MaxStorage REAL, IsUnSell BIT, IsDiscount BIT, Discount REAL, IsFraction BIT, FractionBase REAL, Location TEXT);
CREATE TABLE MdcChsBatch (ID TEXT, InStorageDate DATETIME, InPrice REAL, OutPrice REAL, PriceCode TEXT, Count REAL, InCount REAL, BatchNumber TEXT, ProductionDate DATETIME, EffectiveDate DATETIME, SupplyFactoryCode TEXT);
CREATE TABLE InChsStorageHistory (ChsMdcID TEXT, InStorageDate DATETIME, Name TEXT, ChsCode TEXT, TypeCode TEXT, UnitCode TEXT, ProductionAreaCode TEXT, ProductionFactoryCode TEXT, Standards TEXT, SupplyFactoryCode TEXT, BatchNumber TEXT, ProductionDate DATETIME, EffectiveDate DATETIME);
CREATE TABLE InterChsPlan (InDate DATETIME, Name TEXT, TypeCode TEXT, UnitCode TEXT, ProductionAreaCode TEXT, SupplyFactoryCode TEXT, Standards TEXT, Price REAL, Count REAL);
CREATE TABLE OutMdcChsStorage (ChsMdcID TEXT, OutPrice REAL, SellCount REAL);
CREATE TABLE MdcChsMaintenance (ID TEXT PRIMARY KEY, ChsMdcID TEXT, InStorageDate DATETIME, MaintenancePerson TEXT, MaintenanceCount REAL, MaintenanceDate DATETIME, MaintenanceInfo TEXT, Memo TEXT);
CREATE TABLE MdcChsPriceTag (ID TEXT, Type TEXT, Name TEXT, Standards TEXT, ProductionArea TEXT, Unit TEXT, OutPrice REAL, InStorageDate DATETIME);
-- 销售
CREATE TABLE Consumption (ID TEXT PRIMARY KEY, PayDate DATETIME, Worker TEXT, RealPay REAL, Cost REAL);
CREATE TABLE ConsumptionPay (ConsumptionID TEXT, PayWay TEXT);
CREATE TABLE Retail (ConsumptionID TEXT, BarCode TEXT, InStorageDate DATETIME, UnitCode TEXT, InPrice REAL, OutPrice REAL, Discount REAL, Count INTEGER, RetailDate DATETIME);
CREATE TABLE RetailChs (ConsumptionID TEXT, ChsMdcID TEXT, InStorageDate DATETIME, UnitCode TEXT, InPrice REAL, OutPrice REAL, Discount REAL, Count REAL, Amount INTEGER, RetailDate DATETIME);
CREATE TABLE GuideRecord (ConsumptionID TEXT, Guider TEXT);
CREATE TABLE OutContactShop (ConsumptionID TEXT, ContactShopCode TEXT);
CREATE TABLE RegisterPrescribe (ConsumptionID TEXT, Name TEXT, Sex BIT);
-- 会员
CREATE TABLE MemberCard (ID TEXT PRIMARY KEY, IdentityCard TEXT, Name TEXT, Sex BIT, Birthday DATETIME, Telephone TEXT, Mobilephone TEXT, Address TEXT, CardState INTEGER, IsEffective BIT, Cash REAL, Fraction REAL, Discount REAL, Remarks TEXT);
CREATE TABLE MemberFillCash (IdentityCard TEXT, Cash REAL, FillDate DATETIME, Worker TEXT);
CREATE TABLE MemberConsumption (ConsumptionID TEXT, CardID TEXT, IdentityCard TEXT);
-- 报表临时表
CREATE TABLE WorkOverReport (MdcType TEXT, MdcID TEXT, Name TEXT, Standards TEXT, Unit TEXT, ProductionFactory TEXT, OutPrice REAL, Discont REAL, Count REAL, Amount INTEGER, PayWayName TEXT, Worker TEXT);
CREATE TABLE MemberConsumptionReport (MdcType TEXT, ConsumptionID TEXT, ID TEXT, RetailDate DATETIME, Name TEXT, ProductionFactoryName TEXT, Unit TEXT, OutPrice REAL, Discount REAL, Count REAL);
