/*
 * Moves collected files between local paths and a server folder that is looked up through Scalar,
 * and records each file against a task row. DataCommit totals the files and gets a task ID. It
 * stores each file under a name built from that ID, inserts a row per file and then sets the task
 * status. DownLoadFile lists those rows, rebuilds the same stored names and copies each file out
 * under a new name. Where a zipped copy exists, it is preferred and unpacked through the temp
 * directory.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using CommonLib;
using OBDAL._09AdvancedBook.Collect;
using OBModel._09AdvancedBook.Collect;

namespace PELTEZO._09AdvancedBook.Collect
{
    /// <summary>
    /// BLL_AB_FileInfo BLL层
    /// 2014/11/10 14:30:22
    /// </summary>
    public class BLL_AB_FileInfo : BLL_OB<MD_AB_FileInfo, DAL_AB_FileInfo>
    {


        /// <summary>
        /// Each read sets MD.CmdType to 3 and runs Scalar, which overwrites any command type set on
        /// MD before. The result is joined to names by plain concatenation, so it serves as a path
        /// prefix.
        /// </summary>
        public string ServerFileFolder
        {
            get
            {
                MD.CmdType = 3;
                return Scalar(MD).ToString();
            }
        }

        /// <summary>
        /// 数据提交
        /// </summary>
        /// <param name="task"></param>
        /// <param name="enume"></param>
        public void DataCommit(MD_AB_FileInfo task, IEnumerable enume)
        {
            task.FileByte = 0;
            task.FileNames = "";
            task.FileExt = "";
            task.FileNum = 0;

            IEnumerator iter = enume.GetEnumerator();


            // Both passes reuse one enumerator, so it must support Reset; enumerators from
            // yield-based iterators throw NotSupportedException here.
            iter.Reset();
            while (iter.MoveNext())
            {
                string FullFile = iter.Current.ToString();


                if (!File.Exists(FullFile))
                {
                    throw new Exception(FullFile + "文件不存在！");
                }


                task.FileByte += new FileInfo(FullFile).Length;

                // Names are joined with commas, but extensions are appended with no separator:
                // .xls then .zip gives .xls.zip.
                task.FileNames = (string.IsNullOrEmpty(task.FileNames)) ? FullFile
                    :
                    task.FileNames + "," + FullFile;


                task.FileExt = (string.IsNullOrEmpty(task.FileExt)) ? Path.GetExtension(FullFile)
                    :
                    task.FileExt + Path.GetExtension(FullFile);


                task.FileNum += 1;
            }

            // Converts bytes to megabytes with two decimals; 3145728 bytes gives 3.00(MB).
            task.FileSize = (task.FileByte / 1024.0 / 1024).ToString("F2") + "(MB)";



            task.CmdType = 1;
            task.sysId = Convert.ToInt32(GetDataTable(task).Rows[0][0]);


            if (task.sysId < 1)
            {
                throw new Exception("获取任务ID失败");
            }

            // The value 64 means no suffix and remains only when exactly one file is committed.
            // With several files, the codes start at 65 and rise by one per file, and each file
            // gets "_" plus BLL_GlbFunc.Chr of its code.
            byte letterCode = 64;

            if (task.FileNum > 1)
            {
                letterCode = 65;
            }

            string letterSuffix = "";

            iter.Reset();
            while (iter.MoveNext())
            {
                string FullFile = iter.Current.ToString();

                if (letterCode == 64)
                    letterSuffix = "";
                else
                    letterSuffix = "_" + BLL_GlbFunc.Chr(letterCode);



                string FileExt = Path.GetExtension(FullFile).Replace(".", "");

                // For example, task 120 with only a.xls gives 120.xls, which is zipped and stored
                // as 120.xls.zip; only b.rar would be stored unchanged as 120.rar.
                string SysFilePath = string.Format("{0}{1}.{2}", task.sysId, letterSuffix, FileExt);



                if (FileExt.ToLower() == "zip" || FileExt.ToLower() == "rar")
                {
                    File.Copy(FullFile, ServerFileFolder + SysFilePath, true);
                }
                else
                {

                    // An empty return copies nothing, so the existence check below fails and the
                    // task is flagged.
                    string zipFile = BLL_GlbFunc.ZipFile(FullFile, SysFilePath, delegate(string msg) { });
                    if (!string.IsNullOrEmpty(zipFile))
                    {
                        File.Copy(zipFile, ServerFileFolder + SysFilePath + ".zip", true);
                    }

                }



                if (File.Exists(ServerFileFolder + SysFilePath + ".zip") || File.Exists(ServerFileFolder + SysFilePath))
                {
                    // From here on, FileExt and FileId hold this file's values, so the final
                    // update carries the last file's values rather than the joined extensions.
                    task.FileExt = FileExt;
                    task.FileId = letterSuffix.Replace("_", "");
                    task.CmdType = 2;
                    Insert(task);
                }
                else
                {
                    // Rows inserted for earlier files remain, and the task gets status 999 and a
                    // remark before the exception propagates.
                    task.CmdType = 1;
                    task.StatusID = 999;
                    task.ProphaseRemark = "文件提交失败";
                    UpDate(task);

                    throw new Exception("文件[" + FullFile + "]提交失败");
                }


                letterCode++;
            }



            task.CmdType = 1;
            task.StatusID = 20;
            task.ProphaseRemark = "";
            UpDate(task);
        }


        /// <summary>
        /// 下载采集数据
        /// </summary>
        /// <param name="supid"></param>
        /// <param name="sysid"></param>
        /// <param name="bookdate"></param>
        /// <param name="isupstate"></param>
        /// <returns></returns>
        public int DownLoadFile(int supid, int sysid, int bookdate, bool isupstate)
        {
            // CmdType 6 with the task ID lists one row per stored file. The ServerFileFolder reads
            // below reset MD.CmdType to 3.
            MD.CmdType = 6;
            MD.sysId = sysid;
            DataTable dt = GetDataTable(MD);
            string sFileName = "";

            string tFileName = "";

            string fileId = "";

            BLL_GlbFunc.ClearTempDirectory();


            foreach (DataRow datarow in dt.Rows)
            {
                 fileId = datarow["FileID"].ToString().Trim();

                // These names mirror DataCommit. With supid 7, bookdate 5, task 120 and xls, an
                // empty FileID reads 120.xls and writes 7_5_120.xls. A FileID of X reads 120_X.xls
                // and writes 7X_5_120.xls.
                if (fileId == "")
                {
                    sFileName = string.Format("{0}.{1}", sysid, datarow["FileExt"]);

                    tFileName = string.Format("{0}_{1}_{2}.{3}", supid, bookdate, sysid, datarow["FileExt"]);
                }
                else
                {
                    sFileName = string.Format("{0}_{1}.{2}", sysid, fileId, datarow["FileExt"]);

                    tFileName = string.Format("{0}{1}_{2}_{3}.{4}", supid, fileId, bookdate, sysid, datarow["FileExt"]);
                }

                // The zipped copy is tried first; its entry is unpacked into the cleared temp
                // directory under the stored name, and from there it is copied to the target.
                if (DownLoadZipFile(ServerFileFolder + sFileName + ".zip"))
                {
                    File.Copy(BLL_GlbVar.Glb_TempFileDir + "\\" + sFileName, MD.SaveFilePathDic + tFileName, true);
                }
                else if (File.Exists(ServerFileFolder + sFileName))
                {
                    File.Copy(ServerFileFolder + sFileName, MD.SaveFilePathDic + tFileName, true);
                }


                if (!File.Exists(MD.SaveFilePathDic + tFileName))
                {
                    throw new Exception("拷贝文件["+Path.GetFileName(tFileName)+"]失败");
                }
            }


            if (isupstate)
            {
                MD.CmdType = 3;
                MD.UserID = BLL_GlbFunc.UserInfo.userID;
                UpDate(MD);
            }

            return dt.Rows.Count;
        }

        /// <summary>
        /// 下载ZIP文件
        /// </summary>
        /// <param name="zipFile"></param>
        /// <returns></returns>
        private bool DownLoadZipFile(string zipFile)
        {
            string tempzipFile = BLL_GlbVar.Glb_TempFileDir + "\\" + Path.GetFileName(zipFile);

            try
            {
                File.Copy(zipFile, tempzipFile, true);
                ZipHelper.UnZipSingleFile(tempzipFile, BLL_GlbVar.Glb_TempFileDir,
                    Path.GetFileNameWithoutExtension(tempzipFile));

                return true;
            }
            catch
            {
                // Any failure, including a missing archive, returns false, so the caller falls
                // back to the uncompressed file.
                return false;
            }
        }
    }
}
