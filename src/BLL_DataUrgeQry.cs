/*
 * Validates which data packages a set of selected files belongs to, records per-package file and
 * record-count details, then zips the files, uploads them by FTP and records the submission. The
 * public CheckSalesRoom must run first on the same instance, because it fills SalesRoomID_Count,
 * DicFileName_SalesRoomID and MD.SalesRoomIDs, which InsertIntoFileInfo and ZipAndSubmitFile read
 * later. For a group submit it loads the package table, then matches packages either by file name
 * or by a field value read from MDB or DB files, depending on the first row's TypeID. User
 * decisions come back through the check delegate, and a true return lets a step go on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OBModel;
using OBDAL;
using System.Data;
using CommonLib;
using CommonLib.StructuredDataFileParser.CORE;
using PELTEZO.Common;
using System.IO;
using CommonLib.StructuredDataFileParser.SELECTOR;
using PELTEZO._01DataTecDtp.SaleDataHandle.PreImport.Reader;
using CommonLib.StructuredDataFileParser.READER;

namespace PELTEZO
{
    /// <summary>
    /// MD is shared request state: each data call here is preceded by setting MD.CmdType and the
    /// fields that step needs, and values left behind, such as SalesRoomID, SaleDate or
    /// IsGroupSubmit, stay set for whatever runs next, so the order of assignments before each call
    /// matters.
    /// </summary>
    public class BLL_DataUrgeQry : BLL_OB<MD_DataUrgeQry, DAL_DataUrgeQry>
    {
        /// <summary>
        /// Package ID to record count, taken from the _numN part of file names or, for
        /// field-grouped weekly data, from counts read inside the files; rebuilt on each public
        /// CheckSalesRoom call.
        /// </summary>
        public Dictionary<int, int> SalesRoomID_Count { get; set; }
        /// <summary>
        /// Optional package ID to extra remark, set by the caller and appended to MD.ProphaseRemark
        /// by InsertIntoFileInfo.
        /// </summary>
        public Dictionary<int, string> SalesRoomID_Remark { get; set; }
        /// <summary>
        /// Optional callback that receives the unrecognised files or field values once the user
        /// agrees to continue past them.
        /// </summary>
        public delRemoveRedundant RemoveRedundant { get; set; }
       

        /// <summary>
        /// Package rows for the current group and sale date, loaded with CmdType 20 and read for
        /// TypeID, FieldName, SalesRoomParameter, InPlan and SalesRoomName.
        /// </summary>
        private DataTable SalesRoomInfo;
        /// <summary>
        /// File path to package ID; 0 means the file was matched by field value and belongs to
        /// every package, which InsertIntoFileInfo and ZipAndSubmitFile both honour.
        /// </summary>
        private Dictionary<string, int> DicFileName_SalesRoomID;

        

        /// <summary>
        /// Returns true when the selected files may be submitted. Without group submit every file
        /// is credited to MD.SalesRoomID; with group submit files are matched to packages,
        /// same-sized files are queried, out-of-plan and already-submitted packages are handled,
        /// and unrecognised files or missing planned packages are queried, any refusal returning
        /// false.
        /// </summary>
        public bool CheckSalesRoom(string SaleDate, List<string> FileName, delCheckContinue check, bool canAutoAddPlan)
        {
            string msg = "";

            SalesRoomID_Count = new Dictionary<int, int>();
            DicFileName_SalesRoomID = new Dictionary<string, int>();
            MD.SalesRoomIDs = new List<int>();
            // Single-package path: a_num100.db and b_num50.db give that package 150 records.
            if (!MD.IsGroupSubmit)
            {
                int recCount = 0;
                for (int i = 0; i < FileName.Count; i++)
                {
                    recCount += GetRecordCountInFileName(FileName[i]);
                    DicFileName_SalesRoomID.Add(FileName[i], Convert.ToInt32(MD.SalesRoomID));
                }
                SalesRoomID_Count.Add(Convert.ToInt32(MD.SalesRoomID), recCount);
                MD.SalesRoomIDs.Add(Convert.ToInt32(MD.SalesRoomID));
            }
            else
            {
                List<int> Missing = new List<int>();
                List<string> Redundant = new List<string>();
                List<int> SalesRoomIDs = new List<int>();

                MD.CmdType = 20;
                MD.SaleDate = SaleDate;
                this.SalesRoomInfo = GetDataTable(MD);

                CheckSalesRoom(FileName, out Missing, out Redundant, out SalesRoomIDs);
              

                // Every package row ended up in Missing, so nothing in the files belongs to this
                // group.
                if (SalesRoomIDs.Count == 0)
                {
                    msg = "所选文件不包含任何数据包的数据！";
                    check(msg, "", false);
                    return false;
                }

                // Equal byte lengths flag possible duplicates; yes skips only the later file's
                // entry in this size map and checking goes on, no stops the whole check.
                Dictionary<long, string> dicFile = new Dictionary<long, string>();
                foreach (var item in DicFileName_SalesRoomID)
                {
                    FileInfo fo = new FileInfo(item.Key);
                    if (dicFile.ContainsKey(fo.Length))
                    {
                        string sameSizeFiles = item.Key + "\r\n" + dicFile[fo.Length];
                        if (check("以下文件大小完全一致，是否继续？", sameSizeFiles, true))
                            continue;
                        else
                            return false;
                    }
                    dicFile.Add(fo.Length, item.Key);
                }

                List<int> delaySalesRoomIDs = new List<int>();
                string strDelaySalesRoomName = "";
                foreach (int srID in SalesRoomIDs)
                {
                    DataRow[] drs = SalesRoomInfo.Select("SalesRoomID=" + srID.ToString());
                    if (Convert.ToInt32(drs[0]["InPlan"]) == 0)
                    {
                        delaySalesRoomIDs.Add(srID);
                        strDelaySalesRoomName += drs[0]["SalesRoomName"].ToString() + "\r\n";
                    }
                }

                // For weekly data, out-of-plan packages that mCanSubmitWeekOnSaleData rejects are
                // dropped from the submission, the counts and the auto-add list.
                if (delaySalesRoomIDs.Count > 0 && MD.SysDataType == ESysDataType.周销数据)
                {
                    List<int> refusedIDs = new List<int>();
                    foreach (int srID in delaySalesRoomIDs)
                    {
                        if (!mCanSubmitWeekOnSaleData(SaleDate, srID))
                        {
                            if (SalesRoomIDs.Contains(srID))
                                SalesRoomIDs.Remove(srID);
                            if (SalesRoomID_Count.ContainsKey(srID))
                                SalesRoomID_Count.Remove(srID);

                            refusedIDs.Add(srID);
                        }
                    }
                    foreach (int srID in refusedIDs)
                        delaySalesRoomIDs.Remove(srID);
                }

                if (delaySalesRoomIDs.Count > 0)
                {
                    msg = "以下数据包并不在计划任务内，本次提交却包含了相关数据。";
                    msg += "\r\n是否自动添加数据包的任务计划？";
                    // On yes, CmdType 7 adds a plan entry per package and the table is reloaded so
                    // later InPlan lookups see it; on no, those packages are removed and the check
                    // fails only if none remain.
                    if (check(msg, strDelaySalesRoomName, true))
                    {
                        MD.CmdType = 7;
                        foreach (int srID in delaySalesRoomIDs)
                        {
                            MD.SalesRoomID = srID.ToString();
                            Insert(MD);
                        }

                        MD.CmdType = 20;
                        MD.SaleDate = SaleDate;
                        this.SalesRoomInfo = GetDataTable(MD);
                    }
                    else
                    {
                        foreach (int srID in delaySalesRoomIDs)
                        {
                            if (SalesRoomIDs.Contains(srID))
                                SalesRoomIDs.Remove(srID);

                            if (SalesRoomID_Count.ContainsKey(srID))
                                SalesRoomID_Count.Remove(srID);

                        }

                        if (SalesRoomIDs.Count == 0)
                        {
                            msg = "所选文件不包含任何数据包的数据！";
                            check(msg, "", false);
                            return false;
                        }
                    }
                }

                #region 判断任务是否重复提交

                // IsGroupSubmit is switched off so the CmdType 10 count is taken per package, then
                // switched back on; any package with a count above 0 is listed and the check
                // fails.
                strDelaySalesRoomName = "";
                MD.SaleDate = SaleDate;
                MD.IsGroupSubmit = false;//检测文件中的数据包是否提交过数据
                foreach (int srID in SalesRoomIDs)
                {
                    MD.SalesRoomID = srID.ToString();
                    MD.CmdType = 10;
                    if (Convert.ToInt32(GetDataTable(MD).Rows[0][0]) > 0)
                    {
                        DataRow[] drs = SalesRoomInfo.Select("SalesRoomID=" + srID.ToString());
                        MD.CmdType = 1;
                        strDelaySalesRoomName += drs[0]["SalesRoomName"].ToString() + "\r\n";
                    }
                }
                MD.IsGroupSubmit = true;
                if (!string.IsNullOrEmpty(strDelaySalesRoomName))
                {
                    msg = "以下数据包已经提交过，不能重复提交！";
                    check(msg, strDelaySalesRoomName, false);
                    return false;
                }
                // MD.SalesRoomIDs now holds the packages that survived the plan and duplicate
                // checks, even if a later prompt is declined.
                MD.SalesRoomIDs = SalesRoomIDs;
                #endregion

                #region 若本次提交涉及多个数据包，则比对文件名对应的数据包跟任务计划是否 一致

                string strText = "";
                int iCnt = 0;
                // Entries are numbered in the prompt, e.g. (1)SHOP=77; after a yes they go to
                // RemoveRedundant when it is set.
                if (Redundant.Count > 0)
                {
                    iCnt = 0;
                    strText = "所选文件中存在不能识别数据包的文件(或记录)\r\n";
                    foreach (string s in Redundant)
                    {
                        iCnt += 1;
                        strText += "(" + iCnt.ToString() + ")" + s + "\r\n";
                    }
                    msg = "检测到所选文件异常或数据组配置可能有误，确定继续吗？";
                    if (!check(msg, strText, true))
                        return false;
                    if (RemoveRedundant != null)
                        RemoveRedundant(Redundant);
                }

                // Missing packages are reported only when InPlan is 1; packages outside the plan
                // may be absent without a prompt.
                if (Missing.Count > 0)
                {
                    strText = "所选文件中缺少以下数据包的数据\r\n";
                    strDelaySalesRoomName = "";
                    foreach (int srID in Missing)
                    {
                        DataRow[] drs = SalesRoomInfo.Select("SalesRoomID=" + srID.ToString());
                        if (Convert.ToInt32(drs[0]["InPlan"]) == 1)
                            strDelaySalesRoomName += drs[0]["SalesRoomName"].ToString() + "\r\n";
                    }
                    if (!string.IsNullOrEmpty(strDelaySalesRoomName))
                    {
                        msg = "检测到所选文件异常或数据组配置可能有误，确定继续吗？";
                        if (!check(msg, strText + strDelaySalesRoomName, true))
                            return false;
                    }
                }

                #endregion
            }

            return true;
        }

        /// <summary>
        /// True when either the CmdType 4 query for the sale date or the CmdType 5 query for that
        /// date and package returns a non-null scalar; MD.SalesRoomID is left set to this package.
        /// </summary>
        private bool mCanSubmitWeekOnSaleData(string SaleDate, int SalesRomID)
        {
            bool blnOn, blnUnOn;
            blnOn = false;
            blnUnOn = false;

            MD.CmdType = 4;
            MD.SaleDate = SaleDate;
            blnOn = Scalar() != null;
            MD.CmdType = 5;
            MD.SalesRoomID = SalesRomID.ToString();
            blnUnOn = Scalar() != null;

            if (!blnOn & !blnUnOn)
                return false;
            else
                return true;

        }

        /// <summary>
        /// 检查所选文件与当前任务所需数据包是否一致
        /// </summary>
        /// <param name="FileName"></param>
        /// <param name="Missing"></param>
        /// <param name="Redundant"></param>
        /// <param name="SalesRoomIDs"></param>
        private void CheckSalesRoom(List<string> FileName, out List<int> Missing, out List<string> Redundant, out List<int> SalesRoomIDs)
        {
            // Dispatches on the first row's TypeID: 1 matches by file name, 2 by a field value
            // inside the files using the first row's FieldName. For any other TypeID nothing is
            // marked missing, so every row lands in SalesRoomIDs. The mapping is cleared first so
            // a repeated check starts fresh.
            Missing = new List<int>();//缺失的销售房间
            Redundant = new List<string>();//多余的文件
            SalesRoomIDs = new List<int>();
            DicFileName_SalesRoomID.Clear();

            MD.GroupTypeID = Convert.ToInt32(SalesRoomInfo.Rows[0]["TypeID"]);
            if (MD.GroupTypeID == 1)
                CheckSalesRoom(FileName, out Missing, out Redundant);
            else if (MD.GroupTypeID == 2)
            {
                string fieldName = SalesRoomInfo.Rows[0]["FieldName"].ToString().Trim();
                CheckSalesRoom(fieldName, FileName, out Missing, out Redundant);
            }

            foreach (DataRow dr in SalesRoomInfo.Rows)
                if (!Missing.Contains(Convert.ToInt32(dr["SalesRoomID"])))
                    SalesRoomIDs.Add(Convert.ToInt32(dr["SalesRoomID"]));
        }

        #region 传吧提交本地数据时专用

        /// <summary>
        /// 检查所选文件是否完全包含当前的任务
        /// </summary>
        /// <param name="FileName">所选文件完整路径</param>
        /// <param name="Missing">缺失的数据包ID</param>
        /// <param name="Redundant">多余的文件路径</param>
        private void CheckSalesRoom(List<string> FileName, out List<int> Missing, out List<string> Redundant)
        {
            // File-name matching; a lone package row takes every file without looking at names,
            // and no file is reported as unrecognised.
            Missing = new List<int>();//缺失的数据包
            Redundant = new List<string>();//多余的文件

            if (SalesRoomInfo.Rows.Count == 1)
            {
                int recCount = 0;
                foreach (string fn in FileName)
                {
                    DicFileName_SalesRoomID.Add(fn, Convert.ToInt32(SalesRoomInfo.Rows[0]["SalesRoomID"]));
                    recCount += GetRecordCountInFileName(fn);
                }
                SalesRoomID_Count.Add(Convert.ToInt32(SalesRoomInfo.Rows[0]["SalesRoomID"]), recCount);
                return;
            }

            foreach (DataRow dr in SalesRoomInfo.Rows)
            {
                bool colExists = false;
                // A comma list of base file names; duplicates are removed, but entries are
                // compared untrimmed and case-sensitively.
                string[] param = dr["SalesRoomParameter"].ToString().Split(',');
                param = GlbFuncIntf.RemoveTheSameStringInArray(param);

                int recCount = 0;
                foreach (string fn in FileName)
                {
                    bool blnSame = false;
                    // The name is reduced to its base form: A01_num250.db becomes A01, so
                    // parameter A01 matches and adds 250 records.
                    string fnName = Path.GetFileNameWithoutExtension(fn);
                    fnName = StringUtil.ReplaceString_Regex(fnName, "_num(\\d+)", "");
                    foreach (string p in param)
                    {
                        if (!string.IsNullOrEmpty(p) && fnName == p)
                        {
                            colExists = true;
                            blnSame = true;
                            break;
                        }

                    }
                    // A file goes to the first row that matches it; a later row listing the same
                    // name still counts as present but adds no records.
                    if (blnSame && !DicFileName_SalesRoomID.ContainsKey(fn))
                    {
                        recCount += GetRecordCountInFileName(fn);
                        DicFileName_SalesRoomID.Add(fn, Convert.ToInt32(dr["SalesRoomID"]));
                    }
                }
                if (colExists)
                { SalesRoomID_Count.Add(Convert.ToInt32(dr["SalesRoomID"]), recCount); }
                else
                    Missing.Add(Convert.ToInt32(dr["SalesRoomID"]));
            }

            // Files whose base name appears in no row's parameter list are unrecognised.
            foreach (string fn in FileName)
            {
                bool exists = false;
                string fnName = Path.GetFileNameWithoutExtension(fn);
                fnName = StringUtil.ReplaceString_Regex(fnName, "_num(\\d+)", "");
                foreach (DataRow dr in SalesRoomInfo.Rows)
                {
                    string[] param = GlbFuncIntf.RemoveTheSameStringInArray(dr["SalesRoomParameter"].ToString().Split(','));
                    foreach (string p in param)
                        if (!string.IsNullOrEmpty(p) && fnName == p)
                            exists = true;
                    if (exists)
                        break;
                }
                if (!exists)
                    Redundant.Add(fn);
            }
        }

        /// <summary>
        /// Field-value matching: values of FieldName are gathered across all files, a package
        /// matches when a trimmed parameter equals a value, and values no package claims are
        /// reported as FieldName=value.
        /// </summary>
        private void CheckSalesRoom(string FieldName, List<string> FileName, out List<int> Missing, out List<string> Redundant)
        {
            Missing = new List<int>();//缺失的销售房间
            Redundant = new List<string>();//多余的文件

            Dictionary<string, int> QryFields = new Dictionary<string, int>();
            foreach (string fn in FileName)
            {
                ReaderSkeleton r;


                // MDB is tested before DB because a name ending in MDB also ends in DB; the test
                // ignores case and any other extension throws.
                if (fn.ToUpper().EndsWith("MDB"))
                {
                    r = new ReaderForMdb();
                }
                else if (fn.ToUpper().EndsWith("DB"))
                {
                    r = new ReaderForDb();
                }
                else
                {                   
                    throw new Exception("不识别的文件类型！");
                }


                // 0 marks a file shared by all packages, since one file can hold rows for several
                // of them.
                DicFileName_SalesRoomID.Add(fn, 0);

                // For weekly data, each file's counts are added to QryFields. Otherwise only
                // distinct values are collected, each with a count of 0.
                if (MD.SysDataType == ESysDataType.周销数据)
                    foreach (KeyValuePair<string, int> qry in r.GetSalesRoomCountList(fn, FieldName))
                        QryFields[qry.Key] = (QryFields.ContainsKey(qry.Key) ? QryFields[qry.Key] : 0) + qry.Value;
                else
                {
                    foreach (string fldName in r.GetSalesRoomList(fn, FieldName))
                    {
                        if (!QryFields.ContainsKey(fldName))
                        {
                            QryFields.Add(fldName, 0);
                        }
                    }
                }
            }

            foreach (DataRow dr in SalesRoomInfo.Rows)
            {
                bool colExists = false;
                string[] param = dr["SalesRoomParameter"].ToString().Split(',');
                param = GlbFuncIntf.RemoveTheSameStringInArray(param);

                int recCount = 0;
                // The break leaves only the parameter loop, so a package listing two values sums
                // both: X=30 and Y=12 give 42.
                foreach (KeyValuePair<string, int> qry in QryFields)
                    foreach (string p in param)
                        if (!string.IsNullOrEmpty(p.Trim()) && qry.Key == p.Trim())
                        {
                            colExists = true;
                            recCount += qry.Value;
                            break;
                        }

                if (colExists)
                { SalesRoomID_Count.Add(Convert.ToInt32(dr["SalesRoomID"]), recCount); }
                else
                    Missing.Add(Convert.ToInt32(dr["SalesRoomID"]));
            }

            foreach (KeyValuePair<string, int> qry in QryFields)
            {
                bool exists = false;
                foreach (DataRow dr in SalesRoomInfo.Rows)
                {
                    string[] param = GlbFuncIntf.RemoveTheSameStringInArray(dr["SalesRoomParameter"].ToString().Split(','));
                    foreach (string p in param)
                        if (!string.IsNullOrEmpty(p.Trim()) && qry.Key == p.Trim())
                            exists = true;
                    if (exists)
                        break;
                }
                if (!exists)
                    Redundant.Add(string.Format("{0}={1}", FieldName, qry.Key));
            }
        }

        #endregion

        /// <summary>
        /// 判断某销售房间提交数据的时间状态
        /// </summary>
        /// <param name="SalesRoomID"></param>
        /// <param name="SaleDate"></param>
        /// <returns>
        /// 0：在任务时间内
        /// 1：不在任务时间内，但如果当前文件提交影响到其他数据包，则允许提交
        /// 2：不在任务时间内，只允许该模式提交
        /// 3：不在任务时间内，但允许该时间提交
        /// </returns>
        public int GetSalesRoomSubmitMode(int SalesRoomID, int SaleDate)
        {
            // Returns -1 when CmdType 18 finds no group for the package. Otherwise CmdType 10
            // counts first for the whole group, then for this package alone; when both have data,
            // the CmdType 2 list decides between 2 and 3. It leaves MD.IsGroupSubmit false and
            // MD.sysId 0.
            MD.SalesRoomID = SalesRoomID.ToString();

            MD.CmdType = 18;
            DataTable dt = GetDataTable(MD);

            if (dt.Rows.Count < 1)
                return -1;

            MD.GroupID = dt.Rows[0]["GroupID"].ToString();
            MD.SaleDate = SaleDate.ToString();
            MD.IsGroupSubmit = true;

            MD.CmdType = 10;

            if (Convert.ToInt32(GetDataTable(MD).Rows[0][0]) > 0)
            {
                MD.sysId = 0;
                MD.SalesRoomID = SalesRoomID.ToString();
                MD.IsGroupSubmit = false;
                MD.CmdType = 10;
                if (Convert.ToInt32(GetDataTable(MD).Rows[0][0]) == 0)
                    return 1;//在线任务将首次提交提交单数据包时，仍默认为1时，会导致此数据包能成功提交销售数据时，却不能提交周销数据
                else//分析本次在线任务是否仅仅包含此数据包
                {
                    MD.CmdType = 2;
                    string srid = Scalar(MD).ToString();
                    // Both sides are wrapped in commas so IDs match whole: list 3,11 becomes
                    // ,3,11, which does not contain ,1, for package 1.
                    if (("," + srid + ",").IndexOf("," + SalesRoomID.ToString() + ",") >= 0)
                        return 2;
                    else
                        return 3;//在线任务时间范围内
                }
            }
            else
            {
                MD.sysId = 0;
                MD.SalesRoomID = SalesRoomID.ToString();
                MD.IsGroupSubmit = false;
                MD.CmdType = 10;
                if (Convert.ToInt32(GetDataTable(MD).Rows[0][0]) > 0)
                    return 3;//非在线任务时间范围内，且为单数据包提交
                else
                    return 0;//非在线任务时间范围内
            }
        }

        /// <summary>
        /// 判断数据组的配置参数是否合法
        /// </summary>
        /// <param name="GroupID"></param>
        /// <returns></returns>
        public bool CheckGroupParameterValid(int GroupID)
        {
            // A single row grouped by file name passes at once. Otherwise every row needs a
            // SalesRoomParameter and TypeID 2 rows also need a FieldName; an empty result passes
            // because the loop never runs.
            MD.GroupID = GroupID.ToString();
            MD.CmdType = 20;
            DataTable dt = GetDataTable(MD);

            #region 文件名称分组的判断
            if (dt.Rows.Count == 1 && Convert.ToInt16(dt.Rows[0]["TypeID"]) == 1)
            {
                return true;
            }
            #endregion

            #region 文件内字段值分组的判断
            foreach (DataRow dr in dt.Rows)
            {
                if (dr["SalesRoomParameter"].ToString() == "" ||
                    (Convert.ToInt16(dr["TypeID"]) == 2 && dr["FieldName"].ToString() == ""))
                {
                    return false;
                }
            }
            return true;
            #endregion
        }

        /// <summary>
        /// 检查当前组的在线任务是否已存在
        /// </summary>
        /// <param name="SaleDate"></param>
        /// <param name="GroupID"></param>
        /// <returns></returns>
        public bool CheckIsAutoSubmitTask(int SaleDate, int GroupID)
        {
            // True when the CmdType 22 query for the group and sale date returns any row.
            MD.GroupID = GroupID.ToString();
            MD.SaleDate = SaleDate.ToString();
            MD.CmdType = 22;
            return GetDataTable(MD).Rows.Count > 0;
        }

        /// <summary>
        /// 将当前选中的文件信息插入到数据表中
        /// </summary>
        public void InsertIntoFileInfo()
        {
            // Writes one CmdType 2 record per package in MD.SalesRoomIDs that has at least one
            // file mapped to it or to 0, using the mapping from the last CheckSalesRoom call.
            string remark = MD.ProphaseRemark;
            foreach (int salesRoomID in MD.SalesRoomIDs)
            {
                long filesize = 0;
                int fileNum = 0;
                MD.FileName = "";

                bool isExistFile = false;
                foreach (KeyValuePair<string, int> fn in DicFileName_SalesRoomID)
                {
                    if (fn.Value == salesRoomID || fn.Value == 0)
                    {
                        isExistFile = true;
                        fileNum++;
                        // Names are joined each with a trailing semicolon, e.g. a.db;b.db; and
                        // FileExt ends up as the last matching file's extension.
                        MD.FileName += fn.Key + ";";
                        FileInfo fi = new FileInfo(fn.Key);
                        filesize += fi.Length;
                        MD.FileExt = fi.Extension.Replace(".", "");
                    }
                }
                if (isExistFile)
                {
                    MD.SalesRoomID = salesRoomID.ToString();
                    MD.FileByte = filesize.ToString();
                    MD.FileNum = fileNum.ToString();
                    // Megabytes to four decimals: 3145728 bytes gives 3.0000(MB).
                    MD.FileSize = string.Format("{0:N4}", (Convert.ToDouble(filesize) / 1024 / 1024)) + "(MB)";
                    // The base remark is kept in a local so each package gets it plus only its own
                    // note, joined with a full-width semicolon.
                    if (SalesRoomID_Remark != null && SalesRoomID_Remark.ContainsKey(salesRoomID))
                        MD.ProphaseRemark = remark + "；" + SalesRoomID_Remark[salesRoomID];
                    else
                        MD.ProphaseRemark = remark;
                    // Breed carries the record count, or 0 when the package has no count entry.
                    MD.Breed = "0";
                    if (SalesRoomID_Count.ContainsKey(salesRoomID))
                        MD.Breed = SalesRoomID_Count[salesRoomID].ToString();
                    MD.CmdType = 2;
                    Insert(MD);
                }
            }

          
        }

        /// <summary>
        /// 提交文件到服务器
        /// </summary>
        /// <param name="FileNames"></param>
        /// <param name="FileDir"></param>
        /// <param name="del"></param>
        /// <returns></returns>
        public bool ZipAndSubmitFile(List<string> FileNames, string FileDir, delProgressInfo del)
        {
            // Re-reads the package list from the CmdType 2 scalar, a comma-separated ID string,
            // then zips and uploads each mapped file, stopping at the first failure; files absent
            // from DicFileName_SalesRoomID are skipped. The task status is updated either way.
            int sysID = MD.sysId;
            MD.CmdType = 2;
            string salesRoomIDs = Scalar(MD).ToString();
            MD.SalesRoomIDs = new List<int>();
            foreach (string salesRoomID in salesRoomIDs.Split(','))
            {
                MD.SalesRoomIDs.Add(Convert.ToInt32(salesRoomID));
            }

            //获取当前总共的文件数
            MD.CmdType = 17;
            // Numbering continues after the CmdType 17 rows already recorded: with 4 rows the
            // first file gets 5. The loop index is added, so skipped files still use up a number.
            int fileCount = GetDataTable(MD).Rows.Count + 1;

            bool blnSubmitFileReturn = true;
            for (int i = 0; i < FileNames.Count; i++)
            {
                int intSalesRoomID = 0;

                if (DicFileName_SalesRoomID.TryGetValue(FileNames[i], out intSalesRoomID))
                {
                    #region 压缩上传文件并记录
                    //有效则继续进行压缩并上传文件
                    if (intSalesRoomID <= 0 || MD.SalesRoomIDs.Contains(intSalesRoomID))
                    {
                        FileInfo fi = new FileInfo(FileNames[i]);
                        string fileID = formatFileID(fileCount + i);
                        // Sys ID 12, package 3, number 005 and .db give G_12_3_005.db, uploaded as
                        // G_12_3_005.db.zip; BLL_QualityControl.DownLoadTaskFile looks for this
                        // pattern.
                        string zipName = "G_" + sysID.ToString() + "_" + intSalesRoomID.ToString() + "_" + fileID + fi.Extension;
                        string tgtFileName = BLL_GlbFunc.ZipFile(FileNames[i], zipName, delegate(string msg)
                            {
                                del(msg);
                            });
                        // An empty path from ZipFile counts as failure and stops the loop.
                        if (tgtFileName == "")
                        {
                            blnSubmitFileReturn = false;
                            break;
                        }

                        string srvPath = FileDir.TrimEnd(new char[]{'/'}) + "/" + zipName + ".zip";

                        try
                        {
                            del("正在上传文件到服务器...");
                            // The local zip is deleted only after a true upload result and delete
                            // errors are ignored; an exception from the upload fails the
                            // submission.
                            if (BLL_FtpService.UploadFile(tgtFileName, srvPath, 1))
                            {
                                try
                                {
                                    File.Delete(tgtFileName);
                                }
                                catch
                                {
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            blnSubmitFileReturn = false;
                            del("上传文件失败！");
                            BLL_GlbFunc.WriteLog(ex.Message);
                            break;
                        }
                        //判断文件是否成功上传到FTP服务器上
                        if (BLL_FtpService.FileExists(srvPath, 2))
                        {
                            // Success is judged by the file being present on the server; each
                            // matching package, or every package for a file mapped to 0, gets a
                            // CmdType 3 record.
                            MD.FileExt = fi.Extension.Replace(".", "");
                            MD.FileID = fileID;
                            MD.FileSalesRoomID = intSalesRoomID.ToString();
                            MD.SourceFileName = fi.Name;
                            //记录数上传文件信息
                            foreach (int SalesRoomID in MD.SalesRoomIDs)
                            {
                                if (intSalesRoomID == 0 || SalesRoomID == intSalesRoomID)
                                {
                                    MD.SalesRoomID = SalesRoomID.ToString();
                                    MD.CmdType = 3;
                                    Insert(MD);
                                }
                            }
                            //记录提交日志
                            MD.sysId = sysID;
                            // MD.sysId is set back to the value captured at entry before the
                            // CmdType 5 log insert.
                            MD.CmdType = 5;
                            Insert(MD);
                        }
                        else
                        {
                            blnSubmitFileReturn = false;
                            break;
                        }
                        #endregion
                    }
                }
            }

            //修改在线任务提交状态
            if (blnSubmitFileReturn)
            {
                // Status 20 marks success and 999 with a remark marks failure; both are saved
                // through UpDate with CmdType 3.
                MD.TaskStatusID = "20";
                MD.DataRemark = "";
            }
            else
            {
                MD.TaskStatusID = "999";
                MD.DataRemark = "书店部文件提交失败";
            }
            MD.CmdType = 3;
            UpDate(MD);

            BLL_GlbFunc.ClearTempDirectory();

            return blnSubmitFileReturn;
        }

        /// <summary>
        /// 上传时文件名3位自增,文件名j上传后不会被修改
        /// </summary>
        /// <param name="fileid"></param>
        /// <returns></returns>
        private string formatFileID(int fileid)
        {
            // Pads to at least three digits: 7 gives 007, 42 gives 042, 1234 stays 1234.
            if (fileid.ToString().Length < 2)
                return "00" + fileid.ToString();
            else if (fileid.ToString().Length < 3)
                return "0" + fileid.ToString();
            return fileid.ToString();
        }

        /// <summary>
        /// 获取当前销售室的当前销售日期的在线提交状态
        /// </summary>
        /// <param name="SaleRoomID"></param>
        /// <param name="SaleDate"></param>
        /// <returns></returns>
        public int GetTaskStatus(int SaleRoomID, int SaleDate)
        {
            // Returns the first cell of the CmdType 3 query, or -1 when there is no row or the
            // cell is null.
            MD.SalesRoomID = SaleRoomID.ToString();
            MD.SaleDate = SaleDate.ToString();
            MD.CmdType = 3;
            DataTable dt = GetDataTable(MD);
            if (dt.Rows.Count > 0)
            {
                
                if (dt.Rows[0][0] == DBNull.Value)
                    return -1;
                else
                    return Convert.ToInt16(dt.Rows[0][0]);
            }
            return -1;
        }

        /// <summary>
        /// 记录提交错误信息
        /// </summary>
        public void WriteSubmitLog(string saledate, string saleroomid, string userid, string content)
        {
            MD.SaleDate = saledate;
            MD.SalesRoomID = saleroomid;
            MD.LogUserID = userid;
            MD.LogContent = content;
            MD.CmdType = 1;
            Insert(MD);
        }

        /// <summary>
        /// 打开传吧提交文件的目录
        /// </summary>
        /// <returns></returns>
        public bool OpenChuan8Directory(out string msg)
        {
            // Opens the folder from the first cell of the CmdType 12 query in Explorer; an empty
            // or missing path returns false with a message.
            msg = "";
            MD.CmdType = 12;
            DataTable dt = GetDataTable(MD);
            string chuan8Dir = "";
            if (dt.Rows.Count > 0)
            {
                chuan8Dir = Convert.ToString(dt.Rows[0][0]);
            }
            if (string.IsNullOrEmpty(chuan8Dir))
            {
                msg = "未能获取传吧文件夹！";
                return false;
            }

            System.Diagnostics.Process.Start("explorer.exe", chuan8Dir);
            return true;
        }

        /// <summary>
        /// 从文件名中获取记录数
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        private int GetRecordCountInFileName(string filename)
        {
            int counts = 0;
            // Takes the digits after _num: shop_num120.db gives 120, and a name without the
            // pattern gives 0.
            System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(@"_num(\d+).", System.Text.RegularExpressions.RegexOptions.Singleline);
            System.Text.RegularExpressions.Match match = reg.Match(filename);
            if (match.Success)
            {
                counts = Convert.ToInt32(match.Groups[1].Value);
            }
            return counts;
        }





        /// <summary>
        /// 两个字段列表是否一致
        /// </summary>
        /// <param name="flds1"></param>
        /// <param name="flds2"></param>
        /// <returns></returns>
        private bool CompareFieldsList(List<string> flds1, List<string> flds2)
        {
            // Compares as sets, ignoring order and repeats: a,b,b and b,a are equal.
            foreach (string s in flds1)
                if (!flds2.Contains(s))
                    return false;
            foreach (string s in flds2)
                if (!flds1.Contains(s))
                    return false;

            return true;
        }


        #region 提交前的数据检查
        /// <summary>
        /// 同一目录下的所有文件的数据结构是否一致
        /// </summary>
        /// <param name="files"></param>
        /// <returns>发生异常或不一致时返回提示信息</returns>
        public string CheckFilesStructure(List<string> files)
        {
            if (files.Count < 2)
                return "";

            try
            {

                var fieldsList = new List<string>();
                foreach (string file in files)
                {
                    CommonLib.StructuredDataFileParser.CORE.IFileReader fr = CommonLib.StructuredDataFileParser.SELECTOR.ReaderSelector.SelectReader(file);
                    
                    fr.CheckFieldValid = BLL_GlbFunc.CheckHaveFieldNameRow;

                    // The first non-empty field list becomes the reference every later file must
                    // match; read failures come back as a message, not an exception.
                    if (fieldsList.Count == 0)
                        fieldsList = fr.GetFieldList(0);
                    else
                    {
                        List<string> nf = fr.GetFieldList(0);
                        if (!CompareFieldsList(fieldsList, nf))
                            return "所选文件的数据结构不一致，请检查！";
                    }
    
                }
                return "";
            }
            catch (Exception ex)
            {
                return "发生异常:" + ex.Message;
            }
        }
        #endregion


        public bool ProcessClose(string saleDate)
        {
            // True when the CmdType 6 query for the sale date returns a non-null scalar.
            MD.SaleDate = saleDate;
            MD.CmdType = 6;
            return (Scalar() != null);
        }

        public bool ProcessCloseOnSale(string saleDate, string strSalesRoomID)
        {
            // Returns ProcessClose's result when the CmdType 5 query for the package is non-null,
            // otherwise the result of the CmdType 7 query.
            MD.CmdType = 6;
            bool bln = ProcessClose(saleDate);

            MD.SalesRoomID = strSalesRoomID;
            MD.CmdType = 5;
            if (Scalar() != null)
                return bln;

            MD.SaleDate = saleDate;
            MD.CmdType = 7;
            return Scalar() != null;
        }

        /// <summary>
        /// 判断某文件是否允许以当前数据包的身份上传
        /// </summary>
        /// <param name="SaleDate"></param>
        /// <param name="SalesRomID"></param>
        /// <param name="GroupID"></param>
        /// <returns></returns>
        public bool CanSubmitByGroup(string SaleDate, string SalesRomID, string GroupID)
        {
            // True when CmdType 4 finds no task for the date and package, or when CmdType 6 and 7
            // both return null; otherwise the CmdType 8 scalar for the group, converted to bool,
            // decides.
            MD.SaleDate = SaleDate;
            MD.SalesRoomID = SalesRomID;
            MD.CmdType = 4;
            if (Scalar() == null)//该文件不属于任何任务
                return true;

            MD.CmdType = 6;
            bool blnCF = Scalar() == null;
            MD.CmdType = 7;
            bool blnCG = Scalar() == null;
            if (blnCF & blnCG)
                return true;

            MD.GroupID = GroupID;
            MD.CmdType = 8;
            return Convert.ToBoolean(Scalar());
        }
    }
}
