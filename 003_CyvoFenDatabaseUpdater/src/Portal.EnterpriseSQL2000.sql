PRINT 'Portal.EnterpriseSQL2000.sql: service pack for the Enterprise portal database on SQL Server 2000'
GO
PRINT 'Creating the ServicePack table'
CREATE TABLE ServicePack (Script varchar(100) NOT NULL, Applied datetime NOT NULL DEFAULT CURRENT_TIMESTAMP)
GO
PRINT 'Recording Portal.EnterpriseSQL2000.sql'
INSERT INTO ServicePack (Script) VALUES ('Portal.EnterpriseSQL2000.sql')
GO
