-- Stand-in for the back-office databases' stored procedures (web admin, ODIN order and feed, Compass DM),
-- written for MariaDB against the tables of schema.sql. Callers pass values by position (EntLib
-- ExecuteDataSet), so the parameter order is the callers' order; SP_GetPledgeRequestReportNew is called
-- with named parameters (@Action, @ClientCode, @FromDate, @ToDate). Rerunnable.
DELIMITER //

-- Web admin: the trading user's record.
DROP PROCEDURE IF EXISTS stp_WAGetUserDetails //
CREATE PROCEDURE stp_WAGetUserDetails(IN pUserId VARCHAR(50), IN pGroupId VARCHAR(50))
BEGIN
    SELECT sUserId, sGroupId, sUserCode, sOMConString, sOFConString
    FROM WAUser
    WHERE sUserId = pUserId AND sGroupId = pGroupId;
END //

-- Web admin: the broker's pledge settings, one row per depository.
DROP PROCEDURE IF EXISTS stp_WAGetPledgeDetails //
CREATE PROCEDURE stp_WAGetPledgeDetails()
BEGIN
    SELECT sDepository, sBrokerName, sBrokerId, sDPId, sClientId, sSuccessUrl, sFailureUrl, sCmbpId, sAPIURL,
           sPrefExchange, sTradingMemberIdNSE, sTradingMemberIdBSE, sTradingMemberIdMSE
    FROM WAPledgeConfig
    ORDER BY sDepository;
END //

-- ODIN order database: holdings, pledge settings and demat accounts of a user code (three result sets).
DROP PROCEDURE IF EXISTS stp_GETPledgeDetail //
CREATE PROCEDURE stp_GETPledgeDetail(IN pUserCode VARCHAR(50))
BEGIN
    SELECT sISIN, sScripName, nAvailableQuantity, nPledgedQuantity, nHairCutPercentage, nPOOLHairCutPercentage,
           nCollateralPrice, nPoolQuantity, nDPQuantity, nClosingPrice
    FROM OdinHolding
    WHERE sUserCode = pUserCode
    ORDER BY sScripName;

    SELECT PledgeQty, DPPriority, PledgeColPrice, UnpledgeHolding
    FROM OdinPledgeSetting
    WHERE sUserCode = pUserCode;

    SELECT nPriority, sDepository, sDPId, nBeneficiaryAccountNumber
    FROM OdinDematAccount
    WHERE sUserCode = pUserCode
    ORDER BY nPriority;
END //

-- ODIN feed database: last traded and close prices of the ISINs in <ScripDetails><Sequence ISINCode=".."/>...</ScripDetails>.
DROP PROCEDURE IF EXISTS stp_GetLTPUsingISIN //
CREATE PROCEDURE stp_GetLTPUsingISIN(IN pXml TEXT)
BEGIN
    SELECT sISINCode, nLastTradedPrice, nClose
    FROM FeedLTP
    WHERE FIND_IN_SET(sISINCode, REPLACE(ExtractValue(pXml, '/ScripDetails/Sequence/@ISINCode'), ' ', ',')) > 0
    ORDER BY sISINCode;
END //

-- Web admin: quantities of the user's pledge requests still in progress, per ISIN.
DROP PROCEDURE IF EXISTS stp_WAGetPledgeISINPendingQty //
CREATE PROCEDURE stp_WAGetPledgeISINPendingQty(IN pUserId VARCHAR(50), IN pGroupId VARCHAR(50))
BEGIN
    SELECT s.sISIN, CAST(SUM(s.nQuantity) AS SIGNED) AS Quantity
    FROM WAPledgeRequest r
    JOIN WAPledgeRequestScrip s ON s.nRequestId = r.nRequestId
    WHERE r.sUserId = pUserId AND r.sGroupId = pGroupId AND r.sStatus = 'InProgress' AND s.nQuantity > 0
    GROUP BY s.sISIN;
END //

-- Web admin: quantities (negative) of the user's unpledge requests still in progress, per ISIN.
DROP PROCEDURE IF EXISTS stp_WAGetUnpledgeISINPendingQty //
CREATE PROCEDURE stp_WAGetUnpledgeISINPendingQty(IN pUserId VARCHAR(50), IN pGroupId VARCHAR(50))
BEGIN
    SELECT s.sISIN, CAST(SUM(s.nQuantity) AS SIGNED) AS Quantity
    FROM WAPledgeRequest r
    JOIN WAPledgeRequestScrip s ON s.nRequestId = r.nRequestId
    WHERE r.sUserId = pUserId AND r.sGroupId = pGroupId AND r.sStatus = 'InProgress' AND s.nQuantity < 0
    GROUP BY s.sISIN;
END //

-- Web admin: stores a pledge or unpledge request and one scrip row per <Scrip> of
-- <ScripDetails><Scrip ISIN Qty ISINName DPPledgeQuantity DPPOOLPledgeQuantity HairCutPercentage CollateralPrice/></ScripDetails>;
-- returns the reference number (nRefNum) of each stored scrip, in the XML's order.
DROP PROCEDURE IF EXISTS stp_WAInsertAndUpdateDPPledgeReq //
CREATE PROCEDURE stp_WAInsertAndUpdateDPPledgeReq
(
    IN pUserId VARCHAR(50),
    IN pGroupId VARCHAR(50),
    IN pDepository VARCHAR(10),
    IN pDPId VARCHAR(20),
    IN pClientId BIGINT,
    IN pTransactionType VARCHAR(20),
    IN pAction VARCHAR(20),
    IN pRequestor VARCHAR(100),
    IN pRequestorId VARCHAR(50),
    IN pBrokerOrderNo VARCHAR(50),
    IN pChannel VARCHAR(20),
    IN pRequestTime VARCHAR(40),
    IN pStatus VARCHAR(20),
    IN pProduct VARCHAR(20),
    IN pOrderDetails TEXT,
    IN pClientIP VARCHAR(50),
    IN pExchange VARCHAR(10),
    IN pSegment VARCHAR(10),
    IN pBrokerDPId VARCHAR(20),
    IN pBrokerClientId VARCHAR(20),
    IN pTxnTime VARCHAR(40),
    IN pResponse TEXT,
    IN pTxnReqId VARCHAR(50),
    IN pTxnRefNo VARCHAR(100),
    IN pBeneficiaryAccountNumber BIGINT,
    IN pUserCode VARCHAR(50),
    IN pManagerIP VARCHAR(50)
)
BEGIN
    DECLARE vRequestId INT;
    DECLARE vScripCount INT;
    DECLARE vIndex INT DEFAULT 1;
    DECLARE vPath VARCHAR(50);

    INSERT INTO WAPledgeRequest (sUserId, sGroupId, sDepository, sDPId, nClientId, sTransactionType, sAction, sRequestor,
        sRequestorId, sBrokerOrderNo, sChannel, sRequestTime, sStatus, sProduct, sOrderDetails, sClientIP, sExchange, sSegment,
        sBrokerDPId, sBrokerClientId, sTxnTime, sResponse, sTxnReqId, sTxnRefNo, nBeneficiaryAccountNumber, sUserCode, sManagerIP)
    VALUES (pUserId, pGroupId, pDepository, pDPId, pClientId, pTransactionType, pAction, pRequestor,
        pRequestorId, pBrokerOrderNo, pChannel, pRequestTime, pStatus, pProduct, pOrderDetails, pClientIP, pExchange, pSegment,
        pBrokerDPId, pBrokerClientId, pTxnTime, pResponse, pTxnReqId, pTxnRefNo, pBeneficiaryAccountNumber, pUserCode, pManagerIP);
    SET vRequestId = LAST_INSERT_ID();

    SET vScripCount = IFNULL(CAST(ExtractValue(pOrderDetails, 'count(/ScripDetails/Scrip)') AS SIGNED), 0);
    WHILE vIndex <= vScripCount DO
        SET vPath = CONCAT('/ScripDetails/Scrip[', vIndex, ']');
        INSERT INTO WAPledgeRequestScrip (nRequestId, sISIN, sScripName, nQuantity, nDPPledgeQuantity, nDPPOOLPledgeQuantity,
            nHairCutPercentage, nCollateralPrice)
        VALUES (vRequestId,
            ExtractValue(pOrderDetails, CONCAT(vPath, '/@ISIN')),
            REPLACE(REPLACE(REPLACE(REPLACE(REPLACE(ExtractValue(pOrderDetails, CONCAT(vPath, '/@ISINName')),
                '&lt;', '<'), '&gt;', '>'), '&quot;', '"'), '&apos;', ''''), '&amp;', '&'),
            CAST(ExtractValue(pOrderDetails, CONCAT(vPath, '/@Qty')) AS SIGNED),
            CAST(ExtractValue(pOrderDetails, CONCAT(vPath, '/@DPPledgeQuantity')) AS SIGNED),
            CAST(ExtractValue(pOrderDetails, CONCAT(vPath, '/@DPPOOLPledgeQuantity')) AS SIGNED),
            CAST(ExtractValue(pOrderDetails, CONCAT(vPath, '/@HairCutPercentage')) AS DECIMAL(10,2)),
            CAST(ExtractValue(pOrderDetails, CONCAT(vPath, '/@CollateralPrice')) AS DECIMAL(18,2)));
        SET vIndex = vIndex + 1;
    END WHILE;

    SELECT nRefNum
    FROM WAPledgeRequestScrip
    WHERE nRequestId = vRequestId
    ORDER BY nRefNum;
END //

-- Web admin: the user's request scrips created between two dd/MM/yyyy dates (whole days); empty filters mean all.
-- pRequestType 'Pledge' keeps positive quantities, 'UnPledge' negative ones.
DROP PROCEDURE IF EXISTS stp_WAGetPledgeReport //
CREATE PROCEDURE stp_WAGetPledgeReport
(
    IN pUserId VARCHAR(50),
    IN pGroupId VARCHAR(50),
    IN pChannel VARCHAR(20),
    IN pProduct VARCHAR(20),
    IN pStatus VARCHAR(20),
    IN pDepository VARCHAR(10),
    IN pFromDate VARCHAR(10),
    IN pToDate VARCHAR(10),
    IN pRequestType VARCHAR(20)
)
BEGIN
    SELECT r.dCreatedOn, s.sScripName, s.sISIN, s.nQuantity AS Quantity, r.sDepository, r.sStatus
    FROM WAPledgeRequest r
    JOIN WAPledgeRequestScrip s ON s.nRequestId = r.nRequestId
    WHERE r.sUserId = pUserId AND r.sGroupId = pGroupId
      AND (IFNULL(pChannel, '') = '' OR r.sChannel = pChannel)
      AND (IFNULL(pProduct, '') = '' OR r.sProduct = pProduct)
      AND (IFNULL(pStatus, '') = '' OR r.sStatus = pStatus)
      AND (IFNULL(pDepository, '') = '' OR r.sDepository = pDepository)
      AND (IFNULL(pFromDate, '') = '' OR r.dCreatedOn >= STR_TO_DATE(pFromDate, '%d/%m/%Y'))
      AND (IFNULL(pToDate, '') = '' OR r.dCreatedOn < STR_TO_DATE(pToDate, '%d/%m/%Y') + INTERVAL 1 DAY)
      AND (IFNULL(pRequestType, '') = ''
           OR (pRequestType = 'Pledge' AND s.nQuantity > 0)
           OR (pRequestType = 'UnPledge' AND s.nQuantity < 0))
    ORDER BY r.dCreatedOn DESC, s.nRefNum;
END //

-- Compass DM: a client's request scrips between two date-times, with the report page's status words.
-- Action 'ListAll' lists every status; any other Action keeps the rows whose Status equals it.
DROP PROCEDURE IF EXISTS SP_GetPledgeRequestReportNew //
CREATE PROCEDURE SP_GetPledgeRequestReportNew(IN Action VARCHAR(20), IN ClientCode VARCHAR(50), IN FromDate DATETIME, IN ToDate DATETIME)
BEGIN
    SELECT RequestDate, ScripName, ISIN, Quantity, Depository, Status
    FROM
    (
        SELECT r.dCreatedOn AS RequestDate, s.sScripName AS ScripName, s.sISIN AS ISIN, s.nQuantity AS Quantity,
               r.sDepository AS Depository,
               CASE r.sStatus WHEN 'InProgress' THEN 'PENDING' WHEN 'Success' THEN 'CONFIRMED' ELSE 'REJECTED' END AS Status,
               s.nRefNum
        FROM WAPledgeRequest r
        JOIN WAPledgeRequestScrip s ON s.nRequestId = r.nRequestId
        WHERE r.sUserCode = ClientCode AND r.dCreatedOn BETWEEN FromDate AND ToDate
    ) t
    WHERE Action = 'ListAll' OR Status = Action
    ORDER BY RequestDate DESC, nRefNum;
END //

DELIMITER ;
