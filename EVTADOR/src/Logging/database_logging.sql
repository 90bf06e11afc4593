-- Creates the table the EVTADOR DatabaseAgent writes notifications to.
CREATE TABLE NotificationLog
(
	Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	LoggedAt datetime NOT NULL,
	Message nvarchar(max) NOT NULL
)
GO
