-- CAT: lessons, objectives, questions, SOIs, CTS and MIs, publications, categories, reviews,
-- feedback, roles and their lookups (the CAT pages, CAT/Reports and the SOI build pages).
-- Keys such as LESSID, OBJID, SOIID are numbers the pages compute (newest row + 1); id is the
-- identity. Airframe flags are BIT (written 'True'/'False'); AIRFRAMES is the bit mask
-- (bit = AIRFRAMEIku.Id - 1).
CREATE TABLE LESSON (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    LESSID INT,
    LESSNUMBER TEXT COLLATE NOCASE,
    LESSTITLE TEXT COLLATE NOCASE,
    LESSREV INT,
    REVDATE DATETIME,
    FEADATE DATETIME,
    STATUS INT,
    LESSNOTE TEXT COLLATE NOCASE,
    MEDIAIku INT,
    SUBTYPE INT,
    HC130J BIT,
    MC130J BIT,
    UH1N BIT,
    HH60 BIT,
    CV22 BIT,
    FTRUCKER BIT,
    AIRFRAMES INT,
    MESL TEXT COLLATE NOCASE,
    CLASSIFICATION INT,
    ICWL INT,
    MP INT,
    PRIMARY_INSTRUCTOR INT,
    ALTERNATE_INSTRUCTOR INT,
    LESS_DURATION FLOAT,
    LESS_PER INT
);
CREATE TABLE OBJECTIVES (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    OBJID INT,
    OBJDESC TEXT COLLATE NOCASE,
    RPL INT,
    LESSIDfk INT,
    OBJNUMBER INT
);
CREATE TABLE QUESTION (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    QUESTIONID INT,
    QUESTIONNUM INT,
    QUESTIONDESC TEXT COLLATE NOCASE,
    OBJIDfk INT
);
CREATE TABLE SOI (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    SOIID INT,
    SOITITLE TEXT COLLATE NOCASE,
    SOIDATE DATETIME,
    SOISTATUS INT,
    SOIAIRFRAMEIku INT,
    SOINOTE TEXT COLLATE NOCASE
);
CREATE TABLE SOILESS (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    SOILESSID INT,
    LESSIDfk INT,
    SOIIDfk INT
);
CREATE TABLE SOIMI (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    SOIMIID INT,
    SOIIDFK INT,
    MIIDFK INT
);
CREATE TABLE SOIMI2OBJ (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    SOIMIOBJID INT,
    OBJIDFK INT,
    SOIMIIDFK INT,
    SOIIDFK INT
);
CREATE TABLE MI (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    MIID INT,
    MIDESC TEXT COLLATE NOCASE,
    CTSIDfk INT
);
CREATE TABLE CTS (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    CTSID INT,
    CTSAIRFRAMEIku TEXT COLLATE NOCASE,
    CTSRELEASEDATE DATETIME
);
CREATE TABLE PUBS (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    PUBID INT,
    PUBNUMBER TEXT COLLATE NOCASE,
    PUBNAME TEXT COLLATE NOCASE,
    PUBDATE DATETIME,
    PUBREV INT
);
CREATE TABLE PUBLESS (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    PUBLESSID INT,
    PUBLESSIDfk INT,
    LESSPUBIDfk INT
);
CREATE TABLE TOPICS (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    TOPICID INT,
    TOPIC TEXT COLLATE NOCASE
);
CREATE TABLE TOPICLESS (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    TOPICLESSID INT,
    LESSIDfkTOPIC INT,
    TOPICIDfkLESS INT
);
-- tcp: read by the lists and reports, written by no page.
CREATE TABLE REVIEW (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    lessid INT,
    review_date DATETIME,
    instructorid INT,
    last_change_author INT,
    last_change_date DATETIME,
    comments TEXT COLLATE NOCASE,
    tcp INT NOT NULL DEFAULT 0
);
-- The *_rxn columns hold Feedback_Reactions.rank.
CREATE TABLE FEEDBACK (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    lessid INT,
    feedback_date DATETIME,
    feedback_type INT,
    comments TEXT COLLATE NOCASE,
    tcp INT NOT NULL DEFAULT 0,
    duration_rxn INT,
    duration_sugg TEXT COLLATE NOCASE,
    content_rxn INT,
    flow_rxn INT,
    functlty_rxn INT,
    inc_know_rxn INT,
    sense_rxn INT,
    objectvs_rxn INT,
    accuracy_rxn INT,
    engaging_rxn INT,
    needs_mm_rxn INT,
    needs_ui_rxn INT,
    issues_rxn INT,
    sg_used_rxn INT,
    sg_value_rxn INT,
    ci_style_rxn INT,
    ppt_value_rxn INT,
    ppt_fit_rxn INT,
    ppt_amt_rxn INT,
    format_rxn INT,
    need_aids_rxn INT
);

-- Lookups.
-- Exactly these airframes in this seq order: the lesson insert lists one column per airframe
-- after AC130J, and Id - 1 is the airframe's bit in AIRFRAMES. AIRFRAMEID is the SOI's value.
CREATE TABLE AIRFRAMEIku (Id INT, AIRFRAME TEXT COLLATE NOCASE, seq INT, AIRFRAMEID INT);
INSERT INTO AIRFRAMEIku (Id, AIRFRAME, seq, AIRFRAMEID) VALUES
    (1, 'AC130J', 1, 1), (2, 'HC130J', 2, 2), (3, 'MC130J', 3, 3), (4, 'UH1N', 4, 4),
    (5, 'HH60', 5, 5), (6, 'CV22', 6, 6), (7, 'Ft Rucker', 7, 7);
CREATE TABLE REVIku (id INT, REV TEXT COLLATE NOCASE NOT NULL);
INSERT INTO REVIku (id, REV) VALUES (1, 'Basic'), (2, 'A'), (3, 'B'), (4, 'C'), (5, 'D');
-- 1-4 as the reports count them; 6, 7, 9, 10, 11 as the SOI build reports name them; the names
-- the FEA report tests.
CREATE TABLE MEDIAIku (id INT, MEDIA TEXT COLLATE NOCASE);
INSERT INTO MEDIAIku (id, MEDIA) VALUES
    (1, 'CAI'), (2, 'LDE'), (3, 'LD'), (4, 'PERFORMANCE'), (5, 'EXAM'), (6, 'ADM'), (7, 'AGT'),
    (8, 'QUIZ'), (9, 'IBT'), (10, 'FLGT'), (11, 'ACF'), (12, 'REVIEW'), (13, 'CRITIQUE'),
    (14, 'MISSION PLANNING');
CREATE TABLE STATUSIku (id INT, STATUS TEXT COLLATE NOCASE);
INSERT INTO STATUSIku (id, STATUS) VALUES (1, 'Active'), (2, 'Hidden');
-- The SOI reports join on classid, the other pages on id.
CREATE TABLE CLASSIFICATION (id INT, classid INT, CLASSIFICATION TEXT COLLATE NOCASE);
INSERT INTO CLASSIFICATION (id, classid, CLASSIFICATION) VALUES (1, 1, 'Unclassified'), (2, 2, 'CUI');
CREATE TABLE ICWL (id INT, ICWL TEXT COLLATE NOCASE);
INSERT INTO ICWL (id, ICWL) VALUES (1, 'Level 1'), (2, 'Level 2'), (3, 'Level 3'), (4, 'Level 4');
-- The lists leave out MP 1.
CREATE TABLE MP (id INT, MP TEXT COLLATE NOCASE);
INSERT INTO MP (id, MP) VALUES (1, 'A'), (2, 'B'), (3, 'C');
-- 5 is what an objective gets when no RPL is chosen.
CREATE TABLE RPLIku (Id INT, RPL TEXT COLLATE NOCASE);
INSERT INTO RPLIku (Id, RPL) VALUES (1, '1'), (2, '2'), (3, '3'), (4, '4'), (5, '5');
CREATE TABLE DURATION_PER (id INT, DURATION_PER TEXT COLLATE NOCASE);
INSERT INTO DURATION_PER (id, DURATION_PER) VALUES (1, 'Hours'), (2, 'Days');
CREATE TABLE Feedback_Types (id INT, feedback_type TEXT COLLATE NOCASE, sequence INT);
INSERT INTO Feedback_Types (id, feedback_type, sequence) VALUES
    (1, 'Student', 1), (2, 'Instructor', 2), (3, 'Observer', 3);
CREATE TABLE Feedback_Reactions (rank INT, descript TEXT COLLATE NOCASE);
INSERT INTO Feedback_Reactions (rank, descript) VALUES
    (5, 'Strongly Agree'), (4, 'Agree'), (3, 'Neutral'), (2, 'Disagree'), (1, 'Strongly Disagree');
-- MEMBERS.catroles holds CAT_Roles.id; 1 is the CAT administrator, 4 the instructors.
CREATE TABLE CAT_Roles (id INT, cat_role TEXT COLLATE NOCASE);
INSERT INTO CAT_Roles (id, cat_role) VALUES
    (1, 'Administrator'), (2, 'Editor'), (3, 'Reviser'), (4, 'Instructor'), (5, 'Evaluator'),
    (6, 'Viewer'), (7, 'Scheduler');
