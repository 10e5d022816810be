-- Smartsheet resource library (smartsheet/Smartsheet.aspx, DeletedItems.aspx and their endpoints).
-- Attachments and Author_POC are comma lists (file names, member ids); Status 0 = active, 1 = deleted.
-- Restore writes '' into Deleted_By and Deleted_On, which read back as 0 and 1900-01-01.
CREATE TABLE Resources (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    attachments TEXT,
    title TEXT COLLATE NOCASE,
    CAO_Date DATETIME,
    Author_POC TEXT COLLATE NOCASE,
    Comments TEXT COLLATE NOCASE,
    Modified_By INT,
    Modified_Date DATETIME,
    Status INT DEFAULT 0,
    Deleted_By INT,
    Deleted_On DATETIME
);
