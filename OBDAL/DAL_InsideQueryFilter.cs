/*
 * Lists the distinct values of one column of a named table; other CmdTypes go to DAL_OB.
 */
using System.Data;
using OBModel;

namespace OBDAL
{
    /// <summary>筛选数据（字段选择部分）</summary>
    public class DAL_InsideQueryFilter : DAL_OB<MD_InsideQueryFilter>
    {
        public override DataTable GetDataTable(MD_InsideQueryFilter md)
        {
            switch (md.CmdType)
            {
                case 1: // the field's values in the table
                    // No parameters are bound; both names are bracketed by Ident with "]" doubled.
                    return DAL_GlbVar.GetDataTable("SELECT DISTINCT " + DAL_InsideQryCommon.Ident(md.Field) + " FROM " + DAL_InsideQryCommon.Ident(md.TableName), null);
            }
            return base.GetDataTable(md);
        }
    }
}
