-- Stand-in for the RA system's database: the code tables that the shipped system file RAHR.XML
-- lists, and the user of the program's connection string.
CREATE DATABASE IF NOT EXISTS radb;
CREATE USER IF NOT EXISTS 'ra'@'localhost' IDENTIFIED BY 'ra';
GRANT ALL ON radb.* TO 'ra'@'localhost';
USE radb;
DROP TABLE IF EXISTS tblcountry, tblbank, tbldept;
CREATE TABLE tblcountry (code VARCHAR(10) PRIMARY KEY, description VARCHAR(60));
CREATE TABLE tblbank (code VARCHAR(10) PRIMARY KEY, description VARCHAR(60));
CREATE TABLE tbldept (code VARCHAR(10) PRIMARY KEY, description VARCHAR(60));
INSERT INTO tblcountry VALUES ('MY', 'Malaysia');
INSERT INTO tblbank VALUES ('MBB', 'Maybank');
INSERT INTO tbldept VALUES ('HR', 'Human Resources');
