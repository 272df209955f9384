/*
 * Serves the in-library query's add-condition page: picker lists, a task's conditions, the
 * logged-in user's tasks, and copying a task's fields from one result table into another. Each
 * method picks its SQL by md.CmdType and passes any other value to the DAL_OB base. DAL_GlbVar
 * binds each @Name from the like-named member of the object passed, so the user queries read
 * UserID_09 from DAL_GlbVar.UserInfo, not from md.
 */
using System.Data;
using System.Linq;
using OBModel;

namespace OBDAL
{
    /// <summary>库内查询 - 增加条件</summary>
    public class DAL_InsideQueryAppend : DAL_OB<MD_InsideQueryAppend>
    {
        public override DataSet GetDataSet(MD_InsideQueryAppend md)
        {
            switch (md.CmdType)
            {
                case 1: // the page's pickers: the fields of its mode, the versions and the series
                    // The three statements give three tables in this order: [0] the fields, [1]
                    // the versions, [2] the series.
                    return DAL_GlbVar.GetDataSet(@"SELECT FieldName FROM InsideQry_Field WHERE IsReadOnly = @IsReadOnly ORDER BY SortNo;
                        SELECT VersionIndex, VersionName FROM InsideQry_Version ORDER BY VersionIndex;
                        SELECT SeriesIndex, SeriesName FROM InsideQry_Series ORDER BY SeriesIndex", md);
                case 2: // the kinds of the level
                    return DAL_GlbVar.GetDataSet("SELECT KindID, KindName FROM InsideQry_Kind WHERE KindLevel = @KindLevel ORDER BY KindID", md);
                case 3: // the zones of the level
                    return DAL_GlbVar.GetDataSet("SELECT ZoneID, ZoneName FROM InsideQry_Zone WHERE ZoneLevel = @ZoneLevel ORDER BY ZoneID", md);
            }
            return base.GetDataSet(md);
        }

        public override DataTable GetDataTable(MD_InsideQueryAppend md)
        {
            switch (md.CmdType)
            {
                case 1: // the task's conditions
                    return DAL_GlbVar.GetDataTable("SELECT FieldName, Condition FROM InsideQry_Condition WHERE TaskID = @TaskID ORDER BY SortNo", md);
                case 2: // the fields shown
                    return DAL_GlbVar.GetDataTable("SELECT FieldName FROM InsideQry_Field WHERE IsShow = 1 ORDER BY SortNo", md);
                case 3: // the dealers of the type
                    return DAL_GlbVar.GetDataTable("SELECT DealerID, DealerName FROM InsideQry_Dealer WHERE DealerType = @DealerType ORDER BY DealerID", md);
                case 4: // the logged-in user's tasks
                    return DAL_GlbVar.GetDataTable("SELECT * FROM InsideQry_Main WHERE UserID = @UserID_09 ORDER BY TaskID", DAL_GlbVar.UserInfo);
                case 5: // the names of the version
                    return DAL_GlbVar.GetDataTable("SELECT VersionName FROM InsideQry_Version WHERE VersionIndex = @Version", md);
                case 6: // the names of the series
                    return DAL_GlbVar.GetDataTable("SELECT SeriesName FROM InsideQry_Series WHERE SeriesIndex = @Series", md);
            }
            return base.GetDataTable(md);
        }

        public override int Update(MD_InsideQueryAppend md)
        {
            switch (md.CmdType)
            {
                case 1: // the task's fields from strFromTableName into strTable, created first where blNewFlag; the rows copied
                    // GROUP BY keeps a field once even when several conditions name it, and ORDER
                    // BY MIN(SortNo) places it by its first condition: rows A/1, B/2, A/3 give the
                    // column list "[A],[B]".
                    DataTable fields = DAL_GlbVar.GetDataTable("SELECT FieldName FROM InsideQry_Condition WHERE TaskID = @TaskID GROUP BY FieldName ORDER BY MIN(SortNo)", md);
                    string cols = DAL_InsideQryCommon.Idents(fields.Rows.Cast<DataRow>().Select(r => r[0]));
                    // Ident brackets each name and doubles any "]" because these names come from
                    // table rows and the model, not from fixed SQL text.
                    string select = " SELECT " + cols + " FROM " + DAL_InsideQryCommon.Ident(md.strFromTableName);
                    if (md.blNewFlag)
                        DAL_GlbVar.ExecuteNonQuery("CREATE TABLE " + DAL_InsideQryCommon.Ident(md.strTable) + " AS" + select + " WHERE 0", null);
                    // Naming the columns on both sides matches the copy by name, and the call
                    // returns the number of rows inserted.
                    return DAL_GlbVar.ExecuteNonQuery("INSERT INTO " + DAL_InsideQryCommon.Ident(md.strTable) + " (" + cols + ")" + select, null);
            }
            return base.Update(md);
        }

        public override object Scalar(MD_InsideQueryAppend md)
        {
            switch (md.CmdType)
            {
                case 1: // the number of the logged-in user's tasks
                    return DAL_GlbVar.Scalar("SELECT COUNT(*) FROM InsideQry_Main WHERE UserID = @UserID_09", DAL_GlbVar.UserInfo);
            }
            return base.Scalar(md);
        }
    }
}
