/*
 * Book-query business logic that keeps its own MD_BookinfoQry instance, exposed through
 * mdBookInfoQry, separate from the inherited model. Callers fill mdBookInfoQry.bookid and then
 * call UpBat, which stamps CmdType 1 and the status and submits through UpDate. UpBat clears
 * bookid afterwards, so each batch starts empty.
 */
using System.Linq.Expressions;

using OBModel;
using OBDAL;


namespace PELTEZO
{
    public class BLL_BookinfoQry : BLL_OB<MD_BookinfoQry, DAL_BookinfoQry>
    {
        public void RetsetColChangingEvt()
        {
            // Forwards directly to d with no other work.
            d.ReSetColChangingEvt();
        }
        /// <summary>
        /// 定义数据实体模型对象
        /// </summary>
        private MD_BookinfoQry mMd_BookInfoQry = new MD_BookinfoQry();
        /// <summary>
        /// 返回或设置数据实体模型对象。
        /// </summary>
        public MD_BookinfoQry mdBookInfoQry
        {
            // The setter replaces the whole instance, so any bookid already accumulated on the old
            // object is not carried over.
            get { return mMd_BookInfoQry; }
            set { mMd_BookInfoQry = value; }
        }
        public void UpBat(int statusid)
        {

            // CmdType and bookType are written even when no update follows, and they remain on the
            // model afterwards.
            mdBookInfoQry.CmdType = 1;
            mdBookInfoQry.bookType = statusid;
            // bookid must be non-null here, because the Length check reads it before any other
            // guard.
            if (mdBookInfoQry.bookid.Length > 0)
            {
                // Substring drops the final character before the update, so "12,15," becomes
                // "12,15".
                mdBookInfoQry.bookid = mdBookInfoQry.bookid.Substring(0, mdBookInfoQry.bookid.Length - 1);
                UpDate(mdBookInfoQry);
            }
            // Clearing bookid after every call, whether or not an update ran, makes the next batch
            // start from an empty string.
            mdBookInfoQry.bookid = "";
        }


    }
}
