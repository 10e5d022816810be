-- Bug reports (reportbug/, admin/BugReports) and the team calendar (calendar/).
CREATE TABLE BUGREPORT (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    userid INT,
    subject TEXT COLLATE NOCASE,
    body TEXT COLLATE NOCASE,
    attachment TEXT COLLATE NOCASE,
    sentdate DATETIME,
    status INT DEFAULT 0,
    response TEXT COLLATE NOCASE,
    completiondate DATETIME
);
CREATE TABLE CALEVENTS (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    title TEXT COLLATE NOCASE,
    description TEXT COLLATE NOCASE,
    eventtype TEXT COLLATE NOCASE,
    startdate DATE,
    enddate DATE,
    starttime TEXT COLLATE NOCASE,
    endtime TEXT COLLATE NOCASE,
    createdby INT,
    createdon DATETIME,
    modifiedby INT,
    modifiedon DATETIME
);
