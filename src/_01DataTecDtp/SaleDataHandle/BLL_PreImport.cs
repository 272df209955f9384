/*
 * Runs the pre-import of one sales room's files for one sale date. Import resolves the group ID,
 * creates the group task row, refuses a repeat run, resets the counters and reloads the
 * replacement and ISBN tables. It then checks the semicolon-separated file names against a
 * pattern, records the current user as producer, hands this object to DataEngineForBookStore and
 * inserts the result with command type 5. ImportError follows the same path for one file but skips
 * the task-row, repeat, file-name and producer steps and the two initial deletes. The IImportLogic
 * and IDataSourceParameter members give the engine the files, the model, the status, UI callbacks,
 * cleaning helpers and counters. Every step shares the model MD, so CmdType has to be set again
 * right before each data call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommonLib;
using System.Data;
using OBDAL._01DataTecDtp.SaleDataHandle;
using System.Text.RegularExpressions;
using System.IO;
using PELTEZO._01DataTecDtp.SaleDataHandle.PreImport;
using OBModel._01DataTecDtp.SaleDataHandle;
using PELTEZO._01DataTecDtp.SaleDataHandle.PreImport.Core;
using OBDAL._01DataTecDtp.SaleDataHandle.QualityControl;
using PELTEZO;
using OBModel;
using OBDAL;
using System.Data.OleDb;
using Net.SourceForge.Koogra.Excel;
using NPOI.HSSF.UserModel;
using System.Data.SQLite;

namespace PELTEZO._01DataTecDtp.SaleDataHandle
{
    public class BLL_PreImport : BLL_OB<MD_PreImport, DAL_PreImport>,IImportLogic,IDataSourceParameter
    {
        /// <summary>
        /// Static, so it is shared by every instance in the process. InitParamter sets it back to
        /// false at the start of each run, so a stop request made before that point is lost.
        /// </summary>
        public static bool IsTerminated = false;//是否停止检查的标志，true时立即停止
        //ISBN非标准类型数据 
        private DataTable PublishISBN;//检查ISBN准确性时，如果符合出版社ISBN规范，则将其标准化
        /// <summary>
        /// Loaded with parameter command type 5. Each row carries Name, ReplaceTypeID, Value and
        /// NewString, and DoReplace filters the rows by Name. It stays null until InitParamter
        /// runs, and DoReplace cannot work before that.
        /// </summary>
        private DataTable ColumnCommonReplace;//检查作者、书名时，去掉特殊字符
        /// <summary>
        /// Set by Import or ImportError and may be null; Message, FileProcessing and
        /// FileRecordProcessing then do nothing.
        /// </summary>
        private IUIDataProcessing mUI;
        /// <summary>
        /// Start of the current run; RunTime measures from here.
        /// </summary>
        private DateTime mStartTime;
        private DateTime mEndTime;

        /// <summary>
        /// Created on the first run by InitRetv and reused afterwards; Ret returns this same
        /// object, so it is null until Import or ImportError has run.
        /// </summary>
        private Retv mRet;//业务逻辑层执行结果

        /// <summary>
        /// Filled by CheckPreImportFileName from the semicolon-separated names, or by ImportError
        /// with the single error file; the engine sees it through Files.
        /// </summary>
        private string[] SalesRoomIDFiles;

        /// <summary>
        /// Uses command type 3 on the shared model and passes 0 as the fallback for the scalar
        /// result.
        /// </summary>
        public int GetSaleNumMinus()
        {
            Md.CmdType = 3;
            return GlbFuncIntf.GetIntByObj(this.Scalar(), 0);
        }

        /// <summary>
        /// Must run before the engine starts: it resets the stop flag, loads the replacement rules
        /// (type 5) and the ISBN table (type 7), and replaces the initial SaleNumMinus value.
        /// </summary>
        public void InitParamter()
        {
            //初始化
            IsTerminated = false;

            //填充唯一的非标清单
            ColumnCommonReplace = null;
            this.ColumnCommonReplace = GetParameter(5);

            PublishISBN = null;
            PublishISBN = GetParameter(7);

            //取得至少折扣值
            mSaleNumMinus = GetSaleNumMinus();
        }

        /// <summary>
        /// Changes Md.CmdType as a side effect, so any caller that uses the model afterwards has to
        /// set its own command type again.
        /// </summary>
        public DataTable GetParameter(int cmdtype)
        {
            this.Md.CmdType = cmdtype;
            return this.GetDataTable();
        }

        /// <summary>
        /// Clears the counters and reloads the parameters. A normal import also runs Delete with
        /// command types 3 and 5 on the current model; an error import skips both deletes.
        /// </summary>
        private void initDataSourceParamerter(bool isErrorImport)
        {
            //初始化参数
            this.Clear();
            this.InitParamter();

            if (!isErrorImport)
            {
                MD.CmdType = 3;
                Delete(MD);

                MD.CmdType = 5;
                Delete(MD);
            }            
        }

        //检查文件名称是否符合规范
        private void CheckPreImportFileName(string filenames, char filediv)
        {
            // Collects every rejected name, each followed by ';', for one combined error message.
            string retName = "";
            string strRegexPre = "";
            // The 重印 pattern always ends in an M or W followed by S; other data types take their
            // suffix from SysTypeFileEndWith. Example: group 12, SaleDate 7, type 图书 on 图书网 gives
            // "12_7_\d+_\d{3}_M", which accepts "12_7_45_001_M" and rejects "12_7_45_01_M" because
            // the last number needs exactly three digits.
            if (this.MD.SysDataType == ESysDataType.重印)
            {
                strRegexPre = this.MD.SalesRoomGroupID + "_" + Md.SaleDate.ToString()+ "_\\d+_\\d{3}_[M|W]S";
            }
            else
            {
                strRegexPre = this.MD.SalesRoomGroupID + "_" + Md.SaleDate.ToString() + "_\\d+_\\d{3}" + SysTypeFileEndWith();
            }
            this.SalesRoomIDFiles = filenames.Split(';');
            foreach (string s in this.SalesRoomIDFiles)
            {
                // Only the name is matched, so directory and extension play no part.
                string strFileName = Path.GetFileNameWithoutExtension(s);
                Match macth = Regex.Match(strFileName, strRegexPre);
                // Regex.Match also finds a pattern inside a longer name, so the match length must
                // equal the whole name. "12_7_45_001_MS" matches "12_7_45_001_M" (13 characters
                // against 14) and is rejected.
                if (!macth.Success || macth.Value.Length != strFileName.Length)
                {
                    retName = retName + s + ";";
                }
            }
            // Code 3 makes Import return before anything is written.
            if (retName != "")
                Ret.SetMessage(3, "[文件名称不正确]" + retName);
        }

        //检查WholeSalesGroupID是否在预入库数据中，确保不被重复预入库
        private void CheckSalesRoomPreImported()
        {
            // Two scalar counts, first with command type 1 and then with command type 2 and
            // ContainFushu set; either count above zero refuses the run. ContainFushu stays true
            // on the model afterwards.
            try
            {
                Md.CmdType = 1;
                if (GlbFuncIntf.GetIntByObj(Scalar(), 0) > 0)
                {
                    Ret.SetMessage(3, "已经做过预入库,不允许重复操作");
                    return;
                }

                Md.ContainFushu = true;
                Md.CmdType = 2;
                if (GlbFuncIntf.GetIntByObj(Scalar(), 0) > 0)
                {
                    Ret.SetMessage(3, "已经做过预入库,不允许重复操作");
                    return;
                }

                // Resets Ret, because it is the same object as mRet, so a passed check leaves no
                // earlier message or code that would stop Import.
                mRet.Clear();
            }
            catch (Exception ex)
            {
                // An exception also sets code 3, so a failed check blocks the import just like a
                // positive count.
                mRet.SetMessage(3, "检查是否已预入库时异常", ex);
            }
        }

        //更新站点名称
        private void UpdateDataProducer()
        {
            try
            {
                Md.DataProducer = DAL_GlbVar.UserInfo.userName;//最新的站点名称必须与CS_SalesRoomGroupInfo表中的站点名称一致，否则发布成功就不能被系统确认了

                // Writes the producer with update command type 1; a failure sets code 3, and
                // Import then stops before the engine runs.
                MD.CmdType = 1;
                this.UpDate();
            }
            catch (Exception ex)
            {
                Ret.SetMessage(3, "更新任务处理人时异常", ex);
            }
        }

        //实例化类
        private void InitRetv()
        {
            // The Message handler is attached only when the object is created, so repeated runs do
            // not deliver each message twice. Later runs just clear the old status.
            if (mRet == null)
            {
                mRet = new Retv();
                mRet.EventMessage += new delMessage(Message);
            }
            else
                mRet.Clear();
        }

        /// <summary>
        /// Uses update command type 7; Import calls it only after SalesRoomGroupID has been
        /// resolved.
        /// </summary>
        public void InitSalesRoomGroupTable()
        {
            //预入库之前如果没有对应的站点任务信息，在此生成
            MD.CmdType = 7;

            this.UpDate(MD);
        }

        /// <summary>
        /// Stores both values on the shared model as strings, because the scalar with command type
        /// 8 reads them from there. Convert.ToInt32 throws on a DBNull result, and both import
        /// methods catch that exception.
        /// </summary>
        private int getSalesRoomGroupID(int SalesRoomID,int SaleDate)
        {
            MD.SalesRoomID = SalesRoomID.ToString();
            MD.SaleDate = SaleDate.ToString();
            MD.CmdType = 8;
            return Convert.ToInt32(Scalar(MD));
        }

        /// <summary>
        /// Re-imports one error file into the existing pre-import data. There is no repeat,
        /// file-name or producer check, and no earlier rows are deleted.
        /// </summary>
        public void ImportError(int saledate, int salesroomid, string filename, IUIDataProcessing ui)
        {
            try
            {
                // Set first, so the model carries the flag into every later data call of this run.
                MD.IsImportErrorData = true;
                this.mUI = ui;

                mStartTime = DateTime.Now;

                //实例化类
                InitRetv();

                MD.SaleDate = saledate.ToString();
                MD.SalesRoomID = salesroomid.ToString();
                MD.SalesRoomGroupID = getSalesRoomGroupID(Convert.ToInt32(MD.SalesRoomID), Convert.ToInt32(MD.SaleDate)).ToString();

                //初始化参数
                initDataSourceParamerter(true);

                // The single file bypasses the name pattern check and becomes the only entry the
                // engine gets from Files.
                SalesRoomIDFiles = new string[] { filename };

                //查询
                DataEngineForBookStore engine = new DataEngineForBookStore();
                engine.Run(this);

                //入库
                MD.CmdType = 5;
                this.Insert(MD);

                mEndTime = DateTime.Now;
            }
            catch (Exception ex)
            {
                // Only code 1 and a UI message are produced here; unlike Import nothing is written
                // to the log.
                this.Ret.Code = 1;
                this.Message("错误数据入库时异常:" + ex.Message);
            }
        }

        public void Import(int saledate, int salesroomid, string filenames, IUIDataProcessing ui)
        {
            // Built before the try block so the start, failure and end log lines all name the same
            // run; SysIDForDataType must already be set by the caller.
            string info = string.Format("SaleDate[{0}]SalesRoomID[{1}]DataType[{2}]", saledate, salesroomid, this.MD.SysIDForDataType);
            BLL_GlbFunc.WriteLog(string.Format("Start PreImport:[{0}]", info));
            try
            {
                MD.IsImportErrorData = false;
                this.mUI = ui;

                mStartTime = DateTime.Now;

                //实例化类
                InitRetv();

                MD.SaleDate = saledate.ToString();
                MD.SalesRoomID = salesroomid.ToString();
                MD.SalesRoomGroupID = getSalesRoomGroupID(Convert.ToInt32(MD.SalesRoomID), Convert.ToInt32(MD.SaleDate)).ToString();

                //预入库之前如果没有对应的站点任务信息，在此生成
                InitSalesRoomGroupTable();

                //检查站点是否已预入库
                CheckSalesRoomPreImported();
                // Each check reports through Ret; any code above 0 ends the import before the
                // engine runs or data is inserted, and a refused repeat deletes nothing of the
                // earlier run.
                if (Ret.Code > 0)
                {
                    BLL_GlbFunc.WriteLog("CheckSalesRoomPreImported:" + Ret.Message);
                    return;
                }

                //初始化参数
                initDataSourceParamerter(false);

                //检查文件名称
                CheckPreImportFileName(filenames, ';');
                // Like the repeat check, a bad file name stops the run after the counters and
                // parameters were reset and, for a normal import, after the initial deletes.
                if (Ret.Code > 0)
                {
                    BLL_GlbFunc.WriteLog("CheckPreImportFileName:" + Ret.Message);
                    return;
                }

                //更新站点名称
                UpdateDataProducer();
                if (Ret.Code > 0)
                {
                    BLL_GlbFunc.WriteLog("UpdateDataProducer:" + Ret.Message);
                    return;
                }

                //查询
                DataEngineForBookStore engine = new DataEngineForBookStore();
                engine.Run(this);

                //入库
                MD.CmdType = 5;
                // The insert with command type 5 runs only after engine.Run returns, and a thrown
                // exception skips it.
                this.Insert(MD);

                mEndTime = DateTime.Now;
            }
            catch (Exception ex)
            {
                // The exception text is appended to any earlier message instead of replacing it.
                this.Ret.Code = 3;
                this.Ret.Message += ex.Message;
                BLL_GlbFunc.WriteLog(string.Format("预入库时异常:[{0}][{1}]", info, ex.Message));
                this.Message("预入库时异常:" + ex.Message);
            }
            finally
            {
                // Runs on every early return as well, so each start line has a matching end line.
                BLL_GlbFunc.WriteLog(string.Format("End PreImport:[{0}]", info));
            }
        }

        /// <summary>
        /// 勾选文件后检查源文件并处理
        /// </summary>
        public bool CheckSelectedFiles(int SaleDate,int GroupID,string filenames, bool IsCheckBeforePreImport,out string errinfo)
        {
            // Returns true only when CheckFile reports nothing: every error adds its type and ';'
            // to errinfo, so errinfo stays empty only for an empty list.
            errinfo = "";
            MD.SalesRoomGroupID = GroupID.ToString();
            // Trimming first avoids an empty entry from a trailing separator: "a.xls;b.xls;" gives
            // two names. An empty input still gives one empty name.
            filenames = filenames.Trim(';');
            List<string> filelist = filenames.Split(';').ToList();
            //检查文件类型是否一致，以及逆向文件是否存在

            BLL_PreCheckFile check = new BLL_PreCheckFile(MD.SysDataType);
            check.IsCheckBeforePreImport = IsCheckBeforePreImport;
            List<CheckErrorDetail> list_err = check.CheckFile(GroupID, filelist);
            foreach(CheckErrorDetail err in list_err)
                errinfo += err.ErrorType.ToString() + ";";

            return string.IsNullOrEmpty(errinfo);
        }
        #region IImportLogic Members

        /// <summary>
        /// Null until InitRetv has run once.
        /// </summary>
        public Retv Ret
        {
            get { return mRet; }
        }

        public string[] Files
        {
            get
            {
                return this.SalesRoomIDFiles;
            }
        }

        public MD_PreImport Md
        {
            get { return MD; }
        }

        /// <summary>
        /// Also the target of Retv.EventMessage, so every status message set on Ret goes to the UI
        /// under the current sales room ID.
        /// </summary>
        public void Message(string info)
        {
            if (this.mUI != null)
                this.mUI.Message(Convert.ToInt32(Md.SalesRoomID), info);
        }

        public void FileProcessing(int filecount, int fileindex)
        {
            if (this.mUI != null)
                this.mUI.FileProcessing(Convert.ToInt32(Md.SalesRoomID), filecount, fileindex);
        }

        public void FileRecordProcessing(int rowcount, int rowindex)
        {
            if (this.mUI != null)
                this.mUI.FileRecordProcessing(Convert.ToInt32(Md.SalesRoomID), rowcount, rowindex);
        }

        public IDataSourceParameter Parameter
        {
            get { return this; }
        }

        #endregion

        #region IDataSourceParameter Members

        /// <summary>
        /// Does nothing; the parameter tables are loaded by InitParamter during
        /// initDataSourceParamerter.
        /// </summary>
        public void InitParameter()
        {

        }

        public string FormatInvalidAuthorString(string value)
        {
            return DoReplace(value,"作者");

        }

        public string FormatInvalidTitleString(string value)
        {

            return DoReplace(value, "书名");
        }

        /// <summary>
        /// Applies every rule row for the column in table order, each to the result of the previous
        /// one. Rows whose Value does not occur in the current text are skipped before the switch,
        /// and unknown ReplaceTypeID values change nothing. Type 1 replaces each occurrence, 2
        /// needs an exact match, 3 replaces a suffix and 5 a prefix. Types 4, 6 and 7 replace the
        /// whole text when it contains, starts with or ends with Value.
        /// </summary>
        private string DoReplace(string value,string column)
        {

            string retValue = value;
            foreach (DataRow dr in this.ColumnCommonReplace.Select(string.Format("Name = '{0}'",column)))
            {
                int ReplaceTypeID = Convert.ToInt32(dr["ReplaceTypeID"]);
                string SourceValue = dr["Value"].ToString();
                string NewString = dr["NewString"].ToString();

                if (!retValue.Contains(SourceValue))
                    continue;

                switch (ReplaceTypeID)
                {
                    case 1://替换作者、书名
                        if(retValue.Contains(SourceValue))
                          retValue = retValue.Replace(SourceValue, NewString);
                        break;
                    case 2://替换作者、书名
                        if (retValue.Equals(SourceValue))
                            retValue = NewString;

                        break;
                    case 3://替换作者、书名
                        // Example: Value "ed.", NewString "" on "Smith ed." leaves "Smith ", which
                        // the final Trim turns into "Smith".
                        if (retValue.LastIndexOf(SourceValue) > -1 &&
                            retValue.LastIndexOf(SourceValue) == retValue.Length - SourceValue.Length
                          )
                            retValue = retValue.Substring(0, retValue.LastIndexOf(SourceValue)) + NewString;

                        break;
                    case 5://替换作者
                        // Example: Value "by ", NewString "" on "by Smith" gives "Smith"; the text
                        // is unchanged when Value occurs only later in the string.
                        if (retValue.IndexOf(SourceValue) == 0)
                            retValue = NewString + retValue.Substring(SourceValue.Length);

                        break;
                    case 4://替换书名
                        if (retValue.Contains(SourceValue))
                            retValue = NewString;

                        break;
                    case 6://替换书名
                        if (retValue.IndexOf(SourceValue) == 0)
                            retValue = NewString;
                    break;
                    case 7://替换书名
                        if (retValue.LastIndexOf(SourceValue) > -1 &&
                            retValue.LastIndexOf(SourceValue) == retValue.Length - SourceValue.Length
                          )
                            retValue = NewString;
                        break;
                }
            }

            // Trim also applies when no rule matched, so the returned text never keeps leading or
            // trailing white space.
            return retValue.Trim();
        }

        /// <summary>
        /// Single quotes are doubled so the Select filter stays a valid literal. A null value
        /// formats as an empty literal and finds rows with an empty ValidISBN. The method returns
        /// null only while the table is not loaded, and otherwise a possibly empty array.
        /// </summary>
        public System.Data.DataRow[] FindPublishISBN(string value)
        {
            if (PublishISBN == null)
                return null;
            else
                return PublishISBN.Select(String.Format("ValidISBN = '{0}'", value == null ? value : value.Replace("'", "''")));
        }

        #endregion

        /// <summary>
        /// Keeps -666666 until InitParamter loads the value with command type 3.
        /// </summary>
        private int mSaleNumMinus = -666666;//至少折扣值 
        public int SaleNumMinus
        {
            get
            {
                return mSaleNumMinus;
            }
        }

        #region 统计计数

        public int RowCount { get; set; }                        //源数据表行数 
        public int SuccCount { get; set; }                       //预入库成功 
        public int FailCount { get; set; }                       //预入库失败 
        public int FailErrCount { get; set; }                    //预入库失败错误
        public int NoInsertCount { get; set; }                   //预入库忽略 
        public int UnionCount { get; set; }
        public int MinusCount { get; set; }
        /// <summary>
        /// FailErrCount is not part of the sum, and any total up to RowCount passes. Example: 10
        /// rows with 6 succeeded, 2 failed, 1 ignored, 1 minus and 0 union gives 10 &gt;= 10, which
        /// is true.
        /// </summary>
        public bool IsEqualRowCount
        {
            get
            {
                return RowCount >= SuccCount + FailCount + NoInsertCount + MinusCount + UnionCount;
            }
        }
        /// <summary>
        /// Computed on each read from mStartTime and the current time, so it keeps growing after
        /// the run ends.
        /// </summary>
        public int RunTime
        {
            get
            {
                return DateTime.Now.Subtract(mStartTime).TotalSeconds.ToInt32();
            }
        }
        /// <summary>
        /// Example: 125 seconds gives "[2]分[5]秒" and 45 seconds gives "[45]秒".
        /// </summary>
        public string ConvertRunTime(int seconds)
        {
            int mins = seconds / 60;
            int secs = seconds % 60;
            if (mins > 0)
                return string.Format("[{0}]分[{1}]秒", mins, secs);
            else
                return string.Format("[{0}]秒", secs);
        }
        /// <summary>
        /// Resets only the counters; the start time and Ret are left as they are.
        /// </summary>
        public void Clear()
        {
            RowCount = 0;
            SuccCount = 0;
            FailCount = 0;
            FailErrCount = 0;
            NoInsertCount = 0;
            UnionCount = 0;
            MinusCount = 0;
        }
        #endregion

        /// <summary>
        /// Runs the base operation with whatever CmdType the caller last set on the model; an
        /// unknown type returns 0 without touching the database.
        /// </summary>
        public int DataProcess(EDataProcessType dpt)
        {
            switch (dpt)
            {
                case EDataProcessType.Insert:
                    return Insert();
                case EDataProcessType.Update:
                    return UpDate();
                case EDataProcessType.Delete:
                    return Delete();
                case EDataProcessType.Scalar:
                    return GlbFuncIntf.GetIntByObj(Scalar(), 0);
                default:
                    return 0;
            }
        }

        //文件名的前缀中是否含有WS或W,_W_或_WS: 网络版   _  网络版重印
        public string SysTypePre()
        {
            // 网络版 is tested first, so it gives "_W" for every data type. Otherwise 重印 gives "_S",
            // and every other case gives "".
            string sysType = "";
            if (this.Md.SysType == ESysType.网络版)
            {
                sysType += "_W";
            }
            else if (this.Md.SysDataType == ESysDataType.重印)
            {
                sysType += "_S";
            }
            else if (this.Md.SysDataType == ESysDataType.图书)
            {
                sysType += "";
            }

            return sysType;
        }

        //文件名后缀中是否含有WS或W
        public string SysTypeFileEndWith()
        {
            // Mapping: 网络版 gives "_W" for 图书 and "_WS" for 重印, and 图书网 gives "_M" and "_MS". Any
            // other combination returns "", so the file-name pattern ends after the three-digit
            // number.
            if (this.MD.SysType == ESysType.网络版)
            {
                if (this.MD.SysDataType == ESysDataType.图书)
                {
                    return "_W";
                }
                else if (this.MD.SysDataType == ESysDataType.重印)
                {
                    return "_WS";
                }
            }
            else if (this.MD.SysType == ESysType.图书网)
            {
                if (this.MD.SysDataType == ESysDataType.图书)
                {
                    return "_M";
                }
                else if (this.MD.SysDataType == ESysDataType.重印)
                {
                    return "_MS";
                }
            }

            return "";
        }
    }
}
