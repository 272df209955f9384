-- The main database. Applied at every start: CREATE ... IF NOT EXISTS, so an empty folder becomes a working database.

-- users, departments, menus and rights
CREATE TABLE IF NOT EXISTS Sys_Dept (dept_id INT PRIMARY KEY, dept_name TEXT);
CREATE TABLE IF NOT EXISTS Sys_User (User_Id TEXT PRIMARY KEY, User_Name TEXT UNIQUE, user_pwd TEXT, dept_id INT, SysID INT, Moudle TEXT);
CREATE TABLE IF NOT EXISTS Sys_Menu (MenuID INT PRIMARY KEY, MenuName TEXT, ParentID INT, FormName TEXT, SortNo INT);
CREATE TABLE IF NOT EXISTS Sys_UserRight (User_Id TEXT, MenuID INT, PRIMARY KEY (User_Id, MenuID));
CREATE TABLE IF NOT EXISTS Sys_UserConfig (UserID TEXT, TypeName TEXT, JsonString TEXT, PRIMARY KEY (UserID, TypeName));
CREATE TABLE IF NOT EXISTS Sys_GridConfig (GridName TEXT, UserID TEXT, DbType INT, ColIndex INT, Text TEXT, Width INT, Visble INT, VisbleIndex INT);
CREATE TABLE IF NOT EXISTS Sys_Message (ID INTEGER PRIMARY KEY, FromUserID TEXT, ToUserID TEXT, MessageBody TEXT, SendTime TEXT, IsRead INT);

-- system settings, servers and lookups
CREATE TABLE IF NOT EXISTS Sys_ControlInfo (ControlID INT, SysID INT, ControlValue TEXT, PRIMARY KEY (ControlID, SysID));
CREATE TABLE IF NOT EXISTS Sys_ServerParam (Id INTEGER PRIMARY KEY, ServerType TEXT, ServerName TEXT, InitPath TEXT, SubDir TEXT, VirtualPath TEXT, LoginName TEXT, LoginPwd TEXT, LinkType INT);
CREATE TABLE IF NOT EXISTS Sys_ServerCredential (ServerID TEXT PRIMARY KEY, LoginName TEXT, LoginPassword TEXT);
CREATE TABLE IF NOT EXISTS Sys_FieldInfo (ID INTEGER PRIMARY KEY, FieldName_En TEXT, FieldName_Cn TEXT, field_type TEXT, IsShow INT, IsOption INT, FieldStyle TEXT, Field_Sort INT);
CREATE TABLE IF NOT EXISTS Sys_BaseInfo (TypeCode TEXT, ID INT, Name TEXT);
CREATE TABLE IF NOT EXISTS Sys_MarkInfo (MarkID INT PRIMARY KEY, MarkName TEXT, SupMarkID INT);
CREATE TABLE IF NOT EXISTS Sys_TemplateType (TemplateTypeID INT PRIMARY KEY, TemplateType TEXT);
CREATE TABLE IF NOT EXISTS Sys_AutoBookMarkBuffer (BookID TEXT, InputTime TEXT);

-- books
CREATE TABLE IF NOT EXISTS OB_BookInfo (BookID INTEGER PRIMARY KEY, ISBN TEXT, Price REAL, CorrectFlag INT, BookID_NB INT);
CREATE TABLE IF NOT EXISTS OB_BookOnSale (BookID INTEGER PRIMARY KEY, ISBN TEXT, Price REAL, CorrectFlag INT);
CREATE TABLE IF NOT EXISTS OB_BookCover (BookID INT PRIMARY KEY, InputDate TEXT, FileName TEXT, CoverFlag INT);
CREATE TABLE IF NOT EXISTS OB_BookInfoLog (ID INTEGER PRIMARY KEY, TableName TEXT, FieldName TEXT, PrimaryKey TEXT, OldValue TEXT, NewValue TEXT, UserID TEXT, LogTime TEXT);

-- issue 17: auto-submit, advanced-book files, failed sends
CREATE TABLE IF NOT EXISTS AutoSubmitControl (SaleDate INT PRIMARY KEY, StopScan INT, IsClose INT);
CREATE TABLE IF NOT EXISTS AB_FileInfo (sysId INTEGER PRIMARY KEY, FileNames TEXT, FileExt TEXT, FileNum INT, FileByte INT, FileSize TEXT, StatusID INT, ProphaseRemark TEXT, UserID TEXT, CommitTime TEXT, DownUserID TEXT, DownTime TEXT);
CREATE TABLE IF NOT EXISTS AB_FileDetail (sysId INT, FileID TEXT, FileExt TEXT);
CREATE TABLE IF NOT EXISTS OB_SendBookInfo (SEQID_BOOK INTEGER PRIMARY KEY, BookID INT, ISBN TEXT, BookName TEXT, Author TEXT, Publisher TEXT, Summary TEXT, SendState INT, ErrorMsg TEXT, ReSendFlag INT, SendTime TEXT);
CREATE TABLE IF NOT EXISTS OB_SendBookCover (SEQID_BOOK INTEGER PRIMARY KEY, BookID INT, SendState INT, ErrorMsg TEXT, ReSendFlag INT, SendTime TEXT);
CREATE TABLE IF NOT EXISTS OB_SendFtpAccount (ID INTEGER PRIMARY KEY, FtpUrl TEXT, FtpUser TEXT, FtpPwd TEXT, IsUsed INT);
