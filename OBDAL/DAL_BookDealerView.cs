/*
 * Answers one scalar command type itself and passes every other command type to DAL_OB.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_BookDealerView : DAL_OB<MD_BookDealerView>
    {
        public override object Scalar(MD_BookDealerView md)
        {
            switch (md.CmdType)
            {
                case 0: // a dealer row of the book
                    // Gives 1 when BookDealerView has a row for existBookID, else Scalar's no-row
                    // result.
                    return DAL_GlbVar.Scalar("SELECT 1 FROM BookDealerView WHERE BookID = @existBookID", md);
            }
            return base.Scalar(md);
        }
    }
}
