-- Schema of Journey.mdb and Journey_blank.mdb (Access types: INT = Long, YESNO = Yes/No, DATETIME = Date/Time, TEXT = Text/Memo)
CREATE TABLE tblJourneyer (intJourneyerID INT PRIMARY KEY, strFirstName TEXT NOT NULL DEFAULT '', strLastName TEXT NOT NULL DEFAULT '', strAddress TEXT NOT NULL DEFAULT '', strTelephone TEXT NOT NULL DEFAULT '', strEmail TEXT NOT NULL DEFAULT '', strGender TEXT NOT NULL DEFAULT '', strNotes TEXT NOT NULL DEFAULT '', blnJourneyer YESNO NOT NULL DEFAULT 1, blnHealer YESNO NOT NULL DEFAULT 0, blnTeacher YESNO NOT NULL DEFAULT 0, blnClient YESNO NOT NULL DEFAULT 0);
CREATE TABLE tblJourney (intJourneyID INT PRIMARY KEY, intJourneyerID INT NOT NULL DEFAULT 0, strName TEXT NOT NULL DEFAULT '', intLocationID INT NOT NULL DEFAULT 0, intTypeID INT NOT NULL DEFAULT 0, strIntention TEXT NOT NULL DEFAULT '', strDescription TEXT NOT NULL DEFAULT '', blnClosed YESNO NOT NULL DEFAULT 0, blnFollowUp YESNO NOT NULL DEFAULT 0, dteDate DATETIME, strNotes TEXT NOT NULL DEFAULT '');
CREATE TABLE tblLocation (intLocationID INT PRIMARY KEY, strLocation TEXT NOT NULL DEFAULT '', strNotes TEXT NOT NULL DEFAULT '');
CREATE TABLE tblType (intTypeID INT PRIMARY KEY, strType TEXT NOT NULL DEFAULT '');
CREATE TABLE tblCast (intCastID INT PRIMARY KEY ON CONFLICT REPLACE, intJourneyerID INT NOT NULL DEFAULT 0, strName TEXT NOT NULL DEFAULT '', strDescription TEXT NOT NULL DEFAULT '', strGender TEXT NOT NULL DEFAULT '', strNotes TEXT NOT NULL DEFAULT '', intCastTypeID INT NOT NULL DEFAULT 0, blnPrimary YESNO NOT NULL DEFAULT 0);
CREATE TABLE tblCastType (intCastTypeID INT PRIMARY KEY, strCastType TEXT NOT NULL DEFAULT '');
CREATE TABLE tblLink_Journey_Cast (intJourneyID INT NOT NULL, intCastID INT NOT NULL, PRIMARY KEY (intJourneyID, intCastID));
CREATE TABLE tblPoint (intPointID INT PRIMARY KEY, intJourneyID INT NOT NULL DEFAULT 0, intCastID INT NOT NULL DEFAULT 0, intPointTypeID INT NOT NULL DEFAULT 0, strName TEXT NOT NULL DEFAULT '', strPoint TEXT NOT NULL DEFAULT '', blnClosed YESNO NOT NULL DEFAULT 0, blnImportant YESNO NOT NULL DEFAULT 0);
CREATE TABLE tblPointType (intPointTypeID INT PRIMARY KEY ON CONFLICT REPLACE, strPointType TEXT NOT NULL DEFAULT '');
CREATE TABLE tblFutureJourney (intFutureJourneyID INT PRIMARY KEY, intJourneyerID INT NOT NULL DEFAULT 0, strName TEXT NOT NULL DEFAULT '', strIntention TEXT NOT NULL DEFAULT '', blnActioned YESNO NOT NULL DEFAULT 0, dteDate DATETIME, strNotes TEXT NOT NULL DEFAULT '');
CREATE TABLE tblHealing (intHealingID INT PRIMARY KEY, intJourneyerID INT NOT NULL DEFAULT 0, strName TEXT NOT NULL DEFAULT '', dteDate DATETIME, strDesc TEXT NOT NULL DEFAULT '', strClient TEXT NOT NULL DEFAULT '', blnReceived YESNO NOT NULL DEFAULT 0, intPartnerID INT NOT NULL DEFAULT 0, intHealingTypeID INT NOT NULL DEFAULT 0);
CREATE TABLE tblHealingType (intHealingTypeID INT PRIMARY KEY, strType TEXT NOT NULL DEFAULT '');
CREATE TABLE tblWorkshop (intWorkshopID INT PRIMARY KEY, intJourneyerID INT NOT NULL DEFAULT 0, strName TEXT NOT NULL DEFAULT '', dteDate DATETIME, strDesc TEXT NOT NULL DEFAULT '', strNotes TEXT NOT NULL DEFAULT '', blnReceived YESNO NOT NULL DEFAULT 0, intPartnerID INT NOT NULL DEFAULT 0, intWorkshopTypeID INT NOT NULL DEFAULT 0);
CREATE TABLE tblWorkshopType (intWorkshopTypeID INT PRIMARY KEY, strType TEXT NOT NULL DEFAULT '');
CREATE TABLE tblSystem (strValue TEXT NOT NULL DEFAULT '');
INSERT INTO tblSystem (strValue) VALUES ('1.1.0');
-- Rows the code names: the point type the welcome page counts, and member 0 that the Points tab joins for points with no member.
-- A 1.0.0 file's own rows with these IDs take their place in the upgrade (ON CONFLICT REPLACE).
INSERT INTO tblPointType (intPointTypeID, strPointType) VALUES (1, 'Promise');
INSERT INTO tblCast (intCastID, intJourneyerID, strName) VALUES (0, 0, 'Not Related To A Specific Journey Member');
