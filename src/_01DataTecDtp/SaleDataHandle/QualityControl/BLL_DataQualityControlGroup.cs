/*
 * Downloads a sales-room group's files from FTP into a local folder and can convert text,
 * spreadsheet, CSV and DBF files into .mdb files. DownloadGroupFile reads the file list with
 * command type 1 and builds each local name. DownLoadZipFile fetches and unzips each archive, the
 * extracted file is renamed, and ChangeToMdbFile converts it when ChangeToMdb is set. The first
 * failed row stops the loop, and only a fully successful run writes the download log and updates
 * the group status. CheckNeedChangeToMdb reads the same list and reports extensions that do not
 * end in "db". Errors and progress go to the optional ShowErrorMsgBox and ShowProgressMsg
 * delegates.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using CommonApi;
using CommonLib;
using CommonLib.StructuredDataFileParser;
using CommonLib.StructuredDataFileParser.CORE;
using CommonLib.StructuredDataFileParser.SELECTOR;
using Newtonsoft.Json;
using PELTEZO.Common;
using OBDAL._01DataTecDtp.SaleDataHandle.QualityControl;
using OBDAL.Common;
using OBModel;
using OBModel._01DataTecDtp.SaleDataHandle.QualityControl;

namespace PELTEZO._01DataTecDtp.SaleDataHandle.QualityControl
{
    public class BLL_DataQualityControlGroup : BLL_OB<MD_DataQualityControlGroup, DAL_DataQualityControlGroup>
    {
        /// <summary>
        /// Gets a title and a detail text. When it is null, errors show only in the return values.
        /// </summary>
        public Action<string, string> ShowErrorMsgBox { get; set; }
        public Action<string> ShowProgressMsg { get; set; }
        /// <summary>
        /// When true, DownloadGroupFile converts each downloaded file, and a failed conversion
        /// fails the whole download.
        /// </summary>
        public bool ChangeToMdb { get; set; }
        /// <summary>
        /// 检查下载的任务中是否存在非标准数据库文件的情况
        /// </summary>
        public bool CheckNeedChangeToMdb(out string ext)
        {
            // Example: rows with txt, xls, txt and mdb give ext "txt,xls" and true. Both "mdb" and
            // "db" pass the test because only the ending is checked.
            bool ret = false;    

            ext = "";
            MD.CmdType = 1;

            foreach (DataRow row in this.GetDataTable(MD).Rows)
            {
                if (!(row["FileExt"].ToString().Trim().ToLower().EndsWith("db")))
                {
                    if(ext.IndexOf(row["FileExt"].ToString().Trim() + ",")<0 )
                        ext += row["FileExt"].ToString().Trim() + ",";
                    ret = true;
                }
            }

            ext = ext.TrimEnd(',');

            return ret;
        }

        /// <summary>
        /// 下载站点数据至本地目录
        /// </summary>
        public bool DownloadGroupFile(string tgtDir)
        {
            // A missing folder is created and an existing one is emptied, so earlier files in it
            // are removed.
            if (!Directory.Exists(tgtDir))
            {
                Directory.CreateDirectory(tgtDir);
            }
            else
            {
                BLL_GlbFunc.ClearDirectory(new DirectoryInfo(tgtDir));
            }

            //下载文件到本地
            bool ret = true;
          
            // For 图书 the suffix is SysFlag alone and the FTP folder is the normal one. Other data
            // types add "S" and use the on-sale folder.
            string sysType = (this.MD.SysDataType == ESysDataType.图书 ? this.MD.SysFlag : this.MD.SysFlag + "S");
            string ftpPath = (this.MD.SysDataType == ESysDataType.图书 ? BLL_GlbVar.Glb_FileDir_Ftp : BLL_GlbVar.Glb_FileDirOnSale_Ftp);
            MD.CmdType = 1;
            foreach (DataRow row in this.GetDataTable(MD).Rows)
            {
                string localFile = "";

                if (this.MD.SysFlag == "M")
                {
                    localFile = Path.Combine(tgtDir, MD.GroupID + "_" +  MD.SaleDate + "_" + row["SalesRoomID"].ToString() + "_" + row["FileID"].ToString() + "_" + sysType.Replace("WS", "MS") + "." + row["FileExt"].ToString());
                }
                else
                {
                    // Example: group 12, SaleDate 7, sales room 3, file 1, flag W, 重印, extension
                    // xls gives "12_7_3_1_WS.xls".
                    localFile = Path.Combine(tgtDir, MD.GroupID + "_" +  MD.SaleDate + "_" + row["SalesRoomID"].ToString() + "_" + row["FileID"].ToString() + "_" + sysType + "." + row["FileExt"].ToString());
                }

                // The remote archive is "G_{sysId}_{room}_{file}.{ext}.zip", and it unpacks to
                // FileName in tgtDir.
                string FileName = "G_" + this.MD.sysId.ToString() + "_" + row["SalesRoomID"].ToString() + "_" + row["FileID"].ToString() + "." + row["FileExt"].ToString();
                string ftpFileZip = ftpPath.TrimEnd("/") + "/" + FileName + ".zip";

                try
                {
                    // A missing file only sets ret to false. The download is still tried, and the
                    // loop stops after this row.
                    if (!BLL_FtpService.FileExists(ftpFileZip, 2))
                    {
                        if (ShowErrorMsgBox != null)
                            ShowErrorMsgBox("文件不存在!", ftpFileZip);
                        ret = false;
                    }

                    //先删除本地文件
                    if (File.Exists(localFile))
                        File.Delete(localFile);

                    // File.Move throws when the destination exists, which is why an existing local
                    // file is deleted just before this.
                    if (DownLoadZipFile(ftpFileZip, tgtDir))
                    {
                        File.Move(Path.Combine(tgtDir, FileName), localFile);
                    }
                    else
                    {
                        if (ShowErrorMsgBox != null)
                            ShowErrorMsgBox("文件下载或解压失败!", localFile);
                        ret = false;
                    }

                    // Runs even when the download of this row failed. Types that are not converted
                    // return true here.
                    if (ChangeToMdb)
                        if (!ChangeToMdbFile(localFile))
                            ret = false;
                }
                catch (Exception ex)
                {
                    if (ShowErrorMsgBox != null)
                        ShowErrorMsgBox("文件 " + localFile + " 下载失败!", ex.Message);
                    ret = false;
                }

                // Stops at the first failed row. Files already downloaded stay in tgtDir, and no
                // log or status is written.
                if (!ret)
                    break;
            }

            //更新站点任务信息
            if (ret)
            {
                //记录任务下载时间
                MD.CmdType = 1;
                // Writes the log row with command type 1, then sets StatusID 100 with update
                // command types 1 and 2.
                MD.WriteLogContent = "任务下载";
                this.Insert();

                //修改CS_SalesRoomGroup表的状态
                MD.StatusID = 100;
                MD.CmdType = 1;
                this.UpDate(this.MD);
                MD.CmdType = 2;
                this.UpDate(this.MD);//已下载的站点任务默认都是有效的
            }

            return ret;
        }

        /// <summary>
        /// 下载zip文件到本地，并解压层txt和mdb文件
        /// </summary>
        bool DownLoadZipFile(string zipFile, string tgtDir)
        {
            // Example: "G_5_3_1.xls.zip" is saved under that name and unpacked as "G_5_3_1.xls".
            // Any exception returns false, and deleting the zip is best effort.
            string localFile = Path.Combine(tgtDir, Path.GetFileName(zipFile));
            try
            {
                if (ShowProgressMsg != null)
                    ShowProgressMsg(string.Format("正在下载文件[{0}]", zipFile));
                BLL_FtpService.DownloadFile(zipFile, localFile, 2);

                if (ShowProgressMsg != null)
                    ShowProgressMsg(string.Format("正在解压文件[{0}]", localFile));
                ZipHelper.UnZipSingleFile(localFile, tgtDir, Path.GetFileNameWithoutExtension(localFile));

                if (File.Exists(localFile))
                {
                    try
                    {
                        File.Delete(localFile);
                    }
                    catch
                    { 
                    }
                    
                }


                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 转换文件格式  新加转excel文件时判断文件类型
        /// </summary>
        public bool ChangeToMdbFile(string srcFile)
        {
            string ext = Path.GetExtension(srcFile).TrimStart('.').ToLower();

            // Any other extension needs no conversion and counts as success.
            if (ext != "txt" && ext != "xls" && ext != "xlsx" && ext != "csv" && ext!="dbf")
                return true;

            if (ShowProgressMsg!=null)
                ShowProgressMsg(string.Format("正在转换成mdb文件[{0}]", srcFile));

            bool IsOver = false;
            string dir = Path.GetDirectoryName(srcFile);
            string filename = Path.GetFileNameWithoutExtension(srcFile);

            try
            {
                //读取数据文件 
                IFileReader fr = ReaderSelector.SelectReader(srcFile);
                fr.CheckFieldValid = BLL_GlbFunc.CheckHaveFieldNameRow;
                // Reads the field names of the first sheet or table; an empty list stops the run
                // before any .mdb is created.
                List<string> listHeader = fr.GetFieldList(0);

                if (listHeader == null || listHeader.Count == 0)
                {
                    if (ShowErrorMsgBox != null)
                        ShowErrorMsgBox("获取字段信息失败！", srcFile);
                    return false;
                }

                // Removes an old .mdb so the writer starts a new file.
                if (File.Exists(Path.Combine(dir, filename + ".mdb")))
                    DeleteFile(Path.Combine(dir, filename + ".mdb"));

                // Each callback writes the received table into "mytable" of filename.mdb in dir.
                // IsOver keeps the flag from the last call.
                fr.ReadData(0, new HandlerGetDataCallBack((dtRet, isOver) =>
                {
                    //根据扩展名判断由哪种写入器输入数据
                    IFileWriter fw = WriterSelector.SelectWriter("mdb");
                    if (!System.IO.Directory.Exists(dir)) System.IO.Directory.CreateDirectory(dir);

                    fw.WriteFile("mytable", filename, dtRet, dir);
                    IsOver = isOver;

                    return; 
                }));
            }
            catch (Exception ex)
            {
                if(ShowErrorMsgBox != null)
                    ShowErrorMsgBox("转换过程中出现故障，已中断!", srcFile + "\r\n" + ex.Message);
                return false;
            }
            finally
            {
                // Runs on every exit from the try block, including the early return.
                GC.Collect();
            }

            // If the reader never signalled completion, the partial .mdb is deleted and false is
            // returned.
            if (!IsOver && File.Exists(Path.Combine(dir, filename + ".mdb")))
                DeleteFile(Path.Combine(dir, filename + ".mdb"));

            return IsOver;
        }

        /// <summary>
        /// Swallows every exception, so a locked file stays in place without stopping the caller.
        /// </summary>
        void DeleteFile(string file)
        {
            try
            {
                System.IO.File.Delete(file);
            }
            catch
            { 
            }
        }
    }


}
