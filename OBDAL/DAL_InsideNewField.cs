/*
 * Lists the distinct values of one column of a named table, deferring other CmdTypes to DAL_OB.
 */
using System.Data;
using OBModel;

namespace OBDAL
{
    /// <summary>提取字段</summary>
    public class DAL_InsideNewField : DAL_OB<MD_InsideNewField>
    {
        public override DataTable GetDataTable(MD_InsideNewField md)
        {
            switch (md.CmdType)
            {
                case 1: // the field's values in the table
                    // Table and column both pass through Ident, so each is bracketed with "]"
                    // doubled.
                    return DAL_GlbVar.GetDataTable("SELECT DISTINCT " + DAL_InsideQryCommon.Ident(md.strField) + " FROM " + DAL_InsideQryCommon.Ident(md.strTableName), null);
            }
            return base.GetDataTable(md);
        }
    }
}
