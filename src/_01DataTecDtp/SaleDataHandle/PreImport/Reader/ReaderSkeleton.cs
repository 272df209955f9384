/*
 * Base for import readers. It holds the column map and the current record's values, and turns each
 * record into database calls through a shared FormatBook and the engine. InitParameter must run
 * first: it stores the engine, reads the title and header-row flags, then calls InitCfg.
 * Subclasses override InitCfg to build their map before the base records the current sales room.
 * Subclasses fill FieldsValue and call InsertOneRecord, which copies the mapped values, validates
 * them, screens the record against delete conditions, and dispatches on Engine.Ret.Code to the
 * insert, discard or error calls while updating the engine's counters.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CommonLib;
using PELTEZO.SaleDataHandle.PreImport.Core;
using OBModel._01DataTecDtp.SaleDataHandle;
using EDataProcessType = PELTEZO._01DataTecDtp.SaleDataHandle.PreImport.Core.EDataProcessType;

namespace PELTEZO._01DataTecDtp.SaleDataHandle.PreImport.Reader
{
    //导入读取器框架
    public abstract class ReaderSkeleton : IDataSourceReder
    {
        #region 字段配置
        /// <summary>
        /// FieldOB is the target name; SortID is the index into FieldsValue.
        /// </summary>
        protected List<OBFieldSet> FieldsOBSet = new List<OBFieldSet>();
        
        /// <summary>
        /// Values of the current record in column order, indexed by SortID.
        /// </summary>
        protected List<string> FieldsValue = new List<string>();

        protected bool HaveTitle = true;// 文件中是否有标题，一些格式确定（XLS,XLSX等)可以不用
        #endregion


        #region 运行状态

        /// <summary>
        /// Subclasses compare this with the current sales room to decide whether to rebuild, so
        /// they must check it before calling base.InitCfg, which overwrites it.
        /// </summary>
        protected int SalesRoomIDLast; //上一次的sales，为处理专柜不同情况

        protected IDataEngine Engine;
        protected string Line;
        private FormatBook Format;

        protected int HeaderLineCount = 0; // 标题行数，一般就1行

        /// <summary>
        /// When true, readers let the file parser search for the field-name row instead of taking
        /// the first row.
        /// </summary>
        protected bool HeaderRowIndexNotSure = false;

        #endregion

        #region base

        public abstract List<string> GetSalesRoomList(string filename, string fieldname);

        public abstract Dictionary<string, int> GetSalesRoomCountList(string filename, string fieldname);

        public abstract List<string> GetTableFields(string filename);

        public abstract void Reader(string filename);
        public abstract bool IsSupportFileType(string exname);
        //初始化变量
        public void InitParameter(IDataEngine engine)
        {
            // The FormatBook is created once, with the first engine passed in; later calls keep
            // that instance.
            this.Engine = engine;
            if (this.Format == null)
            {
                this.Format = new FormatBook(engine);
            }

            // If the table is null or has no rows, both flags keep their current values.
            DataTable dt = this.Engine.Paramerter.GetParameter(2);
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    DataRow dr = dt.Rows[0];

                    this.HaveTitle =
                        GlbFuncIntf.GetBoolByObject(dr["HasTitle"], true);

                    this.HeaderRowIndexNotSure =
                            GlbFuncIntf.GetBoolByObject(dr["HeaderRowIndexNotSure"], false);
                }
            }


            // InitCfg runs last so that subclasses see the flags just read.
            this.InitCfg();
        }
        protected int mRowCount = 0; //共多少行要解析
        public int RowCount
        {
            get
            {
                return this.mRowCount;
            }
            set
            {
                mRowCount = value;
                // Each set adds the data rows (value minus HeaderLineCount) to the engine total
                // instead of replacing it; 101 lines with one header add 100.
                this.Engine.Logic.RowCount = this.Engine.Logic.RowCount + (mRowCount - this.HeaderLineCount);
            }
        }
        public int RowCountForData
        {
            get
            {
                // Data rows only; used as the total in progress reports.
                return (this.mRowCount - this.HeaderLineCount);
            }
        }
        protected int RowIndex = 0; //已解析了几行
        protected string FilterFieldName;
        protected List<object> FilterValues = null;
        // 初始化一组过滤条件
        public void InitFilter(string fieldName, List<object> values)
        {
            this.FilterFieldName = fieldName;
            this.FilterValues = values;
        }

        //导入新模式 标题行默认
        public void UpdateFileTitle()
        {
            // Joins the FieldOB names in map order with commas, for example ISBN,Title,Price, and
            // sends them as an update with CmdType 16.
            string title = "";
            for (int i = 0; i <= this.FieldsOBSet.Count - 1; i++)
            {
                title = title + this.FieldsOBSet[i].FieldOB + ",";
            }
            title = title.TrimEnd(',');
            this.Engine.Logic.Md.PreFileTitle = title;
            this.Engine.Logic.Md.CmdType = 16;
            this.Engine.Paramerter.DataProcess(EDataProcessType.Update);
        }

        #endregion

        #region 解析行，格式化数据，插入表

        private OBFieldSet FindField(string fieldname)
        {
            // Case-insensitive match on FieldOB; returns the first match, or null when the field
            // is not mapped.
            fieldname = fieldname.ToUpper();
            return this.FieldsOBSet.Find(delegate(OBFieldSet item)
            {
                return fieldname == item.FieldOB.ToUpper();
            });
        }

        private void SetFieldValue(ref string target, string fieldname)
        {
            OBFieldSet ofs = this.FindField(fieldname);

            // An unmapped field leaves target unchanged.
            if (ofs != null)
            {
                target = this.FieldsValue[ofs.SortID];
                //价格中去除千分位和小数点后无数值得小数点 可能有"2,000_" 或 "2,000.00" 或"V2,000"
                if (fieldname == "Price")
                {
                    // Only commas and trailing underscores are removed: "2,000_" becomes "2000",
                    // while "V2,000" becomes "V2000".
                    target = target.Replace(",", "").TrimEnd('_');
                }
            }
        }

        private void SetFieldsValue(FormatBook format)
        {
            SetFieldValue(ref format.MD.ISBN12, "ISBN");
            // OriISBN keeps a trimmed copy of the ISBN value, cut to 50 characters.
            format.MD.OriISBN = format.MD.ISBN12.Trim();
            if (format.MD.OriISBN.Length > 50)
            {
                format.MD.OriISBN = format.MD.OriISBN.Substring(0, 50);
            }

            SetFieldValue(ref format.MD.Title, "Title");
            SetFieldValue(ref format.MD.Price, "Price");
            SetFieldValue(ref format.MD.Publish, "Publish");
            SetFieldValue(ref format.MD.Kind, "Kind");
            SetFieldValue(ref format.MD.SaleNum, "SaleNum");
            SetFieldValue(ref format.MD.SaleNumList, "SaleNumList");
            SetFieldValue(ref format.MD.Author, "Author");
            SetFieldValue(ref format.MD.Country, "Country");
            //专柜号为品类号时等于专柜码
            SetFieldValue(ref format.MD.SalesRoomBookID, "SalesRoomBookID");
            SetFieldValue(ref format.MD.StockNum, "StockNum");
            SetFieldValue(ref format.MD.SaleNumFact, "SaleNumFact");
        }


        protected void InsertOneRecord_Buufer_Complete()
        {
            // Called once at the end of a file: issues an insert with CmdType 3 and error id 0,
            // adds the result to SuccCount, and reports the final progress.
            this.Engine.Logic.Md.CmdType = 3;
            this.Engine.Logic.Md.intErrorID = 0;
            this.Engine.Logic.SuccCount += this.Engine.Paramerter.DataProcess(EDataProcessType.Insert);
            this.Engine.Logic.FileRecordProcessing(this.RowCountForData, this.RowIndex - HeaderLineCount);
        }

        /// <summary>
        /// 判断无效的ISBN数据
        /// </summary>
        /// <param name="md"></param>
        /// <returns></returns>
        private bool CheckInvalidData(OBModel._01DataTecDtp.SaleDataHandle.MD_PreImport md)
        {
            // Tests each delete-condition row against the record and stops at the first match.
            // Title rows match by prefix ("前包含") or by substring ("包含"). ISBN rows compare part of
            // ISBN12 starting at index 3, as long as the condition value but at most 9 characters,
            // so a prefix condition on ISBN means the two strings are equal.
            bool isInvalid = false;

            if (md.DeleteCondition == null)
            {
                return isInvalid;
            }

            foreach (DataRow dr in md.DeleteCondition.Rows)
            {
                string filedname = dr["FieldName"].ToString();
                string conValue = dr["Value"].ToString();
                string opt = dr["Opt"].ToString();

                string data = "";

                if (filedname == "书名")
                {
                    data = md.Title;
                }
                else if (filedname == "ISBN")
                {
                    // For example, condition "7101" with ISBN12 9787101234567 takes Substring(3,
                    // 4) = "7101", which matches.
                    int index = conValue.Length;
                    if (index >9) index = 9;
                    data = md.ISBN12.Substring(3, index);
                }

                if (opt == "前包含")
                {
                    if (filedname == "ISBN")
                    {
                        if (data == conValue)
                        {
                            isInvalid = true;
                            break;
                        }
                    }
                    else if (data.StartsWith(conValue))
                    {
                        isInvalid = true;
                        break;
                    }
                }
                else if (opt == "包含")
                {
                    if (data.IndexOf(conValue) > -1)
                    {
                        isInvalid = true;
                        break;
                    }
                }
            }

            // A match writes the record with CmdType 4 and sets Ret.Code 1, which InsertOneRecord
            // then handles as a discard.
            if (isInvalid)
            {
                //写入丢弃表
                this.Engine.Logic.Md.CmdType = 4;
                this.Engine.Paramerter.DataProcess(EDataProcessType.Insert);

                this.Engine.Ret.Code = 1;
                this.Engine.Ret.Message = "检测为非书";
            }

            return isInvalid;
        }

        //errorid=0表示预导入，!=0表示二次导入
        protected void InsertOneRecord(int errorid)
        {
            // The FormatBook is reset and refilled for each record; a failure reported by
            // Format.Ret.Code returns without changing any counter.
            this.Format.Clear();
            this.SetFieldsValue(this.Format);
            if (this.Format.Ret.Code > 0)
            {
                return;
            }

            this.Format.Validating();
            if (this.Engine.Ret.Code == 0)
            {
                // Screening runs only when validation left code 0.
                this.CheckInvalidData(this.Engine.Logic.Md);
            }
            if (this.Engine.Ret.Code == 0)
            {
                this.Insert2DB(errorid);
            }
            else if (this.Engine.Ret.Code == 1)
            {
                // Code 1: the record is counted as not inserted and written to the discard table;
                // on a second import its error row is deleted.
                this.Engine.Logic.NoInsertCount++;
                this.InsertDiscardedData();
                if (errorid > 0)
                {
                    this.DeleteErrorData(errorid);
                }
            }
            else if (Engine.Ret.Code == 2) // 记录错误信息
            {
                // Negative sales numbers raise MinusCount, and the flag passed to InsertError
                // keeps them out of FailCount.
                if (this.Format.IsSaleNumMinus)
                {
                    this.Engine.Logic.MinusCount = this.Engine.Logic.MinusCount + 1;
                }

                // On a second import (errorid > 0), no new error row is written and only FailCount
                // rises.
                if (errorid == 0)
                {
                    this.InsertError(this.Engine.Ret.Message, this.Format.IsSaleNumMinus);
                }
                else
                {
                    this.Engine.Logic.FailCount++;
                }
            }
            else if (this.Engine.Ret.Code >= 3 && this.Engine.Ret.Code <= 4)
            {
                this.Engine.Logic.FailCount++;
            }
        }

        // errorid存储于ErrorID列，与数据行关联
        private void Insert2DB(int errorid)
        {
            try
            {
                // Inserts with CmdType 2, tagged with errorid; for a second import the matching
                // error row is deleted afterwards.
                this.Engine.Logic.Md.CmdType = 2;
                this.Engine.Logic.Md.intErrorID = errorid;
                this.Engine.Logic.SuccCount += this.Engine.Paramerter.DataProcess(EDataProcessType.Insert);
                this.DeleteErrorData(errorid);
            }
            catch (Exception ex)
            {
                // Code 3 stops the run; the row is counted as failed and the error reported here,
                // as the caller has already passed its code checks.
                this.Engine.Logic.FailCount++;
                this.Engine.Ret.SetMessage(3, "数据写入时出错", ex);
            }
        }

        //插入成功时，默认从报错表删除该行
        private void DeleteErrorData(int errorid)
        {
            // Nothing to delete for first-pass records (errorid 0).
            if (errorid <= 0) return;

            this.Engine.Logic.Md.CmdType = 4; //处理错误表中数据
            this.Engine.Logic.Md.intErrorID = errorid;
            this.Engine.Paramerter.DataProcess(EDataProcessType.Delete);
        }

        private void InsertDiscardedData()
        {
            //插入丢弃表 来源是错误的解析数据
            this.Engine.Logic.Md.Remark = this.Engine.Ret.Message;
            this.Engine.Logic.Md.CmdType = 6;

            // A failed discard insert is swallowed, so discarding never stops the run.
            try
            {
                this.Engine.Paramerter.DataProcess(EDataProcessType.Insert);
            }
            catch
            {
            }
        }

        protected void InsertError(string line, string err, bool issalenummins)
        {
            try
            {
                // Stores the raw line as ErrInfo and the message with RowIndex appended, for
                // example "...[12]". A failed write sets code 4, yet FailCount still rises unless
                // the row has a negative sales number.
                this.Engine.Logic.Md.ErrInfo = line;
                this.Engine.Logic.Md.Remark = err + string.Format("[{0}]", this.RowIndex);
                this.Engine.Logic.Md.CmdType = 1;
                this.Engine.Paramerter.DataProcess(EDataProcessType.Insert);
            }
            catch (Exception ex)
            {
                this.Engine.Ret.SetMessage(4, "数据写入OB_InputError表时出错，将终止所有任务！" + ex.Message);
            }

            if (!issalenummins)
            {
                this.Engine.Logic.FailCount++;
            }
        }

        protected void InsertError(string err, bool issalenummins)
        {
            // Uses the current joined Line as the error text.
            this.InsertError(this.Line, err, issalenummins);
        }

        #endregion
        /// <summary>
        /// 检测文件中是否可由标题行
        /// </summary>
        /// <param name="fields"></param>
        /// <returns></returns>
        protected bool CheckHaveFieldNameRow(List<string> fields)
        {
            // A row counts as a header if any field, upper-cased, equals one of the known ISBN or
            // price column names; a single hit is enough.
            List<string> issnlist = "ISBN,ISBN号,ISBN码,SP_CODE,编号,编码,货号,品号,商品编号,商品条码,书号,条码,条形码".Split(',').ToList();
            List<string> pricelist = "PRICE,DJ,单价,定价,标准价,标价,价格,建议零售价,零售价,商品定价,售价,图书定价,销价".Split(',').ToList();

            foreach (string field in fields)
            {
                if (issnlist.Contains(field.ToUpper()))
                {
                    return true;
                }
                if (pricelist.Contains(field.ToUpper()))
                {
                    return true;
                }
            }
            return false;
        }

        protected virtual void InitCfg()
        {
            // Records the current sales room after the subclass checks have run.
            if (this.SalesRoomIDLast != Convert.ToInt32(this.Engine.Logic.Md.SalesRoomID))
            {
                this.SalesRoomIDLast = Convert.ToInt32(this.Engine.Logic.Md.SalesRoomID);
            }
        }
    }
}
