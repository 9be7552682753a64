-- The sites' database on SQLite: the tables Mono's SQLite membership, role and profile providers read,
-- plus aspnet_Roles and Files, which the LINQ to SQL and Entity Framework models map.
CREATE TABLE Users (
  pId uniqueidentifier NOT NULL PRIMARY KEY,
  Username nvarchar(255) NOT NULL, ApplicationName nvarchar(255) NOT NULL,
  Email nvarchar(128), Comment nvarchar(255), Password nvarchar(128) NOT NULL,
  PasswordQuestion nvarchar(255), PasswordAnswer nvarchar(255),
  IsApproved bit, LastActivityDate datetime, LastLoginDate datetime,
  LastPasswordChangedDate datetime, CreationDate datetime,
  IsOnLine bit, IsLockedOut bit, LastLockedOutDate datetime,
  FailedPasswordAttemptCount int, FailedPasswordAttemptWindowStart datetime,
  FailedPasswordAnswerAttemptCount int, FailedPasswordAnswerAttemptWindowStart datetime,
  UNIQUE (Username, ApplicationName));

CREATE TABLE Roles (
  Rolename nvarchar(255) NOT NULL, ApplicationName nvarchar(255) NOT NULL,
  PRIMARY KEY (Rolename, ApplicationName));

CREATE TABLE UsersInRoles (
  Username nvarchar(255) NOT NULL, Rolename nvarchar(255) NOT NULL, ApplicationName nvarchar(255) NOT NULL,
  PRIMARY KEY (Username, Rolename, ApplicationName));

CREATE TABLE Profiles (
  pId nvarchar(36) NOT NULL PRIMARY KEY,
  Username nvarchar(255) NOT NULL, ApplicationName nvarchar(255) NOT NULL,
  IsAnonymous bit, LastActivityDate datetime, LastUpdatedDate datetime,
  UNIQUE (Username, ApplicationName, IsAnonymous));

CREATE TABLE ProfileData (
  pId nvarchar(36) NOT NULL PRIMARY KEY, Profile nvarchar(36) NOT NULL,
  Name nvarchar(255) NOT NULL, ValueString ntext, ValueBinary image);

CREATE TABLE aspnet_Roles (
  ApplicationId uniqueidentifier NOT NULL,
  RoleId uniqueidentifier NOT NULL PRIMARY KEY,
  RoleName nvarchar(256) NOT NULL,
  LoweredRoleName nvarchar(256) NOT NULL,
  Description nvarchar(256));

CREATE TABLE Files (
  FileID int PRIMARY KEY,
  FileName nvarchar(50),
  FileURL nvarchar(256),
  RoleID uniqueidentifier NULL REFERENCES aspnet_Roles (RoleId));

-- FileID is an int identity: it takes the rowid, so that last_insert_rowid() finds the new row.
CREATE TRIGGER Files_identity AFTER INSERT ON Files BEGIN
  UPDATE Files SET rowid = coalesce(NEW.FileID, NEW.rowid), FileID = coalesce(NEW.FileID, NEW.rowid) WHERE rowid = NEW.rowid;
END;

-- Roles and aspnet_Roles are one set of roles, as on SQL Server: a role created, renamed or deleted
-- in either table is so in the other. Each trigger skips what is already done, so none loops back.
CREATE TRIGGER Roles_insert AFTER INSERT ON Roles BEGIN
  INSERT INTO aspnet_Roles (ApplicationId, RoleId, RoleName, LoweredRoleName)
  SELECT zeroblob(16), randomblob(16), NEW.Rolename, lower(NEW.Rolename)
  WHERE NOT EXISTS (SELECT 1 FROM aspnet_Roles WHERE RoleName = NEW.Rolename);
END;

CREATE TRIGGER Roles_delete AFTER DELETE ON Roles BEGIN
  DELETE FROM aspnet_Roles WHERE RoleName = OLD.Rolename;
END;

CREATE TRIGGER aspnet_Roles_insert AFTER INSERT ON aspnet_Roles BEGIN
  INSERT INTO Roles (Rolename, ApplicationName)
  SELECT NEW.RoleName, '/' WHERE NOT EXISTS (SELECT 1 FROM Roles WHERE Rolename = NEW.RoleName);
END;

CREATE TRIGGER aspnet_Roles_rename AFTER UPDATE OF RoleName ON aspnet_Roles BEGIN
  UPDATE Roles SET Rolename = NEW.RoleName WHERE Rolename = OLD.RoleName;
  UPDATE UsersInRoles SET Rolename = NEW.RoleName WHERE Rolename = OLD.RoleName;
END;

CREATE TRIGGER aspnet_Roles_delete AFTER DELETE ON aspnet_Roles BEGIN
  DELETE FROM Roles WHERE Rolename = OLD.RoleName;
  DELETE FROM UsersInRoles WHERE Rolename = OLD.RoleName;
END;

-- FK_Files_aspnet_Roles: a role that a file still uses cannot be deleted, from either table (a delete
-- from Roles reaches aspnet_Roles through Roles_delete, and the abort undoes the whole statement).
CREATE TRIGGER aspnet_Roles_in_use BEFORE DELETE ON aspnet_Roles
WHEN EXISTS (SELECT 1 FROM Files WHERE RoleID = OLD.RoleId) BEGIN
  SELECT RAISE(ABORT, 'The DELETE statement conflicted with the REFERENCE constraint FK_Files_aspnet_Roles');
END;

INSERT INTO Roles (Rolename, ApplicationName) VALUES ('Admin', '/');
