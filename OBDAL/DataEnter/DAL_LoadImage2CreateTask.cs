using System;
using OBModel.DataEnter;
using OBDAL.DataProcess;

namespace OBDAL.DataEnter
{
    /// <summary>
    /// A task of covers matched to books (OB_LoadImageTask, OB_LoadImageTaskDetail): by BookID, or by ISBN and
    /// price, where a book is made when none has them. The DAL keeps the task it opened and counts its covers.
    /// </summary>
    public class DAL_LoadImage2CreateTask : DAL_OB<MD_LoadImage2CreateTask>
    {
        private int mTaskID;

        public override int Insert(MD_LoadImage2CreateTask md)
        {
            switch (md.CmdType)
            {
                case (int)MD_Cmd.Insert: // the task
                    int n = DAL_GlbVar.ExecuteNonQuery("INSERT INTO OB_LoadImageTask (StartTime) VALUES (datetime('now', 'localtime'))", null);
                    mTaskID = Convert.ToInt32(DAL_GlbVar.Conn.LastInsertRowId);
                    md.PicNum = 0;
                    return n;
                case (int)MD_Cmd.InsertInto: // one cover: RetValue, BookId and SubDir
                    md.SubDir = int.Parse(DateTime.Now.ToString("yyyyMMdd"));
                    object book = md.SBookID >= 0
                        ? DAL_GlbVar.Scalar("SELECT BookID FROM OB_BookInfo WHERE BookID = @SBookID", md)
                        : DAL_GlbVar.Scalar("SELECT MIN(BookID) FROM OB_BookInfo WHERE ISBN = @ISBN AND Price = @Price", md);
                    if (book == null && md.SBookID < 0)
                    {
                        DAL_GlbVar.ExecuteNonQuery("INSERT INTO OB_BookInfo (ISBN, Price) VALUES (@ISBN, @Price)", md);
                        book = Convert.ToInt32(DAL_GlbVar.Conn.LastInsertRowId);
                    }
                    md.BookId = book == null ? 0 : (int)book;
                    md.RetValue = book == null ? 1
                        : !md.IsCover && DAL_GlbVar.Scalar("SELECT BookID FROM OB_BookCoverImage WHERE BookID = @BookId", md) != null ? 2 : 0;
                    if (md.RetValue != 0)
                        return 0;
                    DAL_GlbVar.ExecuteNonQuery("INSERT INTO OB_LoadImageTaskDetail (TaskID, BookID, SubDir, FileName, ServerID) VALUES (@TaskID, @BookId, @SubDir, @FileName, @ServerID)",
                        new { TaskID = mTaskID, md.BookId, md.SubDir, FileName = md.BookId + md.Fn, md.ServerID });
                    md.PicNum++;
                    return DAL_ImportImage.SaveCover(new { md.BookId, md.SubDir, FileName = md.BookId + md.Fn, CoverFlag = 0, md.ServerID });
            }
            return base.Insert(md);
        }

        public override int Update(MD_LoadImage2CreateTask md)
        {
            if (md.CmdType == (int)MD_Cmd.Insert) // the task closed with the number of its covers (0 when it failed)
                return DAL_GlbVar.ExecuteNonQuery("UPDATE OB_LoadImageTask SET EndTime = datetime('now', 'localtime'), PicNum = @PicNum WHERE TaskID = @TaskID",
                    new { TaskID = mTaskID, md.PicNum });
            return base.Update(md);
        }
    }
}
