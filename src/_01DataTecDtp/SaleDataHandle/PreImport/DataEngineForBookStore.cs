/*
 * Reads every file of an import logic into staging and then finishes the run. Run keeps the logic,
 * Init loads the delete condition and the ISBN, author and title replace rows, and Reader walks
 * the files, skipping those whose name does not match this store. For each kept file,
 * FactoryDataReader builds a reader by extension and hands it this engine, then the reader gets
 * the current filter, reads the file and updates the title. Ret is shared with the logic; Codes 3
 * and 4 stop the loop and decide in Finaly whether post-processing runs or inserted rows are
 * removed.
 */
using System;
using System.Collections.Generic;
using PELTEZO._01DataTecDtp.SaleDataHandle.PreImport.Core;
using PELTEZO.SaleDataHandle.PreImport.Core;
using System.IO;
using System.Text.RegularExpressions;
using System.Data;
using CommonLib.StructuredDataFileParser.CORE;
using OBModel._01DataTecDtp.SaleDataHandle;

namespace PELTEZO._01DataTecDtp.SaleDataHandle.PreImport
{
    /// <summary>
    /// Reads each valid file into staging through a reader picked by extension, then runs the
    /// post-processing and sum steps, or deletes the inserted rows when stopped.
    /// </summary>
    public class DataEngineForBookStore : IDataEngine
    {
        /// <summary>
        /// 逻辑
        /// </summary>
        private IImportLogic mLogic;
        /// <summary>
        /// 数据表格0-ISBN 1-作者 2-书名
        /// </summary>
        private DataRow[] stringReplaceForISBN;
        /// <summary>
        /// Filled by Init and read by readers through the public properties; they stay null until
        /// Run has called Init.
        /// </summary>
        private DataRow[] stringReplaceForAuthor;
        private DataRow[] stringReplaceForTitle;

        /// <summary>
        /// 获取解析器
        /// </summary>
        /// <param name="extname"></param>
        /// <returns></returns>
        IDataSourceReder FactoryDataReader(string extname)
        {
            IDataSourceReder reader = null;
            if (mLogic.Md.IsImportErrorData)
            {
                // Error-data re-imports always use the Excel reader, whatever the extension.
                reader = new SaleDataHandle.PreImport.Reader.ReaderForExcel();
            }

            else
            {
                // The extension is normalised to match the upper-cased EFileType names, e.g.
                // ".xlsx" becomes "XLSX".
                extname = extname.TrimStart('.').ToUpper();
                if (DataReaders != null)
                {
                    reader = DataReaders.Find(item => item.IsSupportFileType(extname));
                }
                //以下为兼容之前代码保留
                if (extname == EFileType.MDB.ToString().ToUpper())
                    reader = new SaleDataHandle.PreImport.Reader.ReaderForMdb();
                else if (extname == EFileType.DB.ToString().ToUpper())
                    reader = new SaleDataHandle.PreImport.Reader.ReaderForDb();
                else if (extname == EFileType.TXT.ToString().ToUpper())
                    reader = new SaleDataHandle.PreImport.Reader.ReaderForText();
                else if (extname == EFileType.XLS.ToString().ToUpper() || extname == EFileType.XLSX.ToString().ToUpper()
                       || extname == EFileType.CSV.ToString().ToUpper() || extname == EFileType.DBF.ToString().ToUpper())
                    reader = new SaleDataHandle.PreImport.Reader.ReaderForOther();
                else reader = null;

                if (reader != null)
                {
                    // Each reader built here is also kept in DataReaders for later lookups.
                    DataReaders.Add(reader);
                }
            }
            // Readers receive this engine so they can reach Logic, Ret and the replace rows; a
            // null reader is returned without it.
            if (reader != null)
                reader.InitParameter(this);
            return reader;
        }

        public void Run(IImportLogic logic)
        {
            try
            {
                mLogic = logic;
                Init();
                BLL_GlbFunc.WriteLog("读取文件:Reader");
                Reader();
                Finaly();
            }
            catch (Exception ex)
            {
                // An exception in any step sets Code 3 and skips Finaly, so neither
                // post-processing nor the cleanup of inserted rows runs.
                Ret.SetMessage(3, ex.Message);
            }
        }


        #region 处理步骤
        private void Init()
        {

            // Parameter keys 1, 4 and 14 select the delete condition, the replace table and the
            // filter table.
            mLogic.Md.DeleteCondition = mLogic.GetParameter(1);
            DataTable dtReplace = mLogic.GetParameter(4);
            // Each array holds the replace rows for one target field, chosen by the Flag column.
            stringReplaceForISBN = dtReplace.Select("Flag='ISBN'");
            stringReplaceForTitle = dtReplace.Select("Flag='书名'");
            stringReplaceForAuthor = dtReplace.Select("Flag = '作者'");
        }

        //部分下载的数据，会出现书籍数据不上传的情况,有特殊的识别
        //xxx_201205_xxx_040_2012_05_04
        //book_010_090000_201411_12_2014111219.xls
        private bool FileValid(string file)
        {
            if (mLogic.Md.IsImportErrorData)
                return true;
            // The third number in the file name must be this store's ID or "0", e.g.
            // "12_202401_7_001_W" or "12_202401_7_001" gives 7. Files whose names do not match are
            // skipped.
            Regex regex = new Regex(@"\d+_\d{6}_(\d+)_\d{3}", RegexOptions.Singleline);
            // Match scans the whole path, so the first match anywhere in it is used;
            // "book_010_090000_201411_12_2014111219.xls" gives 12.
            Match m = regex.Match(file);
            if (!m.Success)
            {
                return false;
            }
            // The store ID is compared as a string, so "07" does not match a store ID of "7".
            if (mLogic.Md.SalesRoomID == m.Groups[1].Value || m.Groups[1].Value == "0")
            {
                return true;
            }
            return false;
        }

        private void InitReaderFilter(IDataSourceReder reader)
        {
            // The filter is reset first so a filter from the previous file does not carry over.
            reader.InitFilter("", null);
            DataTable dtDataFilterParameter = mLogic.GetParameter(14);
            if (dtDataFilterParameter.Rows.Count < 1)
                return;
            // Only filter TypeID 2 is applied; full-width commas are allowed as separators.
            if (Convert.ToInt16(dtDataFilterParameter.Rows[0]["TypeID"]) != 2)
                return;
            // The setting is split into trimmed values, e.g. "A，B, C" becomes "A", "B" and "C".
            string[] para = dtDataFilterParameter.Rows[0]["SalesRoomParameter"].ToString().Replace('，', ',').Split(',');
            List<object> parameter = new List<object>();
            foreach (var item in para)
            {
                parameter.Add(item.Trim());
            }
            // The filter field name comes from the same first row as the type and the values.
            reader.InitFilter(dtDataFilterParameter.Rows[0]["FieldName"].ToString(),
                parameter);

        }

        private void Reader()
        {
            for (int i = 0; i < mLogic.Files.Length; i++)
            {
                // Ret.Code is reset for each file so that only an error from this file's reader
                // stops the loop.
                Ret.Code = 0;
                // Progress is reported with a 1-based file number before the name check, so
                // skipped files still advance it.
                Logic.FileProcessing(Logic.Files.Length, i + 1);
                string fileFullName = mLogic.Files[i];
                if (FileValid(fileFullName))
                {
                    IDataSourceReder reader = null;
                    mLogic.Md.FileName = fileFullName;
                    //根据此文件的扩展名,实例化具体的解析器
                    reader = FactoryDataReader(Path.GetExtension(fileFullName));

                    // Returning here still leads to Finaly, which treats only Codes 3 and 4 as a
                    // stop.
                    if (Ret.Code > 0)//FactoryDataReader有异常
                    {
                        return;
                    }
                    if (reader != null)
                    {
                        InitReaderFilter(reader);
                        reader.Reader(fileFullName);
                        // UpdateFileTitle runs only after Reader has read the whole file.
                        reader.UpdateFileTitle();
                    }
                    else
                    {
                        // Code 3 makes IsTerminated true, so the loop ends below and Finaly skips
                        // post-processing without deleting inserted rows.
                        Ret.SetMessage(3, string.Format("[构建解析器对象失败，不支持此文件解析] {0}", fileFullName));
                    }

                    // Checked only after a file that passed FileValid, so a stop takes effect once
                    // that file's reading is done.
                    if (IsTerminated)
                        break;
                }
            }
        }

        private void writeTestLog(string msg)
        {
            StreamWriter sw = new StreamWriter(@"d:\test.txt", true);
            sw.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "  " + msg);
            sw.Close();
        }

        private void Finaly()
        {
            // Post-processing (CmdType 11) must run before the sum (CmdType 3), which then also
            // receives the logic's SaleNumMinus and MinusCount.
            if (!IsTerminated)
            {
                BLL_GlbFunc.WriteLog("预入库完成后的数据处理:RunPreImportAfter");
                RunPreImportAfter();
                BLL_GlbFunc.WriteLog("汇总统计:RunSum");
                RunSum();
                Ret.Message = "预入库完成";
            }
            else
            {
                // Inserted rows are deleted only on Code 4 or a user stop, and not on Code 3.
                if (Ret.Code == 4 || BLL_PreImport.IsTerminated)
                {
                    DeleteInserted();
                }
            }
        }

        private void CopyToGroupTable()
        {
            Logic.Md.CmdType = 6;
            Paramerter.DataProcess(EDataProcessType.Update);
        }

        /// <summary>
        /// 计算符合转入条件的书的码洋总和（前后台对账）
        /// </summary>
        private void RunSum()
        {
            Logic.Md.CmdType = 3;
            Logic.Md.SaleNumMinus = Logic.SaleNumMinus;
            Logic.Md.MinusCount = Logic.MinusCount;
            Paramerter.DataProcess(EDataProcessType.Update);
        }

        private void MarkErrData()
        {
            Logic.Md.CmdType = 4;
            Paramerter.DataProcess(EDataProcessType.Update);
        }

        private void RunPreImportAfter()
        {
            // CmdType values are sent through the shared Md, so each call overwrites the one set
            // by the step before.
            Logic.Md.CmdType = 11;
            Paramerter.DataProcess(EDataProcessType.Update);
        }

        /// <summary>
        /// 当导入发生逻辑处理上的异常是，将已经导入到数据表的数据进行清理
        /// </summary>
        private void DeleteInserted()
        {
            // When IsDeleteInserted has been set to false, rows already inserted stay in the table
            // after a stop.
            if (!IsDeleteInserted) return;
            Logic.Md.CmdType = 2;
            // CmdType 2 is sent as a Delete request, unlike the other steps, which are sent as
            // Update.
            Paramerter.DataProcess(EDataProcessType.Delete);
        }
        #endregion

        #region IDataEngine 属性
        public IDataSourceParameter Paramerter
        {
            // Paramerter, Ret and Logic all delegate to the logic passed to Run, so they are only
            // usable after Run has started.
            get { return mLogic.Parameter; }
        }

        public Retv Ret
        {
            get { return mLogic.Ret; }
        }

        public bool IsTerminated
        {
            // Codes 3 and 4 both count as terminated, so either one stops further files.
            get { return BLL_PreImport.IsTerminated || Ret.Code == 3 || Ret.Code == 4; }
        }

        /// <summary>
        /// Defaults to true, so a stop with Code 4 or a user stop removes what this run inserted.
        /// </summary>
        private bool mIsDeleteInserted = true;
        /// <summary>
        /// 当导入发生错误时候，自动删除已经导入后的数据
        /// 默认是删除，但是单元测试时候建议不删除已经导入的数据
        /// 以便测试结果
        /// </summary>
        public bool IsDeleteInserted { get { return mIsDeleteInserted; } set { mIsDeleteInserted = value; } }

        /// <summary>
        /// Starts empty for each engine instance and grows by one entry for each reader built.
        /// </summary>
        private List<IDataSourceReder> DataReaders = new List<IDataSourceReder>();

        public IImportLogic Logic { get { return mLogic; } }

        public DataRow[] StringReplaceForISBN
        {
            get { return stringReplaceForISBN; }
        }

        public DataRow[] StringReplaceForAuthor
        {
            get { return stringReplaceForAuthor; }
        }

        public DataRow[] StringReplaceForTitle
        {
            get { return stringReplaceForTitle; }
        }
        #endregion

    }
}
