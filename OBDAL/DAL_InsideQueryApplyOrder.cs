/*
 * Reads a saved column order by ColOrderID; other CmdTypes fall through to DAL_OB.
 */
using System.Data;
using OBModel;

namespace OBDAL
{
    /// <summary>应用列表排序</summary>
    public class DAL_InsideQueryApplyOrder : DAL_OB<MD_InsideQueryApplyOrder>
    {
        public override DataTable GetDataTable(MD_InsideQueryApplyOrder md)
        {
            switch (md.CmdType)
            {
                case 0: // the saved order
                    // ColOrderID is bound from md; no match gives an empty table.
                    return DAL_GlbVar.GetDataTable("SELECT ColOrder FROM InsideQry_ColOrder WHERE ColOrderID = @ColOrderID", md);
            }
            return base.GetDataTable(md);
        }
    }
}
