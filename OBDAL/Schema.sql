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
CREATE TABLE IF NOT EXISTS Sys_MarkInfo (MarkID INT PRIMARY KEY, MarkName TEXT, SupMarkID INT, Levels INT, IsPrize INT);
CREATE TABLE IF NOT EXISTS Sys_TemplateType (TemplateTypeID INT PRIMARY KEY, TemplateType TEXT);
CREATE TABLE IF NOT EXISTS Sys_AutoBookMarkBuffer (BookID TEXT, InputTime TEXT);

-- books
CREATE TABLE IF NOT EXISTS OB_BookInfo (BookID INTEGER PRIMARY KEY, ISBN TEXT, Price REAL, CorrectFlag INT, BookID_NB INT, AuthorRoleFlag INT,
    Title TEXT, SeriesTitle TEXT, ThemeWord TEXT, Abstract TEXT, PublishName TEXT, Recommendation TEXT, KindSale TEXT, Catalogue TEXT,
    BookEditor TEXT, Writer TEXT, ReaderGroup TEXT, Kind TEXT, BrandID INT);
CREATE TABLE IF NOT EXISTS OB_BookOnSale (BookID INTEGER PRIMARY KEY, ISBN TEXT, Price REAL, CorrectFlag INT);
CREATE TABLE IF NOT EXISTS OB_BookCover (BookID INT PRIMARY KEY, InputDate TEXT, FileName TEXT, CoverFlag INT);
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

-- issue 12: kind automation, marks, brands
-- rule formulas (FormulaType 0 kind, 1 kind check, 2 mark, 3 non-book; a second-level formula names its ParentKind) and their node trees
CREATE TABLE IF NOT EXISTS Sys_KindFormula (ID INTEGER PRIMARY KEY, FormulaType INT, Kind TEXT, ParentKind TEXT, SortID INT);
CREATE TABLE IF NOT EXISTS Sys_KindFormulaNode (FormulaID INT, NodeID INT, ParentNodeID INT, Formula TEXT, IsAnd INT, PRIMARY KEY (FormulaID, NodeID));
-- the signs the formula engine knows, with their display names
CREATE TABLE IF NOT EXISTS Sys_KindFormulaField (Sign TEXT PRIMARY KEY, Field_Cn TEXT UNIQUE);
CREATE TABLE IF NOT EXISTS Sys_KindFormulaLogic (Sign TEXT PRIMARY KEY, Description TEXT UNIQUE);
INSERT OR IGNORE INTO Sys_KindFormulaField VALUES ('S&T', '书名和丛书名'), ('S|T', '书名或丛书名'), ('C', 'CIP'), ('T', '书名'), ('S', '丛书名'),
    ('A', '作者'), ('K', '建议上架类别'), ('P', '定价'), ('OBK', '分类'), ('RG', '读者群体'), ('L', '语种'), ('TH', '主题词'), ('AUI', '作者简介'),
    ('ABS', '内容简介'), ('REC', '推荐语'), ('CHA', '章节'), ('JDK', '京东分类'), ('DDK', '当当分类'), ('PID', '出版社ID'), ('SRC', '书目来源');
INSERT OR IGNORE INTO Sys_KindFormulaLogic VALUES ('C', '包含'), ('!C', '不包含'), ('LC', '左包含'), ('!LC', '左不包含'), ('RC', '右包含'),
    ('!RC', '右不包含'), ('=', '相同'), ('!=', '不相同'), ('≥', '大于等于'), ('≤', '小于等于');
-- the automatic kind of a book (its Kind is OB_BookInfo.Kind) and the prediction service's kind; automatic marks
CREATE TABLE IF NOT EXISTS OB_BookAutoKind (BookID INTEGER PRIMARY KEY, FormulaID1 INT, FormulaID2 INT, AutoKindTypeID INT, ServiceKind TEXT);
CREATE TABLE IF NOT EXISTS OB_BookAutoMark (BookID INT, MarkCode TEXT, FormulaID1 INT, FormulaID2 INT, PRIMARY KEY (BookID, MarkCode));
-- marks (Sys_MarkInfo) given to books, authors and productions
CREATE TABLE IF NOT EXISTS OB_BookMark (BookID INT, MarkID INT, PRIMARY KEY (BookID, MarkID));
CREATE TABLE IF NOT EXISTS OB_AuthorMark (AuthorID INT, MarkID INT, PRIMARY KEY (AuthorID, MarkID));
CREATE TABLE IF NOT EXISTS OB_ProductionMark (ProductionID INT, MarkID INT, PRIMARY KEY (ProductionID, MarkID));
-- bad (duplicate) book IDs and their true IDs; publish brands
CREATE TABLE IF NOT EXISTS OB_BookBadID (BadID INT PRIMARY KEY, TrueID INT);
CREATE TABLE IF NOT EXISTS OB_PublishBrand (BrandID INT PRIMARY KEY, BrandName TEXT);
