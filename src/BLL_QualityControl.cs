/*
 * Downloads the task files recorded for a package, group and sale date from FTP, falling back to a
 * zipped copy that is unzipped through the temp directory.
 */
using System;
using OBModel;
using OBDAL;
using System.Data;
using System.IO;
using CommonLib;
using PELTEZO.Common;

namespace PELTEZO
{
    public class BLL_QualityControl : BLL_OB<MD_QualityControl, DAL_QualityControl>
    {
        /// <summary>
        /// 下载作业指导书
        /// </summary>
        /// <param name="SalesRoomID"></param>
        /// <param name="SalesRoomGroupID"></param>
        /// <param name="SaleDate"></param>
        /// <param name="tgtFile"></param>
        public bool DownLoadTaskFile(int SalesRoomID, int SalesRoomGroupID, int SaleDate, string tgtFile)
        {
            MD.SaleRoomID = SalesRoomID.ToString();
            MD.SalesRoomGroupID = SalesRoomGroupID.ToString();
            MD.SaleDate = SaleDate.ToString();
            MD.CmdType = 21;
            DataTable dt = GetDataTable(MD);

            // Sales data uses the sales FTP folder; any other data type uses the on-sale folder.
            string fnPath = MD.SysDataType == ESysDataType.销售数据 ? BLL_GlbVar.Glb_FileDir_Ftp : BLL_GlbVar.Glb_FileDirOnSale_Ftp;
            bool ok = true;
            foreach (DataRow dr in dt.Rows)
            {
                // Rows for package 0 belong to every package, so only those and the requested
                // package's rows are downloaded.
                if (dr["SalesRoomID"].ToString() != "0" && dr["SalesRoomID"].ToString()!=MD.SaleRoomID)
                    continue;

                string tgtfn = tgtFile + "_" + dr["SourceFileName"].ToString();

                // Remote names follow G_sysID_package_fileID.ext, e.g. G_12_3_005.db; the local
                // copy is tgtFile, an underscore and the source name.
                string FtpFileName = string.Format("{0}/G_{1}_{2}_{3}.{4}", fnPath.TrimEnd(new char[] { '/' }), dr["SysID"].ToString(), dr["SalesRoomID"].ToString(), dr["FileID"].ToString(), dr["FileExt"].ToString());
               
                if (BLL_FtpService.FileExists(FtpFileName, 2))
                {
                    //若copy 两个同名的文件，则覆盖
                    BLL_FtpService.DownloadFile(FtpFileName, tgtfn, 2);
                }
                else
                {
                    //是否已压缩
                    BLL_GlbFunc.ClearTempDirectory();

                    // Falls back to name.zip, the form ZipAndSubmitFile in BLL_DataUrgeQry
                    // uploads; the unzipped file is copied out and the temp directory cleared.
                    string zipName = FtpFileName + ".zip";
                    if (BLL_FtpService.FileExists(zipName, 2))
                    {
                        if (DownLoadZipFile(zipName))
                        {
                            FtpFileName = BLL_GlbVar.Glb_TempFileDir + "\\" + Path.GetFileNameWithoutExtension(zipName);
                            System.IO.File.Copy(FtpFileName, tgtfn, true);
                        }
                        else ok = false;
                    }
                    else ok = false;
                    BLL_GlbFunc.ClearTempDirectory();
                }
            }
            // False when a file was found neither plain nor zipped, or its zip failed.
            return ok;
        }

        private bool DownLoadZipFile(string zipFile)
        {
            // Downloads into the temp directory and unzips there, passing the zip's name without
            // .zip; any exception gives false.
            string tgtFile = BLL_GlbVar.Glb_TempFileDir + "\\" + Path.GetFileName(zipFile);
            try
            {
                BLL_FtpService.DownloadFile(zipFile, tgtFile, 2);
                ZipHelper.UnZipSingleFile(tgtFile, BLL_GlbVar.Glb_TempFileDir, Path.GetFileNameWithoutExtension(tgtFile));
                return true;
            }
            catch
            {
                return false;
            }
        }

    }
}
