/*
 * Business-layer class for MD_NonbookDelList. Its GetDataSet, GetDataTable, UpDate and Insert
 * overrides each pass the model straight to the base implementation, so their behavior is that of
 * BLL_OB.
 */
using System.Data;
using OBModel;
using CommonLib;

namespace PELTEZO
{
    /// <summary>
    /// BLL_NonbookDelList 的摘要说明
    /// </summary>
    public class BLL_NonbookDelList : BLL_OB<MD_NonbookDelList, OBDAL.DAL_NonbookDelList>
    {
        public override DataSet GetDataSet(MD_NonbookDelList t)
        {
            return base.GetDataSet(t);
        }

        public override DataTable GetDataTable(MD_NonbookDelList t)
        {
            return base.GetDataTable(t);
        }

        public override int UpDate(MD_NonbookDelList t)
        {
            return base.UpDate(t);
        }

        public override int Insert(MD_NonbookDelList t)
        {
            return base.Insert(t);
        }
    }
}
