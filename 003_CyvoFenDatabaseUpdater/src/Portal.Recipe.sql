PRINT 'Portal.Recipe.sql: service pack for the Recipe portal database'
GO
PRINT 'Creating the ServicePack table'
CREATE TABLE ServicePack (Script varchar(100) NOT NULL, Applied datetime NOT NULL DEFAULT CURRENT_TIMESTAMP)
GO
PRINT 'Recording Portal.Recipe.sql'
INSERT INTO ServicePack (Script) VALUES ('Portal.Recipe.sql')
GO
