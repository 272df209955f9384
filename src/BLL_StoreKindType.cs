namespace PELTEZO
{
    using OBModel; using OBDAL;

    
    /// <summary>
    /// 实体BLL类。 
    /// </summary>
    public class BLL_StoreKindType : BLL_OB<MD_StoreKindType, DAL_StoreKindType>
    {
        /// <summary>
        /// The scalar is unboxed as int; a type with no kinds yet gives 0.
        /// </summary>
        public int MaxStoreKindID(string storeKindTypeID)
        {
            MD.CmdType = 1;
            MD.StoreKindTypeID = storeKindTypeID;
            return (int)Scalar();
        }

        /// <summary>
        /// True when any row matches both IDs; a null scalar means the kind ID is free.
        /// </summary>
        public bool ExistsKindID(string storeKindTypeID, string storeKindID)
        {
            MD.CmdType = 2;
            MD.StoreKindTypeID = storeKindTypeID;
            MD.StoreKindID = storeKindID;
            return Scalar() != null;
        }
    }
}
