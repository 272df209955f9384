/*
 * Loads cover images named by book ID into a task and uploads them to FTP. BeginTask calls
 * d.BeginTran before inserting the task. InsertTaskDetail inserts a detail row and uploads the
 * file for each image. CommitTask updates the task only on success, then passes the outcome to
 * d.CommitTran. MappingInPicDir must run before InsertTaskDetail.
 */
using System;
using OBModel.DataEnter;
using OBDAL.DataEnter;
using CommonLib;
using PELTEZO.Common;
using OBModel.CtlPanel;
using System.IO;
using PELTEZO.Common.BookImage;

namespace PELTEZO.DataEnter
{
    public class BLL_LoadImageTask : BLL_OB<MD_LoadImageTask, DAL_LoadImageTask>
    {
        MD_LoadImageTask Task = new MD_LoadImageTask();

        public MD_LoadImageTask _task { get { return Task; } set { Task = value; } }

        private BLL_BookImage bll_img = null;

        public void MappingInPicDir()
        {
            bll_img = new BLL_BookImage();
            if (string.IsNullOrEmpty(bll_img.CoverToProcessPath))
            {
                throw new Exception("缺少路径配置！");
            }
        }

        public void BeginTask()
        {
            d.BeginTran();
            Task.CmdType = (int)MD_Cmd.Insert;
            Insert(Task);
        }

        public void CommitTask(bool issuccess)
        {
            if (issuccess)
            {
                Task.CmdType = (int)MD_Cmd.Update;
                UpDate(Task);
            }

            d.CommitTran(issuccess);

        }

        public void InsertTaskDetail(string dirsrc, string filename)
        {
            Task.CmdType = (int)MD_Cmd.InsertInto;
            // Files go into a subdirectory named from today's date as GetDateFmtInt formats it.
            Task.SubDir = (GlbFuncIntf.GetDateFmtInt(DateTime.Now));
            Task.Fn = filename;
            // The whole name without its extension must be a number, so 12345.jpg gives BookId
            // 12345. Anything else throws FormatException before any insert or upload.
            Task.BookId = Convert.ToInt32(Path.GetFileNameWithoutExtension(filename));
            Task.ServerId = 1;

            Insert(Task);

            string subdir = bll_img.CoverToProcessPath.TrimEnd('/') + "/" + Task.SubDir.ToString();

            BLL_FtpService.CreateSubDirectory(bll_img.CoverToProcessPath, Task.SubDir.ToString());

            // 上传图片

            BLL_FtpService.UploadFile(dirsrc.TrimEnd('\\') + "\\" + filename, subdir + "/" + Path.GetFileName(filename));

        }
    }
}
