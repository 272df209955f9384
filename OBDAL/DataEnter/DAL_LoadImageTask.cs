using System;
using OBModel.DataEnter;
using OBDAL.DataProcess;

namespace OBDAL.DataEnter
{
    /// <summary>
    /// A task of covers uploaded by BookID (OB_LoadImageTask, OB_LoadImageTaskDetail), each cover also
    /// recorded as the book's cover, in one transaction that the caller opens and ends. The DAL keeps the
    /// task it opened.
    /// </summary>
    public class DAL_LoadImageTask : DAL_OB<MD_LoadImageTask>
    {
        private int mTaskID;

        public void BeginTran()
        {
            DAL_GlbVar.ExecuteNonQuery("BEGIN");
        }

        public void CommitTran(bool commit)
        {
            DAL_GlbVar.ExecuteNonQuery(commit ? "COMMIT" : "ROLLBACK");
        }

        public override int Insert(MD_LoadImageTask md)
        {
            switch (md.CmdType)
            {
                case (int)MD_Cmd.Insert: // the task
                    int n = DAL_GlbVar.ExecuteNonQuery("INSERT INTO OB_LoadImageTask (StartTime) VALUES (datetime('now', 'localtime'))", null);
                    mTaskID = Convert.ToInt32(DAL_GlbVar.Conn.LastInsertRowId);
                    return n;
                case (int)MD_Cmd.InsertInto: // one cover of it
                    DAL_GlbVar.ExecuteNonQuery("INSERT INTO OB_LoadImageTaskDetail (TaskID, BookID, SubDir, FileName, ServerID) VALUES (@TaskID, @BookId, @SubDir, @Fn, @ServerId)",
                        new { TaskID = mTaskID, md.BookId, md.SubDir, md.Fn, md.ServerId });
                    return DAL_ImportImage.SaveCover(new { md.BookId, md.SubDir, FileName = md.Fn, CoverFlag = 0, md.ServerId });
            }
            return base.Insert(md);
        }

        public override int Update(MD_LoadImageTask md)
        {
            if (md.CmdType == (int)MD_Cmd.Update) // the task closed with the number of its covers
                return DAL_GlbVar.ExecuteNonQuery(@"UPDATE OB_LoadImageTask SET EndTime = datetime('now', 'localtime'),
                    PicNum = (SELECT COUNT(*) FROM OB_LoadImageTaskDetail WHERE TaskID = @TaskID) WHERE TaskID = @TaskID", new { TaskID = mTaskID });
            return base.Update(md);
        }
    }
}
