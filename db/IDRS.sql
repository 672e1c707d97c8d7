-- IDRS schema (tables and stored procedures the asset viewer uses) in MariaDB SQL, standing in for the server's SQL Server database.
--
-- Load into an existing database:  mariadb IDRS < db/IDRS.sql
-- The server needs --lower-case-table-names=1 (the program writes both Devices and devices)
-- and IGNORE_SPACE in its sql_mode (the program writes COUNT (DeviceID)); see stubs/idrs-db.sh.
-- Only Devices, AttributeValues and Devices2Devices have a column named DeviceID, and only
-- AttributeValues has one named AttributeValue: the program's SQL names both unqualified.

DROP PROCEDURE IF EXISTS AddDevice;
DROP PROCEDURE IF EXISTS AddObject;
DROP PROCEDURE IF EXISTS AddObjectToDevice;
DROP PROCEDURE IF EXISTS UpdateAttributeValue;
DROP PROCEDURE IF EXISTS AddAttributeValueOld;

DROP TABLE IF EXISTS Devices2Devices;
DROP TABLE IF EXISTS AssetHistory;
DROP TABLE IF EXISTS AttributeValues;
DROP TABLE IF EXISTS Attributes;
DROP TABLE IF EXISTS Objects;
DROP TABLE IF EXISTS Devices;
DROP TABLE IF EXISTS Models;
DROP TABLE IF EXISTS Family;
DROP TABLE IF EXISTS DeviceTypes;

CREATE TABLE DeviceTypes (
    DeviceTypeID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    DeviceType   VARCHAR(255) NOT NULL
);

CREATE TABLE Family (
    FamilyID     INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    Family       VARCHAR(255) NOT NULL,
    DeviceTypeID INT NOT NULL
);

CREATE TABLE Models (
    ModelID   INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    Model     VARCHAR(255) NOT NULL,
    ModelName VARCHAR(255) NOT NULL,
    FamilyID  INT NOT NULL
);

CREATE TABLE Devices (
    DeviceID         INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    DeviceName       VARCHAR(255) NULL,
    UniqueIdentifier VARCHAR(255) NOT NULL,
    ModelID          INT NOT NULL
);

-- An object with ModelID, FamilyID and DeviceTypeID all NULL applies to every device.
CREATE TABLE Objects (
    ObjectID       INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    ObjectName     VARCHAR(255) NOT NULL,
    ParentObjectID INT NULL,
    ModelID        INT NULL,
    FamilyID       INT NULL,
    DeviceTypeID   INT NULL
);

CREATE TABLE Attributes (
    AttributeID   INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    AttributeName VARCHAR(255) NOT NULL,
    ObjectID      INT NOT NULL,
    DefaultValue  VARCHAR(1024) NULL,
    DataTypeID    INT NOT NULL
);

CREATE TABLE AttributeValues (
    AttributeValueID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    DeviceID         INT NOT NULL,
    AttributeID      INT NOT NULL,
    AttributeValue   VARCHAR(1024) NULL,
    Instance         INT NOT NULL DEFAULT 0
);

CREATE TABLE AssetHistory (
    HistoryID       INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    UniqueID        VARCHAR(255) NOT NULL,
    ServerTimeStamp DATETIME NOT NULL,
    AssetMessage    TEXT NOT NULL
);

CREATE TABLE Devices2Devices (
    DeviceID      INT NOT NULL,
    SlaveDeviceID INT NOT NULL,
    PRIMARY KEY (DeviceID, SlaveDeviceID)
);

DELIMITER //

-- AddDevice(uniqueIdentifier, model, family, deviceType, modelName, deviceName)
-- Adds a device of the given type/family/model, creating the DeviceTypes, Family and Models rows
-- that do not exist yet. modelName is only used for a new Models row; when NULL the model text
-- is used. The program calls it as exec AddDevice 'name', 'Unknown', 'Unknown', 'Computer', NULL, 'Template'.
CREATE PROCEDURE AddDevice(
    IN p_UniqueIdentifier VARCHAR(255),
    IN p_Model            VARCHAR(255),
    IN p_Family           VARCHAR(255),
    IN p_DeviceType       VARCHAR(255),
    IN p_ModelName        VARCHAR(255),
    IN p_DeviceName       VARCHAR(255))
BEGIN
    DECLARE v_DeviceTypeID INT;
    DECLARE v_FamilyID INT;
    DECLARE v_ModelID INT;

    SET v_DeviceTypeID = (SELECT DeviceTypeID FROM DeviceTypes
                          WHERE DeviceType = p_DeviceType ORDER BY DeviceTypeID LIMIT 1);
    IF v_DeviceTypeID IS NULL THEN
        INSERT INTO DeviceTypes (DeviceType) VALUES (p_DeviceType);
        SET v_DeviceTypeID = LAST_INSERT_ID();
    END IF;

    SET v_FamilyID = (SELECT FamilyID FROM Family
                      WHERE Family = p_Family AND DeviceTypeID = v_DeviceTypeID ORDER BY FamilyID LIMIT 1);
    IF v_FamilyID IS NULL THEN
        INSERT INTO Family (Family, DeviceTypeID) VALUES (p_Family, v_DeviceTypeID);
        SET v_FamilyID = LAST_INSERT_ID();
    END IF;

    SET v_ModelID = (SELECT ModelID FROM Models
                     WHERE Model = p_Model AND FamilyID = v_FamilyID ORDER BY ModelID LIMIT 1);
    IF v_ModelID IS NULL THEN
        INSERT INTO Models (Model, ModelName, FamilyID) VALUES (p_Model, COALESCE(p_ModelName, p_Model), v_FamilyID);
        SET v_ModelID = LAST_INSERT_ID();
    END IF;

    INSERT INTO Devices (DeviceName, UniqueIdentifier, ModelID) VALUES (p_DeviceName, p_UniqueIdentifier, v_ModelID);
END //

-- AddObject(objectName, attributeId, parentObjectId, modelId, familyId, deviceTypeId)
-- Adds an object of that name and scope unless one already exists. attributeId is the attribute
-- the caller is saving; it is accepted and not used (the new object gets no attributes of its own;
-- AddObjectToDevice takes the attributes of every object of the name). A parentObjectId of 0 or
-- NULL means no parent. The last three give the object's scope; all NULL makes it apply to every
-- device. The program calls it as exec AddObject 'Battery', 17, 0, NULL, NULL, NULL.
CREATE PROCEDURE AddObject(
    IN p_ObjectName     VARCHAR(255),
    IN p_AttributeID    INT,
    IN p_ParentObjectID INT,
    IN p_ModelID        INT,
    IN p_FamilyID       INT,
    IN p_DeviceTypeID   INT)
BEGIN
    IF NOT EXISTS (SELECT 1 FROM Objects
                   WHERE ObjectName = p_ObjectName
                     AND ModelID <=> p_ModelID
                     AND FamilyID <=> p_FamilyID
                     AND DeviceTypeID <=> p_DeviceTypeID) THEN
        INSERT INTO Objects (ObjectName, ParentObjectID, ModelID, FamilyID, DeviceTypeID)
        VALUES (p_ObjectName, NULLIF(p_ParentObjectID, 0), p_ModelID, p_FamilyID, p_DeviceTypeID);
    END IF;
END //

-- AddObjectToDevice(deviceId, objectName)
-- Gives the device an AttributeValues row (AttributeValue NULL, Instance 0) for every attribute
-- of the objects of that name that the device has no row for yet.
CREATE PROCEDURE AddObjectToDevice(
    IN p_DeviceID   INT,
    IN p_ObjectName VARCHAR(255))
BEGIN
    INSERT INTO AttributeValues (DeviceID, AttributeID, AttributeValue, Instance)
    SELECT p_DeviceID, a.AttributeID, NULL, 0
    FROM Attributes a
    JOIN Objects o ON a.ObjectID = o.ObjectID
    WHERE o.ObjectName = p_ObjectName
      AND NOT EXISTS (SELECT 1 FROM AttributeValues v
                      WHERE v.DeviceID = p_DeviceID AND v.AttributeID = a.AttributeID);
END //

-- UpdateAttributeValue(attributeValueId, value): sets that row's AttributeValue.
CREATE PROCEDURE UpdateAttributeValue(
    IN p_AttributeValueID INT,
    IN p_AttributeValue   VARCHAR(1024))
BEGIN
    UPDATE AttributeValues SET AttributeValue = p_AttributeValue
    WHERE AttributeValueID = p_AttributeValueID;
END //

-- AddAttributeValueOld(deviceId, attributeId, value): adds a value row with Instance 0.
CREATE PROCEDURE AddAttributeValueOld(
    IN p_DeviceID       INT,
    IN p_AttributeID    INT,
    IN p_AttributeValue VARCHAR(1024))
BEGIN
    INSERT INTO AttributeValues (DeviceID, AttributeID, AttributeValue, Instance)
    VALUES (p_DeviceID, p_AttributeID, p_AttributeValue, 0);
END //

DELIMITER ;
