/*
 * Maintains a query result table named by md.TableName. Update drops the chosen helper columns,
 * while GetDataTable and Scalar report on the table: whether it exists, its columns, its distinct
 * row count and the task's add table. Names are spliced in through DAL_InsideQryCommon.Ident, and
 * values are bound as parameters.
 */
using System.Collections.Generic;
using System.Data;
using OBModel;

namespace OBDAL
{
    /// <summary>库内查询 - 数据提取返回数据</summary>
    public class DAL_InsideQueryMain : DAL_OB<MD_InsideQueryMain>
    {
        public override int Update(MD_InsideQueryMain md)
        {
            switch (md.CmdType)
            {
                case 1: // drops the helper columns whose flag is set
                    List<string> cols = new List<string>();
                    if (md.blOneBookIdSaleNum) cols.Add("OneBookIdSaleNum");
                    if (md.blOneBookIdSaleNumList) cols.Add("OneBookIdSaleNumList");
                    if (md.blOneBookIdCount) cols.Add("OneBookIdCount");
                    if (md.blPriceChange) cols.Add("PriceChange");
                    foreach (string col in cols)
                        DAL_GlbVar.ExecuteNonQuery("ALTER TABLE " + DAL_InsideQryCommon.Ident(md.TableName) + " DROP COLUMN " + DAL_InsideQryCommon.Ident(col), null);
                    // Returns how many columns were requested, not a row count; columns drop in
                    // the order above, and if one ALTER throws, the later ones stay.
                    return cols.Count;
            }
            return base.Update(md);
        }

        public override DataTable GetDataTable(MD_InsideQueryMain md)
        {
            switch (md.CmdType)
            {
                case 3: // the number of distinct rows of the columns strCol ("a,b")
                    // Example: strCol "a,b" on table T counts the rows of SELECT DISTINCT [a],[b]
                    // FROM [T]; Split keeps spaces, so "a, b" names a column [ b].
                    return DAL_GlbVar.GetDataTable("SELECT COUNT(*) AS Cnt FROM (SELECT DISTINCT " + DAL_InsideQryCommon.Idents(md.strCol.Split(','))
                        + " FROM " + DAL_InsideQryCommon.Ident(md.TableName) + ")", null);
                case 4: // the table's columns
                    return DAL_GlbVar.GetDataTable("SELECT name AS COLUMN_NAME FROM pragma_table_info(@TableName) ORDER BY cid", md);
                case 5: // the add table of the current task
                    // TaskID comes from the static MD_InsideQryCommon.TaskID, not from md.
                    return DAL_GlbVar.GetDataTable("SELECT AddTable AS A FROM InsideQry_Main WHERE TaskID = @TaskID", new { MD_InsideQryCommon.TaskID });
            }
            return base.GetDataTable(md);
        }

        public override object Scalar(MD_InsideQueryMain md)
        {
            switch (md.CmdType)
            {
                case 1: // non-null where the table exists
                    // COLLATE NOCASE makes the name match ignore case; the result is 1 as an
                    // Int32, or null.
                    return DAL_GlbVar.Scalar("SELECT 1 FROM sqlite_master WHERE type = 'table' AND name = @TableName COLLATE NOCASE", md);
            }
            return base.Scalar(md);
        }
    }
}
