-- Sample data of the stand-in IDRS database (MariaDB): 12 devices, their objects, attributes, values, attachments and asset history; load after db/IDRS.sql.
--
-- Device types, families and models match stubs/Ss_Lib/Icons/ss_info.xml. IDs are given
-- explicitly so that tests can rely on them. There is no saved search (no device named 'Template').

INSERT INTO DeviceTypes (DeviceTypeID, DeviceType) VALUES
    (1, 'Handheld'),
    (2, 'Printer'),
    (3, 'Access Point'),
    (4, 'Computer'),
    (5, 'Scanner');

INSERT INTO Family (FamilyID, Family, DeviceTypeID) VALUES
    (1, 'CK3',     1),
    (2, 'CN50',    1),
    (3, 'PB50',    2),
    (4, 'PM4i',    2),
    (5, 'WA21',    3),
    (6, 'Unknown', 4),
    (7, 'SR61',    5);

INSERT INTO Models (ModelID, Model, ModelName, FamilyID) VALUES
    (1, 'CK3X',    'CK3X Mobile Computer',     1),
    (2, 'CK3R',    'CK3R Mobile Computer',     1),
    (3, 'CN50A',   'CN50 Mobile Computer',     2),
    (4, 'PB50',    'PB50 Mobile Printer',      3),
    (5, 'PM4i',    'PM4i Industrial Printer',  4),
    (6, 'WA21',    'WA21 Access Point',        5),
    (7, 'Unknown', 'Unknown',                  6),
    (8, 'SR61T',   'SR61T Industrial Scanner', 7);

INSERT INTO Devices (DeviceID, DeviceName, UniqueIdentifier, ModelID) VALUES
    ( 1, 'CK3-Shipping',         'CK3X-0001',  1),
    ( 2, 'CK3-Receiving:Dock 4', 'CK3R-0002',  2),
    ( 3, 'CK3-Inventory',        'CK3X-0003',  1),
    ( 4, 'CN50-Route 1',         'CN50A-0004', 3),
    ( 5, 'CN50-Route 2',         'CN50A-0005', 3),
    ( 6, 'CK3-Returns',          'CK3R-0006',  2),
    ( 7, NULL,                   'PB50-0007',  4),
    ( 8, 'PM4i-Dock',            'PM4i-0008',  5),
    ( 9, 'PB50-Office',          'PB50-0009',  4),
    (10, 'WA21-Warehouse',       'WA21-0010',  6),
    (11, 'WA21-Office',          'WA21-0011',  6),
    (12, 'SR61-Dock',            'SR61T-0012', 8);

-- All objects are unscoped (ModelID, FamilyID, DeviceTypeID NULL).
INSERT INTO Objects (ObjectID, ObjectName, ParentObjectID, ModelID, FamilyID, DeviceTypeID) VALUES
    (1, 'Hardware',         NULL, NULL, NULL, NULL),
    (2, 'Battery',          1,    NULL, NULL, NULL),
    (3, 'Memory',           1,    NULL, NULL, NULL),
    (4, 'Software',         NULL, NULL, NULL, NULL),
    (5, 'Operating System', 4,    NULL, NULL, NULL),
    (6, 'Network',          NULL, NULL, NULL, NULL);

INSERT INTO Attributes (AttributeID, AttributeName, ObjectID, DefaultValue, DataTypeID) VALUES
    (1, 'Level',      2, NULL,       1),
    (2, 'Status',     2, 'Good',     1),
    (3, 'Total RAM',  3, NULL,       1),
    (4, 'Free RAM',   3, NULL,       1),
    (5, 'Name',       5, NULL,       1),
    (6, 'Version',    5, NULL,       1),
    (7, 'IP Address', 6, NULL,       1),
    (8, 'SSID',       6, 'INTERMEC', 1);

-- Attributes: 1 Level, 2 Status, 3 Total RAM, 4 Free RAM, 5 OS Name, 6 OS Version, 7 IP Address, 8 SSID.
-- A NULL Status or SSID shows its default ('Good', 'INTERMEC') through COALESCE.
INSERT INTO AttributeValues (DeviceID, AttributeID, AttributeValue, Instance) VALUES
    -- handhelds
    ( 1, 1, '95',         0), ( 1, 2, NULL,  0), ( 1, 3, '256 MB', 0), ( 1, 4, '120 MB', 0),
    ( 1, 5, 'Windows CE', 0), ( 1, 6, '6.0', 0), ( 1, 7, '10.0.0.1', 0), ( 1, 8, NULL, 0),
    ( 2, 1, '40',         0), ( 2, 2, NULL,  0), ( 2, 3, '256 MB', 0), ( 2, 4, '98 MB',  0),
    ( 2, 5, 'Windows CE', 0), ( 2, 6, '6.0', 0), ( 2, 7, '10.0.0.2', 0),
    ( 3, 1, '15',         0), ( 3, 2, 'Low', 0), ( 3, 3, '256 MB', 0), ( 3, 4, '30 MB',  0),
    ( 3, 5, 'Windows CE', 0), ( 3, 6, '6.0', 0), ( 3, 7, '10.0.0.3', 0),
    ( 4, 1, '80',         0), ( 4, 2, NULL,  0), ( 4, 3, '128 MB', 0), ( 4, 4, '64 MB',  0),
    ( 4, 5, 'Windows CE', 0), ( 4, 6, '5.0', 0), ( 4, 7, '10.0.0.4', 0),
    ( 5, 1, '60',         0), ( 5, 2, NULL,  0), ( 5, 3, '128 MB', 0), ( 5, 4, '50 MB',  0),
    ( 5, 5, 'Windows CE', 0), ( 5, 6, '5.0', 0), ( 5, 7, '10.0.0.5', 0),
    ( 6, 1, '100',        0), ( 6, 2, NULL,  0), ( 6, 3, '256 MB', 0), ( 6, 4, '200 MB', 0),
    ( 6, 5, 'Windows CE', 0), ( 6, 6, '5.0', 0), ( 6, 7, '10.0.0.6', 0),
    -- printers
    ( 7, 5, 'Fingerprint', 0), ( 7, 6, '10.1', 0), ( 7, 7, '10.0.0.7', 0),
    ( 8, 5, 'Fingerprint', 0), ( 8, 6, '9.8',  0), ( 8, 7, '10.0.0.8', 0),
    ( 9, 5, 'Fingerprint', 0), ( 9, 6, '10.1', 0), ( 9, 7, '10.0.0.9', 0),
    -- access points
    (10, 5, 'Linux', 0), (10, 6, '2.6', 0), (10, 7, '10.0.0.10', 0), (10, 8, 'WAREHOUSE', 0),
    (11, 5, 'Linux', 0), (11, 6, '2.6', 0), (11, 7, '10.0.0.11', 0), (11, 8, 'OFFICE',    0),
    -- scanner
    (12, 5, 'SR61 Firmware', 0), (12, 6, '1.2', 0), (12, 7, '10.0.0.12', 0);

-- Device 1 has the printer 8 and the access point 10 attached; device 4 has printer 8.
INSERT INTO Devices2Devices (DeviceID, SlaveDeviceID) VALUES
    (1, 8),
    (1, 10),
    (4, 8);

INSERT INTO AssetHistory (HistoryID, UniqueID, ServerTimeStamp, AssetMessage) VALUES
    (1, 'CK3X-0001', '2025-01-15 08:00:00',
     '<Subsystem Name="SS_ASSET"><Group Name="Battery"><Field Name="Level">95</Field><Field Name="Status">Good</Field></Group></Subsystem>'),
    (2, 'CK3X-0001', '2025-06-01 09:30:00',
     '<Subsystem Name="SS_ASSET"><Group Name="Operating System"><Field Name="Name">Windows CE</Field><Field Name="Version">6.0</Field></Group></Subsystem>'),
    (3, 'CK3X-0001', '2026-03-01 10:00:00',
     '<Subsystem Name="SS_ASSET"><Group Name="Network"><Field Name="IP Address">10.0.0.1</Field></Group></Subsystem>'),
    (4, 'CK3R-0002', '2025-02-01 12:00:00',
     '<Subsystem Name="SS_ASSET"><Group Name="Battery"><Field Name="Level">40</Field></Group></Subsystem>'),
    (5, 'CK3R-0002', '2026-05-01 12:00:00',
     '<Subsystem Name="SS_ASSET"><Group Name="Memory"><Field Name="Total RAM">256 MB</Field><Field Name="Free RAM">98 MB</Field></Group></Subsystem>'),
    (6, 'PB50-0007', '2025-03-01 07:00:00',
     '<Subsystem Name="SS_ASSET"><Group Name="Operating System"><Field Name="Name">Fingerprint</Field><Field Name="Version">10.1</Field></Group></Subsystem>');
