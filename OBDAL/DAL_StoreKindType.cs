using OBModel;

namespace OBDAL
{
    public class DAL_StoreKindType : DAL_OB<MD_StoreKindType>
    {
        public override object Scalar(MD_StoreKindType md)
        {
            switch (md.CmdType)
            {
                case 1: // the highest kind ID under the type, 0 where it has none
                    return DAL_GlbVar.Scalar("SELECT IFNULL(MAX(CAST(StoreKindID AS INTEGER)), 0) FROM StoreKindType WHERE StoreKindTypeID = @StoreKindTypeID", md);
                case 2: // the kind under the type
                    return DAL_GlbVar.Scalar("SELECT 1 FROM StoreKindType WHERE StoreKindTypeID = @StoreKindTypeID AND StoreKindID = @StoreKindID", md);
            }
            return base.Scalar(md);
        }
    }
}
