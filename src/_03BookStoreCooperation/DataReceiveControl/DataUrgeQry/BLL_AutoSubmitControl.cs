/*
 * Copies sales data files from a configured download directory into a local folder and reads
 * scan-control flags from the data layer. LanDownLoad picks the subfolder from MD.SysFlag and
 * MD.SysDataType and copies every file named saleDate_groupID.*, replacing earlier copies.
 * StopCheckScanData and CheckIsHasStopScan run scalar queries (CmdType 8 and 9) on the model
 * passed in. ProcessClose runs CmdType 10 on MD for a sale date.
 */
using OBDAL._03BookStoreCooperation.DataReceiveControl.DataUrgeQry;
using OBModel._03BookStoreCooperation.DataReceiveControl.DataUrgeQry;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace PELTEZO._03BookStoreCooperation.DataReceiveControl.DataUrgeQry
{
    /// <summary>
    ///  功能描述:自动提交数据控制表 业务逻辑类
    /// </summary>
    public class BLL_AutoSubmitControl : BLL_OB<MD_AutoSubmitControl, DAL_AutoSubmitControl>
    {
        /// <summary>
        /// 销售数据下载路径
        /// </summary>
        private static string T8_DownloadDir = CommonLib.GlbFuncIntf.ReadCfgAsString("T8_DownloadDir");

        /// <summary>
        /// Calls func once with the three arguments and discards its result.
        /// </summary>
        public void Load<T1, T2, T3>(Func<T1, T2, T3, bool> func, T1 loacalPath, T2 saleDate, T3 groupID)
        {
            func(loacalPath, saleDate, groupID);
        }

        public string LanDownLoad(string loacalPath, int saleDate, int groupID)
        {
            string MsgText = string.Empty;
            try
            {
                // saleDate 123 and groupID 3 give the pattern "123_3.*".
                string pathMatch = saleDate + "_" + groupID + ".*";
                // The subfolder is SalesRoomData followed by SysFlag, with an S suffix when the
                // data type is not Local.
                string datasrc = "SalesRoomData" + MD.SysFlag + (MD.SysDataType == OBModel.ESysDataType.Local ? "" : "S");
                List<string> files = Directory.GetFiles(T8_DownloadDir + @"\" + datasrc, pathMatch).ToList();
                // No matching file returns a failure message instead of throwing.
                if (files.Count <= 0)
                {
                    return "下载失败,文件不存在";
                }
                foreach (var item in files)
                {
                    string fileName = System.IO.Path.GetFileName(item);
                    string tagFileName = loacalPath + @"\" + fileName;

                    if (!Directory.Exists(loacalPath))
                    {
                        Directory.CreateDirectory(loacalPath);
                    }
                    // An existing target is deleted first because File.Copy without overwrite
                    // throws when the target exists.
                    if (File.Exists(tagFileName))
                    {
                        File.Delete(tagFileName);
                    }
                    File.Copy(item, tagFileName);
                }
                MsgText = "下载成功";
            }
            catch (Exception ex)
            {
                // Any IO error becomes the returned message, so callers must check the text rather
                // than catch an exception.
                MsgText = "下载失败,详细信息:" + ex.Message;
            }
            return MsgText;
        }

        public delegate void HandleShowLoadMsg(string msg);

        public HandleShowLoadMsg DownLoadMsg;

        /// <summary>
        /// 判断是否终止扫描数据
        /// </summary>
        /// <param name="md"></param>
        /// <returns></returns>
        public bool StopCheckScanData(OBModel._03BookStoreCooperation.DataReceiveControl.DataUrgeQry.MD_AutoSubmitControl md)
        {
            md.CmdType = 8;
            object stopFlag = d.Scalar(md);
            // A null scalar or the value 0 means no stop; any other value means stop.
            if (stopFlag != null)
            {
                if (stopFlag.ToString() != "0")
                {
                    return true;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// 判断是否有终止扫描标识
        /// </summary>
        /// <param name="md"></param>
        /// <returns></returns>
        public bool CheckIsHasStopScan(OBModel._03BookStoreCooperation.DataReceiveControl.DataUrgeQry.MD_AutoSubmitControl md)
        {
            md.CmdType = 9;
            object stopCount = d.Scalar(md);
            // Same rule as StopCheckScanData with CmdType 9: a null or zero count means no stop
            // flag.
            if (stopCount != null)
            {
                if (stopCount.ToString() != "0")
                {
                    return true;
                }
                return false;
            }
            return false;
        }


        /// <summary>
        /// 扫描完成
        /// </summary>
        public bool ProcessClose(int saledate)
        {
            MD.SaleDate = saledate;
            MD.CmdType = 10;
            // Success is reported whenever the scalar is non-null.
            return Scalar() != null;
        }
    }
}
