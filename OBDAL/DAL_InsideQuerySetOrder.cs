/*
 * Finds the saved column orders whose text equals the model's strColOrder and saves a new named
 * order into InsideQry_ColOrder; CmdType 0 picks these queries, and any other CmdType falls back
 * to DAL_OB's defaults.
 */
using System.Data;
using OBModel;

namespace OBDAL
{
    /// <summary>表列表排序: the saved column orders (InsideQry_ColOrder).</summary>
    public class DAL_InsideQuerySetOrder : DAL_OB<MD_InsideQuerySetOrder>
    {
        public override DataTable GetDataTable(MD_InsideQuerySetOrder md)
        {
            switch (md.CmdType)
            {
                case 0: // the saved orders equal to strColOrder
                    return DAL_GlbVar.GetDataTable("SELECT ColOrderID, ColOrderName FROM InsideQry_ColOrder WHERE ColOrder = @strColOrder", md);
            }
            // The base query reads the table InsideQuerySetOrder, the model name without "MD_",
            // filtered only by the caller's sqlCondition.
            return base.GetDataTable(md);
        }

        public override int Update(MD_InsideQuerySetOrder md)
        {
            switch (md.CmdType)
            {
                case 0: // saves the order under its name
                    return DAL_GlbVar.ExecuteNonQuery("INSERT INTO InsideQry_ColOrder (ColOrderName, ColOrder) VALUES (@strColOrderName, @strColOrder)", md);
            }
            return base.Update(md);
        }
    }
}
