/*
 * Exercises the internal-query business classes against the database that TestDb provides, seeding
 * rows with raw SQL through Sql and reading results back through BLL_GlbFunc.TestGetTable. Most
 * tests first call Login so that user u1 is current, and several asserts rely on rows owned by u2
 * being left out of lists, counts and deletes. Other tests compare the SQL text that the rank,
 * cross-tab and cover builders return against whole expected strings, so any change to spacing,
 * bracket quoting or column order in those builders breaks them.
 */
using System;
using System.Data;
using System.Linq;
using OBModel;
using PELTEZO;
using Xunit;

namespace PELTEZO.Tests
{
    public class InternalQueryTests : TestDb
    {
        /// <summary>
        /// Returns column col of every row as text, in row order; a DBNull cell gives an empty
        /// string, since DBNull.ToString returns "".
        /// </summary>
        private static string[] Values(DataTable t, int col = 0)
        {
            return t.Rows.Cast<DataRow>().Select(r => r[col].ToString()).ToArray();
        }

        private static string[] Columns(string table)
        {
            // Lists the table's column names in schema order; the name is bracketed so non-ASCII
            // or spaced names work in the query.
            return BLL_GlbFunc.TestGetTable("SELECT * FROM [" + table + "]").Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToArray();
        }

        /// <summary>Logs the user in as the login form does.</summary>
        private static void Login(string id)
        {
            // The password 'p' written here is the same text set on md.userPwd below, so
            // GetUserInfo can find the user.
            Sql("INSERT INTO Sys_User (User_Id, User_Name, user_pwd) VALUES ('" + id + "', 'n" + id + "', 'p')");
            BLL_User user = new BLL_User();
            user.md.userID = id;
            user.md.userPwd = "p";
            // A result of 0 is taken as a successful login; asserting it here stops the test early
            // instead of letting later owner-based asserts fail for an unclear reason.
            Assert.Equal(0, user.GetUserInfo());
        }

        [Fact]
        public void ConditionsPageLoadsItsListsAndBuildsTheResultTable()
        {
            Login("u1");
            // Task 7 belongs to u1 and task 8 to u2; task 7's conditions are inserted out of
            // order, so GetQryCondition(7) returns 品种ID, 销量, 销量 only if it sorts by the last value
            // (1, 2, 3).
            Sql(@"INSERT INTO InsideQry_Field VALUES ('品种ID', 1, 0, 1), ('销量', 1, 0, 2), ('书名', 0, 1, 3);
                INSERT INTO InsideQry_Version VALUES (1, '第1版'), (1, '初版'), (2, '第2版');
                INSERT INTO InsideQry_Series VALUES (1, '丛书A');
                INSERT INTO InsideQry_Dealer VALUES (1, 'D1', 0), (2, 'D2', 1);
                INSERT INTO InsideQry_Kind VALUES (1, 'K1', 1), (2, 'K2', 2);
                INSERT INTO InsideQry_Zone VALUES (1, 'Z1', 1), (2, 'Z2', 2);
                INSERT INTO InsideQry_Main (TaskID, TaskName, UserID) VALUES (7, 'T7', 'u1'), (8, 'T8', 'u2');
                INSERT INTO InsideQry_Condition VALUES (7, '销量', '>10', 2), (7, '品种ID', NULL, 1), (7, '销量', '<99', 3), (8, '书名', NULL, 1);
                CREATE TABLE Src (品种ID INT, 书名 TEXT, 销量 INT); INSERT INTO Src VALUES (1, 'a', 5), (2, 'b', 6);");
            BLL_InsideQueryAppend bll = new BLL_InsideQueryAppend();

            DataSet load = bll.DsLoadBegin(false);
            // Only the two fields whose second value is 1 come back here and from GetShowFields;
            // 书名, with 0 there, is left out.
            Assert.Equal(new[] { "品种ID", "销量" }, Values(load.Tables[0]));
            Assert.Equal(3, load.Tables[1].Rows.Count);
            Assert.Equal(new[] { "品种ID", "销量", "销量" }, Values(bll.GetQryCondition(7)));
            Assert.Equal(new[] { "品种ID", "销量" }, Values(bll.GetShowFields()));
            // Each lookup returns a single row for its argument, and the name is read from column
            // 1.
            Assert.Equal(new[] { "D1" }, Values(bll.GetDealerInfo(1), 1));
            Assert.Equal(new[] { "K2" }, Values(bll.GetKindInfo(2).Tables[0], 1));
            Assert.Equal(new[] { "Z1" }, Values(bll.GetZoneInfo(1).Tables[0], 1));
            // Task 8 is owned by u2, so with u1 logged in only T7 is listed and counted.
            Assert.Equal(new[] { "T7" }, Values(bll.QryMain(), 1));
            Assert.Equal(1, bll.QryTaskCount());
            // Both versions of key 1 come back in insert order; the version of key 2 is excluded.
            Assert.Equal(new[] { "第1版", "初版" }, Values(bll.GetVersion(1)));
            Assert.Equal(new[] { "丛书A" }, Values(bll.GetSeries(1)));

            // Both calls copy the two Src rows; the first creates NEW_Insert and the second, with
            // false, appends to it, giving four rows.
            Assert.Equal(2, bll.SelectIntoNoAsyncExecute(true, "7", "NEW_Insert", "Src"));
            Assert.Equal(2, bll.SelectIntoNoAsyncExecute(false, "7", "NEW_Insert", "Src"));
            // The columns are the distinct condition fields of task 7 in sort order; 书名, a
            // condition of task 8 only, is not copied.
            Assert.Equal(new[] { "品种ID", "销量" }, Columns("NEW_Insert"));
            Assert.Equal(new[] { "5", "6", "5", "6" }, Values(BLL_GlbFunc.TestGetTable("SELECT * FROM NEW_Insert"), 1));
        }

        [Fact]
        public void HistoryListsStartWithAllAndTasksAreCountedAndDeletedForTheirOwner()
        {
            Login("u1");
            Sql(@"INSERT INTO InsideQry_HistoryFilter VALUES (1, 3, 'x'), (2, 1, NULL);
                INSERT INTO InsideQry_Main (TaskID, UserID) VALUES (7, 'u1'), (8, 'u2');
                INSERT INTO InsideQry_Condition (TaskID, FieldName) VALUES (7, 'a'), (8, 'b')");
            BLL_InsideQueryHistory bll = new BLL_InsideQueryHistory();

            DataSet ds = bll.LoadBegin(new MD_InsideQueryHistory());
            // Every one of the 14 lists starts with a row of -1 and 全部, so each list offers that
            // entry first.
            Assert.Equal(14, ds.Tables.Count);
            Assert.All(ds.Tables.Cast<DataTable>(), t => Assert.Equal(new object[] { -1, "全部" }, t.Rows[0].ItemArray));
            Assert.Equal(new[] { "全部", "x" }, Values(ds.Tables[0], 1));
            // The first value of a filter row picks its table (1 into table 0, 2 into table 1),
            // and a NULL text comes back as a single space.
            Assert.Equal(new[] { "全部", " " }, Values(ds.Tables[1], 1));

            // One row is updated for task 7; the repeated call only shows that a second update
            // does not throw.
            Assert.Equal(1, bll.UpdateCallCount(7));
            bll.UpdateCallCount(7);
            // Deleting works only for the current user's task: task 7 of u1 succeeds, task 8 of u2
            // returns false.
            Assert.True(bll.DelInfo(7));
            Assert.False(bll.DelInfo(8));
            bll.DelUserInfo(8);
            bll.DelUserInfo(7);
            // Only task 8 is left in both InsideQry_Main and InsideQry_Condition, so task 7's rows
            // went from both tables and DelUserInfo(8) removed nothing for u1; Distinct folds the
            // two 8s into one.
            Assert.Equal(new[] { "8" }, Values(BLL_GlbFunc.TestGetTable("SELECT TaskID FROM InsideQry_Main UNION ALL SELECT TaskID FROM InsideQry_Condition")).Distinct());
        }

        [Fact]
        public void ResultTableOfTheCurrentTaskIsCountedAndCleaned()
        {
            Login("u1");
            Sql(@"INSERT INTO InsideQry_Main (TaskID, UserID, AddTable) VALUES (7, 'u1', 'Add_7'), (9, 'u1', 'Add_9');
                INSERT INTO InsideQry_Condition VALUES (7, '品种ID', NULL, 1), (7, 'OneBookIdCount', NULL, 2), (7, 'PriceChange', NULL, 3);
                CREATE TABLE Src (品种ID INT, OneBookIdCount INT, PriceChange INT); INSERT INTO Src VALUES (1, 1, 0), (1, 1, 0), (2, 1, 0)");
            new BLL_InsideQueryAppend().SelectIntoNoAsyncExecute(true, "7", "R7", "Src");
            BLL_InsideQueryMain main = new BLL_InsideQueryMain();

            // The expected Add_7 is the AddTable of task 7, the task passed to
            // SelectIntoNoAsyncExecute above, not of task 9.
            Assert.Equal("Add_7", main.GetTableNameByCurTaskID());
            Assert.True(main.ExistTable("R7"));
            // The table lookup ignores the case of the name.
            Assert.True(main.ExistTable("r7"));
            // The comma-ended list names the columns to count distinct combinations of: rows
            // (1,1), (1,1), (2,1) give 2.
            Assert.Equal(2, Convert.ToInt32(main.GetDataTableRowsCount("品种ID,OneBookIdCount,", "R7").Rows[0][0]));
            // With only the third flag true, only OneBookIdCount is dropped; 品种ID and PriceChange
            // stay.
            main.AlterTableDropColumns(false, false, true, false, "R7");
            Assert.Equal(new[] { "品种ID", "PriceChange" }, Columns("R7"));
        }

        [Fact]
        public void MissingTableDoesNotExist()
        {
            // With no login and no table, the lookup gives false rather than throwing.
            Assert.False(new BLL_InsideQueryMain().ExistTable("R7"));
        }

        [Fact]
        public void RankCrossTabAndCoverSqlTextIsBuilt()
        {
            Login("u1");
            Sql("CREATE TABLE Src (品种ID INT, 销量 INT, 销量_综合排名 INT)");
            // TaskID is static, so it stays set for later tests; the temp table name 任务_7_u1_Temp
            // is built from it and the logged-in user.
            MD_InsideQryCommon.TaskID = 7;
            BLL_InsideQueryMain main = new BLL_InsideQueryMain();
            string into = " INTO dbo.[任务_7_u1_Temp] FROM [Src] AS A ORDER BY [销量] DESC";
            string exec = "\r\nEXEC('ALTER TABLE dbo.[任务_7_u1_Temp] ADD [销量_综合排名] int')"
                + "\r\nEXEC('UPDATE dbo.[任务_7_u1_Temp] SET [销量_综合排名]=[销量_综合排名_Temp]')"
                + "\r\nEXEC('ALTER TABLE dbo.[任务_7_u1_Temp] DROP COLUMN [销量_综合排名_Temp]')";
            // Type 1 numbers rows with IDENTITY in 销量 DESC order, so ties get different ranks; the
            // first true flag adds [品种ID] to that order, and the rank is then copied into the
            // final column by the three EXEC steps.
            Assert.Equal("SELECT [品种ID],[销量],IDENTITY(Int,1,1) AS [销量_综合排名_Temp]" + into + ",[品种ID]" + exec,
                main.GetRankStrSql("Src", "销量", 1, true, false));
            // Type 2 counts strictly greater values plus one, so 9, 9, 5 rank 1, 1, 3; the second
            // true flag adds [BookID] to the order.
            Assert.Equal("SELECT [品种ID],[销量],(SELECT COUNT(1)+1 FROM [Src] WHERE [销量]>A.[销量]) AS [销量_综合排名_Temp]" + into + ",[BookID]" + exec,
                main.GetRankStrSql("Src", "销量", 2, false, true));
            // Type 3 counts distinct greater values, so 9, 9, 5 rank 1, 1, 2; only the start of
            // the text is checked here.
            Assert.StartsWith("SELECT [品种ID],[销量],(SELECT COUNT(DISTINCT [销量])+1 FROM [Src] WHERE [销量]>A.[销量]) AS [销量_综合排名_Temp]" + into + exec,
                main.GetRankStrSql("Src", "销量", 3, false, false));

            DataTable cols = new DataTable();
            cols.Columns.Add("渠道");
            cols.Rows.Add("A");
            // A value with a quote checks that quotes are doubled inside SQL literals but kept as
            // they are inside the bracketed alias.
            cols.Rows.Add("O'K");
            // One SUM and one COUNT(DISTINCT) column is built per row of cols, after the total
            // columns; the field lists passed in end with a comma.
            Assert.Equal("SELECT [品种ID],SUM([销量]) AS [合计|求和_销量],COUNT(DISTINCT [书名]) AS [计数_书名]"
                + ",SUM(CASE [渠道] WHEN 'A' THEN [销量] ELSE 0 END) AS [A|销量],COUNT(DISTINCT CASE [渠道] WHEN 'A' THEN [书名] END) AS [A|书名]"
                + ",SUM(CASE [渠道] WHEN 'O''K' THEN [销量] ELSE 0 END) AS [O'K|销量],COUNT(DISTINCT CASE [渠道] WHEN 'O''K' THEN [书名] END) AS [O'K|书名]"
                + " INTO dbo.[X_Temp] FROM [Src] GROUP BY [品种ID]",
                main.GetCrossSql(cols, "Src", "品种ID,", "渠道,", "销量,", "书名", "X", true));

            BLL_InsideQueryBookCover cover = new BLL_InsideQueryBookCover();
            string head = "SELECT A.*,B.BookCover AS [书店覆盖率] \r\nINTO dbo.[X_Temp] FROM [Src] AS A \r\nLEFT JOIN [OB_BookCover] AS B ON (A.品种ID=B.OneBookID)";
            // With true the given date becomes a literal with its quote doubled; with false the
            // join matches A's 销售日期 column to SaleDate.
            Assert.Equal(head + " AND (B.SaleDate='2024''01')", cover.GetStrSql("X", "Src", true, "2024'01"));
            Assert.Equal(head + " AND (A.[销售日期]=B.SaleDate)", cover.GetStrSql("X", "Src", false, null));
        }

        [Fact]
        public void BookCoverExistsForTheDateOrForEverySaleDateOfTheTable()
        {
            Sql(@"CREATE TABLE Src (品种ID INT, 销售日期 TEXT); INSERT INTO Src VALUES (1, '202401'), (2, '202402');
                INSERT INTO OB_BookCover (OneBookID, SaleDate, BookCover) VALUES (1, '202401', 0.5), (3, '202402', 0.1)");
            BLL_InsideQueryBookCover cover = new BLL_InsideQueryBookCover();

            // Book 1 of Src has a cover for the first date; the cover for the second date is for
            // book 3, which is not in Src, so that check fails.
            Assert.True(cover.ExistBookCover("Src", "202401", true));
            Assert.False(cover.ExistBookCover("Src", "202402", true));
            Sql("DELETE FROM OB_BookCover WHERE SaleDate = '202402'");
            // With false, each sale date in Src needs some cover row: once the second date has
            // none the result is false, and a row for book 9, not in Src, makes it true again.
            Assert.False(cover.ExistBookCover("Src", null, false));
            Sql("INSERT INTO OB_BookCover (OneBookID, SaleDate) VALUES (9, '202402')");
            Assert.True(cover.ExistBookCover("Src", null, false));
        }

        [Fact]
        public void MarketMarksOfTheDateAndMissingMarkColumns()
        {
            Sql(@"INSERT INTO SYS_MarketMark VALUES ('202401', '省内码洋'), ('202401', '总部码洋'), ('202402', '省内码洋');
                CREATE TABLE R (品种ID INT, 省内码洋 REAL)");
            BLL_InsideQueryOnlyProv bll = new BLL_InsideQueryOnlyProv();

            // Counts the mark rows of the given date; a date with no rows gives 0.
            Assert.Equal(2, bll.QryMarkNum("202401"));
            Assert.Equal(0, bll.QryMarkNum("202403"));
            // R lacks the 总部码洋 column named by the mark rows, so a mark is missing until the
            // column is added.
            Assert.True(bll.NotExistMark("R"));
            Sql("ALTER TABLE R ADD COLUMN 总部码洋 REAL");
            Assert.False(bll.NotExistMark("R"));
        }

        [Fact]
        public void FieldValuesAreDistinctWithEmptyOnesAsSpace()
        {
            Sql("CREATE TABLE Src (书名 TEXT); INSERT INTO Src VALUES ('a'), ('a'), (''), (NULL)");

            // An empty string and a NULL each come back as a single space and are not merged,
            // while the two 'a' rows give one value; the result is sorted because row order is not
            // asserted.
            Assert.Equal(new[] { " ", " ", "a" }, Values(new BLL_InsideNewField().GetOldData("Src", "书名")).OrderBy(v => v));
            Assert.Equal(new[] { " ", " ", "a" }, Values(new BLL_InsideQueryFilter().GetFieldInfo("书名", "Src")).OrderBy(v => v));
        }

        [Fact]
        public void ColumnOrderIsSavedFoundAndApplied()
        {
            BLL_InsideQuerySetOrder set = new BLL_InsideQuerySetOrder();
            // No saved order matches yet, so the lookup gives null; after saving, it returns the
            // saved name.
            Assert.Null(set.ExistColOrder("a,b"));
            Assert.Equal(1, set.InsertColOrder("我的", "a,b"));
            Assert.Equal("我的", set.ExistColOrder("a,b"));

            int id = Convert.ToInt32(BLL_GlbFunc.TestGetTable("SELECT ColOrderID FROM InsideQry_ColOrder").Rows[0][0]);
            BLL_InsideQueryApplyOrder apply = new BLL_InsideQueryApplyOrder();
            Assert.Equal("a,b", apply.GetColOrder(id));
            // An id with no saved order gives an empty string rather than null.
            Assert.Equal("", apply.GetColOrder(id + 1));
        }

        [Fact]
        public void NameIDGivesItsIDOrName()
        {
            // The text after the colon is the ID and, with false, the text before it is the name.
            Assert.Equal("D920901001", BLL_InsideQryCommon.GetIDFromNameID("系统ID:D920901001"));
            Assert.Equal("系统ID", BLL_InsideQryCommon.GetIDFromNameID("系统ID:D920901001", false));
        }

        [Fact]
        public void ValueWithoutIDHasAnEmptyIDAndIsAllName()
        {
            // Without a colon the ID is empty and the whole text is the name.
            Assert.Equal("", BLL_InsideQryCommon.GetIDFromNameID("系统"));
            Assert.Equal("系统", BLL_InsideQryCommon.GetIDFromNameID("系统", false));
        }
    }
}
