-- Stand-in for the back-office databases' data: a small seed (two trading users, their holdings, pledge settings
-- and demat accounts, prices, the broker's pledge settings, and a few past requests of C1001 for the reports).
-- Rerunnable: empties the tables and fills them again. Collateral prices and haircuts of OdinHolding are in hundredths.
TRUNCATE TABLE WAUser;
TRUNCATE TABLE WAPledgeConfig;
TRUNCATE TABLE WAPledgeRequest;
TRUNCATE TABLE WAPledgeRequestScrip;
TRUNCATE TABLE OdinHolding;
TRUNCATE TABLE OdinPledgeSetting;
TRUNCATE TABLE OdinDematAccount;
TRUNCATE TABLE FeedLTP;

INSERT INTO WAUser (sUserId, sGroupId, sUserCode, sOMConString, sOFConString) VALUES
    ('U1001', 'G1', 'C1001', 'OdinOM', 'OdinFeed'),
    ('U2002', 'G1', 'C2002', 'OdinOM', 'OdinFeed');

INSERT INTO WAPledgeConfig (sDepository, sBrokerName, sBrokerId, sDPId, sClientId, sSuccessUrl, sFailureUrl, sCmbpId, sAPIURL,
    sPrefExchange, sTradingMemberIdNSE, sTradingMemberIdBSE, sTradingMemberIdMSE) VALUES
    ('CDSL', 'LOCALBROKER', '1208160000004321', '12081600', '00004321', '/PledgeRequest.aspx', '/PledgeRequest.aspx',
     '1100001100012345', '/PledgeGateway.aspx', 'NSE', '90001', '6001', '1001'),
    ('NSDL', 'LOCALBROKER', 'IN300999', 'IN300999', '10009999', '/PledgeRequest.aspx', '/PledgeRequest.aspx',
     'IN555555', '/PledgeGateway.aspx', 'NSE', '90001', '6001', '1001');

INSERT INTO OdinPledgeSetting (sUserCode, PledgeQty, DPPriority, PledgeColPrice, UnpledgeHolding) VALUES
    ('C1001', 0, 0, 0, 1),
    ('C2002', 2, 1, 1, 1);

INSERT INTO OdinDematAccount (sUserCode, nPriority, sDepository, sDPId, nBeneficiaryAccountNumber) VALUES
    ('C1001', 1, 'CDSL', '12081600', 12345678),
    ('C2002', 1, 'NSDL', 'IN300126', 10001234);

INSERT INTO OdinHolding (sUserCode, sISIN, sScripName, nAvailableQuantity, nPledgedQuantity, nHairCutPercentage,
    nPOOLHairCutPercentage, nCollateralPrice, nPoolQuantity, nDPQuantity, nClosingPrice) VALUES
    ('C1001', 'INE002A01018', 'RELIANCE INDUSTRIES LTD', 100, 20, 1500, 2000, 245050, 0, 100, 2440.00),
    ('C1001', 'INE009A01021', 'INFOSYS LTD', 50, 0, 1250, 1500, 0, 0, 50, 1502.30),
    ('C1001', 'INE040A01034', 'HDFC BANK LTD', 40, 10, 1000, 1250, 0, 0, 40, 1598.00),
    ('C1001', 'INE101A01026', 'MAHINDRA & MAHINDRA LTD', 60, 0, 1750, 2000, 295000, 0, 60, 2945.00),
    ('C2002', 'INE467B01029', 'TATA CONSULTANCY SERVICES LTD', 30, 5, 1500, 1800, 0, 10, 20, 3480.00),
    ('C2002', 'INE154A01025', 'ITC LTD', 500, 0, 2000, 2200, 43500, 200, 300, 431.20),
    ('C2002', 'INE062A01020', 'STATE BANK OF INDIA', 100, 25, 1800, 2000, 0, 50, 50, 0.00);

-- HDFC BANK has no trade today (LTP 0): its close is used.
INSERT INTO FeedLTP (sISINCode, nLastTradedPrice, nClose) VALUES
    ('INE002A01018', 2455.75, 2440.00),
    ('INE009A01021', 1510.25, 1502.30),
    ('INE040A01034', 0.00, 1600.00),
    ('INE101A01026', 2961.10, 2945.00),
    ('INE467B01029', 3495.60, 3480.00),
    ('INE154A01025', 433.40, 431.20),
    ('INE062A01020', 780.40, 776.90);

INSERT INTO WAPledgeRequest (nRequestId, sUserId, sGroupId, sDepository, sDPId, nClientId, sTransactionType, sAction, sRequestor,
    sRequestorId, sBrokerOrderNo, sChannel, sStatus, sProduct, sClientIP, sExchange, sSegment, sBrokerDPId, sBrokerClientId,
    sTxnRefNo, nBeneficiaryAccountNumber, sUserCode, sManagerIP, dCreatedOn) VALUES
    (1, 'U1001', 'G1', 'CDSL', '81600', 12345678, '', 'New', 'LOCALBROKER', '1208160000004321', '120816001700000001', '',
     'Success', 'WAVE', '127.0.0.1', 'NSE', 'AL', '12081600', '00004321', 'U1001120816001700000001', 12345678, 'C1001', '127.0.0.1',
     CURDATE() - INTERVAL 5 DAY + INTERVAL 10 HOUR),
    (2, 'U1001', 'G1', 'CDSL', '81600', 12345678, '', 'New', 'LOCALBROKER', '1208160000004321', '120816001700000002', '',
     'Failed', 'WAVE', '127.0.0.1', 'NSE', 'AL', '12081600', '00004321', 'U1001120816001700000002', 12345678, 'C1001', '127.0.0.1',
     CURDATE() - INTERVAL 4 DAY + INTERVAL 11 HOUR),
    (3, 'U1001', 'G1', 'CDSL', '81600', 12345678, '', 'New', 'LOCALBROKER', '1208160000004321', '120816001700000003', '',
     'InProgress', 'WAVE', '127.0.0.1', 'NSE', 'AL', '12081600', '00004321', 'U1001120816001700000003', 12345678, 'C1001', '127.0.0.1',
     CURDATE() - INTERVAL 2 DAY + INTERVAL 12 HOUR),
    (4, 'U1001', 'G1', 'CDSL', '081600', 12345678, '', 'New', 'LOCALBROKER', '1208160000004321', '', '',
     'InProgress', 'WAVE', '127.0.0.1', '', '', '12081600', '00004321', '', 12345678, 'C1001', '127.0.0.1',
     CURDATE() - INTERVAL 1 DAY + INTERVAL 13 HOUR),
    (5, 'U2002', 'G1', 'NSDL', 'IN300126', 10001234, 'MPI', 'New', 'LOCALBROKER', 'IN300999', '100012341700000005', 'WEB',
     'Success', 'WAVE2', '127.0.0.1', '01', '00', 'IN300999', '10009999', 'U20021700000005', 10001234, 'C2002', '127.0.0.1',
     CURDATE() - INTERVAL 3 DAY + INTERVAL 10 HOUR);

INSERT INTO WAPledgeRequestScrip (nRefNum, nRequestId, sISIN, sScripName, nQuantity, nDPPledgeQuantity, nDPPOOLPledgeQuantity,
    nHairCutPercentage, nCollateralPrice) VALUES
    (1, 1, 'INE002A01018', 'RELIANCE INDUSTRIES LTD', 20, 20, 0, 15.00, 41658.50),
    (2, 1, 'INE040A01034', 'HDFC BANK LTD', 10, 10, 0, 10.00, 14400.00),
    (3, 2, 'INE009A01021', 'INFOSYS LTD', 10, 10, 0, 12.50, 13214.69),
    (4, 3, 'INE101A01026', 'MAHINDRA & MAHINDRA LTD', 15, 15, 0, 17.50, 36506.25),
    (5, 4, 'INE002A01018', 'RELIANCE INDUSTRIES LTD', -5, 0, 0, 0.00, 0.00),
    (6, 5, 'INE467B01029', 'TATA CONSULTANCY SERVICES LTD', 5, 5, 0, 15.00, 14856.30);
