using System.Data;
using OBModel._01DataTecDtp.SaleDataHandle;

namespace OBDAL._01DataTecDtp.SaleDataHandle
{
    /// <summary>The settings a group's files are checked against before pre-import.</summary>
    public class DAL_PreCheckFile : DAL_OB<MD_PreCheckFile>
    {
        public override DataSet GetDataSet(MD_PreCheckFile md)
        {
            switch (md.CmdType)
            {
                case 1: // the fields a file must carry; the group's file layout; its field map (IsEssentail 1 for a field it must carry); the field order
                    return DAL_GlbVar.GetDataSet(@"SELECT FieldOB FROM PreImport_EssentialField WHERE SysDataType = @SysDataType;
                        SELECT HasTitle, HeaderRowIndexNotSure FROM PreImport_FileSet WHERE SalesRoomGroupID = @SalesRoomGroupID;
                        SELECT f.FieldSale AS FieldName_File, CASE WHEN EXISTS (SELECT 1 FROM PreImport_EssentialField e WHERE e.SysDataType = @SysDataType
                            AND e.FieldOB = f.FieldOB) THEN 1 ELSE 0 END AS IsEssentail FROM PreImport_FieldSet f WHERE f.SalesRoomGroupID = @SalesRoomGroupID;
                        SELECT FieldOB FROM PreImport_FieldSet WHERE SalesRoomGroupID = @SalesRoomGroupID ORDER BY SortID", md);
            }
            return base.GetDataSet(md);
        }

        public override int Insert(MD_PreCheckFile md)
        {
            switch (md.CmdType)
            {
                case 7: // a field name of a file: 1 where neither the field map nor an earlier file has it
                    return DAL_GlbVar.ExecuteNonQuery(@"INSERT INTO PreImport_FileField (SalesRoomGroupID, FieldName_File) SELECT @SalesRoomGroupID, @FieldName_File
                        WHERE NOT EXISTS (SELECT 1 FROM PreImport_FieldSet WHERE SalesRoomGroupID = @SalesRoomGroupID AND FieldSale = @FieldName_File)
                        AND NOT EXISTS (SELECT 1 FROM PreImport_FileField WHERE SalesRoomGroupID = @SalesRoomGroupID AND FieldName_File = @FieldName_File)", md);
            }
            return base.Insert(md);
        }
    }
}
