PRINT 'CyvoFen.EnterpriseSQL2000.sql: service pack for the CyvoFen database of an Enterprise portal on SQL Server 2000'
GO
PRINT 'Creating the ServicePack table'
CREATE TABLE ServicePack (Script varchar(100) NOT NULL, Applied datetime NOT NULL DEFAULT CURRENT_TIMESTAMP)
GO
PRINT 'Recording CyvoFen.EnterpriseSQL2000.sql'
INSERT INTO ServicePack (Script) VALUES ('CyvoFen.EnterpriseSQL2000.sql')
GO
