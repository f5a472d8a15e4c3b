PRINT 'CyvoFen.Live_Scoreboard.sql: service pack for the Live Scoreboard database'
GO
PRINT 'Creating the ServicePack table'
CREATE TABLE ServicePack (Script varchar(100) NOT NULL, Applied datetime NOT NULL DEFAULT CURRENT_TIMESTAMP)
GO
PRINT 'Recording CyvoFen.Live_Scoreboard.sql'
INSERT INTO ServicePack (Script) VALUES ('CyvoFen.Live_Scoreboard.sql')
GO
