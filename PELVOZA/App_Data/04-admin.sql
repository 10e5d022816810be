-- Smartsheet lookups and projects (admin pages, the Smartsheet pages) and the SQL command center's history.
-- Status ids 1/2/3 are read as Not Started / In Progress / Complete; new projects start with phase 1, task 1.
CREATE TABLE Smartsheet_Projects (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    Project_Name TEXT COLLATE NOCASE,
    Created_By INT,
    Creation_Date DATETIME
);
CREATE TABLE Smartsheet_Phases (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    phasename TEXT COLLATE NOCASE
);
CREATE TABLE Smartsheet_Task_Status (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    statusname TEXT COLLATE NOCASE
);
CREATE TABLE Smartsheet_Tasks (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    tasknumber INT,
    taskname TEXT COLLATE NOCASE,
    taskgroup INT
);
CREATE TABLE SQLCommandData (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    querytext TEXT,
    userid INT,
    timestamp DATETIME
);
INSERT INTO Smartsheet_Task_Status (id, statusname) VALUES (1, 'Not Started'), (2, 'In Progress'), (3, 'Complete');
INSERT INTO Smartsheet_Phases (id, phasename) VALUES (1, 'Project Start');
INSERT INTO Smartsheet_Tasks (id, tasknumber, taskname, taskgroup) VALUES (1, 0, 'Project Created', 1);
