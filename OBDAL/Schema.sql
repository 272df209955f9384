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
CREATE TABLE IF NOT EXISTS Sys_FieldInfo (ID INTEGER PRIMARY KEY, FieldName_En TEXT, FieldName_Cn TEXT, field_type TEXT, Field_MakeUp TEXT, IsShow INT, IsOption INT, FieldStyle TEXT, Field_Sort INT);
CREATE TABLE IF NOT EXISTS Sys_BaseInfo (TypeCode TEXT, ID INT, Name TEXT);
CREATE TABLE IF NOT EXISTS Sys_MarkInfo (MarkID INT PRIMARY KEY, MarkName TEXT, SupMarkID INT, Levels INT, IsPrize INT);
CREATE TABLE IF NOT EXISTS Sys_TemplateType (TemplateTypeID INT PRIMARY KEY, TemplateType TEXT);
CREATE TABLE IF NOT EXISTS Sys_AutoBookMarkBuffer (BookID TEXT, InputTime TEXT);

-- books
CREATE TABLE IF NOT EXISTS OB_BookInfo (BookID INTEGER PRIMARY KEY, ISBN TEXT, Price REAL, CorrectFlag INT, BookID_NB INT, AuthorRoleFlag INT,
    Title TEXT, SeriesTitle TEXT, ThemeWord TEXT, Abstract TEXT, PublishName TEXT, Recommendation TEXT,
    KindSale TEXT, Catalogue TEXT, BookEditor TEXT, Writer TEXT, ReaderGroup TEXT, Kind TEXT, BrandID INT,
    PublishID INT, SeriesID INT, PublishKindID INT, WestKindID TEXT, PublishMain TEXT, PaperID INT,
    ExceptID INT, BookVersion TEXT, BookBindingID INT, Title_E TEXT, Editor TEXT, PlanningEditor TEXT,
    Author TEXT, Translator TEXT, Illustrator TEXT, Author_E TEXT, CountryID INT, AuthorIntroduction TEXT, TranslatorIntroduction TEXT,
    OriAuthor TEXT, ChiefEditor TEXT, Checker TEXT, Dictate TEXT, Photographer TEXT,
    Rewriter TEXT, Tidier TEXT, OtherAuthor TEXT, Country TEXT, CIP TEXT, Pages TEXT, PublishDate TEXT,
    StatusID INT, BookBinding TEXT, RecommendLevel TEXT, RecommendLevelID INT, BookSize TEXT, BookSizeID INT, Language TEXT, LanguageID INT, Paper TEXT);
CREATE TABLE IF NOT EXISTS OB_BookOnSale (BookID INTEGER PRIMARY KEY, ISBN TEXT, Price REAL, CorrectFlag INT);
CREATE TABLE IF NOT EXISTS OB_BookCoverImage (BookID INT PRIMARY KEY, InputDate TEXT, FileName TEXT, CoverFlag INT, ImageKind INT,
    SupID INT, SrcSysID INT, SrcBookID INT, ServerID INT);
CREATE TABLE IF NOT EXISTS OB_BookInfoLog (ID INTEGER PRIMARY KEY, TableName TEXT, FieldName TEXT, PrimaryKey TEXT, OldValue TEXT, NewValue TEXT,
    UserID TEXT, LogTime TEXT);

-- issue 5: author roles
-- the rules of the author-credit parser (AuthorRoleID/RoleID: the values of CommonLib.BookAuthorRoleParser.AuthorRole)
CREATE TABLE IF NOT EXISTS BaseInfo_AuthorRoleKeywordMap (ID INTEGER PRIMARY KEY, AuthorRoleID INT, KeywordName TEXT);
CREATE TABLE IF NOT EXISTS BaseInfo_AuthorKeywordRoleMap (ID INTEGER PRIMARY KEY, AuthorRoleID INT, KeywordName TEXT);
CREATE TABLE IF NOT EXISTS BaseInfo_AuthorKeyword (ID INTEGER PRIMARY KEY, KeywordName TEXT);
CREATE TABLE IF NOT EXISTS BaseInfo_Country (ID INTEGER PRIMARY KEY, CountryName TEXT, ChangeToText TEXT);
CREATE TABLE IF NOT EXISTS BaseInfo_DynastyInfo (ID INTEGER PRIMARY KEY, Dynasty TEXT, ChangeToText TEXT);
CREATE TABLE IF NOT EXISTS KeywordToReplace (ID INTEGER PRIMARY KEY, ToReplace TEXT, Replacement TEXT);
CREATE TABLE IF NOT EXISTS BaseInfo_BookTitleRoleMap (ID INTEGER PRIMARY KEY, RoleID INT, ContainKeyword TEXT, ExcludeKeyword TEXT);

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
-- issue 3: plain classes
CREATE TABLE IF NOT EXISTS AbstractRankList (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS AutoKindType (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS BaseInfo_Dealer (ID INTEGER PRIMARY KEY, dealerType INT, dealerLabel INT);
CREATE TABLE IF NOT EXISTS BaseInfo_KindInfo (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS BaseInfo_MarcField (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS BaseInfo_OptionInfo (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS BaseInfo_PrintShop (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS BaseInfo_PublishSuggestKind (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS BaseInfo_SupplyInfo (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS BaseInfo_SupplyPrincipal (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS BaseInfo_SupplyUser (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS BaseInfo_TBKindInfo (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS BatchUpdate (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS BookGroupType (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS BookInfoUserCount (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS BookLogQry_Basic (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS BookLogQry_Del (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS BookLogQry_TrueID (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS BookOnSale (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS BookRankListAudit (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS BookRankListUC (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS BookStoreInfo (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS BookStroe_GroupInfo (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS BookStore_SalesRoomInfo (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS BookStore_ShopInfo (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS BookStore_StoreInfo (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS CommStringReplace (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS CreateReverseTask (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS DataDefaultPlan (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS DataDepthAnalysis (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS DataEnter (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS DataProcessTaskSet (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS DataReceivePlan (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS DataSalesRoomGroup (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS DataStoreRoom (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS DelBookConfer (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS DeletedBookQuery (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS DepthAnalysis (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS DrateTorInfoDel (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS DrateTorInfoQry (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS EmphasisBookModifyLog (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS ErrorSubmit (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS FieldsIntegrityStat (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS FtpInfoManage (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS GroupRelationship (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS HalfYearSelect (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS HalfYearSelectResult (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS IndexPubKind (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS InsStdFeedback (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS LibrarySupplierInfo (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS MediaBookRankList (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS MonthSelect (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS MonthSelectResult (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS NonbookDelList (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS OnSaleIndexGeneral (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS OnSaleIndexGroup (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS OnSaleSelect (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS OnSaleSelectResult (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS OneISBNMultiPriceStatistics (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS OneISBNPriceMultiTitle (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS PreAutoFeedbackParamsSetting (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS PreFileErrorInfo (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS PreImportResult (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS ProFlowManage (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS PubGroupIndex (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS PublishIndex (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS QryRankList (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS ShowBookListUC (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS SingleStoreErr (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS SingleStoreGroup (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS SingleStoreRight (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS StandardKind (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS StatResultQuery (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS StatsAccuracy (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS StatsAutoKindAlgorithmRS (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS StdFeedback (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS StoreBookInfoQry (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS StoreChangeInfo (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS StoreChangeInfo_Details (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS StoreKind (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS StoreKindMapping (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS StorePublishMapping (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS StoreSet (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS TelephoneQry (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS UC_DetailBookInfo (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS UC_District (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS UC_GroupInfo (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS UC_HistoryBookInfo (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS UC_Kind (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS UC_SalesRoomInfo (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS UC_ShopInfo (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS UC_StoreInfo (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS UC_StoreSet (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS UserRight (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS WeekOnSaleSelectResult (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS BaseInfo_AuthorRole (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS BaseInfo_BookBinding (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS BaseInfo_EraInfo (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS BaseInfo_MontiorATP (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS BaseInfo_OBKindCustom (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS BaseInfo_SysDataStructure (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS BaseInfo_ZoneExceptional (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS BaseInfo_ZoneInfo (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS BookCorrectFlag (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS OriAuthorDynastyMap (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS ProvAmend (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS StdPrincipal (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS XlsTemplateConfig (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS BookErrorSubmit (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS SelectDictionaryItem (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS SelectFieldsCondition (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS SetAuthorCondition (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS OBSpiderFileCompare (ID INTEGER PRIMARY KEY, SID TEXT, ISBN TEXT, Title TEXT, Author TEXT, OriAuthor TEXT, Price TEXT,
    PublishDate TEXT, BookVersion TEXT, CIP TEXT, Catalogue TEXT, Abstract TEXT, Chapter TEXT, AuthorIntroduction TEXT);
CREATE TABLE IF NOT EXISTS StandardBookInfo (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS StandardFieldStat (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS StandardFieldUpdate (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS PreDeleteCondition (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS BookOriginalsInfo (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS DealerAutomation (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS KindAcurracyQuery (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS KindDataRange (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS KindErrorDetail (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS MarkConfigRule (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS MarkAttribute (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS MarkPrizeInfo (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS PrizeTypeDic (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS BookMarkLog (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS MarkBaseLog (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS ProductAuthor (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS ProductBook (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS ProductMark (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS NBSupAtpSetting (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS DataProcessTaskSetGroup (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS SpecialStore (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS GroupRelation (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS UC_PreFieldSet (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS BookAuthorInfoLog (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS AuthorFieldCount (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS AuthorStandardOnline (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS AuthorStandardTaskDetail (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS BookAuthorInfo (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS ChineseFamilyName (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS ForeignerKeyword (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS NameGenderMap (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS ErrorFeedback (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS ProjectDataStatus (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS ProjectDictionary (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS QualityControlMain (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS WebStoreQualityControlImport (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS WebStoreQualityPreImport (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS GoodsJudgment (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS ImportOBHistory (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS TMallDataDetect (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS TMallDataStatistics (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS TMallDataStatisticsRank (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS TMallLog (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS TMallProgressStatistics (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS TmallBreedStatics (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS WebStoreSaleInfoQry (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS ApiSupMapping (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS AutoSubmitCheckData (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS DayDataCollectManager (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS SupMapping (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS SalesRoomGroup (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS RetailSelect (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS BookDealerLogQry (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS DealerLogQry_Basic (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS DealerIndex (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS AuthorIndexQry (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS AuthorMarket (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS AuthorType (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS OBIndexQry (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS InsideMarkSelect (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS TMallChangeList (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS OnSaleIndexDealer (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS CalcItemInfo (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS StepInfo (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS UC_UnitInfo (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS AssigBookImport (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS BookRankCoverList (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS CalcTempDataLog (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS CustomReport (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS AB_FeedBack (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS AB_FileExt (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS AB_FileNoNewBook (ID INTEGER PRIMARY KEY);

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
-- issue 4: dictionaries
CREATE TABLE IF NOT EXISTS BaseInfo_Publish (publishID INT PRIMARY KEY, publishName TEXT, publishGroupID INT);
CREATE TABLE IF NOT EXISTS BaseInfo_PublishGroup (publishGroupID INT PRIMARY KEY, publishGroupName TEXT);
CREATE TABLE IF NOT EXISTS BaseInfo_PublishKindInfo (publishkindID INT PRIMARY KEY, publishkindName TEXT);
CREATE TABLE IF NOT EXISTS BaseInfo_PublishMain (publishMain TEXT PRIMARY KEY, publishMainName TEXT, zonelevelID INT);
CREATE TABLE IF NOT EXISTS BaseInfo_ZoneLevelInfo (zonelevelID INT PRIMARY KEY, zonelevel TEXT);
CREATE TABLE IF NOT EXISTS BaseInfo_Series (SeriesID INT PRIMARY KEY, SeriesName TEXT);
CREATE TABLE IF NOT EXISTS BaseInfo_WestKindInfo (kindID TEXT PRIMARY KEY, kindName TEXT);
CREATE TABLE IF NOT EXISTS BaseInfo_PublishISBN (isbn TEXT);
CREATE TABLE IF NOT EXISTS BaseInfo_Paper (paperID INT PRIMARY KEY, paperName TEXT);
CREATE TABLE IF NOT EXISTS BaseInfo_BookSize (bookSizeID INT PRIMARY KEY, bookSize TEXT, BookSizeValue REAL);
CREATE TABLE IF NOT EXISTS BaseInfo_Language (languageName TEXT);
CREATE TABLE IF NOT EXISTS BaseInfo_Meta (fieldName TEXT, fvalue TEXT);
CREATE TABLE IF NOT EXISTS BaseInfo_Except (exceptID INT PRIMARY KEY, exceptName TEXT);
CREATE TABLE IF NOT EXISTS BaseInfo_PositiveExcept (positiveExceptNum INT PRIMARY KEY, positiveExceptName TEXT);
CREATE TABLE IF NOT EXISTS BaseInfo_OneISBNMuchPriceKind (kindID INT PRIMARY KEY, kindName TEXT);
CREATE TABLE IF NOT EXISTS BaseInfo_DealerType (dealerType INT PRIMARY KEY, dealerTypeName TEXT);
CREATE TABLE IF NOT EXISTS BaseInfo_DealerLabel (dealerLabel INT PRIMARY KEY, dealerLabelName TEXT);
CREATE TABLE IF NOT EXISTS BaseInfo_NewOBDealer (DealerID INT PRIMARY KEY, DealerName TEXT);
CREATE TABLE IF NOT EXISTS BaseInfo_OBKindInfo (Kind TEXT, KindVoidName TEXT, kindlevel INT, superior TEXT);
CREATE TABLE IF NOT EXISTS PreEnterInvalidChar (id INTEGER PRIMARY KEY, name TEXT, value TEXT);
CREATE TABLE IF NOT EXISTS AuthorExcept (ExceptNum TEXT PRIMARY KEY, ExceptName TEXT);
-- mappings and keywords: the columns the caller's condition names are not in src/
CREATE TABLE IF NOT EXISTS BaseInfo_BookSizeMap (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS BaseInfo_BookTitleKeyword (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS BaseInfo_LanguageMap (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS BaseInfo_PaperMap (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS StdMap (ID INTEGER PRIMARY KEY);
-- store kinds and small lookups
CREATE TABLE IF NOT EXISTS StoreKindType (StoreKindTypeID TEXT, StoreKindID TEXT, PRIMARY KEY (StoreKindTypeID, StoreKindID));
CREATE TABLE IF NOT EXISTS StoreKindType_N (StoreKindTypeID TEXT, StoreKindID TEXT, PRIMARY KEY (StoreKindTypeID, StoreKindID));
CREATE TABLE IF NOT EXISTS StoreKindWeb (KindTypeID TEXT, KindID TEXT, PRIMARY KEY (KindTypeID, KindID));
CREATE TABLE IF NOT EXISTS UC_StoreSetKind (StoreSetKindID INT, StoreKindName TEXT);
CREATE TABLE IF NOT EXISTS KindHandbook (Handbook TEXT);
CREATE VIEW IF NOT EXISTS BookDealerView AS SELECT BookID FROM OB_BookDealer;
-- record access through the base only
CREATE TABLE IF NOT EXISTS StandardKindFilter (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS QryTaskDetail (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS StdKind_Log (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS StdPlotCpy (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS StdTask (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS BookGeneralOutputFile (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS BookLogQry (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS BookSendState (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS PositiveDataStatistic (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS TargetBaseInfo (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS WebStoreImpStats (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS TMallTSATargetList (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS UC_TMallQryBookID (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS UC_TMallQrySameGoods (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS UC_TMallQryBookInfo (ID INTEGER PRIMARY KEY);

-- issue 6: book images
-- the image folders: CoverToProcess, CoverToShow, ImageToProcess, ImageToShow, CopyrightToProcess, CopyrightToShow (ftp:// to process, http:// ending in / to show) and WaitToEnterCover
CREATE TABLE IF NOT EXISTS OB_BookImagePath (PathName TEXT PRIMARY KEY, PathValue TEXT);
-- gallery images (ImageType 1) and illustrations (2), stored as <ImageID>.jpg in the yyyyMMdd Folder
CREATE TABLE IF NOT EXISTS OB_BookImage (ImageID INTEGER PRIMARY KEY AUTOINCREMENT, BookID INT, ImageType INT, Folder TEXT, ImageFlag INT, ImageKind INT);
CREATE TABLE IF NOT EXISTS OB_BookCopyright (BookID INT PRIMARY KEY, Folder TEXT, ImageName TEXT, ImageFlag INT);

-- issue 7: background tasks
CREATE TABLE IF NOT EXISTS Sys_BackgroundTask (BackgroundTaskID INT PRIMARY KEY, TypeID INT, Sender TEXT, UserName TEXT, ProcedureParams TEXT, StartTime DATETIME, EndTime DATETIME);

-- issue 17: auto-submit, advanced-book files, failed sends
CREATE TABLE IF NOT EXISTS AutoSubmitControl (SaleDate INT PRIMARY KEY, StopScan INT, IsClose INT);
CREATE TABLE IF NOT EXISTS AB_FileInfo (sysId INTEGER PRIMARY KEY, FileNames TEXT, FileExt TEXT, FileNum INT, FileByte INT, FileSize TEXT, StatusID INT, ProphaseRemark TEXT, UserID TEXT, CommitTime TEXT, DownUserID TEXT, DownTime TEXT);
CREATE TABLE IF NOT EXISTS AB_FileDetail (sysId INT, FileID TEXT, FileExt TEXT);
CREATE TABLE IF NOT EXISTS OB_SendBookInfo (SEQID_BOOK INTEGER PRIMARY KEY, BookID INT, ISBN TEXT, BookName TEXT, Author TEXT, Publisher TEXT, Summary TEXT, SendState INT, ErrorMsg TEXT, ReSendFlag INT, SendTime TEXT);
CREATE TABLE IF NOT EXISTS OB_SendBookCover (SEQID_BOOK INTEGER PRIMARY KEY, BookID INT, SendState INT, ErrorMsg TEXT, ReSendFlag INT, SendTime TEXT);
CREATE TABLE IF NOT EXISTS OB_SendFtpAccount (ID INTEGER PRIMARY KEY, FtpUrl TEXT, FtpUser TEXT, FtpPwd TEXT, IsUsed INT);

-- issue 8: pre-import
-- sales rooms and the group (data station) that sends their files; a group's file layout and field map (FieldOB the system's field,
-- FieldSale the file's column, SortID its place in a file without a title row); a sales room's own field order in the Excel file of its error rows
CREATE TABLE IF NOT EXISTS PreImport_SalesRoom (SalesRoomID INT PRIMARY KEY, SalesRoomGroupID INT, SalesRoomName TEXT);
CREATE TABLE IF NOT EXISTS PreImport_FileSet (SalesRoomGroupID INT PRIMARY KEY, HasTitle INT, HeaderRowIndexNotSure INT, RadioCaption TEXT, Compart TEXT, FileExt TEXT, SaleNumMinus INT);
CREATE TABLE IF NOT EXISTS PreImport_FieldSet (SalesRoomGroupID INT, FieldOB TEXT, FieldSale TEXT, SortID INT);
CREATE TABLE IF NOT EXISTS PreImport_ProjectFieldSet (SalesRoomID INT, FieldOB TEXT, FieldSale TEXT, SortID INT);
-- the fields a file must carry by data type (OBModel.ESysDataType) and the field names found in a group's files
CREATE TABLE IF NOT EXISTS PreImport_EssentialField (SysDataType INT, FieldOB TEXT);
CREATE TABLE IF NOT EXISTS PreImport_FileField (SalesRoomGroupID INT, FieldName_File TEXT, PRIMARY KEY (SalesRoomGroupID, FieldName_File));
-- cleaning: non-book conditions, replacements (Flag ISBN/书名/作者), author and title rules, publishers' ISBN prefixes, a sales room's row filter
CREATE TABLE IF NOT EXISTS PreImport_DeleteCondition (FieldName TEXT, Value TEXT, Opt TEXT);
CREATE TABLE IF NOT EXISTS PreImport_StringReplace (Flag TEXT, Old_String TEXT, Replace_String TEXT);
CREATE TABLE IF NOT EXISTS PreImport_ReplaceRule (ID INTEGER PRIMARY KEY, Name TEXT, ReplaceTypeID INT, Value TEXT, NewString TEXT);
CREATE TABLE IF NOT EXISTS PreImport_PublishISBN (ValidISBN TEXT PRIMARY KEY);
CREATE TABLE IF NOT EXISTS PreImport_DataFilter (SalesRoomID INT, TypeID INT, FieldName TEXT, SalesRoomParameter TEXT);
-- a sales room's task for a sale date (StatusID 600: pre-import finished), its staged rows (ISBN: 12 digits), error rows, non-book and discarded rows, runs
CREATE TABLE IF NOT EXISTS PreImport_Task (SalesRoomID INT, SaleDate INT, SysDataType INT, SalesRoomGroupID INT, DataProducer TEXT, PreFileTitle TEXT,
    StatusID INT, DataCount INT, SumSaleNumList REAL, SaleNumMinus INT, MinusCount INT, PRIMARY KEY (SalesRoomID, SaleDate, SysDataType));
CREATE TABLE IF NOT EXISTS PreImport_Data (ID INTEGER PRIMARY KEY, SalesRoomID INT, SaleDate INT, SysDataType INT, FileName TEXT, OriISBN TEXT, ISBN TEXT,
    ISBN13 TEXT, Title TEXT, Price REAL, PubName TEXT, KindName TEXT, Author TEXT, Country TEXT, SalesRoomBookID TEXT, SaleNum INT, SaleNumList REAL,
    StockNum INT, SaleNumFact REAL, ErrorID INT);
CREATE TABLE IF NOT EXISTS OB_InputError (ErrorID INTEGER PRIMARY KEY, SalesRoomID INT, SaleDate INT, SysDataType INT, FileName TEXT, ErrInfo TEXT, Remark TEXT);
CREATE TABLE IF NOT EXISTS PreImport_NonBook (SalesRoomID INT, SaleDate INT, SysDataType INT, OriISBN TEXT, ISBN TEXT, Title TEXT);
CREATE TABLE IF NOT EXISTS PreImport_Discard (SalesRoomID INT, SaleDate INT, SysDataType INT, FileName TEXT, OriISBN TEXT, Title TEXT, Remark TEXT);
CREATE TABLE IF NOT EXISTS PreImport_Log (ID INTEGER PRIMARY KEY, SalesRoomID INT, SaleDate INT, SysDataType INT, IsImportErrorData INT, DataCount INT, ErrorCount INT, LogTime TEXT);
-- issue 16: book entry and cover uploads
-- pre-entered books, entered into OB_BookInfo (EnterBookID) by a user
CREATE TABLE IF NOT EXISTS OB_PreBookInfo (BookID INTEGER PRIMARY KEY, ISBN TEXT, Title TEXT, Price REAL, PublishName TEXT, EnterBookID INT, EnterUserID TEXT);
-- tasks of uploaded covers and their covers
CREATE TABLE IF NOT EXISTS OB_LoadImageTask (TaskID INTEGER PRIMARY KEY, StartTime TEXT, EndTime TEXT, PicNum INT);
CREATE TABLE IF NOT EXISTS OB_LoadImageTaskDetail (TaskID INT, BookID INT, SubDir INT, FileName TEXT, ServerID INT);
-- audit tasks of imported gallery images, illustrations and copyright pages (ImageType: OBModel.Image.BookHasImageType)
CREATE TABLE IF NOT EXISTS OB_BookImageTask (TaskID INTEGER PRIMARY KEY, SupID INT, StatusID INT, ImageType INT, CreateTime TEXT);
CREATE TABLE IF NOT EXISTS OB_BookImageTaskDetail (TaskID INT, BookID INT);

-- issue 15: new-book standardisation
-- the audit's question list (AutoFeedback: the entry is submitted as "[QuestionID]name") and the kinds exempt from a rule (ExemptType 1 word count, 2 pages, 3 book size)
CREATE TABLE IF NOT EXISTS Std_BookQuestion (QuestionID INT PRIMARY KEY, QuestionName TEXT, GroupID INT, CanFeedback INT, AutoFeedback INT);
CREATE TABLE IF NOT EXISTS Std_QuestionExemptKind (ExemptType INT, Kind TEXT);
-- the field fixes the automatic standardisation proposes
CREATE TABLE IF NOT EXISTS Std_AutoStandardInfo (ID INTEGER PRIMARY KEY, BookID INT, ISBN TEXT, Price REAL, Title TEXT, FieldName TEXT, OldValue TEXT, NewValue TEXT);
-- crawlers (CreateTime: the spreadsheet import they came with), their categories, and the books of a crawl task (DownloadImageStatus 0: images wait for download)
CREATE TABLE IF NOT EXISTS Crawler_Config (ID INTEGER PRIMARY KEY, CrawlerName TEXT, CreateTime TEXT);
CREATE TABLE IF NOT EXISTS Crawler_SortInfo (ID INTEGER PRIMARY KEY);
CREATE TABLE IF NOT EXISTS AutoCrawlTaskManager (TaskID INT, BookID INT, CrawlerID INT, DownloadImageStatus INT);

-- issue 14: subject kinds and JD imports
-- a project's kind tree, its keyword rules (ContainType 0 contains, 1 starts with, 2 ends with; the lowest Priority first), its books and their kinds
CREATE TABLE IF NOT EXISTS ProjectKindInfo (KindID TEXT PRIMARY KEY, KindName TEXT, ParentKindID TEXT, ParentKindName TEXT);
CREATE TABLE IF NOT EXISTS ProjectKindMapInfo (KindID TEXT, Keyword TEXT, Priority INT, ContainType INT, UNIQUE (KindID, Keyword, Priority, ContainType));
CREATE TABLE IF NOT EXISTS ProjectBookKindInfo (BookID INT PRIMARY KEY, ProKindID TEXT);
-- extraction tasks and the books taken into each
CREATE TABLE IF NOT EXISTS ProjectBookExtract (ExtractID INTEGER PRIMARY KEY, Operator TEXT, ExtractTime TEXT, BookCount INT);
CREATE TABLE IF NOT EXISTS ProjectBookExtractDetail (ExtractID INT, BookID INT, ProKindID TEXT, ISBN TEXT, Title TEXT, Price REAL, PRIMARY KEY (ExtractID, BookID));
CREATE TABLE IF NOT EXISTS ProjectMonitor (ID INTEGER PRIMARY KEY);
-- JD web-store data: one table OB_BookImport_JD_<yyyyMM> a period, made by DAL_BookImport_JD when a period is first imported

-- issue 13: author data
-- old → new values of the books' author fields found by the clean-up (FieldName Author/Translator/Illustrator; Remark 中文/英文/中文+英文)
CREATE TABLE IF NOT EXISTS OB_AuthorFormat (BookID INT, FieldName TEXT, OldValue TEXT, NewValue TEXT, Remark TEXT, PRIMARY KEY (BookID, FieldName));
-- the books' author fields as split, and one row a person (AuthorType 0 author, 1 translator, 2 illustrator; SortID its place) with the author it became
CREATE TABLE IF NOT EXISTS OB_BookInfo_AuthorInfo (BookID INT PRIMARY KEY, Author TEXT, Author_E TEXT, CountryID INT, AuthorIntroduction TEXT,
    Translator TEXT, TranslatorIntroduction TEXT, Illustrator TEXT);
CREATE TABLE IF NOT EXISTS OB_OriginalAuthor (ID INTEGER PRIMARY KEY, BookID INT, AuthorName TEXT, Author_E TEXT, CountryID INT, AuthorIntroduction TEXT,
    AuthorType INT, SortID INT, AuthorID INT);
-- authors and their profiles (CountryID, ConstellationID, Gender: the IDs of the caller's lookups); TrueID: the author this one duplicates
CREATE TABLE IF NOT EXISTS OB_AuthorInfo (AuthorID INTEGER PRIMARY KEY, AuthorName TEXT, Author_E TEXT, Alias TEXT, CountryID INT, BirthPlace TEXT,
    Nation TEXT, BirthDate TEXT, DeathDate TEXT, Occupation TEXT, School TEXT, Achievement TEXT, Works TEXT, Post TEXT, AuthorIntroduction TEXT,
    ConstellationID INT, Belief TEXT, BloodType TEXT, Gender INT, WorkStyle TEXT, Evaluation TEXT, Link TEXT, PersonChoice TEXT, TrueID INT);
-- portraits: uploaded as <ImageID><ext> into <AuthorImageToProcess>/<Folder>/, shown as <AuthorImageNormal><Folder>/<ImageID>.jpg (OB_BookImagePath)
CREATE TABLE IF NOT EXISTS OB_AuthorImage (ImageID INTEGER PRIMARY KEY AUTOINCREMENT, AuthorID INT, Folder TEXT);
-- books' sales by sale date (yyyyMMdd); the runs that extract authors for the same-name analysis, and their authors
CREATE TABLE IF NOT EXISTS OB_SaleData (BookID INT, SaleDate INT, SaleNum INT, SaleNumList REAL, ID INTEGER PRIMARY KEY, SalesRoomID INT,
    SysDataType INT, SalesRoomBookID TEXT, StockNum INT, IntWeb INT, ErrorID INT);
CREATE TABLE IF NOT EXISTS SameAuthorExtract (ExtractID INTEGER PRIMARY KEY, Creator TEXT, ExtractAuthorCount INT, ExtractTime TEXT);
CREATE TABLE IF NOT EXISTS SameAuthorExtractDetail (ExtractID INT, AuthorID INT, PRIMARY KEY (ExtractID, AuthorID));

-- issue 9: import into the main data
-- the rows moved from PreImport_Data: a book's sales (SysDataType 0) or stock (2) in a sales room on a sale date (ErrorID: the error row it came back as);
-- a sales room's store kind of type 8 (1: a web store); the transfer of a pre-import task (StatusID 700: moved) with its totals
CREATE TABLE IF NOT EXISTS Import_SalesRoom (SalesRoomID INT PRIMARY KEY, StoreKind8ID INT);
CREATE TABLE IF NOT EXISTS Import_Task (SalesRoomID INT, SaleDate INT, SysDataType INT, StatusID INT, DataCount INT, SumSaleNum INT, SumSaleNumList REAL,
    SumStockNum INT, AuthorCount INT, MaxSaleKinds INT, Bgn_Time TEXT, End_Time TEXT, ImportRunTime INT, UserID TEXT, PRIMARY KEY (SalesRoomID, SaleDate, SysDataType));
-- a data station's task of a sale date (StatusID 100: downloaded), the files its sales rooms sent (FileExt without the dot), its log
CREATE TABLE IF NOT EXISTS CS_SalesRoomGroup (sysId INTEGER PRIMARY KEY, GroupID INT, SaleDate INT, SysDataType INT, StatusID INT);
CREATE TABLE IF NOT EXISTS CS_SalesRoomGroupFile (sysId INT, SalesRoomID INT, FileID TEXT, FileExt TEXT, IsValid INT);
CREATE TABLE IF NOT EXISTS CS_SalesRoomGroupLog (ID INTEGER PRIMARY KEY, sysId INT, LogContent TEXT, UserID TEXT, LogTime TEXT);
-- the bulk update of books from a file: the names it turns into ids by id field (COUNTRYID, …), its tasks and the books each updated
CREATE TABLE IF NOT EXISTS LoadData_NameID (typename TEXT, name_C TEXT, ID INT);
CREATE TABLE IF NOT EXISTS LoadData_Task (sysId INTEGER PRIMARY KEY, BookDate INT, SupID INT, BgnTime TEXT, EndTime TEXT, BookNum INT, UpdateNum INT, NewNum INT, ErrorNum INT);
CREATE TABLE IF NOT EXISTS LoadData_TaskBook (sysId INT, BookID INT);

-- issue 11: data tasks over FTP
-- suppliers' data tasks (StatusID 20 committed, 100 files downloaded, 600 pre-entered, 700-900 the data department's steps, 999 failed or
-- cancelled; FieldIds/FieldNum the OB fields its file carries, Breed the titles pre-entered by UserID at EnterTime, PreEnterStage the stage
-- (20, 30, 60) of the automatic pre-entry that took it), their files on the server, and their "new books of this week not arrived" notices (WeekDate yyyyWW)
CREATE TABLE IF NOT EXISTS FileCommit_Task (sysId INTEGER PRIMARY KEY, supId INT, FileNames TEXT, FileExt TEXT, FileNum INT, FileByte INT, FileSize TEXT,
    StatusID INT, ProphaseRemark TEXT, FieldIds TEXT, CommitTime TEXT, DownUserID TEXT, DownTime TEXT, Breed INT, FieldNum INT, UserID TEXT, EnterTime TEXT,
    PreEnterStage INT);
CREATE TABLE IF NOT EXISTS FileCommit_File (sysId INT, FileID TEXT, FileExt TEXT);
CREATE TABLE IF NOT EXISTS FileCommit_NNB (ID INTEGER PRIMARY KEY, supId INT, WeekDate INT, Descr TEXT, IsCancel INT);
-- bookstore groups (sales rooms: PreImport_SalesRoom, PreImport_DataFilter): the day's plan, submissions (TaskStatusID 20 submitted, 999 failed)
-- with their sales rooms (Breed the record count) and uploaded files (FileSalesRoomID 0 shared by the rooms), submit and error logs
CREATE TABLE IF NOT EXISTS DataUrge_Plan (SalesRoomID INT, SaleDate INT, SysDataType INT, PRIMARY KEY (SalesRoomID, SaleDate, SysDataType));
CREATE TABLE IF NOT EXISTS DataUrge_Task (sysId INTEGER PRIMARY KEY, GroupID INT, SaleDate INT, SysDataType INT, TaskStatusID INT, DataRemark TEXT);
CREATE TABLE IF NOT EXISTS DataUrge_TaskRoom (sysId INT, SalesRoomID INT, FileName TEXT, FileExt TEXT, FileByte INT, FileNum INT, FileSize TEXT,
    ProphaseRemark TEXT, Breed INT);
CREATE TABLE IF NOT EXISTS DataUrge_File (sysId INT, SalesRoomID INT, FileSalesRoomID INT, FileID TEXT, FileExt TEXT, SourceFileName TEXT);
CREATE TABLE IF NOT EXISTS DataUrge_Log (ID INTEGER PRIMARY KEY, sysId INT, SaleDate INT, SalesRoomID INT, LogUserID TEXT, LogContent TEXT, LogTime TEXT);
-- the bookstore groups' "传吧" FTP accounts
CREATE TABLE IF NOT EXISTS FTPAccount (FtpAccount TEXT PRIMARY KEY, GroupName TEXT, ZoneName TEXT, FtpFolderName TEXT, EncryptPassword TEXT);

-- issue 10: pre-entry
-- a supplier's (SupId, -1 every supplier) replace rules (ReplaceTypeID 1-7) and delete rules ("([页码] 大于 9) 并且 ..."), by the field's Chinese name
CREATE TABLE IF NOT EXISTS PreEnter_StringReplace (fieldname_cn TEXT, SupId INT, ReplaceTypeID INT, old_string TEXT, Replace_string TEXT);
CREATE TABLE IF NOT EXISTS PreEnter_DeleteCondition (SupId INT, DelCondition TEXT);
-- the longest value in bytes of an OB field (Sys_FieldInfo.ID); none: no limit
CREATE TABLE IF NOT EXISTS PreEnter_FieldLen (ID INT PRIMARY KEY, Field_Len INT);
-- the pre-analysis of a file: headers renamed, or merged (IsAppend, StrAppend after each value: text, 换行, 空行), and headers removed
CREATE TABLE IF NOT EXISTS PreEnter_ExcelColSetting (IsAppend INT, SourceColName TEXT, StandardColName TEXT, StrAppend TEXT);
CREATE TABLE IF NOT EXISTS PreEnter_ExcelColRemove (SourceColName TEXT);
CREATE TABLE IF NOT EXISTS PreEnter_RecommendLevel (SupId INT, RecommendLevelSrc TEXT, RecommendLevelID INT);
-- the values a supplier's data task (FileCommit_Task) pre-entered, one row a cell
CREATE TABLE IF NOT EXISTS PreEnter_Data (sysId INT, FileName TEXT, RowNo INT, FieldName_En TEXT, Value TEXT);
-- issue 19: book and store business
-- each book's dealer (书商) from the dealer spreadsheets, and the history of the books' dealers
CREATE TABLE IF NOT EXISTS OB_BookDealer (BookID INT PRIMARY KEY, DealerID INT, ImportTime TEXT);
CREATE TABLE IF NOT EXISTS OB_BookDealerHistory (BookID INT, DealerID INT, ImportTime TEXT);
-- one ISBN with many prices: the records (ColumnName: the column in which the books differ), their result and adjusted price
CREATE TABLE IF NOT EXISTS OneISBNPriceMultiType (ID INTEGER PRIMARY KEY, ISBN TEXT, ColumnName TEXT, CreateDate TEXT, ResultID INT, AdjustPrice REAL);
-- the sales rooms whose on-sale (stock) data of a sale date is put off (plans and submissions: DataUrge_Plan, DataUrge_Task)
CREATE TABLE IF NOT EXISTS OnSale_DelayPlan (SaleDate INT, SalesRoomID INT, PRIMARY KEY (SaleDate, SalesRoomID));
-- the suppliers' index of pre-ordered new books and their number of pictures
CREATE TABLE IF NOT EXISTS BookSupIndex (ID INTEGER PRIMARY KEY, PicNum INT);
-- the sales comparison tables (对比表) and their books' sales (OB_SaleData) by date
CREATE TABLE IF NOT EXISTS Contrast_Main (ContrastID TEXT PRIMARY KEY, EndDate TEXT, KindID TEXT, Comment TEXT);
CREATE TABLE IF NOT EXISTS Contrast_SaleInfo (ContrastID TEXT, SaleDate INT, RankNo INT, BookID INT, SaleNum REAL);
-- the lists of high-sale and high-stock book IDs
CREATE TABLE IF NOT EXISTS HighSaleNumBook (OB_BookID INT PRIMARY KEY);
CREATE TABLE IF NOT EXISTS HighStockNumBook (OB_BookID INT PRIMARY KEY);
-- the on-sale calendar: a month (yyyyMM) with its date, its weeks as periods of dates (yyyyMMdd)
CREATE TABLE IF NOT EXISTS OnSale_Month (SaleDateMonth INT PRIMARY KEY, SaleDate INT);
CREATE TABLE IF NOT EXISTS OnSale_Week (SaleDateMonth INT, Week INT, SaleDateBegin INT, SaleDateEnd INT, PRIMARY KEY (SaleDateMonth, Week));
