/*
 * For CmdType 0, reads the kind names of one StoreSetKindID. Any other CmdType falls back to
 * DAL_OB's select on UC_StoreSetKind filtered by the caller's sqlCondition.
 */
using System.Data;
using OBModel;

namespace OBDAL
{
    public class DAL_UC_StoreSetKind : DAL_OB<MD_UC_StoreSetKind>
    {
        public override DataTable GetDataTable(MD_UC_StoreSetKind md)
        {
            switch (md.CmdType)
            {
                case 0: // the kind names of the store-set kind
                    return DAL_GlbVar.GetDataTable("SELECT StoreSetKindID, StoreKindName FROM UC_StoreSetKind WHERE StoreSetKindID = @StoreSetKindID", md);
            }
            return base.GetDataTable(md);
        }
    }
}
