-- Stand-in for the back-office database servers: the one local MariaDB database `pledge` that the site's
-- connection strings (WebAdmin, OdinOM, OdinFeed, CompassDM) all point at, and its user pledge/pledge.
-- Run as root, then the other scripts into the database, in this order (each rerunnable):
--   mysql < setup.sql && mysql pledge < schema.sql && mysql pledge < procedures.sql && mysql pledge < seed.sql
CREATE DATABASE IF NOT EXISTS pledge CHARACTER SET utf8mb4 COLLATE utf8mb4_general_ci;

CREATE OR REPLACE USER 'pledge'@'localhost' IDENTIFIED BY 'pledge';
CREATE OR REPLACE USER 'pledge'@'127.0.0.1' IDENTIFIED BY 'pledge';
GRANT ALL PRIVILEGES ON pledge.* TO 'pledge'@'localhost';
GRANT ALL PRIVILEGES ON pledge.* TO 'pledge'@'127.0.0.1';
FLUSH PRIVILEGES;
