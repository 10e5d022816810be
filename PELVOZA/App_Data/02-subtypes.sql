-- Lesson subtypes: the Excel import (importdata.aspx), the lesson pages and the SOI build reports.
CREATE TABLE Subtypes (
    Id INT,
    subtype TEXT COLLATE NOCASE,
    subtypecategory INT DEFAULT 0
);
