PRINT 'CyvoFen.Recipe.sql: service pack for the Recipe system database'
GO
PRINT 'Creating the ServicePack table'
CREATE TABLE ServicePack (Script varchar(100) NOT NULL, Applied datetime NOT NULL DEFAULT CURRENT_TIMESTAMP)
GO
PRINT 'Recording CyvoFen.Recipe.sql'
INSERT INTO ServicePack (Script) VALUES ('CyvoFen.Recipe.sql')
GO
