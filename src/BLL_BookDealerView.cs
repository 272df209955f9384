/*
 * Tests whether a book ID exists by setting it on the shared model and checking that the inherited
 * Scalar returns a value.
 */
namespace PELTEZO
{
    using OBModel; using OBDAL;

    
    /// <summary>
    /// 实体BLL类。 
    /// </summary>
    public class BLL_BookDealerView : BLL_OB<MD_BookDealerView, DAL_BookDealerView>
    {
        public bool ExistBookID(int bookid)
        {
            MD.existBookID = bookid;
            return this.Scalar() != null;
        }
    }
}
