-- SOI builds (SOITable/): builds of an SOI, their rows, and each SOI's template rows.
-- statusid 1 is active, 2 archived. Crew flags are BIT (written 'True'/'False'); review is 0/1
-- and the older whole-table editor's inserts leave it out, so it defaults to 0.
CREATE TABLE Builds (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    statusid INT,
    soiid INT,
    created_by INT,
    creation_date DATETIME
);
CREATE TABLE Builds_list (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    buildid INT,
    row_number INT,
    day INT,
    lessid INT,
    duration FLOAT,
    prebrief FLOAT,
    postbrief FLOAT,
    num_missions INT,
    pilot BIT,
    pilot_prereqs TEXT COLLATE NOCASE,
    cso BIT,
    cso_prereqs TEXT COLLATE NOCASE,
    sma BIT,
    sma_prereqs TEXT COLLATE NOCASE,
    lm BIT,
    lm_prereqs TEXT COLLATE NOCASE,
    review INT NOT NULL DEFAULT 0
);
CREATE TABLE Builds_templates (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    soiid INT,
    row_number INT,
    day INT,
    lessid INT,
    duration FLOAT,
    prebrief FLOAT,
    postbrief FLOAT,
    num_missions INT,
    pilot BIT,
    pilot_prereqs TEXT COLLATE NOCASE,
    cso BIT,
    cso_prereqs TEXT COLLATE NOCASE,
    sma BIT,
    sma_prereqs TEXT COLLATE NOCASE,
    lm BIT,
    lm_prereqs TEXT COLLATE NOCASE,
    review INT NOT NULL DEFAULT 0
);
