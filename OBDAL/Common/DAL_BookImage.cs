using System;
using System.Data;
using OBModel.Common;

namespace OBDAL.Common
{
    /// <summary>
    /// A book's images: the cover (OB_BookCoverImage), gallery images and illustrations (OB_BookImage,
    /// ImageType 1 / 2, named by ImageID), the copyright page (OB_BookCopyright) and the seven image
    /// folders (OB_BookImagePath).
    /// </summary>
    public class DAL_BookImage : DAL_OB<MD_BookImage>
    {
        public override DataSet GetDataSet(MD_BookImage md)
        {
            switch (md.CmdType)
            {
                case 15: // the seven folders, one table each, in the order the BLL reads them
                    string sql = "";
                    foreach (string name in new[] { "CoverToProcess", "CoverToShow", "ImageToProcess", "ImageToShow", "CopyrightToProcess", "CopyrightToShow", "WaitToEnterCover" })
                        sql += "SELECT PathValue FROM OB_BookImagePath WHERE PathName = '" + name + "';\n";
                    return DAL_GlbVar.GetDataSet(sql, null);
            }
            return base.GetDataSet(md);
        }

        public override DataTable GetDataTable(MD_BookImage md)
        {
            switch (md.CmdType)
            {
                case 1: // gallery images of the book
                    return DAL_GlbVar.GetDataTable("SELECT ImageID, Folder, ImageFlag FROM OB_BookImage WHERE BookID = @BookID AND ImageType = 1 ORDER BY ImageID", md);
                case 2: // the book's cover
                    return DAL_GlbVar.GetDataTable("SELECT InputDate, FileName, CoverFlag FROM OB_BookCoverImage WHERE BookID = @BookID", md);
                case 3: // one gallery image or illustration
                    return DAL_GlbVar.GetDataTable("SELECT Folder, ImageID FROM OB_BookImage WHERE ImageID = @ImageID", md);
                case 4: // the book's copyright page
                    return DAL_GlbVar.GetDataTable("SELECT Folder, ImageName, ImageFlag FROM OB_BookCopyright WHERE BookID = @BookID", md);
                case 5: // illustrations of the book
                    return DAL_GlbVar.GetDataTable("SELECT ImageID, Folder, ImageFlag FROM OB_BookImage WHERE BookID = @BookID AND ImageType = 2 ORDER BY ImageID", md);
            }
            return base.GetDataTable(md);
        }

        /// <summary>Command 7 gives back the new ImageID (also set on the model); the others the rows added.</summary>
        public override int Insert(MD_BookImage md)
        {
            switch (md.CmdType)
            {
                case 6: // cover, stored as <BookID>.jpg in the folder
                    return DAL_GlbVar.ExecuteNonQuery("INSERT INTO OB_BookCoverImage (BookID, InputDate, FileName, CoverFlag) VALUES (@BookID, @Folder, @BookID || '.jpg', @ImageFlag)", md);
                case 7: // gallery image or illustration
                    DAL_GlbVar.ExecuteNonQuery("INSERT INTO OB_BookImage (BookID, ImageType, Folder, ImageFlag) VALUES (@BookID, @ImageType, @Folder, @ImageFlag)", md);
                    md.ImageID = Convert.ToInt32(DAL_GlbVar.Conn.LastInsertRowId);
                    return md.ImageID;
                case 9: // copyright page, stored as <BookID>.jpg in the folder
                    return DAL_GlbVar.ExecuteNonQuery("INSERT INTO OB_BookCopyright (BookID, Folder, ImageName, ImageFlag) VALUES (@BookID, @Folder, @BookID || '.jpg', @ImageFlag)", md);
            }
            return base.Insert(md);
        }

        public override int Delete(MD_BookImage md)
        {
            switch (md.CmdType)
            {
                case 10:
                    return DAL_GlbVar.ExecuteNonQuery("DELETE FROM OB_BookCoverImage WHERE BookID = @BookID", md);
                case 13:
                    return DAL_GlbVar.ExecuteNonQuery("DELETE FROM OB_BookCopyright WHERE BookID = @BookID", md);
                case 14:
                    return DAL_GlbVar.ExecuteNonQuery("DELETE FROM OB_BookImage WHERE ImageID = @ImageID", md);
            }
            return base.Delete(md);
        }

        public override int Update(MD_BookImage md)
        {
            if (md.CmdType == OBSystem2014.Core.Enum.MD_CmdType.CMD_BookImageKind)
                return md.ImageType == 0
                    ? DAL_GlbVar.ExecuteNonQuery("UPDATE OB_BookCoverImage SET ImageKind = @ImageKind WHERE BookID = @BookID", md)
                    : DAL_GlbVar.ExecuteNonQuery("UPDATE OB_BookImage SET ImageKind = @ImageKind WHERE ImageID = @ImageID", md);
            return base.Update(md);
        }
    }
}
