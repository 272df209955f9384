/*
 * Submits a set of local files as one task. ExistsCommit must run first because it loads the
 * remote directory into PathCopy, which DataCommit then uses. DataCommit totals the files' sizes
 * and names, inserts the task, reads back its new sysId, and uploads each file under a name built
 * from that id, zipping any file that is not zip or rar. It records one row per uploaded file and
 * finally marks the task with status 20. The constructor loads the optional field list into
 * OBFields, and most other methods set a CmdType and issue a single insert, update or query.
 */
using System;
using System.Collections.Generic;
using System.Data;
using OBModel;
using OBDAL;
using PELTEZO.Common;
using PELTEZO.Common.BookImage;
using System.IO;

namespace PELTEZO
{
    /// <summary>
    /// 提交逻辑，使用的接口是File类接口
    /// </summary>
    public class BLL_FileCommit : BLL_OB<MD_FileCommit, DAL_FileCommit>
    {
        /// <summary>
        /// Set only by ExistsCommit. DataCommit builds every remote path from it, so ExistsCommit
        /// has to be called before DataCommit.
        /// </summary>
        private string PathCopy;
        public DataTable OBFields;
        public string OBLastFieldIds;
        /// <summary>
        /// Private model reused by GetFields and GetLastFields, and exposed through _task.
        /// </summary>
        private MD_FileCommit Task = new MD_FileCommit();
        public BLL_FileCommit()
        {
            // The field list is loaded here, so constructing this object already queries the
            // database.
            GetFields();
        }
        public MD_FileCommit _task
        {
            get { return Task; }
            set { Task = value; }
        }
        /// <summary>
        /// 从数据库中取数据
        /// </summary>
        /// <param name="task"></param>
        /// <returns></returns>
        public DataTable QryTaskInfo(MD_FileCommit task)
        {
            task.CmdType = 2;
            return GetDataTable(task);
        }

        /// <summary>
        /// 检查上架通知记录
        /// </summary>
        /// <param name="task"></param>
        /// <returns></returns>
        public int ExistsCommit(MD_FileCommit task)
        {
            task.CmdType = 1;
            // Type 1 returns the copy directory. A null or empty result stops the call before the
            // second query runs.
            object copyPath = this.Scalar(task);
            if (copyPath == null || copyPath.ToString() == "")
            {
                throw new Exception("未能获取提交数据目录!请与IT相关人员联系！");
            }
            this.PathCopy = copyPath.ToString();
            // The same model is queried again with type 2. Its scalar is converted to int, and
            // Convert.ToInt32 turns a null result into 0.
            task.CmdType = 2;
            return Convert.ToInt32(this.Scalar(task));
        }

        /// <summary>
        /// 取消上架通知
        /// </summary>
        /// <param name="task"></param>
        public void TaskCancel(MD_FileCommit task)
        {
            task.CmdType = 3;
            this.UpDate(task);
        }

        /// <summary>
        /// 本周新书未到
        /// </summary>
        /// <param name="task"></param>
        public void ThisWeekNNB(MD_FileCommit task)
        {
            task.CmdType = 4;
            this.Insert(task);
        }

        /// <summary>
        /// 录入本周新书未到描述
        /// </summary>
        /// <param name="task"></param>
        public void ThisWeekNNB_Descr(MD_FileCommit task)
        {
            task.CmdType = 5;
            this.Insert(task);
        }

        /// <summary>
        /// 取消本周新书未到记录
        /// </summary>
        /// <param name="task"></param>
        public void ThisWeekNNB_Cancel(MD_FileCommit task)
        {
            task.CmdType = 2;
            this.UpDate(task);
        }

        /// <summary>
        /// Expects at least six digits, with the week number at positions 4 and 5. On a Friday from
        /// 13:00 on, a week below 52 is advanced by adding 1, so week 30 becomes 31. Week 52 or
        /// above becomes the next year followed by 01. On any other day or hour the input is
        /// returned unchanged as an int.
        /// </summary>
        private int CalcBookDate(string bookdate)
        {
            if (DateTime.Now.DayOfWeek == DayOfWeek.Friday)
            {
                if (DateTime.Now.Hour > 12)
                {
                    if (Convert.ToInt16(bookdate.Substring(4, 2)) < 52)
                    {
                        bookdate = Convert.ToString(Convert.ToInt32(bookdate) + 1);
                    }
                    else
                    {
                        bookdate = Convert.ToString(Convert.ToInt32(bookdate.Substring(0, 4)) + 1) + "01";
                    }
                }
            }
            return Convert.ToInt32(bookdate);
        }

        /// <summary>
        /// 任务提交
        /// </summary>
        /// <param name="task"></param>
        /// <param name="enume">要提交的文件名集合</param>
        public void DataCommit(MD_FileCommit task, System.Collections.IEnumerable enume)
        {
            // The totals are reset so that the loop below accumulates from zero.
            task.fileByte = 0;
            task.fileNames = "";
            task.fileExt = "";
            task.fileNum = 0;

            System.Collections.IEnumerator ienum = enume.GetEnumerator();
            // The same enumerator is walked twice, here and again for the uploads, so both passes
            // rely on Reset.
            ienum.Reset();

            while (ienum.MoveNext())
            {
                string filename = ienum.Current.ToString();

                // A missing file stops the call before any task record is written.
                if (!File.Exists(filename))
                {
                    throw new Exception(filename + "文件不存在！");
                }

                task.fileByte += new FileInfo(filename).Length;
                task.fileNames = !String.IsNullOrEmpty(task.fileNames) ? (task.fileNames + "," + filename) : filename;
                // Extensions are concatenated without a separator, so a.pdf and b.jpg give
                // .pdf.jpg.
                task.fileExt = !String.IsNullOrEmpty(task.fileExt) ? (task.fileExt + Path.GetExtension(filename)) : Path.GetExtension(filename);
                task.fileNum += 1;
            }

            // Converts bytes to megabytes with two decimals. For example, 3145728 bytes gives
            // 3.00(MB).
            task.fileSize = (Convert.ToDouble(task.fileByte) / 1048576).ToString("F2") + "(MB)";

            task.CmdType = 1;
            if (Insert(task) < 1)
            {
                throw new Exception("保存任务数据时失败!");
            };

            // Type 3 reads back the new task's sysId, which names the remote files. A value below
            // 1 stops the call before any upload.
            task.CmdType = 3;
            task.sysId = Convert.ToInt32(Scalar(task));
            if (task.sysId < 1)
            {
                throw new Exception("获取任务号失败");
            }

            task.CmdType = 2;
            // With one file the value stays 64 and no suffix is added, so the remote name is sysId
            // plus extension, e.g. 57.pdf. With more files it starts at 65, and each file gets an
            // underscore suffix from BLL_GlbFunc.Chr of this value, which increases by one per
            // file.
            byte fileidxChar = 64;//@
            if (task.fileNum > 1)
            {
                fileidxChar = 65;//A
            }

            string fileid = "";
            ienum.Reset();
            while (ienum.MoveNext())
            {
                string localfilename = ienum.Current.ToString();

                if (fileidxChar == 64)
                    fileid = "";
                else
                    fileid = "_" + BLL_GlbFunc.Chr(fileidxChar);
                
                string ext = Path.GetExtension(localfilename).Replace(".", "");
                string remoteFile = String.Format("{0}{1}.{2}", task.sysId, fileid, ext);

                // Zip and rar files are uploaded unchanged. Any other file is zipped first and
                // uploaded with .zip added to the remote name. If ZipFile returns an empty string,
                // nothing is uploaded and the existence check below takes the failure branch.
                if (ext.ToLower() == "zip" || ext.ToLower() == "rar")
                {
                    BLL_FtpService.UploadFile(localfilename, PathCopy.TrimEnd('/') + "/" + remoteFile, 1);
                }
                else
                {
                    string zipfile = BLL_GlbFunc.ZipFile(localfilename, remoteFile, delegate(string msg) { });
                    if (!String.IsNullOrEmpty(zipfile))
                    {
                        BLL_FtpService.UploadFile(zipfile, PathCopy.TrimEnd('/') + "/" + remoteFile + ".zip", 1);
                    }
                }
                // Either name form counts as success. The per-file row is inserted with the
                // CmdType 2 that was set before the loop.
                if (BLL_FtpService.FileExists(PathCopy.TrimEnd('/') + "/" + remoteFile + ".zip", 1)
                    || BLL_FtpService.FileExists(PathCopy.TrimEnd('/') + "/" + remoteFile, 1))
                {
                    task.fileExt = ext;
                    task.fileId = fileid.Replace("_", "");
                    Insert(task);
                }
                else
                {
                    // A failed upload updates the task to status 999 with a remark and then
                    // throws, which ends the loop. Files and rows from earlier iterations are not
                    // removed here.
                    task.CmdType = 1;
                    task.statusID = 999;
                    task.prophaseRemark = "文件提交失败";
                    UpDate(task);
                    throw new Exception("文件[" + localfilename + "]提交失败");
                }

                fileidxChar++;
            }
            // Reached only after every file passed the check. The task is updated to status 20 and
            // its remark is cleared.
            task.CmdType = 1;
            task.statusID = 20;
            task.prophaseRemark = "";
            this.UpDate(task);
        }

        /// <summary>
        /// 获取最后一次上套装/分色上架通知单字段的列可见性信息
        /// </summary>
        /// <param name="id"></param>
        /// <param name="modify">true='修改上架通知字段选项',false='录入上架通知字段选项'</param>
        public void GetLastFields(int id, bool modify)
        {
            // The entry path keys the query by supId with type 5, and the modify path keys it by
            // sysId with type 6. Both store the scalar's text in OBLastFieldIds, so a non-null
            // scalar is expected.
            if (!modify)
            {
                Task.CmdType = 5;
                Task.supId = id;
                OBLastFieldIds = Scalar(Task).ToString();
            }
            else
            {
                Task.CmdType = 6;
                Task.sysId = id;
                OBLastFieldIds = Scalar(Task).ToString();
            }
        }

        /// <summary>
        /// 获取上架通知可选字段
        /// </summary>
        private void GetFields()
        {
            Task.CmdType = 1;
            // Selects fields with IsShow 1, the lowest bit of IsOption set and a FieldStyle
            // containing 0, ordered by Field_Sort.
            Task.sqlCondition = " AND IsShow = 1 AND IsOption & 1 = 1 AND FieldStyle like '%0%' order by Field_Sort";
            OBFields = BLL_GlbFunc.GetTable(Task);
        }
    }
}
