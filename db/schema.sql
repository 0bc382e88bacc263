-- CandidateApp database for MariaDB, the stand-in for SQL Server. Runs again cleanly on the same database.

CREATE TABLE IF NOT EXISTS Rights (
    rightsID INT PRIMARY KEY,
    rightsName VARCHAR(50) NOT NULL
);
INSERT IGNORE INTO Rights (rightsID, rightsName) VALUES (1, 'Admin'), (2, 'Manager'), (3, 'User');

CREATE TABLE IF NOT EXISTS ZipCodes (
    ZipCodeID INT AUTO_INCREMENT PRIMARY KEY,
    ZipCode VARCHAR(10), StateCode VARCHAR(10), StateName VARCHAR(50), CityName VARCHAR(50), CountyName VARCHAR(50),
    Latitude VARCHAR(20), Longitude VARCHAR(20), AreaCode VARCHAR(20), StateFIPS VARCHAR(10), CountyFIPS VARCHAR(10),
    PlaceFIPS VARCHAR(10), MSACode VARCHAR(10), TimeZone VARCHAR(20), DST VARCHAR(5), ZIPType VARCHAR(5)
);

CREATE TABLE IF NOT EXISTS EmailServer (
    ID INT PRIMARY KEY,
    toEmail VARCHAR(255), fromEmail VARCHAR(255), authEmail VARCHAR(255), authPassword VARCHAR(50),
    serverName VARCHAR(255), port INT, isSSL BOOLEAN NOT NULL DEFAULT FALSE,
    modifiedBy INT, modifiedDate DATETIME
);
INSERT IGNORE INTO EmailServer (ID, toEmail, fromEmail, authEmail, authPassword, serverName, port, isSSL, modifiedDate)
VALUES (1, 'admin@localhost', 'noreply@localhost', '', '', '127.0.0.1', 2525, FALSE, NOW());

CREATE TABLE IF NOT EXISTS AdminUsers (
    adminID BIGINT AUTO_INCREMENT PRIMARY KEY,
    name VARCHAR(100) NOT NULL, email VARCHAR(510), password VARCHAR(100),
    isActive BOOLEAN NOT NULL, isAdmin BOOLEAN NOT NULL, rightsID INT NOT NULL,
    createdBy BIGINT, createdDate DATETIME, modifiedBy BIGINT, modifiedDate DATETIME
);

CREATE TABLE IF NOT EXISTS CandidateDetails (
    applicationID BIGINT AUTO_INCREMENT PRIMARY KEY,
    candidateGUID CHAR(36),
    firstName VARCHAR(100) NOT NULL, lastName VARCHAR(100), email VARCHAR(500), skype VARCHAR(500),
    mobilePhone VARCHAR(50), homePhone VARCHAR(50), city VARCHAR(50), location VARCHAR(50), country VARCHAR(50),
    totalExperience DECIMAL(18,2), salaryExpected DECIMAL(18,2), thirdPartyPhone VARCHAR(50),
    isCvUploaded BOOLEAN NOT NULL DEFAULT FALSE, cvUploadedFilename TEXT, isRelocate BOOLEAN NOT NULL DEFAULT FALSE,
    comments TEXT, notes TEXT, visaStatus VARCHAR(10), visaFilename TEXT, skills VARCHAR(500),
    isHotlist BOOLEAN NOT NULL DEFAULT FALSE, availableFrom DATETIME, isNew BOOLEAN NOT NULL DEFAULT FALSE,
    isActive BOOLEAN NOT NULL DEFAULT TRUE,
    createdBy INT, createdDate DATETIME, modifiedBy INT, modifiedDate DATETIME
);

-- Candidate rows as the procedures return them: every column and fullName.
CREATE OR REPLACE VIEW CandidateRows AS
SELECT c.*, CONCAT_WS(' ', c.firstName, c.lastName) AS fullName FROM CandidateDetails c;

-- Applications submitted from outside this code wait here until CandidateImport takes them.
CREATE TABLE IF NOT EXISTS CandidateApplication (
    candidateGUID CHAR(36) PRIMARY KEY,
    firstName VARCHAR(100) NOT NULL, lastName VARCHAR(100), email VARCHAR(500), skype VARCHAR(500),
    mobilePhone VARCHAR(50), homePhone VARCHAR(50), city VARCHAR(50), location VARCHAR(50), country VARCHAR(50),
    totalExperience DECIMAL(18,2), salaryExpected DECIMAL(18,2), thirdPartyPhone VARCHAR(50),
    isCvUploaded BOOLEAN NOT NULL DEFAULT FALSE, cvUploadedFilename TEXT, isRelocate BOOLEAN NOT NULL DEFAULT FALSE,
    comments TEXT, visaStatus VARCHAR(10), visaFilename TEXT, skills VARCHAR(500), availableFrom DATETIME,
    isImported BOOLEAN NOT NULL DEFAULT FALSE, createdDate DATETIME
);

CREATE TABLE IF NOT EXISTS Distribution (
    distributionID BIGINT AUTO_INCREMENT PRIMARY KEY,
    distributionEmail VARCHAR(500) NOT NULL,
    createdBy INT, createdDate DATETIME, modifiedBy INT, modifiedDate DATETIME
);

CREATE TABLE IF NOT EXISTS Job (
    jobID BIGINT AUTO_INCREMENT PRIMARY KEY,
    jobTitle VARCHAR(200) NOT NULL, noOfVacancy INT, location VARCHAR(50), visaStatus VARCHAR(10),
    jobDescription VARCHAR(2000), interviewMode VARCHAR(50), specialNote VARCHAR(2000), assignTo BIGINT,
    isActive BOOLEAN NOT NULL,
    createdBy INT, createdDate DATETIME, modifiedBy INT, modifiedDate DATETIME
);

CREATE TABLE IF NOT EXISTS Vendor (
    vendorID BIGINT AUTO_INCREMENT PRIMARY KEY,
    vendorName VARCHAR(250) NOT NULL, contactName VARCHAR(50), phoneNumber VARCHAR(50), email VARCHAR(255),
    vendorAddress VARCHAR(500), stateName VARCHAR(50), isStar BOOLEAN NOT NULL, specialNote VARCHAR(1000),
    specialization VARCHAR(500), isActive BOOLEAN NOT NULL,
    createdBy INT, createdDate DATETIME, modifiedBy INT, modifiedDate DATETIME
);

DELIMITER $$

-- Shared by the display lists: each fills the temporary table PageRows with its matching rows, then this
-- counts them and returns one page, sorted by a column of tableName (else modifiedDate).
CREATE OR REPLACE PROCEDURE PageRowsSelect(IN tableName VARCHAR(64), IN pageIndex INT, IN pageSize INT,
    IN sortField VARCHAR(50), IN `order` BOOLEAN, OUT totalRecords BIGINT)
BEGIN
    SELECT COUNT(*) INTO totalRecords FROM PageRows;
    IF NOT EXISTS (SELECT 1 FROM information_schema.COLUMNS WHERE TABLE_SCHEMA = DATABASE()
                   AND TABLE_NAME = tableName AND COLUMN_NAME = sortField) THEN
        SET sortField = 'modifiedDate';
    END IF;
    EXECUTE IMMEDIATE CONCAT('SELECT * FROM PageRows ORDER BY `', sortField, '` ', IF(`order`, 'ASC', 'DESC'), ' LIMIT ? OFFSET ?')
        USING IFNULL(pageSize, 4294967295), IFNULL(pageIndex * pageSize, 0);
    DROP TEMPORARY TABLE PageRows;
END$$

CREATE OR REPLACE PROCEDURE RightsGetAllList()
BEGIN
    SELECT * FROM Rights ORDER BY rightsID;
END$$

CREATE OR REPLACE PROCEDURE ZipcodeStateGetList()
BEGIN
    SELECT DISTINCT StateCode, StateName FROM ZipCodes ORDER BY StateName;
END$$

CREATE OR REPLACE PROCEDURE ZipcodeCityGetByState(IN stateName VARCHAR(50))
BEGIN
    SELECT DISTINCT CityName FROM ZipCodes z WHERE z.StateName = stateName ORDER BY CityName;
END$$

CREATE OR REPLACE PROCEDURE ZipcodeDetailsGetByZipcode(IN zipcode VARCHAR(50))
BEGIN
    SELECT * FROM ZipCodes z WHERE z.ZipCode = zipcode;
END$$

CREATE OR REPLACE PROCEDURE ZipCodesGetAllList()
BEGIN
    SELECT * FROM ZipCodes;
END$$

CREATE OR REPLACE PROCEDURE EmailServerGetDetails()
BEGIN
    SELECT * FROM EmailServer LIMIT 1;
END$$

CREATE OR REPLACE PROCEDURE EmailServerUpdate(IN toEmail VARCHAR(255), IN fromEmail VARCHAR(255), IN authEmail VARCHAR(255),
    IN authPassword VARCHAR(50), IN serverName VARCHAR(255), IN port INT, IN isSSL BOOLEAN, IN modifiedBy INT)
BEGIN
    UPDATE EmailServer e SET e.toEmail = toEmail, e.fromEmail = fromEmail, e.authEmail = authEmail, e.authPassword = authPassword,
        e.serverName = serverName, e.port = port, e.isSSL = isSSL, e.modifiedBy = modifiedBy, e.modifiedDate = NOW();
END$$

CREATE OR REPLACE PROCEDURE AdminUserInsert(OUT adminID BIGINT, IN name VARCHAR(100), IN email VARCHAR(510), IN password VARCHAR(100),
    IN isActive BOOLEAN, IN isAdmin BOOLEAN, IN rightsID INT, IN modifiedBy BIGINT)
BEGIN
    INSERT INTO AdminUsers (name, email, password, isActive, isAdmin, rightsID, createdBy, createdDate, modifiedBy, modifiedDate)
    VALUES (name, email, password, isActive, isAdmin, rightsID, modifiedBy, NOW(), modifiedBy, NOW());
    SET adminID = LAST_INSERT_ID();
END$$

CREATE OR REPLACE PROCEDURE AdminUserUpdate(INOUT adminID BIGINT, IN name VARCHAR(100), IN email VARCHAR(510), IN password VARCHAR(100),
    IN isActive BOOLEAN, IN isAdmin BOOLEAN, IN rightsID INT, IN modifiedBy BIGINT)
BEGIN
    UPDATE AdminUsers a SET a.name = name, a.email = email, a.password = IFNULL(password, a.password), a.isActive = isActive,
        a.isAdmin = isAdmin, a.rightsID = rightsID, a.modifiedBy = modifiedBy, a.modifiedDate = NOW()
    WHERE a.adminID = adminID;
END$$

CREATE OR REPLACE PROCEDURE AdminUserGetDisplayList(IN searchText VARCHAR(50), IN email VARCHAR(250), IN isActive BOOLEAN,
    IN pageIndex INT, IN pageSize INT, IN sortField VARCHAR(50), IN `order` BOOLEAN, OUT totalRecords BIGINT)
BEGIN
    CREATE OR REPLACE TEMPORARY TABLE PageRows AS SELECT * FROM AdminUsers a
    WHERE (IFNULL(searchText, '') = '' OR a.name LIKE CONCAT('%', searchText, '%'))
      AND (IFNULL(email, '') = '' OR a.email LIKE CONCAT('%', email, '%'))
      AND (NOT isActive OR a.isActive);
    CALL PageRowsSelect('AdminUsers', pageIndex, pageSize, sortField, `order`, totalRecords);
END$$

CREATE OR REPLACE PROCEDURE AdminUserGetByID(IN adminID BIGINT)
BEGIN
    SELECT * FROM AdminUsers a WHERE a.adminID = adminID;
END$$

CREATE OR REPLACE PROCEDURE AdminUserGetByEmail(IN email VARCHAR(255))
BEGIN
    SELECT * FROM AdminUsers a WHERE a.email = email;
END$$

CREATE OR REPLACE PROCEDURE AdminUserGetByName(IN name VARCHAR(50))
BEGIN
    SELECT * FROM AdminUsers a WHERE a.name = name;
END$$

CREATE OR REPLACE PROCEDURE AdminUserGetAllList()
BEGIN
    SELECT * FROM AdminUsers ORDER BY name;
END$$

CREATE OR REPLACE PROCEDURE AdminUserGetManagerUser()
BEGIN
    SELECT a.* FROM AdminUsers a JOIN Rights r ON r.rightsID = a.rightsID WHERE r.rightsName = 'Manager' AND a.isActive;
END$$

CREATE OR REPLACE PROCEDURE CandidateDetailsInsert(OUT applicationID BIGINT, IN firstName VARCHAR(100), IN lastName VARCHAR(100),
    IN email VARCHAR(500), IN skype VARCHAR(500), IN mobilePhone VARCHAR(50), IN homePhone VARCHAR(50), IN city VARCHAR(50),
    IN location VARCHAR(50), IN country VARCHAR(50), IN totalExperience DECIMAL(18,2), IN salaryExpected DECIMAL(18,2),
    IN thirdPartyPhone VARCHAR(50), IN isCvUploaded BOOLEAN, IN cvUploadedFilename TEXT, IN isRelocate BOOLEAN, IN visaStatus VARCHAR(10),
    IN visaFilename TEXT, IN skills VARCHAR(500), IN isHotlist BOOLEAN, IN availableFrom DATETIME, IN comments TEXT, IN notes TEXT,
    IN isActive BOOLEAN, IN modifiedBy INT)
BEGIN
    INSERT INTO CandidateDetails (candidateGUID, firstName, lastName, email, skype, mobilePhone, homePhone, city, location, country,
        totalExperience, salaryExpected, thirdPartyPhone, isCvUploaded, cvUploadedFilename, isRelocate, visaStatus, visaFilename, skills,
        isHotlist, availableFrom, comments, notes, isActive, createdBy, createdDate, modifiedBy, modifiedDate)
    VALUES (UUID(), firstName, lastName, email, skype, mobilePhone, homePhone, city, location, country,
        totalExperience, salaryExpected, thirdPartyPhone, isCvUploaded, cvUploadedFilename, isRelocate, visaStatus, visaFilename, skills,
        isHotlist, availableFrom, comments, notes, isActive, modifiedBy, NOW(), modifiedBy, NOW());
    SET applicationID = LAST_INSERT_ID();
END$$

CREATE OR REPLACE PROCEDURE CandidateDetailsUpdate(INOUT applicationID BIGINT, IN firstName VARCHAR(100), IN lastName VARCHAR(100),
    IN email VARCHAR(500), IN skype VARCHAR(500), IN mobilePhone VARCHAR(50), IN homePhone VARCHAR(50), IN city VARCHAR(50),
    IN location VARCHAR(50), IN country VARCHAR(50), IN totalExperience DECIMAL(18,2), IN salaryExpected DECIMAL(18,2),
    IN thirdPartyPhone VARCHAR(50), IN isCvUploaded BOOLEAN, IN cvUploadedFilename TEXT, IN isRelocate BOOLEAN, IN visaStatus VARCHAR(10),
    IN visaFilename TEXT, IN skills VARCHAR(500), IN isHotlist BOOLEAN, IN availableFrom DATETIME, IN comments TEXT, IN notes TEXT,
    IN isActive BOOLEAN, IN modifiedBy INT)
BEGIN
    UPDATE CandidateDetails c SET c.firstName = firstName, c.lastName = lastName, c.email = email, c.skype = skype,
        c.mobilePhone = mobilePhone, c.homePhone = homePhone, c.city = city, c.location = location, c.country = country,
        c.totalExperience = totalExperience, c.salaryExpected = salaryExpected, c.thirdPartyPhone = thirdPartyPhone,
        c.isCvUploaded = isCvUploaded, c.cvUploadedFilename = cvUploadedFilename, c.isRelocate = isRelocate, c.visaStatus = visaStatus,
        c.visaFilename = visaFilename, c.skills = skills, c.isHotlist = isHotlist, c.availableFrom = availableFrom, c.comments = comments,
        c.notes = notes, c.isActive = isActive, c.isNew = FALSE, c.modifiedBy = modifiedBy, c.modifiedDate = NOW()
    WHERE c.applicationID = applicationID;
END$$

CREATE OR REPLACE PROCEDURE CandidateDetailsDelete(IN applicationID BIGINT)
BEGIN
    DELETE FROM CandidateDetails WHERE CandidateDetails.applicationID = applicationID;
END$$

CREATE OR REPLACE PROCEDURE CandidateDetailsDisable(IN applicationID BIGINT, IN isActive BOOLEAN, IN modifiedBy INT)
BEGIN
    UPDATE CandidateDetails c SET c.isActive = isActive, c.modifiedBy = modifiedBy, c.modifiedDate = NOW()
    WHERE c.applicationID = applicationID;
END$$

CREATE OR REPLACE PROCEDURE CandidateDetailsGetByID(IN applicationID BIGINT)
BEGIN
    SELECT * FROM CandidateRows c WHERE c.applicationID = applicationID;
END$$

CREATE OR REPLACE PROCEDURE CandidateDetailsGetByGuid(IN candidateGUID CHAR(36))
BEGIN
    SELECT * FROM CandidateRows c WHERE c.candidateGUID = candidateGUID;
END$$

CREATE OR REPLACE PROCEDURE CandidateDetailsGetDisplayList(IN searchText VARCHAR(50), IN lastName VARCHAR(50), IN location VARCHAR(50),
    IN email VARCHAR(250), IN skills VARCHAR(1000), IN visaStatus VARCHAR(10), IN isHotlist BOOLEAN, IN isNew BOOLEAN, IN isActive BOOLEAN,
    IN pageIndex INT, IN pageSize INT, IN sortField VARCHAR(50), IN `order` BOOLEAN, OUT totalRecords BIGINT)
BEGIN
    CREATE OR REPLACE TEMPORARY TABLE PageRows AS SELECT * FROM CandidateRows c
    WHERE (IFNULL(searchText, '') = '' OR c.fullName LIKE CONCAT('%', searchText, '%'))
      AND (IFNULL(lastName, '') = '' OR c.lastName LIKE CONCAT('%', lastName, '%'))
      AND (IFNULL(location, '') = '' OR c.location LIKE CONCAT('%', location, '%'))
      AND (IFNULL(email, '') = '' OR c.email LIKE CONCAT('%', email, '%'))
      AND (IFNULL(skills, '') = '' OR c.skills LIKE CONCAT('%', skills, '%'))
      AND (IFNULL(visaStatus, '') = '' OR c.visaStatus = visaStatus)
      AND (NOT isHotlist OR c.isHotlist) AND (NOT isNew OR c.isNew) AND (NOT isActive OR c.isActive);
    CALL PageRowsSelect('CandidateDetails', pageIndex, pageSize, sortField, `order`, totalRecords);
END$$

CREATE OR REPLACE PROCEDURE HotListGetCandidate(IN pageIndex INT, IN pageSize INT, IN sortField VARCHAR(50), IN `order` BOOLEAN,
    OUT totalRecords BIGINT)
BEGIN
    CREATE OR REPLACE TEMPORARY TABLE PageRows AS SELECT * FROM CandidateRows c
    WHERE c.isActive AND c.isHotlist;
    CALL PageRowsSelect('CandidateDetails', pageIndex, pageSize, sortField, `order`, totalRecords);
END$$

CREATE OR REPLACE PROCEDURE NewListGetCandidate(IN pageIndex INT, IN pageSize INT, IN sortField VARCHAR(50), IN `order` BOOLEAN,
    OUT totalRecords BIGINT)
BEGIN
    CREATE OR REPLACE TEMPORARY TABLE PageRows AS SELECT * FROM CandidateRows c
    WHERE c.isNew;
    CALL PageRowsSelect('CandidateDetails', pageIndex, pageSize, sortField, `order`, totalRecords);
END$$

CREATE OR REPLACE PROCEDURE SkillsWiseGetTotalCandidate()
BEGIN
    WITH RECURSIVE candidateSkill AS (
        SELECT applicationID, SUBSTRING_INDEX(skills, ',', 1) AS skill, SUBSTRING(skills, LENGTH(SUBSTRING_INDEX(skills, ',', 1)) + 2) AS rest
        FROM CandidateDetails WHERE isActive AND skills IS NOT NULL
        UNION ALL
        SELECT applicationID, SUBSTRING_INDEX(rest, ',', 1), SUBSTRING(rest, LENGTH(SUBSTRING_INDEX(rest, ',', 1)) + 2)
        FROM candidateSkill WHERE rest <> '')
    SELECT TRIM(skill) AS skill, COUNT(DISTINCT applicationID) AS totalCandidate FROM candidateSkill
    WHERE TRIM(skill) <> '' GROUP BY TRIM(skill) ORDER BY skill;
END$$

CREATE OR REPLACE PROCEDURE VisaWiseGetTotalCandidate()
BEGIN
    SELECT visaStatus, COUNT(*) AS totalCandidate FROM CandidateDetails GROUP BY visaStatus ORDER BY visaStatus;
END$$

CREATE OR REPLACE PROCEDURE HotListEmailGetCandidate()
BEGIN
    SELECT * FROM CandidateRows c WHERE c.isActive AND c.isHotlist;
END$$

CREATE OR REPLACE PROCEDURE CandidateDetailsGetAvailableFrom()
BEGIN
    SELECT * FROM CandidateRows c
    WHERE c.isActive AND DATE(c.availableFrom) BETWEEN CURDATE() AND CURDATE() + INTERVAL 7 DAY;
END$$

CREATE OR REPLACE PROCEDURE CandidateImport(OUT result BOOLEAN, IN candidateGUID CHAR(36), IN modifiedBy INT)
BEGIN
    INSERT INTO CandidateDetails (candidateGUID, firstName, lastName, email, skype, mobilePhone, homePhone, city, location, country,
        totalExperience, salaryExpected, thirdPartyPhone, isCvUploaded, cvUploadedFilename, isRelocate, comments, visaStatus, visaFilename,
        skills, availableFrom, isNew, isActive, createdBy, createdDate, modifiedBy, modifiedDate)
    SELECT a.candidateGUID, a.firstName, a.lastName, a.email, a.skype, a.mobilePhone, a.homePhone, a.city, a.location, a.country,
        a.totalExperience, a.salaryExpected, a.thirdPartyPhone, a.isCvUploaded, a.cvUploadedFilename, a.isRelocate, a.comments, a.visaStatus,
        a.visaFilename, a.skills, a.availableFrom, TRUE, TRUE, modifiedBy, NOW(), modifiedBy, NOW()
    FROM CandidateApplication a WHERE a.candidateGUID = candidateGUID AND NOT a.isImported;
    SET result = ROW_COUNT() > 0;
    UPDATE CandidateApplication a SET a.isImported = TRUE WHERE a.candidateGUID = candidateGUID;
END$$

CREATE OR REPLACE PROCEDURE CandidateDetailsFileNamesUpdate(INOUT applicationID BIGINT, IN cvUploadedFilename TEXT, IN visaFilename TEXT,
    IN candidateGUID CHAR(36), IN modifiedBy INT)
BEGIN
    UPDATE CandidateDetails c SET c.cvUploadedFilename = cvUploadedFilename, c.isCvUploaded = cvUploadedFilename IS NOT NULL,
        c.visaFilename = visaFilename, c.modifiedBy = modifiedBy, c.modifiedDate = NOW()
    WHERE c.candidateGUID = candidateGUID;
END$$

CREATE OR REPLACE PROCEDURE DistributionInsert(OUT distributionID BIGINT, IN distributionEmail VARCHAR(500), IN modifiedBy INT)
BEGIN
    INSERT INTO Distribution (distributionEmail, createdBy, createdDate, modifiedBy, modifiedDate)
    VALUES (distributionEmail, modifiedBy, NOW(), modifiedBy, NOW());
    SET distributionID = LAST_INSERT_ID();
END$$

CREATE OR REPLACE PROCEDURE DistributionUpdate(INOUT distributionID BIGINT, IN distributionEmail VARCHAR(500), IN modifiedBy INT)
BEGIN
    UPDATE Distribution d SET d.distributionEmail = distributionEmail, d.modifiedBy = modifiedBy, d.modifiedDate = NOW()
    WHERE d.distributionID = distributionID;
END$$

CREATE OR REPLACE PROCEDURE DistributionDelete(IN distributionID BIGINT)
BEGIN
    DELETE FROM Distribution WHERE Distribution.distributionID = distributionID;
END$$

CREATE OR REPLACE PROCEDURE DistributionGetByID(IN distributionID BIGINT)
BEGIN
    SELECT * FROM Distribution d WHERE d.distributionID = distributionID;
END$$

CREATE OR REPLACE PROCEDURE DistributionGetDisplayList(IN searchText VARCHAR(255), IN pageIndex INT, IN pageSize INT,
    IN sortField VARCHAR(50), IN `order` BOOLEAN, OUT totalRecords BIGINT)
BEGIN
    CREATE OR REPLACE TEMPORARY TABLE PageRows AS SELECT * FROM Distribution d
    WHERE IFNULL(searchText, '') = '' OR d.distributionEmail LIKE CONCAT('%', searchText, '%');
    CALL PageRowsSelect('Distribution', pageIndex, pageSize, sortField, `order`, totalRecords);
END$$

CREATE OR REPLACE PROCEDURE DistributionGetAllList()
BEGIN
    SELECT * FROM Distribution ORDER BY distributionEmail;
END$$

CREATE OR REPLACE PROCEDURE JobInsert(OUT jobID BIGINT, IN jobTitle VARCHAR(200), IN noOfVacancy INT, IN location VARCHAR(50),
    IN visaStatus VARCHAR(10), IN jobDescription VARCHAR(2000), IN interviewMode VARCHAR(50), IN specialNote VARCHAR(2000),
    IN assignTo BIGINT, IN isActive BOOLEAN, IN modifiedBy INT)
BEGIN
    INSERT INTO Job (jobTitle, noOfVacancy, location, visaStatus, jobDescription, interviewMode, specialNote, assignTo, isActive,
        createdBy, createdDate, modifiedBy, modifiedDate)
    VALUES (jobTitle, noOfVacancy, location, visaStatus, jobDescription, interviewMode, specialNote, assignTo, isActive,
        modifiedBy, NOW(), modifiedBy, NOW());
    SET jobID = LAST_INSERT_ID();
END$$

CREATE OR REPLACE PROCEDURE JobUpdate(INOUT jobID BIGINT, IN jobTitle VARCHAR(200), IN noOfVacancy INT, IN location VARCHAR(50),
    IN visaStatus VARCHAR(10), IN jobDescription VARCHAR(2000), IN interviewMode VARCHAR(50), IN specialNote VARCHAR(2000),
    IN assignTo BIGINT, IN isActive BOOLEAN, IN modifiedBy INT)
BEGIN
    UPDATE Job j SET j.jobTitle = jobTitle, j.noOfVacancy = noOfVacancy, j.location = location, j.visaStatus = visaStatus,
        j.jobDescription = jobDescription, j.interviewMode = interviewMode, j.specialNote = specialNote, j.assignTo = assignTo,
        j.isActive = isActive, j.modifiedBy = modifiedBy, j.modifiedDate = NOW()
    WHERE j.jobID = jobID;
END$$

CREATE OR REPLACE PROCEDURE JobDelete(IN jobID BIGINT)
BEGIN
    DELETE FROM Job WHERE Job.jobID = jobID;
END$$

CREATE OR REPLACE PROCEDURE JobDisable(IN jobID BIGINT, IN isActive BOOLEAN, IN modifiedBy INT)
BEGIN
    UPDATE Job j SET j.isActive = isActive, j.modifiedBy = modifiedBy, j.modifiedDate = NOW() WHERE j.jobID = jobID;
END$$

CREATE OR REPLACE PROCEDURE JobGetByID(IN jobID BIGINT)
BEGIN
    SELECT * FROM Job j WHERE j.jobID = jobID;
END$$

CREATE OR REPLACE PROCEDURE JobGetDisplayList(IN searchText VARCHAR(50), IN location VARCHAR(50), IN visaStatus VARCHAR(10),
    IN isActive BOOLEAN, IN pageIndex INT, IN pageSize INT, IN sortField VARCHAR(50), IN `order` BOOLEAN, OUT totalRecords BIGINT)
BEGIN
    CREATE OR REPLACE TEMPORARY TABLE PageRows AS SELECT * FROM Job j
    WHERE (IFNULL(searchText, '') = '' OR j.jobTitle LIKE CONCAT('%', searchText, '%'))
      AND (IFNULL(location, '') = '' OR j.location LIKE CONCAT('%', location, '%'))
      AND (IFNULL(visaStatus, '') = '' OR j.visaStatus = visaStatus)
      AND (NOT isActive OR j.isActive);
    CALL PageRowsSelect('Job', pageIndex, pageSize, sortField, `order`, totalRecords);
END$$

CREATE OR REPLACE PROCEDURE CurrentOpeningGetJob(IN pageIndex INT, IN pageSize INT, IN sortField VARCHAR(50), IN `order` BOOLEAN,
    OUT totalRecords BIGINT)
BEGIN
    CREATE OR REPLACE TEMPORARY TABLE PageRows AS SELECT * FROM Job WHERE isActive;
    CALL PageRowsSelect('Job', pageIndex, pageSize, sortField, `order`, totalRecords);
END$$

CREATE OR REPLACE PROCEDURE VendorInsert(OUT vendorID BIGINT, IN vendorName VARCHAR(250), IN contactName VARCHAR(50),
    IN phoneNumber VARCHAR(50), IN email VARCHAR(255), IN vendorAddress VARCHAR(500), IN stateName VARCHAR(50), IN isStar BOOLEAN,
    IN specialNote VARCHAR(1000), IN specialization VARCHAR(500), IN isActive BOOLEAN, IN modifiedBy INT)
BEGIN
    INSERT INTO Vendor (vendorName, contactName, phoneNumber, email, vendorAddress, stateName, isStar, specialNote, specialization,
        isActive, createdBy, createdDate, modifiedBy, modifiedDate)
    VALUES (vendorName, contactName, phoneNumber, email, vendorAddress, stateName, isStar, specialNote, specialization,
        isActive, modifiedBy, NOW(), modifiedBy, NOW());
    SET vendorID = LAST_INSERT_ID();
END$$

CREATE OR REPLACE PROCEDURE VendorUpdate(INOUT vendorID BIGINT, IN vendorName VARCHAR(250), IN contactName VARCHAR(50),
    IN phoneNumber VARCHAR(50), IN email VARCHAR(255), IN vendorAddress VARCHAR(500), IN stateName VARCHAR(50), IN isStar BOOLEAN,
    IN specialNote VARCHAR(1000), IN specialization VARCHAR(500), IN isActive BOOLEAN, IN modifiedBy INT)
BEGIN
    UPDATE Vendor v SET v.vendorName = vendorName, v.contactName = contactName, v.phoneNumber = phoneNumber, v.email = email,
        v.vendorAddress = vendorAddress, v.stateName = stateName, v.isStar = isStar, v.specialNote = specialNote,
        v.specialization = specialization, v.isActive = isActive, v.modifiedBy = modifiedBy, v.modifiedDate = NOW()
    WHERE v.vendorID = vendorID;
END$$

CREATE OR REPLACE PROCEDURE VendorDelete(IN vendorID BIGINT)
BEGIN
    DELETE FROM Vendor WHERE Vendor.vendorID = vendorID;
END$$

CREATE OR REPLACE PROCEDURE VendorDisable(IN vendorID BIGINT, IN isActive BOOLEAN, IN modifiedBy INT)
BEGIN
    UPDATE Vendor v SET v.isActive = isActive, v.modifiedBy = modifiedBy, v.modifiedDate = NOW() WHERE v.vendorID = vendorID;
END$$

CREATE OR REPLACE PROCEDURE VendorGetByID(IN vendorID BIGINT)
BEGIN
    SELECT * FROM Vendor v WHERE v.vendorID = vendorID;
END$$

CREATE OR REPLACE PROCEDURE VendorGetDisplayList(IN searchText VARCHAR(50), IN stateName VARCHAR(50), IN phoneNumber VARCHAR(50),
    IN email VARCHAR(255), IN isStar BOOLEAN, IN isActive BOOLEAN, IN pageIndex INT, IN pageSize INT, IN sortField VARCHAR(50),
    IN `order` BOOLEAN, OUT totalRecords BIGINT)
BEGIN
    CREATE OR REPLACE TEMPORARY TABLE PageRows AS SELECT * FROM Vendor v
    WHERE (IFNULL(searchText, '') = '' OR v.vendorName LIKE CONCAT('%', searchText, '%') OR v.contactName LIKE CONCAT('%', searchText, '%'))
      AND (IFNULL(stateName, '') = '' OR v.stateName LIKE CONCAT('%', stateName, '%'))
      AND (IFNULL(phoneNumber, '') = '' OR v.phoneNumber LIKE CONCAT('%', phoneNumber, '%'))
      AND (IFNULL(email, '') = '' OR v.email LIKE CONCAT('%', email, '%'))
      AND (NOT isStar OR v.isStar) AND (NOT isActive OR v.isActive);
    CALL PageRowsSelect('Vendor', pageIndex, pageSize, sortField, `order`, totalRecords);
END$$

CREATE OR REPLACE PROCEDURE StarListGetVendor(IN pageIndex INT, IN pageSize INT, IN sortField VARCHAR(50), IN `order` BOOLEAN,
    OUT totalRecords BIGINT)
BEGIN
    CREATE OR REPLACE TEMPORARY TABLE PageRows AS SELECT * FROM Vendor WHERE isActive AND isStar;
    CALL PageRowsSelect('Vendor', pageIndex, pageSize, sortField, `order`, totalRecords);
END$$

DELIMITER ;
