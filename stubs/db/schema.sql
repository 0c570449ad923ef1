-- Stand-in for the back-office databases' tables (web admin: WAUser, WAPledgeConfig, WAPledgeRequest,
-- WAPledgeRequestScrip; ODIN order/feed: OdinHolding, OdinPledgeSetting, OdinDematAccount, FeedLTP),
-- all in the MariaDB database `pledge`. Rerunnable: drops and recreates the tables (their rows go too).
DROP TABLE IF EXISTS WAUser;
CREATE TABLE WAUser
(
    sUserId VARCHAR(50) NOT NULL,
    sGroupId VARCHAR(50) NOT NULL,
    sUserCode VARCHAR(50) NOT NULL,
    sOMConString VARCHAR(100) NOT NULL,
    sOFConString VARCHAR(100) NOT NULL,
    PRIMARY KEY (sUserId, sGroupId)
);

DROP TABLE IF EXISTS WAPledgeConfig;
CREATE TABLE WAPledgeConfig
(
    sDepository VARCHAR(10) NOT NULL PRIMARY KEY,
    sBrokerName VARCHAR(100),
    sBrokerId VARCHAR(50),
    sDPId VARCHAR(20),
    sClientId VARCHAR(20),
    sSuccessUrl VARCHAR(255),
    sFailureUrl VARCHAR(255),
    sCmbpId VARCHAR(50),
    sAPIURL VARCHAR(255),
    sPrefExchange VARCHAR(10),
    sTradingMemberIdNSE VARCHAR(20),
    sTradingMemberIdBSE VARCHAR(20),
    sTradingMemberIdMSE VARCHAR(20)
);

DROP TABLE IF EXISTS WAPledgeRequest;
CREATE TABLE WAPledgeRequest
(
    nRequestId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    sUserId VARCHAR(50),
    sGroupId VARCHAR(50),
    sDepository VARCHAR(10),
    sDPId VARCHAR(20),
    nClientId BIGINT,
    sTransactionType VARCHAR(20),
    sAction VARCHAR(20),
    sRequestor VARCHAR(100),
    sRequestorId VARCHAR(50),
    sBrokerOrderNo VARCHAR(50),
    sChannel VARCHAR(20),
    sRequestTime VARCHAR(40),
    sStatus VARCHAR(20),
    sProduct VARCHAR(20),
    sOrderDetails TEXT,
    sClientIP VARCHAR(50),
    sExchange VARCHAR(10),
    sSegment VARCHAR(10),
    sBrokerDPId VARCHAR(20),
    sBrokerClientId VARCHAR(20),
    sTxnTime VARCHAR(40),
    sResponse TEXT,
    sTxnReqId VARCHAR(50),
    sTxnRefNo VARCHAR(100),
    nBeneficiaryAccountNumber BIGINT,
    sUserCode VARCHAR(50),
    sManagerIP VARCHAR(50),
    dCreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    KEY IX_WAPledgeRequest_User (sUserId, sGroupId),
    KEY IX_WAPledgeRequest_UserCode (sUserCode)
);

DROP TABLE IF EXISTS WAPledgeRequestScrip;
CREATE TABLE WAPledgeRequestScrip
(
    nRefNum INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    nRequestId INT NOT NULL,
    sISIN VARCHAR(20),
    sScripName VARCHAR(200),
    nQuantity INT NOT NULL,
    nDPPledgeQuantity INT,
    nDPPOOLPledgeQuantity INT,
    nHairCutPercentage DECIMAL(10,2),
    nCollateralPrice DECIMAL(18,2),
    KEY IX_WAPledgeRequestScrip_Request (nRequestId)
);

-- nHairCutPercentage, nPOOLHairCutPercentage and nCollateralPrice are in hundredths (1500 = 15.00 %, 245050 = 2450.50).
DROP TABLE IF EXISTS OdinHolding;
CREATE TABLE OdinHolding
(
    sUserCode VARCHAR(50) NOT NULL,
    sISIN VARCHAR(20) NOT NULL,
    sScripName VARCHAR(200),
    nAvailableQuantity INT NOT NULL DEFAULT 0,
    nPledgedQuantity INT NOT NULL DEFAULT 0,
    nHairCutPercentage DECIMAL(18,0) NOT NULL DEFAULT 0,
    nPOOLHairCutPercentage DECIMAL(18,0) NOT NULL DEFAULT 0,
    nCollateralPrice DECIMAL(18,0) NOT NULL DEFAULT 0,
    nPoolQuantity INT NOT NULL DEFAULT 0,
    nDPQuantity INT NOT NULL DEFAULT 0,
    nClosingPrice DECIMAL(18,2) NOT NULL DEFAULT 0,
    PRIMARY KEY (sUserCode, sISIN)
);

DROP TABLE IF EXISTS OdinPledgeSetting;
CREATE TABLE OdinPledgeSetting
(
    sUserCode VARCHAR(50) NOT NULL PRIMARY KEY,
    PledgeQty INT NOT NULL DEFAULT 0,
    DPPriority INT NOT NULL DEFAULT 0,
    PledgeColPrice INT NOT NULL DEFAULT 0,
    UnpledgeHolding INT NOT NULL DEFAULT 0
);

DROP TABLE IF EXISTS OdinDematAccount;
CREATE TABLE OdinDematAccount
(
    sUserCode VARCHAR(50) NOT NULL,
    nPriority INT NOT NULL,
    sDepository VARCHAR(10) NOT NULL,
    sDPId VARCHAR(20) NOT NULL,
    nBeneficiaryAccountNumber BIGINT NOT NULL,
    PRIMARY KEY (sUserCode, nPriority)
);

DROP TABLE IF EXISTS FeedLTP;
CREATE TABLE FeedLTP
(
    sISINCode VARCHAR(20) NOT NULL PRIMARY KEY,
    nLastTradedPrice DECIMAL(18,2) NOT NULL DEFAULT 0,
    nClose DECIMAL(18,2) NOT NULL DEFAULT 0
);
