-- StuManage, the database of PrjManage (学生信息管理系统), and the login of its connection string.
CREATE DATABASE IF NOT EXISTS StuManage CHARACTER SET utf8mb4;
USE StuManage;
CREATE TABLE IF NOT EXISTS Department (ID CHAR(2) NOT NULL PRIMARY KEY, Name CHAR(20));
CREATE TABLE IF NOT EXISTS Class (ID CHAR(6) NOT NULL PRIMARY KEY, DepID CHAR(2), Subject CHAR(20));
CREATE TABLE IF NOT EXISTS Student (ID CHAR(8) NOT NULL PRIMARY KEY, Name CHAR(20), Birth DATETIME, ClsID CHAR(6), Dorm CHAR(8));
CREATE USER IF NOT EXISTS 'sa'@'localhost' IDENTIFIED BY '<password>';
CREATE USER IF NOT EXISTS 'sa'@'%' IDENTIFIED BY '<password>';
GRANT ALL ON StuManage.* TO 'sa'@'localhost';
GRANT ALL ON StuManage.* TO 'sa'@'%';
