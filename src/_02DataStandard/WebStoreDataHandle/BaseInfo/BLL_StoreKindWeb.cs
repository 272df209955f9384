/*
 * Pairs four models with their data classes over BLL_OB; only the store-kind class adds code. Its
 * two queries set the command type and kind fields on MD and read one value through Scalar, where
 * any non-null result means the kind exists.
 */
using OBModel._02DataStandard.WebStoreDataHandle.BaseInfo;
using OBDAL._02DataStandard.WebStoreDataHandle.BaseInfo;
using OBDAL;
using OBSystem2014.Core.Entity;

namespace PELTEZO._02DataStandard.WebStoreDataHandle.BaseInfo
{
    public class BLL_StoreKindWeb : BLL_OB<MD_StoreKindWeb, DAL_StoreKindWeb>
    {
        public bool ExistsKindID(string kindTypeID, string kindID)
        {
            MD.CmdType = EnumCmdType.ExistsKindID;
            MD.KindTypeID = kindTypeID;
            MD.KindID = kindID;
            return Scalar() != null;
        }

        public int MaxStoreKindID(string KindTypeID)
        {
            MD.CmdType = EnumCmdType.MaxStoreKindID;
            MD.KindTypeID = KindTypeID;
            // The unboxing cast needs Scalar to return a boxed int; null or any non-int value
            // throws.
            return (int)Scalar();
        }
    }


    public class BLL_TargetBaseInfo : BLL_OB<MD_TargetBaseInfo, DAL_TargetBaseInfo>
    {

    }

    public class BLL_WebStoreImpStats : BLL_OB<MD_WebStoreImpStats, DAL_WebStoreImpStats>
    {
       
    }

    public class BLL_TMallTSATargetList : BLL_OB<MD_TMallTSATargetList, DAL_TMallTSATargetList>
    {

    }

}
