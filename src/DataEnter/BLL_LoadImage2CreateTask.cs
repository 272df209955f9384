/*
 * Records image-load work through one reused model and uploads cover images to FTP.
 * MappingInPicDir must run before InsertTaskDetail because it creates the helper whose
 * CoverToProcessPath is used. BeginTask inserts the task, and InsertTaskDetail inserts one detail
 * per file and uploads the file when the insert succeeds. CommitTask zeroes PicNum on failure
 * before its final UpDate.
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
    public class BLL_LoadImage2CreateTask : BLL_OB<MD_LoadImage2CreateTask, DAL_LoadImage2CreateTask>
    {
        /// <summary>
        /// Shared by every call, so values from one file stay in the model unless the next call
        /// overwrites them.
        /// </summary>
        MD_LoadImage2CreateTask Task = new MD_LoadImage2CreateTask();

        public MD_LoadImage2CreateTask _task { get { return Task; } set { Task = value; } }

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
            Task.CmdType = (int)MD_Cmd.Insert;
            Insert(Task);
        }

        public void CommitTask(bool issuccess)
        {
            if (!issuccess)
            {
                Task.PicNum = 0;
            }

            Task.CmdType = (int)MD_Cmd.Insert;
            UpDate(Task);
        }

        public BookImageKind bookImageKind { get; set; }
        public BLL_BookImageAnalyse bll_imageAnalyse { get; set; }

        /// <summary>
        /// Mode 1 reads the last two name parts as ISBN and price, and mode 2 reads the last part
        /// as a book ID. Example: cover_1234_35.5.jpg split on _ gives ISBN 1234 and Price 35.5.
        /// Too few parts throws IndexOutOfRangeException.
        /// </summary>
        public int InsertTaskDetail(string dirsrc,string filename,string splitchar,bool iscover,int isbnpriceOrbookid)
        {

            var parts = Path.GetFileNameWithoutExtension(filename).Split(new[] { splitchar }, StringSplitOptions.RemoveEmptyEntries);

            //Image_ISBN_Price_BookID
            if (isbnpriceOrbookid == 1)
            {
                Task.ISBN = parts[parts.Length - 2];
                Task.Price = Convert.ToDouble(parts[parts.Length - 1]);
                Task.SBookID = -1;
            }
            else if (isbnpriceOrbookid == 2)
            {
                Task.SBookID = Convert.ToInt32(parts[parts.Length - 1]);
                Task.ISBN = String.Empty;
                Task.Price = -1;
            }

            Task.ServerID = 1;
            Task.IsCover = iscover;
            Task.Fn = ".jpg";
            Task.CmdType = (int)MD_Cmd.InsertInto;

          
            Insert(Task);

            // Uploads only when RetValue is 0 and BookId is positive. The file is stored under
            // SubDir as BookId plus its original extension.
            if (Task.RetValue == 0 && Task.BookId > 0)
            {
                string subdir = bll_img.CoverToProcessPath.TrimEnd('/') + "/" + Task.SubDir.ToString();

                BLL_FtpService.CreateSubDirectory(bll_img.CoverToProcessPath, Task.SubDir.ToString());

                // 上传图片

                BLL_FtpService.UploadFile(dirsrc.TrimEnd('\\') + "\\" + filename, subdir + "/" + Task.BookId.ToString() + Path.GetExtension(filename));

                // Record the image kind
                if (bll_imageAnalyse != null)
                {
                    bookImageKind = bll_imageAnalyse.AnalyseImageKind(Path.Combine(dirsrc, filename), BookImageType.Cover);

                    bll_imageAnalyse.UpdateCoverImageKind(Task.BookId, bookImageKind);
                }

                // Reset so the next call's check does not see this book's ID left over.
                Task.BookId = 0;
            }

            return Task.RetValue;
        }


    }
}
