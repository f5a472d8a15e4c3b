PRINT 'Portal.Enterprise.sql: service pack for the Enterprise portal database'
GO
PRINT 'Creating the ServicePack table'
CREATE TABLE ServicePack (Script varchar(100) NOT NULL, Applied datetime NOT NULL DEFAULT CURRENT_TIMESTAMP)
GO
PRINT 'Recording Portal.Enterprise.sql'
INSERT INTO ServicePack (Script) VALUES ('Portal.Enterprise.sql')
GO
