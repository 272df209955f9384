using OBSystem2014.Core.Entity;
using OBModel._02DataStandard.WebStoreDataHandle.BaseInfo;

namespace OBDAL._02DataStandard.WebStoreDataHandle.BaseInfo
{
    public class DAL_StoreKindWeb : DAL_OB<MD_StoreKindWeb>
    {
        public override object Scalar(MD_StoreKindWeb md)
        {
            switch (md.CmdType)
            {
                case EnumCmdType.ExistsKindID: // the kind under the type
                    return DAL_GlbVar.Scalar("SELECT 1 FROM StoreKindWeb WHERE KindTypeID = @KindTypeID AND KindID = @KindID", md);
                case EnumCmdType.MaxStoreKindID: // the highest kind ID under the type, 0 where it has none
                    return DAL_GlbVar.Scalar("SELECT IFNULL(MAX(CAST(KindID AS INTEGER)), 0) FROM StoreKindWeb WHERE KindTypeID = @KindTypeID", md);
            }
            return base.Scalar(md);
        }
    }
}
