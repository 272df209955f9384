using System.Data;
using OBModel._02DataStandard.AuthorDataHandle;

namespace OBDAL._02DataStandard.AuthorDataHandle
{
    /// <summary>
    /// Authors' portraits (OB_AuthorImage) and their two folders in OB_BookImagePath: AuthorImageToProcess
    /// (ftp://, where uploads go) and AuthorImageNormal (the show address, ending in /).
    /// </summary>
    public class DAL_AuthorImage : DAL_OB<MD_AuthorImage>
    {
        public override DataSet GetDataSet(MD_AuthorImage md)
        {
            switch (md.CmdType)
            {
                case 4: // [0] the folder to process, [1] the show folder
                    return DAL_GlbVar.GetDataSet(@"SELECT PathValue FROM OB_BookImagePath WHERE PathName = 'AuthorImageToProcess';
                        SELECT PathValue FROM OB_BookImagePath WHERE PathName = 'AuthorImageNormal'", null);
            }
            return base.GetDataSet(md);
        }

        public override DataTable GetDataTable(MD_AuthorImage md)
        {
            switch (md.CmdType)
            {
                case 1: // the author's portraits
                    return DAL_GlbVar.GetDataTable(@"SELECT i.ImageID, i.Folder, a.AuthorName FROM OB_AuthorImage i
                        LEFT JOIN OB_AuthorInfo a ON a.AuthorID = i.AuthorID WHERE i.AuthorID = @AuthorID ORDER BY i.ImageID", md);
                case 5: // a new portrait row of a known author: its ImageID, 0 where none was made
                    int added = DAL_GlbVar.ExecuteNonQuery(@"INSERT INTO OB_AuthorImage (AuthorID, Folder)
                        SELECT @AuthorID, @Folder WHERE EXISTS (SELECT 1 FROM OB_AuthorInfo WHERE AuthorID = @AuthorID)", md);
                    return DAL_GlbVar.GetDataTable("SELECT " + (added > 0 ? "last_insert_rowid()" : "0") + " AS ImageID", null);
                case 7: // one portrait
                    return DAL_GlbVar.GetDataTable("SELECT ImageID, Folder FROM OB_AuthorImage WHERE ImageID = @ImageID", md);
            }
            return base.GetDataTable(md);
        }

        public override int Delete(MD_AuthorImage md)
        {
            switch (md.CmdType)
            {
                case 3:
                    return DAL_GlbVar.ExecuteNonQuery("DELETE FROM OB_AuthorImage WHERE ImageID = @ImageID", md);
            }
            return base.Delete(md);
        }
    }
}
