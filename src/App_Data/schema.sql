-- The employee module's tables (MariaDB). Loading this file again changes nothing.
-- Departments, designations and castes are kept by the admin module (not part of this code).
CREATE TABLE IF NOT EXISTS PayrollDepartments (
    DepartmentID INT AUTO_INCREMENT PRIMARY KEY,
    DepartmentName VARCHAR(100) NOT NULL
);

CREATE TABLE IF NOT EXISTS Designations (
    DesignationID INT AUTO_INCREMENT PRIMARY KEY,
    Designation VARCHAR(100) NOT NULL
);

-- Categories have ParentId 0; a caste's ParentId is its category.
CREATE TABLE IF NOT EXISTS Castes (
    CasteId INT AUTO_INCREMENT PRIMARY KEY,
    CasteName VARCHAR(100) NOT NULL,
    ParentId INT NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS Months (
    MonthID INT PRIMARY KEY,
    MonthName VARCHAR(20) NOT NULL
);
INSERT IGNORE INTO Months VALUES (1, 'January'), (2, 'February'), (3, 'March'), (4, 'April'), (5, 'May'), (6, 'June'),
    (7, 'July'), (8, 'August'), (9, 'September'), (10, 'October'), (11, 'November'), (12, 'December');

-- EmployeeType: T teaching, N non-teaching. Active 0: deleted (resigned).
CREATE TABLE IF NOT EXISTS Employees (
    EmployeeID INT AUTO_INCREMENT PRIMARY KEY,
    EmployeeCode VARCHAR(20) NOT NULL UNIQUE,
    EmployeeType CHAR(1) NOT NULL DEFAULT 'T',
    EmployeeName VARCHAR(100) NOT NULL,
    ShortName VARCHAR(50),
    DesignationID INT,
    DepartmentID INT,
    Gender CHAR(1),
    DOB DATE,
    DOJ DATE,
    CorrespondenceAddress VARCHAR(500),
    PhotoExt VARCHAR(10),
    LandLinePhone VARCHAR(20),
    CellPhone VARCHAR(20),
    EmailID VARCHAR(100),
    Certificates VARCHAR(500),
    DeviceId VARCHAR(20),
    MartialStatus CHAR(1),
    DOM VARCHAR(5),
    BankName VARCHAR(100),
    AccountNo VARCHAR(30),
    PFNo VARCHAR(30),
    PAN VARCHAR(20),
    AdharCardNo VARCHAR(20),
    IFSCCode VARCHAR(20),
    RTGSNo VARCHAR(30),
    shiftid INT,
    sscboard VARCHAR(100),
    sscyop INT,
    sscpercent DOUBLE,
    interboard VARCHAR(100),
    interyop INT,
    interpercent DOUBLE,
    Religion VARCHAR(50),
    CategoryId INT,
    CasteId INT,
    Appointment VARCHAR(50),
    AppointmentType VARCHAR(50),
    FacultyType VARCHAR(50),
    Payscale VARCHAR(50),
    SalaryMode VARCHAR(50),
    bloodgroup VARCHAR(5),
    emergencyno VARCHAR(20),
    ResignationDate DATE,
    Active TINYINT NOT NULL DEFAULT 1
);

CREATE TABLE IF NOT EXISTS Allowances (
    AllowanceId INT AUTO_INCREMENT PRIMARY KEY,
    AllowanceName VARCHAR(100) NOT NULL
);

-- Type: A amount, P percent on basic. Heads 1-4 are fixed.
CREATE TABLE IF NOT EXISTS SalaryHeadsMaster (
    HeadId INT AUTO_INCREMENT PRIMARY KEY,
    HeadName VARCHAR(100) NOT NULL,
    Type CHAR(1) NOT NULL DEFAULT 'A'
);
INSERT IGNORE INTO SalaryHeadsMaster VALUES (1, 'Basic', 'A'), (2, 'Dearness Allowance', 'P'), (3, 'House Rent Allowance', 'P'), (4, 'City Compensatory Allowance', 'A');

CREATE TABLE IF NOT EXISTS DesignationSalaryHeads (
    DesignationID INT NOT NULL,
    HeadId INT NOT NULL,
    Amount DOUBLE NOT NULL,
    PRIMARY KEY (DesignationID, HeadId),
    FOREIGN KEY (HeadId) REFERENCES SalaryHeadsMaster (HeadId) ON DELETE CASCADE
);

CREATE TABLE IF NOT EXISTS EmployeeSalaryHeads (
    EmployeeId INT NOT NULL,
    SalaryHeadId INT NOT NULL,
    Amount DOUBLE NOT NULL,
    PRIMARY KEY (EmployeeId, SalaryHeadId),
    FOREIGN KEY (SalaryHeadId) REFERENCES SalaryHeadsMaster (HeadId) ON DELETE CASCADE
);

-- Type: A amount, P percent on earned basic. Heads 1-3 are set on the criteria master screen.
CREATE TABLE IF NOT EXISTS DeductionHeads (
    DeductionId INT AUTO_INCREMENT PRIMARY KEY,
    DeductionHead VARCHAR(100) NOT NULL,
    Type CHAR(1) NOT NULL DEFAULT 'A'
);
INSERT IGNORE INTO DeductionHeads VALUES (1, 'Provident Fund', 'P'), (2, 'Employees State Insurance', 'P'), (3, 'Professional Tax', 'P');

-- MonthName: MM-yyyy.
CREATE TABLE IF NOT EXISTS EmployeeAllowances (
    EmployeeID INT NOT NULL,
    AllowanceID INT NOT NULL,
    Amount BIGINT NOT NULL,
    MonthName VARCHAR(7) NOT NULL,
    PRIMARY KEY (EmployeeID, AllowanceID, MonthName),
    FOREIGN KEY (AllowanceID) REFERENCES Allowances (AllowanceId) ON DELETE CASCADE
);

-- StartMonth and EndMonth are set for deductions that run between two months.
CREATE TABLE IF NOT EXISTS EmployeeDeductions (
    EmployeeId INT NOT NULL,
    DeductionId INT NOT NULL,
    Amount DOUBLE,
    `Percent` DECIMAL(6, 2),
    StartMonth VARCHAR(10),
    EndMonth VARCHAR(10),
    PRIMARY KEY (EmployeeId, DeductionId),
    FOREIGN KEY (DeductionId) REFERENCES DeductionHeads (DeductionId) ON DELETE CASCADE
);

CREATE TABLE IF NOT EXISTS EmployeeRelaxDays (
    EmployeeId INT PRIMARY KEY,
    RelaxDays DOUBLE NOT NULL
);

-- RecoveryFrom: M/yyyy; PaySlipDate: the first day of that month, whose pay slip first recovers the loan.
CREATE TABLE IF NOT EXISTS EmployeeLoans (
    LoanId INT AUTO_INCREMENT PRIMARY KEY,
    EmployeeId INT NOT NULL,
    LoanAmount INT NOT NULL,
    InterestRate FLOAT NOT NULL,
    LoanDate DATE NOT NULL,
    LoanPurpose VARCHAR(200),
    EMI INT NOT NULL,
    RecoveryFrom VARCHAR(7) NOT NULL,
    NoOfEMIs INT NOT NULL,
    PaySlipDate DATE NOT NULL
);

CREATE TABLE IF NOT EXISTS EmployeeIncrements (
    SerialNo INT AUTO_INCREMENT PRIMARY KEY,
    EmployeeID INT NOT NULL,
    MonthAndYear DATE NOT NULL,
    IncrementAmount INT NOT NULL
);

-- QualType: U degree, P post-graduation, O other.
CREATE TABLE IF NOT EXISTS EmployeeQualifications (
    EmployeeID INT NOT NULL,
    QualType CHAR(1) NOT NULL,
    SlNo INT NOT NULL,
    Qualification VARCHAR(100),
    Specialisation VARCHAR(100),
    YOP INT,
    Percentage VARCHAR(10),
    Grade VARCHAR(10),
    Remarks VARCHAR(200),
    KEY (EmployeeID)
);

-- Remarks: the institute.
CREATE TABLE IF NOT EXISTS EmployeeExperience (
    EmployeeID INT NOT NULL,
    serialno INT NOT NULL,
    Experience DOUBLE,
    SubjectsHandled VARCHAR(200),
    Remarks VARCHAR(200),
    TeachingExperience DOUBLE,
    ResearchExperience DOUBLE,
    salary DOUBLE,
    payscale VARCHAR(50),
    designation VARCHAR(100),
    periodfrom DATE,
    periodto DATE,
    PRIMARY KEY (EmployeeID, serialno)
);

-- relation: F father, M mother, H husband, W wife, S son, D daughter, O other.
CREATE TABLE IF NOT EXISTS EmployeeFamily (
    EmployeeID INT NOT NULL,
    serialno INT NOT NULL,
    membername VARCHAR(100) NOT NULL,
    relation CHAR(1) NOT NULL,
    age DOUBLE,
    insurancename VARCHAR(100),
    insuranceno VARCHAR(50),
    aadhar VARCHAR(20),
    dob DATE,
    PRIMARY KEY (EmployeeID, serialno)
);

-- The documents an employee hands in on joining.
CREATE TABLE IF NOT EXISTS CheckList (
    CheckListId INT AUTO_INCREMENT PRIMARY KEY,
    CheckListName VARCHAR(100) NOT NULL
);
INSERT IGNORE INTO CheckList VALUES (1, 'SSC Certificate'), (2, 'Intermediate Certificate'), (3, 'Degree Certificate'), (4, 'Post Graduation Certificate'),
    (5, 'Experience Certificate'), (6, 'Relieving Letter'), (7, 'Aadhar Card'), (8, 'PAN Card'), (9, 'Photographs');

-- Type: O original, C copy.
CREATE TABLE IF NOT EXISTS EmployeeCheckList (
    EmployeeId INT NOT NULL,
    CheckListId INT NOT NULL,
    SubmittedDate DATE,
    Type CHAR(1),
    FileName VARCHAR(200),
    PRIMARY KEY (EmployeeId, CheckListId)
);
