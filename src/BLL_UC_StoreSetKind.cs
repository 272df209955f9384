/*
 * Binds MD_UC_StoreSetKind to its DAL and adds one lookup by StoreSetKindID.
 */
using OBModel;
using OBDAL;
using System.Data;
using System.Data.SqlClient;

namespace PELTEZO
{
    public class BLL_UC_StoreSetKind : BLL_OB<MD_UC_StoreSetKind, DAL_UC_StoreSetKind>
    {
        public DataTable GetStoreKindName(int StoreSetKindId)
        {
            // The id is written to MD.StoreSetKindID before the parameterless GetDataTable call
            // runs.
            MD.StoreSetKindID = StoreSetKindId;
            return GetDataTable();
        }
    }
}
