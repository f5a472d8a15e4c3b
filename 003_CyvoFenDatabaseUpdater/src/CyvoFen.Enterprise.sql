PRINT 'CyvoFen.Enterprise.sql: service pack for the CyvoFen database of an Enterprise portal'
GO
PRINT 'Creating the ServicePack table'
CREATE TABLE ServicePack (Script varchar(100) NOT NULL, Applied datetime NOT NULL DEFAULT CURRENT_TIMESTAMP)
GO
PRINT 'Recording CyvoFen.Enterprise.sql'
INSERT INTO ServicePack (Script) VALUES ('CyvoFen.Enterprise.sql')
GO
