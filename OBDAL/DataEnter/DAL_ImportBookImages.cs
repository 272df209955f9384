using System;
using OBModel.DataEnter;

namespace OBDAL.DataEnter
{
    /// <summary>
    /// Imported gallery images, illustrations and copyright pages, and their audit tasks (OB_BookImageTask,
    /// OB_BookImageTaskDetail). The DAL keeps the task it opened last.
    /// </summary>
    public class DAL_ImportBookImages : DAL_OB<MD_ImportBookImages>
    {
        private int mTaskID;

        public override object Scalar(MD_ImportBookImages md)
        {
            if (md.CmdType == (int)MD_Cmd.SelectBy) // the book's images of the kind (3: copyright page)
                return DAL_GlbVar.Scalar(md.ImageType == 3 ? "SELECT COUNT(*) FROM OB_BookCopyright WHERE BookID = @BookID"
                    : "SELECT COUNT(*) FROM OB_BookImage WHERE BookID = @BookID AND ImageType = @ImageType", md);
            return base.Scalar(md);
        }

        public override int Insert(MD_ImportBookImages md)
        {
            switch (md.CmdType)
            {
                case (int)MD_Cmd.Insert: // a task
                    int n = DAL_GlbVar.ExecuteNonQuery("INSERT INTO OB_BookImageTask (SupID, StatusID, ImageType, CreateTime) VALUES (@supId, @StatusID, @ImageType, datetime('now', 'localtime'))", md);
                    mTaskID = Convert.ToInt32(DAL_GlbVar.Conn.LastInsertRowId);
                    return n;
                case (int)MD_Cmd.InsertInto: // a book of it
                    return DAL_GlbVar.ExecuteNonQuery("INSERT INTO OB_BookImageTaskDetail (TaskID, BookID) VALUES (@TaskID, @BookID)", new { TaskID = mTaskID, md.BookID });
            }
            return base.Insert(md);
        }
    }
}
