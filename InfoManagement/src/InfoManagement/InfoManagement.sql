-- 教务信息管理系统, the database of InfoManagement, and the login of its connection string.
CREATE DATABASE IF NOT EXISTS `教务信息管理系统` CHARACTER SET utf8mb4;
USE `教务信息管理系统`;
CREATE TABLE IF NOT EXISTS student_Info (
  `学号` VARCHAR(20) NOT NULL PRIMARY KEY,
  `姓名` VARCHAR(20),
  `性别` VARCHAR(4),
  `出生日期` DATETIME,
  `班级` VARCHAR(20),
  `联系电话` VARCHAR(20),
  `入校时间` DATETIME,
  `家庭住址` VARCHAR(100),
  `备注` VARCHAR(200));
CREATE TABLE IF NOT EXISTS result_Info (
  `学号` VARCHAR(20) NOT NULL,
  `课程` VARCHAR(40) NOT NULL,
  `成绩` DECIMAL(5,1),
  PRIMARY KEY (`学号`, `课程`));
CREATE USER IF NOT EXISTS 'sa'@'localhost' IDENTIFIED BY '<password>';
CREATE USER IF NOT EXISTS 'sa'@'%' IDENTIFIED BY '<password>';
GRANT ALL ON `教务信息管理系统`.* TO 'sa'@'localhost';
GRANT ALL ON `教务信息管理系统`.* TO 'sa'@'%';
