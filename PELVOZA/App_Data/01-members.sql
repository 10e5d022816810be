-- Members, announcements and project progress (sign-in, home page, the master's menus).
-- Text compares without case, as SQL Server's default collation; flags are INT.
CREATE TABLE MEMBERS (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    username TEXT COLLATE NOCASE,
    firstname TEXT COLLATE NOCASE,
    lastname TEXT COLLATE NOCASE,
    email TEXT COLLATE NOCASE,
    password TEXT,
    cacid TEXT COLLATE NOCASE,
    userroles INT DEFAULT 0,
    smartsheet INT DEFAULT 0,
    catroles INT,
    catrole_status INT,
    soibuilds INT,
    profilephoto TEXT
);
CREATE TABLE announcements (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    announcement TEXT,
    startdatetime DATETIME,
    enddatetime DATETIME
);
CREATE TABLE Smartsheet_Project_Progress (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    ProjectID INT,
    PhaseID INT,
    TaskID INT,
    StatusID INT,
    Assigned_To TEXT COLLATE NOCASE,
    Type_Task TEXT COLLATE NOCASE,
    Rework_Instance TEXT COLLATE NOCASE,
    Date_Assigned DATETIME,
    Date_Started DATETIME,
    Date_Completed DATETIME,
    Days_Assigned INT,
    Hours_to_Complete_Task FLOAT,
    Comments TEXT COLLATE NOCASE,
    Attachments TEXT
);
