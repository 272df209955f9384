/*
 * Checks the dictionary business classes against rows written straight into the database. It
 * covers existence checks by id, name or number, and in-use checks that refuse deletion while
 * another table refers to an entry. It also covers duplicate checks on mappings and highest-id
 * lookups. Each test adds only the rows it needs and reads the result back through the class under
 * test.
 */
using OBModel;
using OBModel.BaseInfo;
using OBModel.Standard;
using PELTEZO;
using PELTEZO._02DataStandard.AuthorDataHandle;
using PELTEZO._02DataStandard.WebStoreDataHandle.BaseInfo;
using PELTEZO._03BookStoreCooperation.BookStoreBasicInfo;
using PELTEZO.BaseInfo;
using PELTEZO.Standard;
using Xunit;

namespace PELTEZO.Tests
{
    public class DictionaryTests : TestDb
    {
        [Fact]
        public void DictionaryChecksFindTheEntryByIdByNameAndInUse()
        {
            // Insert stores the entry whose fields were set on publish.MD.
            BLL_BaseInfo_Publish publish = new BLL_BaseInfo_Publish();
            publish.MD.publishID = 3;
            publish.MD.publishName = "人民文学出版社";
            publish.Insert();

            Assert.True(publish.ExistPublishID(3));
            Assert.False(publish.ExistPublishID(4));
            Assert.True(publish.ExistsPublishName("人民文学出版社"));
            // The name must match whole, so a prefix of a stored name is not found.
            Assert.False(publish.ExistsPublishName("人民文学"));

            // CanDel turns false only once a book refers to publisher 3; a book of publisher 4
            // doesn't block it.
            Assert.True(publish.CanDel(3));
            BLL_GlbFunc.ExecuteNonQuery("INSERT INTO OB_BookInfo (BookID, PublishID) VALUES (1, 4)");
            Assert.True(publish.CanDel(3));
            BLL_GlbFunc.ExecuteNonQuery("INSERT INTO OB_BookInfo (BookID, PublishID) VALUES (2, 3)");
            Assert.False(publish.CanDel(3));
        }

        [Fact]
        public void InUseCheckLooksAtTheEntriesThatReferToIt()
        {
            BLL_BaseInfo_PublishGroup group = new BLL_BaseInfo_PublishGroup();
            // A publisher group is in use while a publisher carries its publishGroupID.
            Assert.True(group.CanDel(7));
            BLL_GlbFunc.ExecuteNonQuery("INSERT INTO BaseInfo_Publish (publishID, publishName, publishGroupID) VALUES (1, 'P', 7)");
            Assert.False(group.CanDel(7));
            Assert.True(group.CanDel(8));

            BLL_BaseInfo_ZoneLevelInfo zone = new BLL_BaseInfo_ZoneLevelInfo();
            // A zone level is in use while a BaseInfo_PublishMain row carries its zonelevelID.
            BLL_GlbFunc.ExecuteNonQuery("INSERT INTO BaseInfo_PublishMain (publishMain, publishMainName, zonelevelID) VALUES ('11', '北京', 2)");
            Assert.False(zone.CanDel(2));
            Assert.True(zone.CanDel(1));
        }

        [Fact]
        public void ExceptionNameChecksCoverTheirListsOnly()
        {
            BLL_BaseInfo_PositiveExcept positive = new BLL_BaseInfo_PositiveExcept();
            positive.MD.positiveExceptNum = 1;
            positive.MD.positiveExceptName = "正向";
            positive.Insert();
            BLL_BaseInfo_Except except = new BLL_BaseInfo_Except();
            except.MD.exceptID = 1;
            except.MD.exceptName = "负向";
            except.Insert();

            // ExistsExceptName finds names from both lists, its own and the positive one.
            // ExistsPositiveExceptName looks at the positive list only.
            Assert.True(except.ExistsExceptName("正向"));
            Assert.True(except.ExistsExceptName("负向"));
            Assert.False(positive.ExistsPositiveExceptName("负向"));

            BLL_GlbFunc.ExecuteNonQuery("INSERT INTO AuthorExcept (ExceptNum, ExceptName) VALUES ('A01', '佚名')");
            BLL_AuthorExcept author = new BLL_AuthorExcept();
            // ExistsExceptNum matches only the number column and ExistsExceptName only the name
            // column.
            Assert.True(author.ExistsExceptNum("A01"));
            Assert.False(author.ExistsExceptNum("佚名"));
            Assert.True(author.ExistsExceptName("佚名"));
            Assert.False(author.ExistsExceptName("A01"));
        }

        [Fact]
        public void CanAddRefusesAMappingAlreadyStored()
        {
            BLL_BaseInfo_PaperMap map = new BLL_BaseInfo_PaperMap();
            MD_BaseInfo_PaperMap t = new MD_BaseInfo_PaperMap();
            // CanAdd is true on an empty table. After one Insert, a sqlCondition selecting ID 1
            // finds the stored row and makes it false, while ID 2 finds nothing.
            Assert.True(map.CanAdd(t));
            map.Insert(t);
            Assert.False(map.CanAdd(new MD_BaseInfo_PaperMap { sqlCondition = " AND ID = 1" }));
            Assert.True(map.CanAdd(new MD_BaseInfo_PaperMap { sqlCondition = " AND ID = 2" }));
        }

        [Fact]
        public void StoreKindNumberingGivesTheHighestIdAsInt()
        {
            BLL_StoreKindType kinds = new BLL_StoreKindType();
            // Ids are compared as numbers, so "2", "10" and "9" give 10 rather than the textual
            // maximum "9". A type with no rows gives 0, and type B's "50" never counts for A.
            Assert.Equal(0, kinds.MaxStoreKindID("A"));
            foreach (string id in new[] { "2", "10", "9" })
                BLL_GlbFunc.ExecuteNonQuery("INSERT INTO StoreKindType (StoreKindTypeID, StoreKindID) VALUES ('A', '" + id + "')");
            BLL_GlbFunc.ExecuteNonQuery("INSERT INTO StoreKindType (StoreKindTypeID, StoreKindID) VALUES ('B', '50')");
            Assert.Equal(10, kinds.MaxStoreKindID("A"));
            Assert.True(kinds.ExistsKindID("A", "9"));
            Assert.False(kinds.ExistsKindID("B", "9"));

            // BLL_StoreKindType_N still gives 0 for A even though StoreKindType has rows for A.
            Assert.Equal(0, new BLL_StoreKindType_N().MaxStoreKindID("A"));
            BLL_GlbFunc.ExecuteNonQuery("INSERT INTO StoreKindWeb (KindTypeID, KindID) VALUES ('T', '7')");
            BLL_StoreKindWeb web = new BLL_StoreKindWeb();
            Assert.Equal(7, web.MaxStoreKindID("T"));
            Assert.True(web.ExistsKindID("T", "7"));
            Assert.False(web.ExistsKindID("T", "8"));
        }

        [Fact]
        public void CheckKindExistGivesLevelAndParentOfTheOneMatch()
        {
            // I25 is stored twice, so CheckKindExist succeeds only for I24, the pair with exactly
            // one row.
            BLL_GlbFunc.ExecuteNonQuery("INSERT INTO BaseInfo_OBKindInfo (Kind, KindVoidName, kindlevel, superior) VALUES ('I24', '小说', 2, 'I'), ('I25', '小说', 2, 'I'), ('I25', '小说', 2, 'I')");
            BLL_BaseInfo_OBKindInfo kind = new BLL_BaseInfo_OBKindInfo();
            int level;
            string superior;
            Assert.True(kind.CheckKindExist("小说", "I24", out level, out superior));
            Assert.Equal(2, level);
            Assert.Equal("I", superior);
            Assert.True(kind.CheckKindExist("小说", "I24"));

            // When nothing matches, the out values come back as 0 and an empty string.
            Assert.False(kind.CheckKindExist("诗歌", "I24", out level, out superior));
            Assert.Equal(0, level);
            Assert.Equal("", superior);
            Assert.False(kind.CheckKindExist("小说", "I25"));
        }

        [Fact]
        public void GetStoreKindNameGivesTheKindsOfThatId()
        {
            BLL_GlbFunc.ExecuteNonQuery("INSERT INTO UC_StoreSetKind (StoreSetKindID, StoreKindName) VALUES (1, '童书'), (2, '文学')");
            BLL_UC_StoreSetKind set = new BLL_UC_StoreSetKind();
            // Each id yields its own row only, and an unknown id yields an empty table.
            Assert.Equal("文学", set.GetStoreKindName(2).Rows[0]["StoreKindName"]);
            Assert.Equal(1, set.GetStoreKindName(2).Rows.Count);
            Assert.Equal(0, set.GetStoreKindName(3).Rows.Count);
        }

        [Fact]
        public void GetKindHandbookGivesTheTextOrEmpty()
        {
            BLL_KindHandbook handbook = new BLL_KindHandbook();
            // With no KindHandbook row the result is an empty string, not null.
            Assert.Equal("", handbook.GetKindHandbook());
            BLL_GlbFunc.ExecuteNonQuery("INSERT INTO KindHandbook (Handbook) VALUES ('中图法第五版')");
            Assert.Equal("中图法第五版", handbook.GetKindHandbook());
        }

        [Fact]
        public void StandardKindFilterGivesTheRowsOfTheCondition()
        {
            BLL_StandardKindFilter filter = new BLL_StandardKindFilter();
            // Two rows are inserted. An empty condition returns both, and " AND ID = 2" returns
            // only the second.
            filter.Insert(filter.MdStdKind);
            filter.Insert(new MD_StandardKindFilter());
            Assert.Equal(2, filter.GetDataTable(new MD_StandardKindFilter()).Rows.Count);
            Assert.Equal(1, filter.GetDataTable(new MD_StandardKindFilter { sqlCondition = " AND ID = 2" }).Rows.Count);
        }
    }
}
