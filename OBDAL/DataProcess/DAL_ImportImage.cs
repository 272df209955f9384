using OBModel.DataProcess;
using Entity = OBSystem2014.Core.Entity;

namespace OBDAL.DataProcess
{
    /// <summary>A book's cover uploaded again: the folder of its cover (today's for a book without one) and its record in OB_BookCoverImage.</summary>
    public class DAL_ImportImage : DAL_OB<MD_ImportImage>
    {
        public override object Scalar(MD_ImportImage md)
        {
            if (md.CmdType == Entity.CmdType.Select)
            {
                md.subDir = (int)DAL_GlbVar.Scalar(@"SELECT CAST(COALESCE((SELECT InputDate FROM OB_BookCoverImage WHERE BookID = @bookId),
                    strftime('%Y%m%d', 'now', 'localtime')) AS INT)", md);
                return md.subDir;
            }
            return base.Scalar(md);
        }

        public override int Update(MD_ImportImage md)
        {
            if (md.CmdType == Entity.CmdType.Select) // the record of the uploaded file
                return SaveCover(new { md.bookId, md.subDir, FileName = md.bookId + md.fileExt, md.CoverFlag, md.serverId });
            return base.Update(md);
        }

        /// <summary>Adds or replaces a book's cover record: BookID, SubDir (its folder), FileName, CoverFlag, ServerID.</summary>
        internal static int SaveCover(object args)
        {
            return DAL_GlbVar.ExecuteNonQuery(@"INSERT INTO OB_BookCoverImage (BookID, InputDate, FileName, CoverFlag, ServerID)
                VALUES (@BookID, @SubDir, @FileName, @CoverFlag, @ServerID) ON CONFLICT (BookID) DO UPDATE SET
                InputDate = excluded.InputDate, FileName = excluded.FileName, CoverFlag = excluded.CoverFlag, ServerID = excluded.ServerID", args);
        }
    }
}
