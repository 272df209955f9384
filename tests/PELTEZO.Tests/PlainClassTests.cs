using System;
using OBDAL;
using OBModel;
using Xunit;

namespace PELTEZO.Tests
{
    /// <summary>The classes with no code of their own: the record access they inherit, on their tables.</summary>
    public class PlainClassTests : TestDb
    {
        [Fact]
        public void PlainClassesListInsertUpdateAndDeleteTheirRows()
        {
            Drive(new BLL_BaseInfo_SupplyInfo());
            Drive(new BaseInfo.BLL_BaseInfo_EraInfo());
            Drive(new Standard.BLL_StandardBookInfo());
            Drive(new _02DataStandard.WebStoreDataHandle.Tmall.BLL_TMallLog());
            // the link-man class works on the supplier model's table
            Assert.Equal(1, new BLL_BaseInfo_SupplyLinkMan().GetDataTable().Rows.Count);
        }

        private static void Drive<T, D>(BLL_OB<T, D> bll) where T : MD_OB, new() where D : DAL_OB<T>, new()
        {
            Assert.Equal(1, bll.Insert());
            Assert.Equal(1, bll.Insert(new T()));
            Assert.Equal(2, bll.GetDataTable().Rows.Count);

            bll.MD.sqlCondition = "AND ID = 2";
            Assert.Equal(2, Convert.ToInt32(bll.GetDataTable(bll.MD, true).Rows[0]["ID"]));
            Assert.Equal(2, bll.Scalar());
            Assert.Equal(0, bll.UpDate()); // the model has no columns of its own to set
            Assert.Equal(1, bll.Delete());

            bll.MD.sqlCondition = null;
            Assert.Equal(1, Convert.ToInt32(bll.GetDataSet().Tables[0].Rows[0]["ID"]));
            Assert.Single(bll.GetDataTable().Rows);
        }
    }
}
