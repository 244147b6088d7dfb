-- ============================================================================
-- Template database for a new school (SQLite).
-- Built with:  sqlite3 accountingTemp.db < accountingTemp.sql
-- The program copies accountingTemp.db for a new school (DatabaseType.SqLite).
--
-- The schema is the state the code expects AFTER every DatabaseUpdater step has
-- run, and Setting.dbVersion equals MyVariables.dbVersion (13950805), so
-- DatabaseUpdater.StartUpdate() finds the database current and runs no upgrade.
--
-- Types: INTEGER for ids, flags (0/1), amounts (whole rials) and dates/times kept
-- as yyyyMMdd / HHmmss numbers; TEXT for strings; REAL for fractions; BLOB for
-- images. The code compares flags with "1", so no BIT/BOOLEAN columns.
-- Stored Persian text uses U+064A (ي) and U+06A9 (ک), as Functions.RepairFarsiText
-- writes it.
--
-- Tables the portal sender tracks (DBAccess.AddToSendTables) carry the two
-- columns SendId INTEGER, SendState INTEGER; SentTables holds one row per such
-- table (name lower-cased, primary key column).
-- ============================================================================

PRAGMA encoding = 'UTF-8';
BEGIN TRANSACTION;

-- ----------------------------------------------------------------------------
-- Settings, school, fiscal years
-- ----------------------------------------------------------------------------

-- One row. DatabaseUpdater reads dbVersion; Accounts/STVariables read the
-- special account ids; the SMS templates keep the tokens sch stu bed bes mande
-- mablagh date serial.
CREATE TABLE Setting (
    dbVersion                       INTEGER NOT NULL,
    SettingVersion                  INTEGER,
    LastUpdateDate                  INTEGER,
    LastUpdateCertificate           INTEGER,
    AccountingType                  INTEGER,
    IntegrateSaveStudentChequesDocs INTEGER,
    AutomaticlyDocsMustBeCreate     INTEGER,
    SpecificShahrire                INTEGER,
    EmployeeInsurancePercent        INTEGER,
    SchoolInsurancePercent          INTEGER,
    InsuranceMinimum                INTEGER,
    InsuranceDiffrenceReduseFromEmployee INTEGER,
    HoursSalaryHasInsurance         INTEGER,
    HoursSalaryHasMaliat            INTEGER,
    PortalSchoolId                  INTEGER,
    PortalLevelId                   INTEGER,
    PortalAddress                   TEXT,
    CompanyWebService               TEXT,
    UpdaterWebService               TEXT,
    HeaderImage                     BLOB,
    DaramadShahrieAccountId         INTEGER,
    StudentTasvieDaramadAccountId   INTEGER,
    TakhfifAccountId                INTEGER,
    SandooghAccountId               INTEGER,
    TankhahAccountId                INTEGER,
    AsnadDayaftaniAccountId         INTEGER,
    AsnadPardakhtaniAccountId       INTEGER,
    BedehkaranAccountId             INTEGER,
    BedehkaranEmployeeAccountId     INTEGER,
    BestankaranAccountId            INTEGER,
    StudentBestankaranAccountId     INTEGER,
    MaliatAccountId                 INTEGER,
    MaliatPardakhtaniAccountId      INTEGER,
    InsuranceAccountId              INTEGER,
    InsurancePardakhtaniAccountId   INTEGER,
    SchoolInsuranceAccountId        INTEGER,
    HoghoghAccountId                INTEGER,
    EblaghAccountId                 INTEGER,
    SalaryHoursAccountId            INTEGER,
    SayerMazayaAccountID            INTEGER,
    KarmozdVamAccountId             INTEGER,
    VamDaryaftiAccountId            INTEGER,
    CapitalAccountId                INTEGER,
    SoodZianAccountId               INTEGER,
    SoodZianSanavatiAccountId       INTEGER,
    TarazEftetahieAccountId         INTEGER,
    TarazEkhtetamieAccountId        INTEGER,
    SmsStudentBill                  TEXT,
    SmsStudentDebtor                TEXT,
    SmsStudentChequeToPass          TEXT,
    SmsStudentChequeNotPass         TEXT,
    SmsStudentChequePassed          TEXT,
    SmsStudentShahrieGhest          TEXT,
    SmsStudentShahrieGhestPassed    TEXT
);

-- The school (one row). VabastegiType: 1 Mostaghel, 2 MostaghelWithParent,
-- 3 Mojtama, 4 MojtamaWithNazer. PortalState: 1 Full, 2 OnlySMS, 3 None.
-- SecurityCode = Functions.GetHashId("spz"+ID+RegionID+Title+"co"+Gender+LevelID
-- +SchoolTypeID+SubSchoolsCount+PortalState+"Vasta"+HasStudentOperations
-- +HasEmployeeOperations) (DatabaseUpdater.EduYearAndAccountRepairs.cs OrgRepair).
CREATE TABLE Org (
    ID                    INTEGER PRIMARY KEY,
    Title                 TEXT NOT NULL,
    Address               TEXT,
    Phone                 TEXT,
    RegionID              INTEGER,
    Gender                INTEGER,
    LevelID               INTEGER,
    SchoolTypeID          INTEGER,
    VabastegiType         INTEGER,
    ParentId              INTEGER,
    SubSchoolsCount       INTEGER,
    PortalState           INTEGER,
    HasStudentOperations  INTEGER,
    HasEmployeeOperations INTEGER,
    SecurityCode          INTEGER,
    SmsSecurityKey        TEXT
);

-- Schools of a Mojtama (complex).
CREATE TABLE SubSchools (
    ID         INTEGER PRIMARY KEY,
    Title      TEXT NOT NULL,
    Gender     INTEGER NOT NULL DEFAULT 1,
    LevelId    INTEGER NOT NULL DEFAULT 0,
    SchoolType INTEGER NOT NULL DEFAULT 0
);

-- StartDate/EndDate are yyyyMMdd numbers (FiscalYears, STYear compare them as numbers).
CREATE TABLE FiscalYear (
    ID        INTEGER PRIMARY KEY AUTOINCREMENT,
    Title     TEXT NOT NULL,
    StartDate INTEGER NOT NULL,
    EndDate   INTEGER NOT NULL
);

CREATE TABLE OrgFiscalYear (
    orgId             INTEGER NOT NULL,
    fiscalYearId      INTEGER NOT NULL,
    isClosed          INTEGER NOT NULL DEFAULT 0,
    is_updating_done  INTEGER NOT NULL DEFAULT 0,
    debtorSum         INTEGER NOT NULL DEFAULT 0,
    creditorSum       INTEGER NOT NULL DEFAULT 0,
    DebtorRemainder   INTEGER NOT NULL DEFAULT 0,
    CreditorRemainder INTEGER NOT NULL DEFAULT 0,
    PRIMARY KEY (orgId, fiscalYearId)
);

-- Education years offered in the year pickers (STYear.GetEduYears).
-- Checked for at the start (DatabaseUpdater.EduYearDataCheck).
CREATE TABLE EduYears (
    ID INTEGER PRIMARY KEY
);

CREATE TABLE EduYearsToShow (
    ID INTEGER PRIMARY KEY
);

-- Signers printed under reports, valid from StartDate (SignerClass).
CREATE TABLE Signer (
    ID        INTEGER PRIMARY KEY AUTOINCREMENT,
    StartDate INTEGER NOT NULL,
    Name1 TEXT, Post1 TEXT,
    Name2 TEXT, Post2 TEXT,
    Name3 TEXT, Post3 TEXT,
    Name4 TEXT, Post4 TEXT,
    Name5 TEXT, Post5 TEXT
);

-- ----------------------------------------------------------------------------
-- Users, rules and menus
-- ----------------------------------------------------------------------------

CREATE TABLE Users (
    Username  TEXT PRIMARY KEY NOT NULL,
    Password  TEXT,
    FirstName TEXT,
    LastName  TEXT,
    IsActive  INTEGER NOT NULL DEFAULT 1
);

-- Rules: 1 SchoolManager, 2 AccountingManager, 3 PropertyManager, 4 RepositoryManager.
CREATE TABLE Rules (
    ID    INTEGER PRIMARY KEY,
    Title TEXT NOT NULL
);

CREATE TABLE UserRules (
    Username TEXT NOT NULL,
    RuleId   INTEGER NOT NULL,
    PRIMARY KEY (Username, RuleId)
);

CREATE TABLE MenuGroups (
    GroupKey    TEXT PRIMARY KEY NOT NULL,
    Title       TEXT,
    ToolTipText TEXT,
    RowOrder    INTEGER
);

CREATE TABLE Menus (
    MenuKey        TEXT PRIMARY KEY NOT NULL,
    GroupKey       TEXT,
    Title          TEXT,
    ToolTipText    TEXT,
    RowOrder       INTEGER,
    IsExplorerMenu INTEGER
);

CREATE TABLE RuleDefaultMenus (
    RuleId  INTEGER NOT NULL,
    MenuKey TEXT NOT NULL,
    PRIMARY KEY (RuleId, MenuKey)
);

-- A grant is one row per (Username, MenuKey); MenuManager.CheckAccessablity
-- reads the MenuKey values of the logged-in user.
CREATE TABLE UserMenus (
    Username TEXT NOT NULL,
    MenuKey  TEXT NOT NULL,
    PRIMARY KEY (Username, MenuKey)
);

-- ----------------------------------------------------------------------------
-- Chart of accounts
-- ----------------------------------------------------------------------------

-- Tree by ParentId (0 = main account). The ID is the account code.
-- AccountType: 0 asset, 1 liability/equity, 2 profit and loss, 3 memorandum.
-- AccountBase: 0 debtor, 1 creditor, 2 either.
-- IsRevenue: 0 no, 1 revenue, 2 receive. AccountOwnerType: 1 software, 2 school,
-- 3 parent, 4 sub-school of a Mojtama. HasChild is rebuilt on every load.
CREATE TABLE Account (
    ID                     INTEGER PRIMARY KEY,
    ParentId               INTEGER NOT NULL DEFAULT 0,
    Title                  TEXT NOT NULL,
    IsActive               INTEGER NOT NULL DEFAULT 1,
    AccountBase            INTEGER NOT NULL DEFAULT 0,
    AccountType            INTEGER NOT NULL DEFAULT 0,
    IsCost                 INTEGER NOT NULL DEFAULT 0,
    IsRevenue              INTEGER NOT NULL DEFAULT 0,
    IsPermanent            INTEGER NOT NULL DEFAULT 1,
    HasMaliat              INTEGER NOT NULL DEFAULT 0,
    HasChild               INTEGER NOT NULL DEFAULT 0,
    AccountOwnerType       INTEGER,
    SchoolId               INTEGER,
    CreateMiddleForMojtama INTEGER,
    SendId                 INTEGER,
    SendState              INTEGER
);

-- Bank details of the accounts that are bank accounts.
CREATE TABLE BankAccount (
    AccountId      INTEGER PRIMARY KEY,
    bankName       TEXT,
    bankBranchName TEXT,
    bankAccountNo  TEXT,
    SendId         INTEGER,
    SendState      INTEGER
);

-- Cost accounts that have a source account (Accounts.hasSourceAccount).
CREATE TABLE AccountSource (
    accountId       INTEGER NOT NULL,
    sourceAccountId INTEGER
);

-- Items of the automatic receive/payment vouchers (Accounts.LoadAutoAccounts).
CREATE TABLE AutoAccountSetting (
    itemCode       TEXT PRIMARY KEY NOT NULL,
    itemTitle      TEXT,
    accountId      INTEGER NOT NULL,
    detailRowTitle TEXT,
    rowOrder       INTEGER,
    isPayment      INTEGER NOT NULL DEFAULT 0
);

-- Leaf accounts whose balance side is checked (CheckErrors, DocManager).
CREATE TABLE UnChechedBalanceAccounts (
    ID           INTEGER PRIMARY KEY,
    FiscalYearId INTEGER NOT NULL,
    AccountId    INTEGER NOT NULL,
    AccountBase  INTEGER NOT NULL
);

-- Bank reconciliation.
CREATE TABLE BankCoverages (
    orgId           INTEGER,
    fiscalYearId    INTEGER,
    docId           INTEGER NOT NULL,
    accountId       INTEGER NOT NULL,
    isDebtor        INTEGER NOT NULL,
    issueDate       INTEGER,
    issueTime       INTEGER,
    amount          INTEGER,
    docRowDetailId  INTEGER NOT NULL DEFAULT 0,
    PRIMARY KEY (docId, accountId, isDebtor, docRowDetailId)
);

CREATE TABLE BankCoveragesManual (
    orgId        INTEGER,
    fiscalYearId INTEGER,
    docId        INTEGER NOT NULL,
    accountId    INTEGER NOT NULL,
    isDebtor     INTEGER NOT NULL,
    issueDate    INTEGER,
    issueTime    INTEGER,
    amount       INTEGER,
    PRIMARY KEY (docId, accountId, isDebtor)
);

-- Bank statement lines (reconciliation input).
CREATE TABLE BankInfo (
    ID           INTEGER PRIMARY KEY AUTOINCREMENT,
    orgId        INTEGER,
    fiscalYearId INTEGER,
    accountId    INTEGER,
    issueDate    INTEGER,
    docNo        TEXT,
    title        TEXT,
    isDebtor     INTEGER,
    amount       INTEGER
);

CREATE TABLE BankInfoManual (
    ID           INTEGER PRIMARY KEY AUTOINCREMENT,
    orgId        INTEGER,
    fiscalYearId INTEGER,
    accountId    INTEGER,
    issueDate    INTEGER,
    docNo        TEXT,
    title        TEXT,
    isDebtor     INTEGER,
    amount       INTEGER
);

-- ----------------------------------------------------------------------------
-- Accounting documents
-- ----------------------------------------------------------------------------

CREATE TABLE Docs (
    docId        INTEGER PRIMARY KEY AUTOINCREMENT,
    title        TEXT,
    fiscalYearId INTEGER NOT NULL,
    EduYearId    INTEGER,
    issueDate    INTEGER NOT NULL,
    docNo        INTEGER NOT NULL,
    debtorSum    INTEGER NOT NULL DEFAULT 0,
    creditorSum  INTEGER NOT NULL DEFAULT 0,
    IsFinalized  INTEGER NOT NULL DEFAULT 0,
    attachment   TEXT,
    DocType      TEXT,
    IsActive     INTEGER NOT NULL DEFAULT 1,
    SendId       INTEGER,
    SendState    INTEGER
);

-- Column order matters: DocManager copies rows with
-- "insert into docRowsTemp select * from docRows" and builds DocRowsTemp rows
-- positionally, so DocRows, DocRowsTemp, DocRowsTemp2 and DocRowsTemp3 have the
-- same columns in the same order.
CREATE TABLE DocRows (
    docRowID            INTEGER PRIMARY KEY AUTOINCREMENT,
    ParentRowId         INTEGER,
    DocID               INTEGER NOT NULL,
    AccountID           INTEGER NOT NULL,
    Debtor              INTEGER NOT NULL DEFAULT 0,
    Creditor            INTEGER NOT NULL DEFAULT 0,
    DailyPageNo         INTEGER DEFAULT 0,
    rowOrder            INTEGER,
    autoAccountItemCode TEXT,
    IsCheque            INTEGER NOT NULL DEFAULT 0,
    SendId              INTEGER,
    SendState           INTEGER
);

CREATE TABLE DocRowDetails (
    docRowDetailId INTEGER PRIMARY KEY AUTOINCREMENT,
    docRowId       INTEGER NOT NULL,
    title          TEXT,
    amount         INTEGER NOT NULL DEFAULT 0,
    rowOrder       INTEGER,
    billNo         TEXT,
    SendId         INTEGER,
    SendState      INTEGER
);

-- The cheque or bank slip behind a document row.
CREATE TABLE DocRowPayments (
    docRowId  INTEGER PRIMARY KEY,
    chequeId  INTEGER,
    fishNo    TEXT,
    SendId    INTEGER,
    SendState INTEGER
);

-- A deleted document takes its rows, their details and payments with it, as the
-- cascading relation does on SQL Server; the code deletes only from Docs.
CREATE TRIGGER DocsDelete AFTER DELETE ON Docs
BEGIN
    DELETE FROM DocRowDetails WHERE docRowId IN (SELECT docRowID FROM DocRows WHERE DocID = OLD.docId);
    DELETE FROM DocRowPayments WHERE docRowId IN (SELECT docRowID FROM DocRows WHERE DocID = OLD.docId);
    DELETE FROM DocRows WHERE DocID = OLD.docId;
END;

-- Work tables of the daily book, per-school and monthly views.
CREATE TABLE DocRowsTemp (
    docRowID            INTEGER PRIMARY KEY,
    ParentRowId         INTEGER,
    DocID               INTEGER,
    AccountID           INTEGER,
    Debtor              INTEGER,
    Creditor            INTEGER,
    DailyPageNo         INTEGER,
    rowOrder            INTEGER,
    autoAccountItemCode TEXT,
    IsCheque            INTEGER,
    SendId              INTEGER,
    SendState           INTEGER
);

CREATE TABLE DocRowsTemp2 (
    docRowID            INTEGER PRIMARY KEY,
    ParentRowId         INTEGER,
    DocID               INTEGER,
    AccountID           INTEGER,
    Debtor              INTEGER,
    Creditor            INTEGER,
    DailyPageNo         INTEGER,
    rowOrder            INTEGER,
    autoAccountItemCode TEXT,
    IsCheque            INTEGER,
    SendId              INTEGER,
    SendState           INTEGER
);

CREATE TABLE DocRowsTemp3 (
    docRowID            INTEGER PRIMARY KEY,
    ParentRowId         INTEGER,
    DocID               INTEGER,
    AccountID           INTEGER,
    Debtor              INTEGER,
    Creditor            INTEGER,
    DailyPageNo         INTEGER,
    rowOrder            INTEGER,
    autoAccountItemCode TEXT,
    IsCheque            INTEGER,
    SendId              INTEGER,
    SendState           INTEGER
);

-- Stock titles for manual documents.
CREATE TABLE DocTitles (
    ID    INTEGER PRIMARY KEY AUTOINCREMENT,
    Title TEXT NOT NULL
);

-- ----------------------------------------------------------------------------
-- Cheques issued, cheque books, finance council sessions
-- ----------------------------------------------------------------------------

CREATE TABLE ChequeBooks (
    ID            INTEGER PRIMARY KEY AUTOINCREMENT,
    AccountID     INTEGER NOT NULL,
    Title         TEXT,
    StartSerialNo INTEGER,
    EndSerialNo   INTEGER,
    IsActive      INTEGER NOT NULL DEFAULT 1,
    SendId        INTEGER,
    SendState     INTEGER
);

CREATE TABLE Cheques (
    chequeId              INTEGER PRIMARY KEY AUTOINCREMENT,
    docId                 INTEGER,
    docRowId              INTEGER,
    docNo                 INTEGER,
    chequeBookId          INTEGER,
    serialNo              INTEGER,
    issueDate             INTEGER,
    amount                INTEGER NOT NULL DEFAULT 0,
    recieverName          TEXT,
    recieverBankNo        TEXT,
    recieverBankName      TEXT,
    recieverBankBranch    TEXT,
    bankAccountId         INTEGER,
    sessionId             INTEGER,
    CertificateLetterNo   TEXT,
    CertificateLetterDate INTEGER,
    SendId                INTEGER,
    SendState             INTEGER
);

-- Cancelled cheque serials.
CREATE TABLE ebtalcheques (
    ID           INTEGER PRIMARY KEY AUTOINCREMENT,
    chequeBookId INTEGER,
    serialNo     INTEGER,
    ebtalDate    INTEGER,
    comment      TEXT
);

CREATE TABLE Sessions (
    sessionId    INTEGER PRIMARY KEY AUTOINCREMENT,
    fiscalYearId INTEGER,
    sessionNo    INTEGER,
    sessionDate  INTEGER,
    sessionDay   TEXT,
    startTime    INTEGER,
    endTime      INTEGER,
    comment      TEXT
);

CREATE TABLE SessionDecisions (
    ID        INTEGER PRIMARY KEY AUTOINCREMENT,
    sessionId INTEGER NOT NULL,
    rowOrder  INTEGER,
    title     TEXT
);

-- Cheques given to creditors (DatabaseUpdater.MenuAndEmployeeRepairs.cs BestankaranChequesRepair).
CREATE TABLE BestankaranCheques (
    ID                INTEGER PRIMARY KEY AUTOINCREMENT,
    IssueDate         INTEGER NOT NULL,
    ChequeDate        INTEGER NOT NULL,
    PassDate          INTEGER,
    ReturnBackDate    INTEGER,
    NotPassDate       INTEGER,
    Amount            INTEGER NOT NULL,
    SerialNo          INTEGER NOT NULL,
    CreditorName      TEXT,
    Comment           TEXT,
    BankAccountId     INTEGER,
    CreditorAccountId INTEGER,
    docId             INTEGER,
    docId2            INTEGER,
    RealChequeId      INTEGER,
    SendId            INTEGER,
    SendState         INTEGER
);

-- ----------------------------------------------------------------------------
-- Lookup tables
-- ----------------------------------------------------------------------------

CREATE TABLE State (
    ID    INTEGER PRIMARY KEY,
    Title TEXT NOT NULL
);

CREATE TABLE Region (
    ID      INTEGER PRIMARY KEY,
    StateId INTEGER,
    Title   TEXT NOT NULL
);

CREATE TABLE SchoolType (
    ID    INTEGER PRIMARY KEY,
    Title TEXT NOT NULL
);

-- School levels (LevelTypes): 2, 3, 4, 5, 90..94.
CREATE TABLE Level (
    ID   INTEGER PRIMARY KEY,
    Name TEXT NOT NULL
);

CREATE TABLE Scale (
    ID    INTEGER PRIMARY KEY AUTOINCREMENT,
    Title TEXT NOT NULL
);

CREATE TABLE Cities (
    ID      INTEGER PRIMARY KEY,
    Title   TEXT,
    OstanId INTEGER DEFAULT 0
);

CREATE TABLE Countries (
    ID    INTEGER PRIMARY KEY,
    Title TEXT
);

CREATE TABLE Madrak (
    ID    INTEGER PRIMARY KEY,
    Title TEXT
);

CREATE TABLE Reshte (
    ID    INTEGER PRIMARY KEY,
    Title TEXT
);

CREATE TABLE Posts (
    ID       INTEGER PRIMARY KEY,
    ItemCode TEXT,
    Title    TEXT
);

CREATE TABLE Banks (
    ID    INTEGER PRIMARY KEY,
    Title TEXT NOT NULL
);

CREATE TABLE ParentJobs (
    ID         INTEGER PRIMARY KEY,
    Title      TEXT NOT NULL,
    IsSystemic INTEGER DEFAULT 0
);

-- Study fields; 20..24 are seeded by DatabaseUpdater.DorehRepairs.cs StudentFieldsRepair.
CREATE TABLE StudentFields (
    ID         INTEGER PRIMARY KEY,
    Title      TEXT NOT NULL,
    IsSystemic INTEGER DEFAULT 0
);

CREATE TABLE StudentGroups (
    ID    INTEGER PRIMARY KEY,
    Title TEXT NOT NULL
);

-- Lessons; ID 0 is the systemic "unknown" entry (DoroosRepair).
CREATE TABLE Doroos (
    ID         INTEGER PRIMARY KEY,
    Title      TEXT NOT NULL,
    IsSystemic INTEGER NOT NULL DEFAULT 0
);

-- Classes of an education year (SchoolClassesRepair).
CREATE TABLE SchoolClasses (
    ID        INTEGER PRIMARY KEY AUTOINCREMENT,
    EduYearId INTEGER NOT NULL,
    SchoolId  INTEGER NOT NULL,
    Title     TEXT NOT NULL,
    SendId    INTEGER,
    SendState INTEGER
);

CREATE TABLE SchoolClassStudents (
    ClassID   INTEGER NOT NULL,
    StudentId INTEGER NOT NULL,
    SendId    INTEGER,
    SendState INTEGER,
    PRIMARY KEY (ClassID, StudentId)
);

-- ----------------------------------------------------------------------------
-- Students and tuition (shahrie)
-- EduYearId is the starting year of an education year (e.g. 1404 = 1404-1405).
-- ----------------------------------------------------------------------------

-- IsActive holds StudentStates: 1 Active, 2 TasvieShode, 3 DeActive.
CREATE TABLE Student (
    ID                   INTEGER PRIMARY KEY,
    FirstName            TEXT,
    LastName             TEXT,
    Father               TEXT,
    MeliCode             TEXT,
    IDNo                 TEXT,
    BirthPlace           TEXT,
    BirthDate            INTEGER,
    Gender               INTEGER,
    IsActive             INTEGER NOT NULL DEFAULT 1,
    FatherJobId          INTEGER,
    MotherJobId          INTEGER,
    Moadel               REAL DEFAULT 0,
    SchoolId             INTEGER,
    Address              TEXT,
    Phone                TEXT,
    Mobile               TEXT,
    FatherMobile         TEXT,
    MotherMobile         TEXT,
    DebtorAccountId      INTEGER,
    CreditorAccountId    INTEGER,
    BastankaranAccountId INTEGER,
    SendId               INTEGER,
    SendState            INTEGER
);

-- A student's enrolment in one education year.
CREATE TABLE StudentFiscalYears (
    ID                   INTEGER PRIMARY KEY AUTOINCREMENT,
    StudentId            INTEGER NOT NULL,
    EduYearId            INTEGER NOT NULL,
    SchoolId             INTEGER,
    LevelId              INTEGER,
    Degree               INTEGER,
    FieldId              INTEGER,
    ShahrieForLevel      INTEGER DEFAULT 0,
    HiddenAmount         INTEGER DEFAULT 0,
    ShahrieForFieldUnits INTEGER DEFAULT 0,
    ShahrieForTerm1      INTEGER DEFAULT 0,
    ShahrieForTerm2      INTEGER DEFAULT 0,
    ShahrieForTerm3      INTEGER DEFAULT 0,
    IsBalanced           INTEGER,
    SendId               INTEGER,
    SendState            INTEGER
);

-- Approved tuition per school/level/degree/field and education year.
CREATE TABLE LevelShahrie (
    ID        INTEGER PRIMARY KEY AUTOINCREMENT,
    SchoolId  INTEGER,
    LevelId   INTEGER NOT NULL,
    Degree    INTEGER NOT NULL,
    FieldId   INTEGER NOT NULL DEFAULT 0,
    EduYearId INTEGER NOT NULL,
    Amount    INTEGER NOT NULL DEFAULT 0,
    SendId    INTEGER,
    SendState INTEGER
);

-- Extra fees (other receivables) and their yearly amounts.
CREATE TABLE OtherShahrie (
    ID        INTEGER PRIMARY KEY AUTOINCREMENT,
    Title     TEXT NOT NULL,
    AccountId INTEGER,
    SendId    INTEGER,
    SendState INTEGER
);

CREATE TABLE OtherShahrieFiscalYear (
    ID             INTEGER PRIMARY KEY AUTOINCREMENT,
    OtherShahrieId INTEGER NOT NULL,
    EduYearId      INTEGER NOT NULL,
    Amount         INTEGER NOT NULL DEFAULT 0,
    SendId         INTEGER,
    SendState      INTEGER
);

CREATE TABLE StudentOtherShahrie (
    ID             INTEGER PRIMARY KEY AUTOINCREMENT,
    StudentId      INTEGER NOT NULL,
    OtherShahrieId INTEGER NOT NULL,
    EduYearId      INTEGER NOT NULL,
    Amount         INTEGER NOT NULL DEFAULT 0,
    SendId         INTEGER,
    SendState      INTEGER
);

-- Rebates and their yearly percent or amount.
CREATE TABLE Rebates (
    ID        INTEGER PRIMARY KEY AUTOINCREMENT,
    Title     TEXT NOT NULL,
    SendId    INTEGER,
    SendState INTEGER
);

CREATE TABLE RebateFiscalYear (
    ID            INTEGER PRIMARY KEY AUTOINCREMENT,
    RebateId      INTEGER NOT NULL,
    EduYearId     INTEGER NOT NULL,
    RebatePercent REAL,
    RebateAmount  INTEGER,
    SendId        INTEGER,
    SendState     INTEGER
);

CREATE TABLE StudentRebates (
    ID            INTEGER PRIMARY KEY AUTOINCREMENT,
    StudentId     INTEGER NOT NULL,
    RebateId      INTEGER NOT NULL,
    EduYearId     INTEGER NOT NULL,
    Amount        INTEGER NOT NULL DEFAULT 0,
    RebatePercent REAL,
    RebateAmount  INTEGER,
    SendId        INTEGER,
    SendState     INTEGER
);

-- Cash/bank receipts from students. FutureFiscalYearId holds an education year.
-- PayType/AccountingType as in StudentTeacherManagment.PaymentTypes / STVariables.
CREATE TABLE StudentPayments (
    ID                 INTEGER PRIMARY KEY AUTOINCREMENT,
    StudentId          INTEGER NOT NULL,
    FiscalYearId       INTEGER,
    FutureFiscalYearId INTEGER NOT NULL DEFAULT 0,
    PayDate            INTEGER NOT NULL,
    Amount             INTEGER NOT NULL DEFAULT 0,
    ExtraAmount        INTEGER DEFAULT 0,
    BankAccountId      INTEGER,
    SandooghAccountId  INTEGER,
    TankhahAccountId   INTEGER,
    FishNo             TEXT,
    Comment            TEXT,
    IsPishPardakht     INTEGER DEFAULT 0,
    PishPardakhtDocId  INTEGER,
    AccountingType     INTEGER,
    docId              INTEGER,
    SendId             INTEGER,
    SendState          INTEGER
);

-- Cheques received from students. ChequeState: 1 normal, 3 passed, 5 returned,
-- 6 sold, 7 not passed. docId = receive voucher, docId2 = passed,
-- docId3 = returned, docId4 = sold (forooshed).
CREATE TABLE StudentCheques (
    ID                 INTEGER PRIMARY KEY AUTOINCREMENT,
    StudentId          INTEGER NOT NULL,
    FiscalYearId       INTEGER,
    EduYearId          INTEGER,
    FutureFiscalYearId INTEGER NOT NULL DEFAULT 0,
    TakeDate           INTEGER,
    ChequeDate         INTEGER,
    PassDate           INTEGER,
    NotPassDate        INTEGER,
    ReturnBackDate     INTEGER,
    ForooshDate        INTEGER,
    SerialNo           TEXT,
    BankId             INTEGER,
    BankName           TEXT,
    BankBranch         TEXT,
    AccountNo          TEXT,
    AccountOwner       TEXT,
    Amount             INTEGER NOT NULL DEFAULT 0,
    ExtraAmount        INTEGER DEFAULT 0,
    IsZemanati         INTEGER DEFAULT 0,
    ChequeState        INTEGER DEFAULT 1,
    BankAccountId      INTEGER,
    SandooghAccountId  INTEGER,
    TankhahAccountId   INTEGER,
    CreditorAccountId  INTEGER,
    CreditorName       TEXT,
    FishNo             TEXT,
    Comment            TEXT,
    IsPishPardakht     INTEGER DEFAULT 0,
    PishPardakhtDocId  INTEGER,
    AccountingType     INTEGER,
    docId              INTEGER,
    docId2             INTEGER,
    docId3             INTEGER,
    docId4             INTEGER,
    SendId             INTEGER,
    SendState          INTEGER
);

-- Tuition instalments; PayDate NULL = unpaid.
CREATE TABLE StudentShahrieAghsat (
    ID                INTEGER PRIMARY KEY AUTOINCREMENT,
    StudentId         INTEGER NOT NULL,
    FiscalYearId      INTEGER,
    EduYearId         INTEGER NOT NULL,
    GhestDate         INTEGER NOT NULL,
    PayDate           INTEGER,
    Amount            INTEGER NOT NULL DEFAULT 0,
    ExtraAmount       INTEGER DEFAULT 0,
    FishNo            TEXT,
    BankAccountId     INTEGER,
    SandooghAccountId INTEGER,
    TankhahAccountId  INTEGER,
    docId             INTEGER,
    SendId            INTEGER,
    SendState         INTEGER
);

-- How each receipt was spread over fixed tuition, extra fees and courses.
CREATE TABLE StudentShahriePaymented (
    ID               INTEGER PRIMARY KEY AUTOINCREMENT,
    StudentPaymentID INTEGER,
    StudentChequeID  INTEGER,
    StudentId        INTEGER,
    OtherShahrieId   INTEGER,
    DorehId          INTEGER DEFAULT 0,
    GhestId          INTEGER,
    FiscalYearId     INTEGER,
    EduYearId        INTEGER NOT NULL,
    Amount           INTEGER,
    SendId           INTEGER,
    SendState        INTEGER
);

-- Prepayments kept for a later education year.
CREATE TABLE StudentShahrieInFuture (
    ID               INTEGER PRIMARY KEY AUTOINCREMENT,
    StudentID        INTEGER NOT NULL,
    EduYearId        INTEGER NOT NULL,
    StudentPaymentID INTEGER,
    StudentChequeID  INTEGER,
    OtherShahrieId   INTEGER NOT NULL DEFAULT 0,
    DorehId          INTEGER NOT NULL DEFAULT 0,
    Amount           INTEGER NOT NULL DEFAULT 0,
    SendId           INTEGER,
    SendState        INTEGER
);

CREATE TABLE StudentSpecificPayments (
    ID            INTEGER PRIMARY KEY AUTOINCREMENT,
    StudentId     INTEGER NOT NULL,
    PayDate       INTEGER NOT NULL,
    Amount        INTEGER NOT NULL DEFAULT 0,
    BankAccountId INTEGER,
    FishNo        TEXT,
    Title         TEXT,
    Comment       TEXT,
    docId         INTEGER,
    SendId        INTEGER,
    SendState     INTEGER
);

-- Tuition refunds; docId = refund voucher, docId2 = payment, docId3 = income part.
CREATE TABLE StudentShahrieReturnBack (
    ID            INTEGER PRIMARY KEY AUTOINCREMENT,
    FiscalYearId  INTEGER NOT NULL,
    EduYearId     INTEGER NOT NULL,
    PayDate       INTEGER NOT NULL,
    ChequeSerial  INTEGER,
    BankAccountId INTEGER,
    PayType       INTEGER,
    Comment       TEXT DEFAULT '',
    StudentId     INTEGER NOT NULL,
    Amount        INTEGER NOT NULL DEFAULT 0,
    ExtraAmount   INTEGER DEFAULT 0,
    DaramadAmount INTEGER DEFAULT 0,
    AllDebtor     INTEGER DEFAULT 0,
    docId         INTEGER,
    docId2        INTEGER,
    docId3        INTEGER,
    RealChequeId  INTEGER,
    SendId        INTEGER,
    SendState     INTEGER
);

CREATE TABLE StudentShahrieReturnBackDetail (
    ID                         INTEGER PRIMARY KEY AUTOINCREMENT,
    StudentShahrieReturnBackId INTEGER NOT NULL,
    OtherShahrieId             INTEGER NOT NULL DEFAULT 0,
    DorehId                    INTEGER NOT NULL DEFAULT 0,
    Amount                     INTEGER NOT NULL DEFAULT 0,
    SendId                     INTEGER,
    SendState                  INTEGER
);

-- Withdrawal from study.
CREATE TABLE StudentCancelEdu (
    ID            INTEGER PRIMARY KEY AUTOINCREMENT,
    StudentId     INTEGER NOT NULL,
    EduYearId     INTEGER NOT NULL,
    CancelDate    INTEGER NOT NULL,
    ShahrieAmount INTEGER NOT NULL DEFAULT 0,
    RebateAmount  INTEGER NOT NULL DEFAULT 0,
    DaramadAmount INTEGER NOT NULL DEFAULT 0,
    DocId         INTEGER,
    SendId        INTEGER,
    SendState     INTEGER
);

CREATE TABLE StudentsShahrieSummary (
    ID           INTEGER PRIMARY KEY AUTOINCREMENT,
    StudentID    INTEGER NOT NULL,
    EduYearId    INTEGER NOT NULL,
    ShahrieSabet INTEGER NOT NULL DEFAULT 0,
    OtherShahrie INTEGER NOT NULL DEFAULT 0,
    Doreh        INTEGER NOT NULL DEFAULT 0,
    Rebate       INTEGER NOT NULL DEFAULT 0,
    SendId       INTEGER,
    SendState    INTEGER
);

CREATE TABLE StudentsDocsSummary (
    ID           INTEGER PRIMARY KEY AUTOINCREMENT,
    StudentID    INTEGER NOT NULL,
    docId        INTEGER NOT NULL,
    DebtDebtor   INTEGER NOT NULL DEFAULT 0,
    DebtCreditor INTEGER NOT NULL DEFAULT 0,
    CredDebtor   INTEGER NOT NULL DEFAULT 0,
    CredCreditor INTEGER NOT NULL DEFAULT 0,
    EduYearId    INTEGER NOT NULL,
    FiscalYearId INTEGER NOT NULL,
    SendId       INTEGER,
    SendState    INTEGER
);

-- Older course/field tuition tables (kept for backups and conversions).
CREATE TABLE CourseTypes (
    ID    INTEGER PRIMARY KEY AUTOINCREMENT,
    Title TEXT NOT NULL
);

CREATE TABLE CourceTypePrices (
    ID           INTEGER PRIMARY KEY AUTOINCREMENT,
    CourseTypeId INTEGER NOT NULL,
    EduYearId    INTEGER,
    Price        INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE StudentCourses (
    ID           INTEGER PRIMARY KEY AUTOINCREMENT,
    StudentID    INTEGER NOT NULL,
    CourseTypeId INTEGER,
    EduYearId    INTEGER,
    Units        INTEGER,
    Amount       INTEGER
);

CREATE TABLE StudentFieldCourses (
    ID           INTEGER PRIMARY KEY AUTOINCREMENT,
    FieldId      INTEGER NOT NULL,
    CourseTypeId INTEGER,
    Units        INTEGER
);

CREATE TABLE StudentFieldShahrie (
    ID        INTEGER PRIMARY KEY AUTOINCREMENT,
    FieldId   INTEGER NOT NULL,
    EduYearId INTEGER,
    Amount    INTEGER
);

-- ----------------------------------------------------------------------------
-- Courses (doreh)
-- Doreh.FiscalYearId holds the education year.
-- ----------------------------------------------------------------------------

CREATE TABLE DorehMainTypes (
    ID        INTEGER PRIMARY KEY,
    Title     TEXT NOT NULL,
    SendId    INTEGER,
    SendState INTEGER
);

CREATE TABLE DorehTypes (
    ID        INTEGER PRIMARY KEY,
    DarsId    INTEGER,
    Title     TEXT NOT NULL,
    SendId    INTEGER,
    SendState INTEGER
);

CREATE TABLE Doreh (
    ID           INTEGER PRIMARY KEY AUTOINCREMENT,
    SchoolId     INTEGER,
    FiscalYearId INTEGER NOT NULL,
    EduYearId    INTEGER,
    DarsId       INTEGER NOT NULL DEFAULT 0,
    DorehTypeId  INTEGER,
    StartDate    INTEGER NOT NULL,
    EndDate      INTEGER NOT NULL,
    StudentCost  INTEGER NOT NULL DEFAULT 0,
    DorehState   INTEGER NOT NULL DEFAULT 1,
    Comment      TEXT DEFAULT '',
    docId        INTEGER,
    SendId       INTEGER,
    SendState    INTEGER
);

CREATE TABLE DorehStudents (
    ID           INTEGER PRIMARY KEY AUTOINCREMENT,
    DorehId      INTEGER NOT NULL,
    StudentId    INTEGER NOT NULL,
    Amount       INTEGER NOT NULL DEFAULT 0,
    Rebate       INTEGER NOT NULL DEFAULT 0,
    IsBalanced   INTEGER,
    DorehGroupID INTEGER,
    SendId       INTEGER,
    SendState    INTEGER
);

CREATE TABLE DorehClasses (
    ID        INTEGER PRIMARY KEY,
    Title     TEXT NOT NULL,
    SendId    INTEGER,
    SendState INTEGER
);

CREATE TABLE DorehGroups (
    ID         INTEGER PRIMARY KEY AUTOINCREMENT,
    GroupNo    INTEGER NOT NULL,
    EmployeeId INTEGER,
    DorehId    INTEGER NOT NULL,
    SendId     INTEGER,
    SendState  INTEGER
);

CREATE TABLE DorehGroupTimes (
    ID           INTEGER PRIMARY KEY AUTOINCREMENT,
    DorehGroupID INTEGER NOT NULL,
    ClassId      INTEGER NOT NULL,
    Day          INTEGER NOT NULL,
    StartTime    INTEGER NOT NULL,
    EndTime      INTEGER NOT NULL,
    SendId       INTEGER,
    SendState    INTEGER
);

-- ----------------------------------------------------------------------------
-- Staff, appointment orders (hokm), teaching assignments (eblagh)
-- ----------------------------------------------------------------------------

CREATE TABLE Employees (
    ID                INTEGER PRIMARY KEY AUTOINCREMENT,
    SchoolId          INTEGER,
    FirstName         TEXT,
    LastName          TEXT,
    Father            TEXT,
    IDNumber          TEXT,
    IssueDate         INTEGER,
    IssueCityId       INTEGER,
    IssueBakhsh       TEXT,
    BirthDate         INTEGER,
    BirthCityId       INTEGER,
    BirthCountryId    INTEGER,
    MeliCode          TEXT,
    IsMen             INTEGER DEFAULT 1,
    IsMaried          INTEGER DEFAULT 0,
    ChildCount        INTEGER DEFAULT 0,
    TakafolCount      INTEGER DEFAULT 0,
    IsIrani           INTEGER DEFAULT 1,
    MosalsalHarf      TEXT DEFAULT '',
    MosalsalAdad      TEXT DEFAULT '',
    MosalsalSerial    TEXT DEFAULT '',
    Post              TEXT,
    EmployeeType      INTEGER,
    InsuranceNumber   TEXT,
    BankName          TEXT,
    BankBranch        TEXT,
    BankAccountNo     TEXT,
    IsActive          INTEGER NOT NULL DEFAULT 1,
    HasInsurance      INTEGER DEFAULT 1,
    HasMaliat         INTEGER DEFAULT 1,
    PostCode          TEXT,
    Email             TEXT,
    HomeTel           TEXT,
    PhonePreCode      TEXT,
    Mobile            TEXT,
    Address           TEXT,
    Photo             BLOB,
    DebtorAccountId   INTEGER,
    CreditorAccountId INTEGER,
    SendId            INTEGER,
    SendState         INTEGER
);

CREATE TABLE EmployeeHokms (
    ID                    INTEGER PRIMARY KEY AUTOINCREMENT,
    EmployeeId            INTEGER NOT NULL,
    HokmType              INTEGER,
    AfterDate             INTEGER NOT NULL,
    HiddenAmount          INTEGER DEFAULT 0,
    HoursPerWeek          INTEGER DEFAULT 0,
    PricePerHour          INTEGER DEFAULT 0,
    InsuranceAmount       INTEGER DEFAULT 0,
    InsuranceSchoolAmount INTEGER DEFAULT 0,
    MaliatAmount          INTEGER DEFAULT 0,
    PostID                TEXT,
    MadrakId              INTEGER,
    ReshteId              TEXT,
    Comment               TEXT,
    SendId                INTEGER,
    SendState             INTEGER
);

CREATE TABLE EmployeeHokmOtherPayments (
    ID             INTEGER PRIMARY KEY AUTOINCREMENT,
    EmployeeHokmId INTEGER NOT NULL,
    OtherPaymentId INTEGER NOT NULL,
    Amount         INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE EmployeeHokmOtherReduces (
    ID             INTEGER PRIMARY KEY AUTOINCREMENT,
    EmployeeHokmId INTEGER NOT NULL,
    OtherReduceId  INTEGER NOT NULL,
    Amount         INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE Eblagh (
    ID           INTEGER PRIMARY KEY AUTOINCREMENT,
    EmployeeId   INTEGER NOT NULL,
    DorehId      INTEGER NOT NULL DEFAULT 0,
    DarsId       INTEGER,
    LevelId      INTEGER,
    Degree       INTEGER,
    FieldId      INTEGER,
    StartDate    INTEGER NOT NULL,
    EndDate      INTEGER NOT NULL,
    HoursPerWeek INTEGER NOT NULL DEFAULT 0,
    PricePerHour INTEGER NOT NULL DEFAULT 0,
    Comment      TEXT DEFAULT '',
    HasInsurance INTEGER NOT NULL DEFAULT 0,
    HasMaliat    INTEGER NOT NULL DEFAULT 0,
    SendId       INTEGER,
    SendState    INTEGER
);

CREATE TABLE EblaghHours (
    ID           INTEGER PRIMARY KEY AUTOINCREMENT,
    EblaghId     INTEGER NOT NULL,
    FiscalYearId INTEGER NOT NULL,
    MonthNo      INTEGER NOT NULL,
    HoursCount   INTEGER NOT NULL DEFAULT 0,
    Amount       INTEGER NOT NULL DEFAULT 0,
    Comment      TEXT DEFAULT '',
    SendId       INTEGER,
    SendState    INTEGER
);

-- ----------------------------------------------------------------------------
-- Salary: payment and deduction titles, monthly figures, payouts, loans
-- ----------------------------------------------------------------------------

CREATE TABLE OtherPayment (
    ID               INTEGER PRIMARY KEY AUTOINCREMENT,
    Title            TEXT NOT NULL,
    OtherPaymentType INTEGER,
    AccountId        INTEGER,
    HasMaliat        INTEGER DEFAULT 0,
    HasInsurance     INTEGER DEFAULT 0
);

CREATE TABLE OtherPaymentFiscalYear (
    ID             INTEGER PRIMARY KEY AUTOINCREMENT,
    OtherPaymentId INTEGER NOT NULL,
    FiscalYearId   INTEGER NOT NULL,
    Amount         INTEGER DEFAULT 0
);

CREATE TABLE OtherReduce (
    ID        INTEGER PRIMARY KEY AUTOINCREMENT,
    Title     TEXT NOT NULL,
    AccountId INTEGER
);

CREATE TABLE OtherReduceFiscalYear (
    ID            INTEGER PRIMARY KEY AUTOINCREMENT,
    OtherReduceId INTEGER NOT NULL,
    FiscalYearId  INTEGER NOT NULL,
    Amount        INTEGER DEFAULT 0
);

CREATE TABLE EmployeeOtherPayment (
    ID             INTEGER PRIMARY KEY AUTOINCREMENT,
    EmployeeId     INTEGER NOT NULL,
    OtherPaymentId INTEGER NOT NULL,
    FiscalYearId   INTEGER NOT NULL,
    MonthNo        INTEGER NOT NULL,
    Amount         INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE EmployeeOtherReduce (
    ID            INTEGER PRIMARY KEY AUTOINCREMENT,
    EmployeeId    INTEGER NOT NULL,
    OtherReduceId INTEGER NOT NULL,
    FiscalYearId  INTEGER NOT NULL,
    MonthNo       INTEGER NOT NULL,
    Amount        INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE EmployeeHoursSalary (
    ID           INTEGER PRIMARY KEY AUTOINCREMENT,
    EmployeeId   INTEGER NOT NULL,
    FiscalYearId INTEGER NOT NULL,
    MonthNo      INTEGER NOT NULL,
    HoursCount   INTEGER NOT NULL DEFAULT 0,
    HoursSalary  INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE EmployeeMaliat (
    ID           INTEGER PRIMARY KEY AUTOINCREMENT,
    EmployeeId   INTEGER NOT NULL,
    FiscalYearId INTEGER NOT NULL,
    MonthNo      INTEGER NOT NULL,
    Amount       INTEGER NOT NULL DEFAULT 0
);

-- Month the salary list was set (SetDate) and its voucher.
CREATE TABLE EmployeeSalary (
    ID           INTEGER PRIMARY KEY AUTOINCREMENT,
    FiscalYearId INTEGER NOT NULL,
    MonthNo      INTEGER NOT NULL,
    SetDate      INTEGER,
    docId        INTEGER
);

-- Vouchers of the monthly salary, tax and insurance postings.
CREATE TABLE EmployeeSallaryDocs (
    ID           INTEGER PRIMARY KEY AUTOINCREMENT,
    FiscalYearId INTEGER NOT NULL,
    MonthNo      INTEGER NOT NULL,
    docId        INTEGER
);

CREATE TABLE EmployeeMaliatDocs (
    ID           INTEGER PRIMARY KEY AUTOINCREMENT,
    FiscalYearId INTEGER NOT NULL,
    MonthNo      INTEGER NOT NULL,
    docId        INTEGER
);

CREATE TABLE EmployeeInsuranceDocs (
    ID           INTEGER PRIMARY KEY AUTOINCREMENT,
    FiscalYearId INTEGER NOT NULL,
    MonthNo      INTEGER NOT NULL,
    docId        INTEGER
);

CREATE TABLE InsuranceSchoolDocs (
    ID           INTEGER PRIMARY KEY AUTOINCREMENT,
    FiscalYearId INTEGER NOT NULL,
    MonthNo      INTEGER NOT NULL,
    docId        INTEGER
);

-- Monthly insurance list (FiscalYearId/MonthNo only here, the per-employee
-- amounts in InsurancePaymentedEmployees; CF.GetEmployeeInsurance joins both).
CREATE TABLE InsurancePaymented (
    ID           INTEGER PRIMARY KEY AUTOINCREMENT,
    FiscalYearId INTEGER NOT NULL,
    MonthNo      INTEGER NOT NULL,
    SetDate      INTEGER
);

CREATE TABLE InsurancePaymentedEmployees (
    ID                   INTEGER PRIMARY KEY AUTOINCREMENT,
    InsurancePaymentedId INTEGER NOT NULL,
    EmployeeId           INTEGER NOT NULL,
    Amount               INTEGER NOT NULL DEFAULT 0,
    SchoolAmount         INTEGER NOT NULL DEFAULT 0
);

-- Insurance paid to the insurance office. PayType: 1 cheque, 2 bank deposit,
-- 3 cash box, 4 petty cash (StudentTeacherManagment.PaymentTypes).
CREATE TABLE InsuranceVariz (
    ID                INTEGER PRIMARY KEY AUTOINCREMENT,
    FiscalYearId      INTEGER,
    MonthNo           INTEGER NOT NULL,
    PayDate           INTEGER NOT NULL,
    Amount            INTEGER NOT NULL DEFAULT 0,
    PayType           INTEGER,
    BankAccountId     INTEGER,
    SandooghAccountId INTEGER,
    TankhahAccountId  INTEGER,
    ChequeSerial      INTEGER,
    FishNo            TEXT,
    Comment           TEXT,
    docId             INTEGER,
    RealChequeId      INTEGER,
    SendId            INTEGER,
    SendState         INTEGER
);

-- Advances paid to staff.
CREATE TABLE EmployeePayments (
    ID                INTEGER PRIMARY KEY AUTOINCREMENT,
    EmployeeId        INTEGER NOT NULL,
    FiscalYearId      INTEGER,
    MonthNo           INTEGER,
    PayDate           INTEGER NOT NULL,
    Amount            INTEGER NOT NULL DEFAULT 0,
    PayType           INTEGER,
    BankAccountId     INTEGER,
    SandooghAccountId INTEGER,
    TankhahAccountId  INTEGER,
    ChequeSerial      INTEGER,
    FishNo            TEXT,
    Comment           TEXT,
    docId             INTEGER,
    RealChequeId      INTEGER,
    SendId            INTEGER,
    SendState         INTEGER
);

CREATE TABLE EmployeeSpecificPayments (
    ID                INTEGER PRIMARY KEY AUTOINCREMENT,
    EmployeeId        INTEGER NOT NULL,
    FiscalYearId      INTEGER,
    MonthNo           INTEGER,
    PayDate           INTEGER NOT NULL,
    Title             TEXT,
    Amount            INTEGER NOT NULL DEFAULT 0,
    PayType           INTEGER,
    BankAccountId     INTEGER,
    SandooghAccountId INTEGER,
    TankhahAccountId  INTEGER,
    ChequeSerial      INTEGER,
    FishNo            TEXT,
    Comment           TEXT,
    docId             INTEGER,
    RealChequeId      INTEGER,
    SendId            INTEGER,
    SendState         INTEGER
);

-- Salary payout of a month; the per-employee lines are in EmployeeSalaryEmployees
-- (FiscalYearId/MonthNo only here, CF.GetEmployeeMonthMali joins both).
CREATE TABLE EmployeeSalaryPaymented (
    ID                INTEGER PRIMARY KEY AUTOINCREMENT,
    FiscalYearId      INTEGER NOT NULL,
    MonthNo           INTEGER NOT NULL,
    PayDate           INTEGER NOT NULL,
    PayType           INTEGER,
    BankAccountId     INTEGER,
    SandooghAccountId INTEGER,
    TankhahAccountId  INTEGER,
    MainChequeSerial  INTEGER,
    FishNo            TEXT,
    Comment           TEXT,
    docId             INTEGER,
    RealChequeId      INTEGER,
    SendId            INTEGER,
    SendState         INTEGER
);

CREATE TABLE EmployeeSalaryEmployees (
    ID                        INTEGER PRIMARY KEY AUTOINCREMENT,
    EmployeeSalaryPaymentedId INTEGER NOT NULL,
    EmployeeId                INTEGER NOT NULL,
    Amount                    INTEGER NOT NULL DEFAULT 0,
    ChequeSerial              INTEGER,
    FishNo                    TEXT,
    SendId                    INTEGER,
    SendState                 INTEGER
);

-- Loans to staff. VamState: 1 paid out, 2 finished (VamStates).
CREATE TABLE Vams (
    ID                INTEGER PRIMARY KEY AUTOINCREMENT,
    EmployeeId        INTEGER NOT NULL,
    Title             TEXT,
    Amount            INTEGER NOT NULL DEFAULT 0,
    Karmozd           INTEGER DEFAULT 0,
    Ghest             INTEGER DEFAULT 0,
    IsGhestWithSalary INTEGER DEFAULT 0,
    VamState          INTEGER DEFAULT 1,
    PayDate           INTEGER NOT NULL,
    PayType           INTEGER,
    BankAccountId     INTEGER,
    SandooghAccountId INTEGER,
    TankhahAccountId  INTEGER,
    ChequeSerial      INTEGER,
    FishNo            TEXT,
    Comment           TEXT,
    docId             INTEGER,
    RealChequeId      INTEGER,
    SendId            INTEGER,
    SendState         INTEGER
);

-- Loan instalments. GhestPayType 1 = taken from salary (Salary.cs GhestPayTypes).
CREATE TABLE VamGhest (
    ID            INTEGER PRIMARY KEY AUTOINCREMENT,
    VamId         INTEGER NOT NULL,
    Amount        INTEGER NOT NULL DEFAULT 0,
    PayDate       INTEGER,
    GhestPayType  INTEGER,
    BankAccountId INTEGER,
    FishNo        TEXT,
    docId         INTEGER,
    SendId        INTEGER,
    SendState     INTEGER
);

-- ----------------------------------------------------------------------------
-- Property and stock (tables of the other modules; listed in the backup set)
-- ----------------------------------------------------------------------------

CREATE TABLE ProductTypes (
    ID        INTEGER PRIMARY KEY AUTOINCREMENT,
    title     TEXT,
    itemCode  TEXT,
    scaleId   INTEGER,
    accountId INTEGER
);

CREATE TABLE Products (
    ID            INTEGER PRIMARY KEY AUTOINCREMENT,
    ProductTypeId INTEGER,
    title         TEXT,
    itemCode      TEXT,
    scaleId       INTEGER
);

CREATE TABLE priceTable (
    ID        INTEGER PRIMARY KEY AUTOINCREMENT,
    ProductId INTEGER,
    issueDate INTEGER,
    price     INTEGER
);

CREATE TABLE PropertyTypeGroups (
    ID    INTEGER PRIMARY KEY AUTOINCREMENT,
    Title TEXT
);

CREATE TABLE PropertyTypes (
    ID      INTEGER PRIMARY KEY AUTOINCREMENT,
    GroupId INTEGER,
    Title   TEXT
);

CREATE TABLE Propertys (
    ID             INTEGER PRIMARY KEY AUTOINCREMENT,
    PropertyTypeId INTEGER,
    Title          TEXT,
    SerialNo       TEXT,
    BuyDate        INTEGER,
    Price          INTEGER
);

CREATE TABLE PropertyTransmiterInfo (
    ID           INTEGER PRIMARY KEY AUTOINCREMENT,
    PropertyId   INTEGER,
    TransmitDate INTEGER,
    Title        TEXT
);

-- Lookups read by the search settings of common/CF.cs (from the shared code base).
CREATE TABLE EstateFunctionalTypes (ID INTEGER PRIMARY KEY, Title TEXT);
CREATE TABLE EstateLicenceStates   (ID INTEGER PRIMARY KEY, Title TEXT);
CREATE TABLE EstateLicenceTypes    (ID INTEGER PRIMARY KEY, Title TEXT);
CREATE TABLE EstateLordTypes       (ID INTEGER PRIMARY KEY, Title TEXT);
CREATE TABLE EstatePositions       (ID INTEGER PRIMARY KEY, Title TEXT);
CREATE TABLE PipeSizes             (ID INTEGER PRIMARY KEY, Title TEXT);
CREATE TABLE TariffTypes           (ID INTEGER PRIMARY KEY, Title TEXT);

-- ----------------------------------------------------------------------------
-- Messages, SMS queue, help, logs
-- ----------------------------------------------------------------------------

CREATE TABLE Messages (
    ID      INTEGER PRIMARY KEY,
    Message TEXT NOT NULL
);

-- SmsState: 1 waiting to send, 2 sent. SmsType: StudentTeacherManagment.SmsTypes.
CREATE TABLE Smses (
    ID         INTEGER PRIMARY KEY AUTOINCREMENT,
    CreateDate INTEGER NOT NULL,
    CreateTime INTEGER NOT NULL,
    Mobile     TEXT NOT NULL,
    StudentId  INTEGER NOT NULL DEFAULT 0,
    Melicode   TEXT DEFAULT '',
    Message    TEXT NOT NULL,
    SmsState   INTEGER NOT NULL,
    SmsType    INTEGER NOT NULL,
    SendDate   INTEGER NOT NULL DEFAULT 0,
    SendTime   INTEGER NOT NULL DEFAULT 0,
    SendId     INTEGER,
    SendState  INTEGER
);

CREATE TABLE HelpTitles (
    formName   TEXT NOT NULL,
    parentName TEXT,
    title      TEXT NOT NULL,
    priority   INTEGER NOT NULL DEFAULT 0,
    helpText   TEXT
);

CREATE TABLE HelpFormForward (
    subForm  TEXT PRIMARY KEY NOT NULL,
    formName TEXT NOT NULL
);

CREATE TABLE errorHelps (
    ID        INTEGER PRIMARY KEY AUTOINCREMENT,
    errorType INTEGER,
    title     TEXT,
    help      TEXT
);

CREATE TABLE EventsLog (
    ID        INTEGER PRIMARY KEY AUTOINCREMENT,
    tableName TEXT,
    title     TEXT,
    pkId      INTEGER,
    Code      INTEGER,
    operation INTEGER,
    issueDate INTEGER,
    issueTime INTEGER,
    username  TEXT
);

-- Scratch list of ids (SendAndRecieveManager.SaveIdsInTempTable, AccountRepair).
CREATE TABLE Temp (
    ID INTEGER
);

-- ----------------------------------------------------------------------------
-- Portal send bookkeeping (DatabaseUpdater.TablesAndCreateBackup.cs CreateSendAbleTables, DBAccess.Delete)
-- ----------------------------------------------------------------------------

CREATE TABLE SentTables (
    SendID         INTEGER,
    TableName      TEXT PRIMARY KEY NOT NULL,
    PK             TEXT NOT NULL,
    MinPkValue     INTEGER,
    SendState      INTEGER,
    OldMinPkValue  INTEGER
);

CREATE TABLE SentSteps (
    ID        INTEGER PRIMARY KEY AUTOINCREMENT,
    StartDate INTEGER NOT NULL,
    EndDate   INTEGER,
    SendState INTEGER
);

-- ============================================================================
-- Seed rows of a new school
-- ============================================================================

-- dbVersion = MyVariables.dbVersion, so StartUpdate() runs no upgrade.
-- Account ids point at the accounts below (all leaves).
INSERT INTO Setting (dbVersion, SettingVersion, LastUpdateDate, LastUpdateCertificate, AccountingType, IntegrateSaveStudentChequesDocs, AutomaticlyDocsMustBeCreate, SpecificShahrire, EmployeeInsurancePercent, SchoolInsurancePercent, InsuranceMinimum, InsuranceDiffrenceReduseFromEmployee, HoursSalaryHasInsurance, HoursSalaryHasMaliat, PortalSchoolId, PortalLevelId, PortalAddress, CompanyWebService, UpdaterWebService, HeaderImage, DaramadShahrieAccountId, StudentTasvieDaramadAccountId, TakhfifAccountId, SandooghAccountId, TankhahAccountId, AsnadDayaftaniAccountId, AsnadPardakhtaniAccountId, BedehkaranAccountId, BedehkaranEmployeeAccountId, BestankaranAccountId, StudentBestankaranAccountId, MaliatAccountId, MaliatPardakhtaniAccountId, InsuranceAccountId, InsurancePardakhtaniAccountId, SchoolInsuranceAccountId, HoghoghAccountId, EblaghAccountId, SalaryHoursAccountId, SayerMazayaAccountID, KarmozdVamAccountId, VamDaryaftiAccountId, CapitalAccountId, SoodZianAccountId, SoodZianSanavatiAccountId, TarazEftetahieAccountId, TarazEkhtetamieAccountId, SmsStudentBill, SmsStudentDebtor, SmsStudentChequeToPass, SmsStudentChequeNotPass, SmsStudentChequePassed, SmsStudentShahrieGhest, SmsStudentShahrieGhestPassed)
VALUES (13950805, 13980225, 14050101, 680136, 1, 1, 1, 0, 7, 23, 700000, 1, 0, 1, 30, 0, 'http://www.portal.example/service/Accounting.asmx', '', '', NULL, 8001, 8020, 9017, 1002, 1003, 1206, 400, 1301, 1302, 4105, 4111, 1401, 4106, 9015, 4107, 9015, 9016, 9016, 9018, 9014, 8006, 750, 700, 943, 942, 945, 944, 'صورتحساب مدرسه sch دانش آموز: stu  بدهکار: bed بستانکار: bes مانده: mande', 'بدهي در sch دانش آموز: stu  بدهکار: bed', 'سررسيد چک در sch دانش آموز: stu  مبلغ: mablagh تاريخ: date سريال چک: serial', 'وصول نشدن چک در sch دانش آموز: stu  مبلغ: mablagh تاريخ: date سريال چک: serial', 'وصول چک در sch دانش آموز: stu  مبلغ: mablagh تاريخ: date سريال چک: serial', 'سررسيد قسط شهريه در sch دانش آموز: stu  مبلغ: mablagh تاريخ: date مانده: mande', 'وصول قسط شهريه در sch دانش آموز: stu  مبلغ: mablagh تاريخ: date مانده: mande');

-- The school: independent (VabastegiType 1), boys (Gender 1), primary (LevelID 3), no portal (PortalState 3).
INSERT INTO Org (ID, Title, Address, Phone, RegionID, Gender, LevelID, SchoolTypeID, VabastegiType, ParentId, SubSchoolsCount, PortalState, HasStudentOperations, HasEmployeeOperations, SecurityCode, SmsSecurityKey)
VALUES (1, 'مدرسه نمونه', '', '', 0, 1, 3, 1, 1, 0, 0, 3, 0, 0, 160518, NULL);

-- Fiscal year 1405 (Farvardin to Esfand; 1405 is not a leap year), dates as yyyyMMdd.
INSERT INTO FiscalYear (ID, Title, StartDate, EndDate) VALUES (1, 'سال مالي 1405', 14050101, 14051229);
INSERT INTO OrgFiscalYear (orgId, fiscalYearId, isClosed, is_updating_done, debtorSum, creditorSum, DebtorRemainder, CreditorRemainder)
VALUES (1, 1, 0, 0, 0, 0, 0, 0);
-- Education years 1404-1405 and 1405-1406.
INSERT INTO EduYearsToShow (ID) VALUES (1404);
INSERT INTO EduYearsToShow (ID) VALUES (1405);

-- Chart of accounts; all are software accounts (AccountOwnerType 1), SchoolId = the school.
-- 941/942 are split per school in a Mojtama (CreateMiddleForMojtama = 1).
INSERT INTO Account (ID, ParentId, Title, IsActive, AccountBase, AccountType, IsCost, IsRevenue, IsPermanent, HasMaliat, HasChild, AccountOwnerType, SchoolId, CreateMiddleForMojtama) VALUES
    (100, 0, 'موجودي نقد و بانک', 1, 0, 0, 0, 0, 1, 0, 1, 1, 1, 0),
    (1001, 100, 'بانک ها', 1, 0, 0, 0, 0, 1, 0, 0, 1, 1, 0),
    (1002, 100, 'صندوق', 1, 0, 0, 0, 0, 1, 0, 0, 1, 1, 0),
    (1003, 100, 'تنخواه گردان', 1, 0, 0, 0, 0, 1, 0, 0, 1, 1, 0),
    (110, 0, 'سرمايه گذاري هاي کوتاه مدت', 1, 0, 0, 0, 0, 1, 0, 0, 1, 1, 0),
    (120, 0, 'حسابها و اسناد دريافتني', 1, 0, 0, 0, 0, 1, 0, 1, 1, 1, 0),
    (1206, 120, 'اسناد دريافتني', 1, 0, 0, 0, 0, 1, 0, 0, 1, 1, 0),
    (130, 0, 'بدهکاران', 1, 0, 0, 0, 0, 1, 0, 1, 1, 1, 0),
    (1301, 130, 'بدهکاران - دانش آموزان', 1, 0, 0, 0, 0, 1, 0, 0, 1, 1, 0),
    (1302, 130, 'بدهکاران - کارکنان', 1, 0, 0, 0, 0, 1, 0, 0, 1, 1, 0),
    (1303, 130, 'ساير بدهکاران', 1, 0, 0, 0, 0, 1, 0, 0, 1, 1, 0),
    (140, 0, 'پيش پرداخت ها', 1, 0, 0, 0, 0, 1, 0, 1, 1, 1, 0),
    (1401, 140, 'ماليات پرداختي', 1, 0, 0, 0, 0, 1, 0, 0, 1, 1, 0),
    (150, 0, 'دارايي هاي ثابت', 1, 0, 0, 0, 0, 1, 0, 1, 1, 1, 0),
    (1501, 150, 'ساختمان و تاسيسات', 1, 0, 0, 0, 0, 1, 0, 0, 1, 1, 0),
    (1502, 150, 'اثاثه و منصوبات', 1, 0, 0, 0, 0, 1, 0, 0, 1, 1, 0),
    (160, 0, 'ساير دارايي ها', 1, 0, 0, 0, 0, 1, 0, 0, 1, 1, 0),
    (400, 0, 'اسناد پرداختني', 1, 1, 1, 0, 0, 1, 0, 0, 1, 1, 0),
    (410, 0, 'بستانکاران', 1, 1, 1, 0, 0, 1, 0, 1, 1, 1, 0),
    (4104, 410, 'بستانکاران - کارکنان', 1, 1, 1, 0, 0, 1, 0, 0, 1, 1, 0),
    (4105, 410, 'ساير بستانکاران', 1, 1, 1, 0, 0, 1, 0, 0, 1, 1, 0),
    (4106, 410, 'ماليات حقوق پرداختني', 1, 1, 1, 0, 0, 1, 0, 0, 1, 1, 0),
    (4107, 410, 'بيمه پرداختني', 1, 1, 1, 0, 0, 1, 0, 0, 1, 1, 0),
    (4111, 410, 'پيش دريافت شهريه', 1, 1, 1, 0, 0, 1, 0, 0, 1, 1, 0),
    (700, 0, 'سرمايه', 1, 1, 1, 0, 0, 1, 0, 0, 1, 1, 0),
    (750, 0, 'وامهاي دريافتي', 1, 1, 1, 0, 0, 1, 0, 0, 1, 1, 0),
    (800, 0, 'درآمدها', 1, 1, 2, 0, 1, 0, 0, 1, 1, 1, 0),
    (8001, 800, 'درآمد شهريه', 1, 1, 2, 0, 1, 0, 0, 0, 1, 1, 0),
    (8006, 800, 'درآمد کارمزد وام', 1, 1, 2, 0, 1, 0, 0, 0, 1, 1, 0),
    (8020, 800, 'درآمد ناشي از تسويه دانش آموزان', 1, 1, 2, 0, 1, 0, 0, 0, 1, 1, 0),
    (900, 0, 'هزينه ها', 1, 0, 2, 1, 0, 0, 0, 1, 1, 1, 0),
    (9014, 900, 'هزينه ساير مزايا', 1, 0, 2, 1, 0, 0, 0, 0, 1, 1, 0),
    (9015, 900, 'هزينه بيمه سهم کارفرما', 1, 0, 2, 1, 0, 0, 0, 0, 1, 1, 0),
    (9016, 900, 'هزينه حقوق و دستمزد', 1, 0, 2, 1, 0, 0, 0, 0, 1, 1, 0),
    (9017, 900, 'تخفيفات شهريه', 1, 0, 2, 1, 0, 0, 0, 0, 1, 1, 0),
    (9018, 900, 'هزينه حق التدريس', 1, 0, 2, 1, 0, 0, 0, 0, 1, 1, 0),
    (9019, 900, 'هزينه هاي عمومي و اداري', 1, 0, 2, 1, 0, 0, 0, 0, 1, 1, 0),
    (941, 0, 'حساب جاري مدارس', 1, 2, 2, 0, 0, 1, 0, 0, 1, 1, 1),
    (942, 0, 'سود و زيان سنواتي', 1, 2, 2, 0, 0, 1, 0, 0, 1, 1, 1),
    (943, 0, 'خلاصه سود و زيان', 1, 2, 2, 0, 0, 1, 0, 0, 1, 1, 0),
    (944, 0, 'تراز اختتامي', 1, 2, 2, 0, 0, 1, 0, 0, 1, 1, 0),
    (945, 0, 'تراز افتتاحي', 1, 2, 2, 0, 0, 1, 0, 0, 1, 1, 0);

-- Leaf accounts with a fixed balance side, for the current fiscal year, as
-- DocManager/UnChechedBalanceAccountsRepair build them (ID = account id + 1).
INSERT INTO UnChechedBalanceAccounts (ID, FiscalYearId, AccountId, AccountBase)
SELECT ID + 1, 1, ID, AccountBase FROM Account WHERE (HasChild = 0) AND (AccountBase <= 1);

-- The first user. No code in the tree hashes local passwords, so it is stored as typed.
INSERT INTO Users (Username, Password, FirstName, LastName, IsActive) VALUES ('admin', '123', 'مدير', 'سيستم', 1);
INSERT INTO Rules (ID, Title) VALUES (1, 'مدير مدرسه'), (2, 'مدير حسابداري'), (3, 'مدير اموال'), (4, 'مدير انبار');
INSERT INTO UserRules (Username, RuleId) VALUES ('admin', 1);

-- Menu groups and menus of MenuManager.GetAllMenus (separators and "xxx" keys left out).
INSERT INTO MenuGroups (GroupKey, Title, ToolTipText, RowOrder) VALUES
    ('Accounting', 'مالي و حسابداري', 'مالي و حسابداري', 1),
    ('StudentsAndShahrie', 'دانش آموزي و  شهريه', 'دانش آموزي و  شهريه', 2),
    ('Khazanehdari', 'دريافت و پرداخت', 'دريافت و پرداخت', 3),
    ('Employees', 'احکام و ابلاغ', 'احکام و ابلاغ', 4),
    ('Salary', 'حقوق و دستمزد', 'حقوق و دستمزد', 5),
    ('Doreha', 'دوره هاي آموزشي', 'دوره هاي آموزشي', 6),
    ('Sessions', 'شوراي مالي', 'شوراي مالي', 7),
    ('SendAndReceive', 'ارسال و دريافت', 'ارسال و دريافت', 8),
    ('Reports', 'دفاتر و گزارشات', 'دفاتر و گزارشات', 9),
    ('BasicTables', 'جداول و تنظيمات', 'جداول و تنظيمات', 10),
    ('Smses', 'مديريت پيامک', 'مديريت پيامک', 11),
    ('Support', 'امور پشتيباني', 'امور پشتيباني', 12);
INSERT INTO Menus (MenuKey, GroupKey, Title, ToolTipText, RowOrder, IsExplorerMenu) VALUES
    ('NewDocGeneral', 'Accounting', 'ايجاد سند دستي', 'ايجاد سند دستي', 1, 0),
    ('CreateDocByWizard', 'Accounting', 'ايجاد سند خودکار', 'ايجاد سند خودکار', 2, 0),
    ('DocsList', 'Accounting', 'مشاهده ليست اسناد', 'مشاهده ليست اسناد', 3, 0),
    ('OrderDocs', 'Accounting', 'مرتب نمودن اسناد', 'مرتب نمودن اسناد', 4, 0),
    ('Search', 'Accounting', 'جستجو در اسناد', 'جستجو در اسناد', 5, 0),
    ('RestoreInformation', 'Accounting', 'بازسازي اسناد', 'بازسازي اسناد', 6, 0),
    ('CleanDocsBug', 'Accounting', 'بررسي اشکالات', 'بررسي اشکالات', 7, 0),
    ('StudentChequesPishPardakhtTahaghogh', 'Accounting', 'ثبت سند چکهاي پيش دريافت به شهريه', 'ثبت سند چکهاي پيش دريافت به شهريه', 9, 0),
    ('StudentPishPardakhtTahaghogh', 'Accounting', 'ثبت سند پيش دريافت به شهريه', 'ثبت سند پيش دريافت به شهريه', 10, 0),
    ('CheckBankAndDocs', 'Accounting', 'مغايرت بانکي', 'مغايرت بانکي', 11, 0),
    ('CreateFirstDoc', 'Accounting', 'ايجاد سند افتتاحيه', 'ايجاد سند افتتاحيه', 12, 0),
    ('CloseFiscalYear', 'Accounting', 'عمليات بستن  سال مالي', 'عمليات بستن  سال مالي', 13, 0),
    ('StudentList', 'StudentsAndShahrie', 'ليست دانش آموزان', 'ليست دانش آموزان', 1, 0),
    ('SetStudentsGroup', 'StudentsAndShahrie', 'گروه بندي دانش آموزان', 'گروه بندي دانش آموزان', 2, 0),
    ('ClassificationStudents', 'StudentsAndShahrie', 'تعيين کلاس دانش آموزان', 'تعيين کلاس دانش آموزان', 3, 0),
    ('SetLevelShahrie', 'StudentsAndShahrie', 'تعريف  شهريه هاي مصوب', 'تعريف  شهريه هاي مصوب', 4, 0),
    ('DefineOtherShahrie', 'StudentsAndShahrie', 'تعريف  ساير دريافتي ها', 'تعريف  ساير دريافتي ها', 5, 0),
    ('DefineRebates', 'StudentsAndShahrie', 'تعريف انوع تخفيف ها', 'تعريف انوع تخفيف ها', 6, 0),
    ('SetStudentsOtherShahrie', 'StudentsAndShahrie', 'اختصاص ساير دريافتي  به دانش آموزان', 'اختصاص ساير دريافتي  به دانش آموزان', 7, 0),
    ('SetStudentsRebates', 'StudentsAndShahrie', 'اختصاص تخفيف به دانش اموزان', 'اختصاص تخفيف به دانش اموزان', 8, 0),
    ('SetUnKnownPaymentToShahrie', 'StudentsAndShahrie', 'تنظيم دريافتهاي نامشخص به شهريه ها', 'تنظيم دريافتهاي نامشخص به شهريه ها', 9, 0),
    ('ShahrieAghsatManager', 'StudentsAndShahrie', 'قسط بندي شهريه ها', 'قسط بندي شهريه ها', 10, 0),
    ('StudentsAghsatReport', 'StudentsAndShahrie', 'پيگيري اقساط معوق', 'پيگيري اقساط معوق', 11, 0),
    ('StudentsChequesReport', 'StudentsAndShahrie', 'پيگيري چکهاي دانش آموزان', 'پيگيري چکهاي دانش آموزان', 12, 0),
    ('ViewStudentBill', 'StudentsAndShahrie', 'مشاهده صورتحساب', 'مشاهده صورتحساب', 13, 0),
    ('AllStudentsBill', 'StudentsAndShahrie', 'ليست صورتحساب کلي', 'ليست صورتحساب کلي', 14, 0),
    ('DebtorStudentList', 'StudentsAndShahrie', 'ليست دانش آموزان بدهکار', 'ليست دانش آموزان بدهکار', 15, 0),
    ('StudentShahrieConflictEdit', 'StudentsAndShahrie', 'بررسي مغايرت ها در پرداخت نوع شهريه', 'بررسي مغايرت ها در پرداخت نوع شهريه', 16, 0),
    ('ReplaceStudentId', 'StudentsAndShahrie', 'تغيير شماره دانش اموزي', 'تغيير شماره دانش اموزي', 17, 0),
    ('DeleteOrChangeStateStudent', 'StudentsAndShahrie', 'حذف يا تغيير وضعيت دانش آموز', 'حذف يا تغيير وضعيت دانش آموز', 18, 0),
    ('RepeatedStudentEduYear', 'StudentsAndShahrie', 'دانش آموزان تکراري سال تحصيلي', 'دانش آموزان تکراري سال تحصيلي', 19, 0),
    ('EduYearsToShow', 'StudentsAndShahrie', 'انتخاب سالهاي تحصيلي', 'انتخاب سالهاي تحصيلي', 20, 0),
    ('StudentCancelEdu', 'StudentsAndShahrie', 'انصراف از تحصيل', 'انصراف از تحصيل', 21, 0),
    ('NewChequeIssue', 'Khazanehdari', 'صدور چک', 'صدور چک', 1, 0),
    ('ChequeRelationWithDocs', 'Khazanehdari', 'بررسي اسناد بدون چک', 'بررسي اسناد بدون چک', 2, 0),
    ('ChequeSearch', 'Khazanehdari', 'جستجو در چک هاي صادره', 'جستجو در چک هاي صادره', 3, 0),
    ('BestankaranCheques', 'Khazanehdari', 'چک هاي تحويلي به بستانکاران', 'چک هاي تحويلي به بستانکاران', 4, 0),
    ('ChequeBooks', 'Khazanehdari', 'تعريف دسته چک', 'تعريف دسته چک', 5, 0),
    ('EbtalCheque', 'Khazanehdari', 'ابطال سريال چک', 'ابطال سريال چک', 6, 0),
    ('SaveStudentsCheques', 'Khazanehdari', 'ثبت چک هاي دريافتي', 'ثبت چک هاي دريافتي', 7, 0),
    ('SaveStudentsPayments', 'Khazanehdari', 'ثبت وجوه دريافتي', 'ثبت وجوه دريافتي', 8, 0),
    ('EmployeesSalaryPayments', 'Khazanehdari', 'پرداخت حقوق و دستمزد', 'پرداخت حقوق و دستمزد', 9, 0),
    ('SaveEmployeesPayments', 'Khazanehdari', 'پرداخت مساعده به کارکنان', 'پرداخت مساعده به کارکنان', 12, 0),
    ('EmployeeSpecificPayment', 'Khazanehdari', 'پرداخت هاي ويژه به پرسنل', 'پرداخت هاي ويژه به پرسنل', 13, 0),
    ('Vams', 'Khazanehdari', 'پرداخت وام', 'پرداخت وام', 14, 0),
    ('StudenetSpecificRecieve', 'Khazanehdari', 'دريافت هاي ويژه از دانش آموزان', 'دريافت هاي ويژه از دانش آموزان', 15, 0),
    ('StudentShahrieReturnBack', 'Khazanehdari', 'برگشت شهريه دانش آموزي', 'برگشت شهريه دانش آموزي', 16, 0),
    ('SetBankNo', 'Khazanehdari', 'تنظيم مشخصات حسابهاي بانکي', 'تنظيم مشخصات حسابهاي بانکي', 15, 0),
    ('EmployeesList', 'Employees', 'ليست کارکنان', 'ليست کارکنان', 1, 0),
    ('EmployeeEblaghs', 'Employees', 'صدور ابلاغ', 'صدور ابلاغ', 2, 0),
    ('DefineOtherPayments', 'Employees', 'تعريف عناوين پرداختي ها به پرسنل', 'تعريف عناوين پرداختي ها به پرسنل', 3, 0),
    ('DefineOtherReduces', 'Employees', 'تعريف عناوين کسورات کارکنان', 'تعريف عناوين کسورات کارکنان', 4, 0),
    ('DefinePosts', 'Employees', 'تعريف و ويرايش پست ها', 'تعريف و ويرايش پست ها', 5, 0),
    ('SetEmployeesHours', 'Salary', 'ثبت ساعات کاري کارکنان', 'ثبت ساعات کاري کارکنان', 1, 0),
    ('SetEmployeesSalary', 'Salary', 'تنظيم ليست حقوق', 'تنظيم ليست حقوق', 2, 0),
    ('SetEmployeesInsurance', 'Salary', 'تنظيم ليست بيمه', 'تنظيم ليست بيمه', 3, 0),
    ('CreditorEmployees', 'Salary', 'ليست پرسنل طلبکار', 'ليست پرسنل طلبکار', 5, 0),
    ('ViewEmployeeBill', 'Salary', 'مشاهده صورتحساب پرسنل', 'مشاهده صورتحساب پرسنل', 6, 0),
    ('DorehaManagment', 'Doreha', 'تعريف و ويرايش دوره ها', 'تعريف و ويرايش دوره ها', 1, 0),
    ('DorehGrouping', 'Doreha', 'تشکيل دوره ها', 'تشکيل دوره ها', 2, 0),
    ('DorehPrintStudentTiming', 'Doreha', 'چاپ برنامه هفتگي دانش آموز', 'چاپ برنامه هفتگي دانش آموز', 3, 0),
    ('DorehPrintTeacherTiming', 'Doreha', 'چاپ برنامه هفتگي مربي', 'چاپ برنامه هفتگي مربي', 4, 0),
    ('DorehStudentsReports', 'Doreha', 'گزارش ليست دانش آموزان', 'گزارش ليست دانش آموزان', 5, 0),
    ('DorehViewRevenue', 'Doreha', 'بررسي درآمد دوره ها', 'بررسي درآمد دوره ها', 6, 0),
    ('DorehMainTypes', 'Doreha', 'تعريف و ويرايش انواع دوره', 'تعريف و ويرايش انواع دوره', 7, 0),
    ('DorehTypes', 'Doreha', 'تعريف و ويرايش انواع محتوي دوره', 'تعريف و ويرايش انواع محتوي دوره', 8, 0),
    ('DorehClasses', 'Doreha', 'تعريف و ويرايش کلاسها', 'تعريف و ويرايش کلاسها', 9, 0),
    ('NewSessioin', 'Sessions', 'صورتجلسه جديد شوراي مالي', 'صورتجلسه جديد شوراي مالي', 1, 0),
    ('CopySession', 'Sessions', 'صورتجلسه به روش کپي', 'صورتجلسه به روش کپي', 2, 0),
    ('SessionList', 'Sessions', 'ليست صورتجلسات', 'ليست صورتجلسات', 3, 0),
    ('RecieveData', 'SendAndReceive', 'دريافت تنظيمات از پايگاه', 'دريافت تنظيمات از پايگاه', 1, 0),
    ('SendingData', 'SendAndReceive', 'ارسال اطلاعات به پايگاه', 'ارسال اطلاعات به پايگاه', 2, 0),
    ('SendEmployeeBillToWeb', 'SendAndReceive', 'ارسال صورتحساب پرسنل به وب سايت', 'ارسال صورتحساب پرسنل به وب سايت', 3, 0),
    ('SendStudentBillToWeb', 'SendAndReceive', 'ارسال صورتحساب دانش آموزان به وب سايت', 'ارسال صورتحساب دانش آموزان به وب سايت', 4, 0),
    ('RenvebexMessages', 'SendAndReceive', 'پيام هاي ارسالي از شرکت نمونه', 'پيام هاي ارسالي از شرکت نمونه', 5, 0),
    ('CheckAccountDetail', 'Reports', 'بررسي تراکنشهاي حسابها', 'بررسي تراکنشهاي حسابها', 1, 0),
    ('PrintBalances', 'Reports', 'تراز مالي چهار ستوني', 'تراز مالي چهار ستوني', 2, 0),
    ('PrintDailyBook', 'Reports', 'دفتر روزنامه', 'دفتر روزنامه', 3, 0),
    ('PrintGeneralBook', 'Reports', 'دفتر کل', 'دفتر کل', 4, 0),
    ('PrintMiddleBook', 'Reports', 'دفتر معين', 'دفتر معين', 5, 0),
    ('ViewMainBalances', 'Reports', 'مشاهده ترازنامه', 'مشاهده ترازنامه', 6, 0),
    ('ViewSoodZianBill', 'Reports', 'مشاهده صورتحساب سود و زيان', 'مشاهده صورتحساب سود و زيان', 7, 0),
    ('ViewTankhahPayments', 'Reports', 'هزينه هاي پرداختي از تنخواه', 'هزينه هاي پرداختي از تنخواه', 9, 0),
    ('ViewBankRemains', 'Reports', 'مانده حساب(هاي) بانکي', 'مانده حساب(هاي) بانکي', 8, 0),
    ('DesignReaport', 'Reports', 'طراحي گزارش', 'طراحي گزارش', 10, 0),
    ('AsnadeTajmiShode', 'Reports', 'اسناد تجميع شده', 'اسناد تجميع شده', 11, 0),
    ('ViewBalance8', 'Reports', 'تراز آزمايشي 8 ستوني', 'تراز آزمايشي 8 ستوني', 12, 0),
    ('StudentShahrieReports', 'Reports', 'گزارش شهريه ها و تخفيف ها', 'گزارش شهريه ها و تخفيف ها', 13, 0),
    ('NaghdChequeReports', 'Reports', 'گزارش نقد و چک', 'گزارش نقد و چک', 14, 0),
    ('StudentShahrieDetailReports', 'Reports', 'گزارش جزئيات شهريه', 'گزارش جزئيات شهريه', 15, 0),
    ('AccountsReport', 'Reports', 'گزارش حسابها', 'گزارش حسابها', 16, 0),
    ('AccountsList', 'BasicTables', 'تعريف حسابها', 'تعريف حسابها', 1, 0),
    ('DefineSubSchools', 'BasicTables', 'تعريف مدارس زيرمجموعه مجتمع', 'تعريف مدارس زيرمجموعه مجتمع', 2, 0),
    ('SelectFiscalYear', 'BasicTables', 'تعريف يا انتخاب سال مالي', 'تعريف يا انتخاب سال مالي', 3, 0),
    ('OrgSpecification', 'BasicTables', 'ثبت مشخصات آموزشگاه', 'ثبت مشخصات آموزشگاه', 4, 0),
    ('Signers', 'BasicTables', 'امضاء کنندگان اسناد', 'امضاء کنندگان اسناد', 5, 0),
    ('AccountingSetting', 'BasicTables', 'تنظيمات حسابداري', 'تنظيمات حسابداري', 6, 0),
    ('SetAutoAccounts', 'BasicTables', 'تنظيمات انواع دريافت و پرداخت اسناد خودکار', 'تنظيمات انواع دريافت و پرداخت اسناد خودکار', 7, 0),
    ('DefineParentJobs', 'BasicTables', 'تعريف و ويرايش مشاغل والدين', 'تعريف و ويرايش مشاغل والدين', 8, 0),
    ('DefineDoroos', 'BasicTables', 'تعريف و ويرايش دروس', 'تعريف و ويرايش دروس', 9, 0),
    ('SetChequePrintSetting', 'BasicTables', 'تنظيمات چاپ چک', 'تنظيمات چاپ چک', 10, 0),
    ('PaperAndFontSetting', 'BasicTables', 'تنظيمات کاغذ و قلم هاي چاپ', 'تنظيمات کاغذ و قلم هاي چاپ', 11, 0),
    ('UserList', 'BasicTables', 'ليست کاربران', 'ليست کاربران', 12, 0),
    ('UserMenuAccessSetting', 'BasicTables', 'تنظيمات دسترسي کاربران به منوها', 'تنظيمات دسترسي کاربران به منوها', 13, 0),
    ('ChangePassword', 'BasicTables', 'تغيير کلمه عبور', 'تغيير کلمه عبور', 14, 0),
    ('SetDatabaseConnection', 'BasicTables', 'اتصال به ديتابيس', 'اتصال به ديتابيس', 15, 0),
    ('InternetSetting', 'BasicTables', 'تنظيمات اينترنت', 'تنظيمات اينترنت', 16, 0),
    ('SetBackupPath', 'BasicTables', 'تعيين مسير پيش فرض نسخه پشتيبان', 'تعيين مسير پيش فرض نسخه پشتيبان', 17, 0),
    ('SetFormColor', 'BasicTables', 'تنظيم رنگ پنجره ها', 'تنظيم رنگ پنجره ها', 18, 0),
    ('SmsSetting', 'Smses', 'تنظيمات متن پيامکها', 'تنظيمات متن پيامکها', 5, 0),
    ('StudentsMobiles', 'Smses', 'ثبت شماره موبايل دانش آموزان', 'ثبت شماره موبايل دانش آموزان', 6, 0),
    ('SendStudentListToSmsSystem', 'Smses', 'ارسال ليست دانش آموزان به سامانه پيامک', 'ارسال ليست دانش آموزان به سامانه پيامک', 7, 0),
    ('SmsManager', 'Smses', 'مديريت پيامک ها', 'مديريت پيامک ها', 8, 0),
    ('CreateBackup', 'Support', 'ايجاد نسخه پشتيبان', 'ايجاد نسخه پشتيبان', 1, 0),
    ('RestoreBackup', 'Support', 'بازيابي نسخه پشتيبان', 'بازيابي نسخه پشتيبان', 2, 0),
    ('SendError', 'Support', 'ارسال خطاها به شرکت', 'ارسال خطاها به شرکت', 4, 0),
    ('ChangeDatabaseToSql', 'Support', 'تبديل اطلاعات به اس کيو ال', 'تبديل اطلاعات به اس کيو ال', 5, 0),
    ('ShowShortCutKeys', 'Support', 'کليدهاي ميانبر', 'کليدهاي ميانبر', 6, 0),
    ('Help', 'Support', 'راهنما', 'راهنما', 7, 0),
    ('About', 'Support', 'درباره شرکت', 'درباره شرکت', 8, 0),
    ('Calculator', 'Support', 'ماشين حساب', 'ماشين حساب', 9, 0),
    ('TeamViewer', 'Support', 'کنترل از راه دور', 'کنترل از راه دور', 10, 0),
    ('UpdateSoftware', 'Support', 'بروزرساني نرم افزار', 'بروزرساني نرم افزار', 11, 0),
    ('CompanyWebSite', 'Support', 'وب سايت شرکت', 'وب سايت شرکت', 12, 0),
    ('GetOrgSpecification', 'Support', 'دريافت مشخصات آموزشگاه', 'دريافت مشخصات آموزشگاه', 13, 0);
-- Rules 1 and 2 get every menu by default (as DatabaseUpdater.MenusRepair grants new menus).
INSERT INTO RuleDefaultMenus (RuleId, MenuKey) SELECT 1, MenuKey FROM Menus;
INSERT INTO RuleDefaultMenus (RuleId, MenuKey) SELECT 2, MenuKey FROM Menus;
-- Grants of admin: one UserMenus row per menu key.
INSERT INTO UserMenus (Username, MenuKey) SELECT 'admin', MenuKey FROM Menus;

-- Rows the DatabaseUpdater repairs insert when they create their tables.
INSERT INTO Doroos (ID, Title, IsSystemic) VALUES (0, 'نامشخص', 1);
INSERT INTO StudentFields (ID, Title, IsSystemic) VALUES
    (20, 'علوم تجربي [پيش  دانشگاهي ]', 1),
    (21, 'علوم  انساني [پيش  دانشگاهي ]', 1),
    (22, 'علوم  رياضي [پيش  دانشگاهي ]', 1),
    (23, 'هنر[پيش  دانشگاهي ]', 1),
    (24, 'علوم ومعارف اسلامي  [پيش دانشگاهي ]', 1);
INSERT INTO Banks (ID, Title) VALUES
    (70, 'توسعه تعاون'),
    (71, 'سينا'),
    (72, 'آينده'),
    (73, 'شهر'),
    (74, 'دي'),
    (75, 'انصار'),
    (76, 'حکمت ايرانيان'),
    (77, 'گردشگري'),
    (78, 'ايران زمين'),
    (79, 'قوامين'),
    (80, 'قرضالحسنه مهر ايران'),
    (81, 'قرض الحسنه رسالت');
-- School levels (StudentTeacherManagment.LevelTypes).
INSERT INTO Level (ID, Name) VALUES
    (2, 'پيش دبستاني'),
    (3, 'ابتدايي'),
    (4, 'راهنمايي'),
    (5, 'متوسطه'),
    (90, 'ابتدايي - دوره اول'),
    (91, 'ابتدايي - دوره دوم'),
    (92, 'متوسطه - دوره اول'),
    (93, 'متوسطه - دوره دوم'),
    (94, 'هنرستان');

-- One row per table the portal sender tracks (lower-cased name, key column);
-- each of these tables has SendId/SendState. frmSendToPortal.GetSentTables() should
-- list the same tables.
INSERT INTO SentTables (TableName, PK) VALUES
    ('account', 'ID'),
    ('bankaccount', 'AccountId'),
    ('docs', 'docId'),
    ('docrows', 'docRowId'),
    ('docrowdetails', 'docRowDetailId'),
    ('docrowpayments', 'docRowId'),
    ('chequebooks', 'ID'),
    ('cheques', 'chequeId'),
    ('bestankarancheques', 'ID'),
    ('student', 'ID'),
    ('studentfiscalyears', 'ID'),
    ('levelshahrie', 'ID'),
    ('othershahrie', 'ID'),
    ('othershahriefiscalyear', 'ID'),
    ('studentothershahrie', 'ID'),
    ('rebates', 'ID'),
    ('rebatefiscalyear', 'ID'),
    ('studentrebates', 'ID'),
    ('studentpayments', 'ID'),
    ('studentcheques', 'ID'),
    ('studentshahrieaghsat', 'ID'),
    ('studentshahriepaymented', 'ID'),
    ('studentshahrieinfuture', 'ID'),
    ('studentspecificpayments', 'ID'),
    ('studentshahriereturnback', 'ID'),
    ('studentshahriereturnbackdetail', 'ID'),
    ('studentcanceledu', 'ID'),
    ('studentsshahriesummary', 'ID'),
    ('studentsdocssummary', 'ID'),
    ('schoolclasses', 'ID'),
    ('schoolclassstudents', 'StudentId'),
    ('doreh', 'ID'),
    ('dorehstudents', 'ID'),
    ('dorehtypes', 'ID'),
    ('dorehmaintypes', 'ID'),
    ('dorehclasses', 'ID'),
    ('dorehgroups', 'ID'),
    ('dorehgrouptimes', 'ID'),
    ('employees', 'ID'),
    ('employeehokms', 'ID'),
    ('eblagh', 'ID'),
    ('eblaghhours', 'ID'),
    ('employeepayments', 'ID'),
    ('employeespecificpayments', 'ID'),
    ('employeesalarypaymented', 'ID'),
    ('employeesalaryemployees', 'ID'),
    ('insurancevariz', 'ID'),
    ('vams', 'ID'),
    ('vamghest', 'ID'),
    ('smses', 'ID');

COMMIT;
