/*
 * Tests how BLL_AuthorRoleStandard parses author credits, using rule rows that the constructor
 * inserts through BLL_GlbFunc before each test. Those rows are keyword-to-role maps, a keyword
 * with no role, country and dynasty short forms, one replacement word and one book-title rule. The
 * tests parse credits with and without a title, format name lists and detect a person in two
 * roles. They also set one book's flag and call the remote parser, whose address is read from the
 * AuthorApiUrl setting.
 */
using CommonLib.BookAuthorRoleParser;
using OBModel;
using OBModel.BaseInfo;
using PELTEZO;
using PELTEZO.BaseInfo;
using PELTEZO.Common;
using Xunit;

namespace PELTEZO.Tests
{
    public class AuthorRoleTests : TestDb
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so these rows are inserted before each one.
        /// The rows seed roles 1, 2, 3 and 9 in one map, role 5 in a second map, one trailing
        /// keyword, one country, one dynasty, one rewrite and one title rule with an excluding
        /// word.
        /// </summary>
        public AuthorRoleTests()
        {
            BLL_GlbFunc.ExecuteNonQuery(@"INSERT INTO BaseInfo_AuthorRoleKeywordMap (AuthorRoleID, KeywordName) VALUES (1, '著'), (2, '编'), (3, '主编'), (9, '译');
                INSERT INTO BaseInfo_AuthorKeywordRoleMap (AuthorRoleID, KeywordName) VALUES (5, '摄影');
                INSERT INTO BaseInfo_AuthorKeyword (KeywordName) VALUES ('等');
                INSERT INTO BaseInfo_Country (CountryName, ChangeToText) VALUES ('英国', '英');
                INSERT INTO BaseInfo_DynastyInfo (Dynasty, ChangeToText) VALUES ('清代', '清');
                INSERT INTO KeywordToReplace (ToReplace, Replacement) VALUES ('原著', '著');
                INSERT INTO BaseInfo_BookTitleRoleMap (RoleID, ContainKeyword, ExcludeKeyword) VALUES (10, '画集', '评论');");
        }

        [Fact]
        public void ParseSplitsACreditIntoRolesByTheStoredRules()
        {
            // The credit mixes a bracketed country, a trailing keyword, a word listed for
            // replacement, and semicolon, space, comma and colon separators, so one string uses
            // the keyword, country and replacement rules together.
            string ori = "(英国)J. K. Rowling等原著；王五主编 赵六, 钱七译 摄影：孙八";
            var roles = new BLL_AuthorRoleStandard().ParseAllRoleValue(ori);
            // The raw credit is kept under its own key. The country becomes its short form in
            // square brackets, and the trailing keyword does not appear in the writer.
            Assert.Equal(ori, roles[AuthorRole.原始责任者]);
            Assert.Equal("[英]J. K. Rowling", roles[AuthorRole.Writer]);
            Assert.Equal("王五", roles[AuthorRole.ARChiefEditor]);
            // Roles that nothing matched come back as empty strings.
            Assert.Equal("", roles[AuthorRole.编者]);
            // Names under one role keyword are joined by a bare comma, whatever separator the
            // credit used.
            Assert.Equal("赵六,钱七", roles[AuthorRole.译者]);
            // A keyword from the second map table works before the name, followed by a colon.
            Assert.Equal("孙八", roles[AuthorRole.ARPhotographer]);
            Assert.Equal("", roles[AuthorRole.OtherAuthor]);
        }

        [Fact]
        public void RulesKeptThroughTheirClassesSplitACreditAndAPairIsStoredOnce()
        {
            var map = new BLL_BaseInfo_AuthorRoleKeywordMap();
            var pair = new MD_BaseInfo_AuthorRoleKeywordMap { AuthorRoleID = 10, KeywordName = "绘" };
            // CanAdd judges the role and keyword pair: the stored pair is refused later, but the
            // same keyword under role 9 is accepted.
            Assert.True(map.CanAdd(pair));
            map.Insert(pair);
            new BLL_BaseInfo_Country().Insert(new MD_BaseInfo_Country { CountryName = "法国", ChangeToText = "法" });

            // The parser is created after both inserts, and this result shows it applies the new
            // keyword and the new country.
            Assert.Equal("[法]雨果", new BLL_AuthorRoleStandard().ParseAllRoleValue("(法国)雨果绘")[AuthorRole.Illustrator]);
            Assert.False(map.CanAdd(new MD_BaseInfo_AuthorRoleKeywordMap { AuthorRoleID = 10, KeywordName = "绘" }));
            Assert.True(map.CanAdd(new MD_BaseInfo_AuthorRoleKeywordMap { AuthorRoleID = 9, KeywordName = "绘" }));
        }

        [Fact]
        public void TitleRuleGivesBareNamesItsRoleAndSetsTheFlag()
        {
            // The second argument is the book title. A title that contains the rule's keyword but
            // not its excluding word gives a bare name the rule's role.
            var bll = new BLL_AuthorRoleStandard();
            Assert.Equal("张三", bll.ParseAllRoleValue("张三", "张三画集")[AuthorRole.Illustrator]);
            // ContainRoleKeyWord follows the title rule of the last call only: it is true when the
            // rule matched, even when the credit has its own keyword, and false for an excluded
            // title or no title.
            Assert.True(bll.ContainRoleKeyWord);
            var excluded = bll.ParseAllRoleValue("张三", "张三画集评论");
            // With the title rule excluded, a bare name falls back to the writer role.
            Assert.Equal("张三", excluded[AuthorRole.Writer]);
            Assert.Equal("", excluded[AuthorRole.ARPainter]);
            Assert.False(bll.ContainRoleKeyWord);
            bll.ParseAllRoleValue("李四译", "李四画集");
            Assert.True(bll.ContainRoleKeyWord);
            Assert.Equal("李四", bll.ParseAllRoleValue("李四译")[AuthorRole.Translator]);
            Assert.False(bll.ContainRoleKeyWord);
        }

        [Fact]
        public void FormatCleansNamesAndDropsRepeats()
        {
            // Full-width brackets and the dynasty name are shortened as countries are. The
            // full-width comma and the space split names, the trailing keyword is dropped, and the
            // repeated name after the semicolon appears once.
            Assert.Equal("[清]曹雪芹,高鹗", new BLL_AuthorRoleStandard().FormatAuthorInfo("（清代）曹雪芹， 高鹗等;高鹗"));
        }

        [Fact]
        public void UpdateAuthorRoleFlagMarksOnlyThatBook()
        {
            // Two books start at flag 0, so the second row shows that only BookID 7 changes.
            BLL_GlbFunc.ExecuteNonQuery("INSERT INTO OB_BookInfo (BookID, AuthorRoleFlag) VALUES (7, 0), (8, 0)");
            new BLL_AuthorRoleStandard().UpdateAuthorRoleFlag(7, 1);
            var dt = BLL_GlbFunc.TestGetTable("SELECT BookID, AuthorRoleFlag FROM OB_BookInfo ORDER BY BookID");
            Assert.Equal(1, System.Convert.ToInt32(dt.Rows[0]["AuthorRoleFlag"]));
            Assert.Equal(0, System.Convert.ToInt32(dt.Rows[1]["AuthorRoleFlag"]));
        }

        [Fact]
        public void ConflictIsOnePersonInTwoRoles()
        {
            // A conflict is the same name in two arguments once the bracketed prefix is ignored. A
            // name contained in a longer name, as in the second call, is not a conflict.
            Assert.True(BLL_AuthorRoleStandard.CheckBookAuthorRoleConflict("[英]张三", "", "张三,李四", "", "", "", "", "", "", "", ""));
            Assert.False(BLL_AuthorRoleStandard.CheckBookAuthorRoleConflict("张三", "", "李四", "", "", "张三丰", "", "", "", "", ""));
        }

        [Fact]
        public void RemoteFormsAskTheAuthorService()
        {
            // The test HTTP server's parser is given a translator keyword so that the remote call
            // has a role to return.
            Servers.Http.AuthorParser.AddRoleMap1(AuthorRole.Translator, "译");
            CommonLib.GlbFuncIntf.WriteCfgByString("AuthorApiUrl", Servers.Http.Url);
            BLL_AuthorRoleStandard bll = new BLL_AuthorRoleStandard();
            var roles = bll.ParseAllRoleValue_Api("王五译", "");
            Assert.Equal(new[] { "王五", "" }, new[] { roles[AuthorRole.Translator], roles[AuthorRole.Writer] });
            Assert.Equal("曹雪芹,高鹗", bll.FormatAuthorInfo_Api("曹雪芹， 高鹗"));
            // With the setting pointing at a port with no server, FormatAuthorInfo_Api returns its
            // input unchanged instead of throwing.
            CommonLib.GlbFuncIntf.WriteCfgByString("AuthorApiUrl", "http://127.0.0.1:1");
            Assert.Equal("曹雪芹， 高鹗", bll.FormatAuthorInfo_Api("曹雪芹， 高鹗"));
        }
    }
}
