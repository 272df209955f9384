/*
 * Imports book image files from a local folder and groups the affected books into tasks.
 * SearchFiles lists candidate images and takes a book ID from each name. ImportImage uploads one
 * file; on the first file for a book it can delete that book's existing images of the same kind,
 * and for one kind it checks whether an image already exists. CreateTask then writes task records
 * for the collected books and empties the BookIDs list that links these calls.
 */
using System;
using System.IO;
using OBModel.DataEnter;
using OBModel.Image;
using PELTEZO.Common.BookImage;
using OBDAL.DataEnter;
using CommonLib;
using System.Collections.Generic;
using OBModel;
using System.Text.RegularExpressions;

namespace PELTEZO.DataEnter
{
    public class BLL_ImportBookImages : BLL_OB<MD_ImportBookImages, DAL_ImportBookImages>
    {
        BLL_BookImage bllImage;

        /// <summary>
        /// Holds books with at least one successful upload since the last CreateTask. Membership
        /// skips the delete and existence check for later files of the same book, so an override
        /// removes old images once and not the ones just uploaded.
        /// </summary>
        List<int> BookIDs = new List<int>();

        public BLL_ImportBookImages() {
            bllImage = new BLL_BookImage();
        }

        public bool ImportImage(int BookID, string file, BookImageType imageType,bool isOverride,out string errMsg) {
            errMsg = "";

            try
            {

                if (!File.Exists(file))
                {
                    errMsg = "文件不存在！";
                    return false;
                }


                MD.ImageType = imageType == BookImageType.MultImage ? (int)BookHasImageType.图片 :
                                imageType == BookImageType.Illustration ? (int)BookHasImageType.Illustration : (int)BookHasImageType.Copyright;


                MD.BookID = BookID;

                if (!BookIDs.Contains(BookID))
                {

                    if (isOverride)
                    {
                        if (MD.ImageType == (int)BookHasImageType.图片)
                        {
                            bllImage.DeleteBookMultImageByBookID(BookID);
                        }
                        else if (MD.ImageType == (int)BookHasImageType.Illustration)
                        {
                            bllImage.DeleteIllustrationByBookID(BookID);
                        }
                        else if (MD.ImageType == (int)BookHasImageType.Copyright)
                        {
                            bllImage.DeleteCopyrightImage(BookID);
                        }
                    }

                    if (MD.ImageType == Convert.ToInt32(BookImageType.Copyright))
                    {
                        MD.CmdType = (int)MD_Cmd.SelectBy;
                        if (Convert.ToInt32(Scalar(MD)) > 0)
                        {
                            errMsg = (MD.ImageType == (int)BookHasImageType.图片 ? "多主图" : MD.ImageType == (int)BookHasImageType.Illustration ? "内页插图" : "版权页图") + "已存在！";
                            return false;
                        }
                    }
                }

                bool success = false;

                if (MD.ImageType == (int)BookHasImageType.图片 || MD.ImageType == (int)BookHasImageType.Illustration)
                {
                    success = bllImage.UploadBookImage(BookID, file, 0, imageType, out errMsg);
                }
                else
                {
                    success = bllImage.UploadCopyrightImage(BookID, file, 0, out errMsg);
                }

                // Added only on success, so after a failed first file the next file of that book
                // repeats the delete and check.
                if (success && !BookIDs.Contains(BookID))
                {
                    BookIDs.Add(BookID);
                }

                return success;

            }
            catch (Exception ex)
            {
                errMsg = ex.Message;
                return false;
            }
        
        }

        /// <summary>
        /// Does nothing when no book was collected. The first Insert starts a task, each book is
        /// added with InsertInto, and a new task starts once TaskCapacity books are in the current
        /// one and more remain. Example: 5 books with capacity 2 give tasks of 2, 2 and 1, and the
        /// bookCount test prevents an empty trailing task.
        /// </summary>
        public void CreateTask(int SupID, int TaskCapacity, int StatusID) {

            if (BookIDs.Count <= 0) return;

            MD.supId = SupID;
            MD.StatusID = StatusID;

            MD.CmdType = (int)MD_Cmd.Insert;

            Insert(MD);

            int bookCount = 0;
            int taskBookCount = 0;

            foreach (int BookID in BookIDs)
            {
                bookCount++;
                taskBookCount++;

                MD.BookID = BookID;
                MD.CmdType = (int)MD_Cmd.InsertInto;

                Insert(MD);

                if (taskBookCount >= TaskCapacity && bookCount < BookIDs.Count) //生成下一个任务
                {
                    taskBookCount = 0;
                    MD.CmdType = (int)MD_Cmd.Insert;
                    Insert(MD);
                }
            }

            // Cleared only after all inserts, so an exception leaves the list intact.
            BookIDs.Clear();

        }


        public System.Data.DataTable SearchFiles(string dir) {

            System.Data.DataTable dt = new System.Data.DataTable();
            dt.Columns.Add("BookID", typeof(int));
            dt.Columns.Add("FileName", typeof(string));
            dt.Columns.Add("FullFileName", typeof(string));
            dt.Columns.Add("Result", typeof(string));

            DirectoryInfo di = new DirectoryInfo(dir);
            // Example: cover_12345_1.jpg passes the pattern and extension filter, and the regex
            // takes 12345 as BookID. With several groups the first pair wins, so a_7_8_9.png gives
            // 7. A digit run beyond Int32 range throws and ends the scan.
            foreach (System.IO.FileInfo file in di.GetFiles("*_*_*.*")) {

                if (!file.Extension.ToLower().EndsWith("jpg") && !file.Extension.ToLower().EndsWith("bmp") && !file.Extension.ToLower().EndsWith("png") && !file.Extension.ToLower().EndsWith("jpeg")) continue;
                Regex reg = new Regex(@"_(\d+)_\d+.", RegexOptions.Singleline);
                Match match = reg.Match(file.Name);
                if (!match.Success) continue;
                int BookID = Convert.ToInt32(match.Groups[1].Value);

                System.Data.DataRow row = dt.NewRow();
                row["BookID"] = BookID;
                row["FileName"] = file.Name;
                row["FullFileName"] = file.FullName;
                row["Result"] = "";

                dt.Rows.Add(row);

            }

            System.GC.Collect();

            return dt;

        }

    }

}
