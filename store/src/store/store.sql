-- The store's database (through the SQL Server stand-in), and the login that Web.config names.
CREATE DATABASE IF NOT EXISTS store CHARACTER SET utf8mb4;
USE store;
CREATE TABLE IF NOT EXISTS Customers (
  CustomerID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  FullName NVARCHAR(50),
  EmailAddress NVARCHAR(50),
  Password NVARCHAR(64));
CREATE USER IF NOT EXISTS 'store'@'localhost' IDENTIFIED BY 'store';
CREATE USER IF NOT EXISTS 'store'@'%' IDENTIFIED BY 'store';
GRANT ALL ON store.* TO 'store'@'localhost';
GRANT ALL ON store.* TO 'store'@'%';
