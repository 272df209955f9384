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
CREATE TABLE IF NOT EXISTS OB_BookInfo (BookID INTEGER PRIMARY KEY, ISBN TEXT, Price REAL, CorrectFlag INT, BookID_NB INT, AuthorRoleFlag INT);
CREATE TABLE IF NOT EXISTS OB_BookOnSale (BookID INTEGER PRIMARY KEY, ISBN TEXT, Price REAL, CorrectFlag INT);
CREATE TABLE IF NOT EXISTS OB_BookCoverImage (BookID INT PRIMARY KEY, InputDate TEXT, FileName TEXT, CoverFlag INT);
CREATE TABLE IF NOT EXISTS OB_BookInfoLog (ID INTEGER PRIMARY KEY, TableName TEXT, FieldName TEXT, PrimaryKey TEXT, OldValue TEXT, NewValue TEXT, UserID TEXT, LogTime TEXT);

-- issue 5: author roles
-- the rules of the author-credit parser (AuthorRoleID/RoleID: the values of CommonLib.BookAuthorRoleParser.AuthorRole)
CREATE TABLE IF NOT EXISTS BaseInfo_AuthorRoleKeywordMap (AuthorRoleID INT, KeywordName TEXT);
CREATE TABLE IF NOT EXISTS BaseInfo_AuthorKeywordRoleMap (AuthorRoleID INT, KeywordName TEXT);
CREATE TABLE IF NOT EXISTS BaseInfo_AuthorKeyword (KeywordName TEXT);
CREATE TABLE IF NOT EXISTS BaseInfo_Country (CountryName TEXT, ChangeToText TEXT);
CREATE TABLE IF NOT EXISTS BaseInfo_DynastyInfo (Dynasty TEXT, ChangeToText TEXT);
CREATE TABLE IF NOT EXISTS KeywordToReplace (ToReplace TEXT, Replacement TEXT);
CREATE TABLE IF NOT EXISTS BaseInfo_BookTitleRoleMap (RoleID INT, ContainKeyword TEXT, ExcludeKeyword TEXT);

-- issue 18: internal query
-- the bookstore coverage of a book on a sale date
CREATE TABLE IF NOT EXISTS OB_BookCover (OneBookID INT, SaleDate TEXT, BookCover REAL);
CREATE TABLE IF NOT EXISTS InsideQry_Main (TaskID INT PRIMARY KEY, TaskName TEXT, UserID TEXT, AddTable TEXT, CallCount INT);
CREATE TABLE IF NOT EXISTS InsideQry_Condition (TaskID INT, FieldName TEXT, Condition TEXT, SortNo INT);
CREATE TABLE IF NOT EXISTS InsideQry_Field (FieldName TEXT PRIMARY KEY, IsShow INT, IsReadOnly INT, SortNo INT);
CREATE TABLE IF NOT EXISTS InsideQry_Dealer (DealerID INT PRIMARY KEY, DealerName TEXT, DealerType INT);
CREATE TABLE IF NOT EXISTS InsideQry_Kind (KindID INT PRIMARY KEY, KindName TEXT, KindLevel INT);
CREATE TABLE IF NOT EXISTS InsideQry_Zone (ZoneID INT PRIMARY KEY, ZoneName TEXT, ZoneLevel INT);
CREATE TABLE IF NOT EXISTS InsideQry_Version (VersionIndex INT, VersionName TEXT);
CREATE TABLE IF NOT EXISTS InsideQry_Series (SeriesIndex INT, SeriesName TEXT);
CREATE TABLE IF NOT EXISTS InsideQry_HistoryFilter (FilterNo INT, ItemID INT, ItemName TEXT);
CREATE TABLE IF NOT EXISTS InsideQry_ColOrder (ColOrderID INTEGER PRIMARY KEY, ColOrderName TEXT, ColOrder TEXT);
CREATE TABLE IF NOT EXISTS SYS_MarketMark (SaleDate TEXT, MarkName TEXT);
