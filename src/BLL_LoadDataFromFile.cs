/*
 * Imports book data from a spreadsheet or database file, row by row. LoadHeader picks a reader by
 * file extension, matches header captions against the configured import columns and records each
 * match's position in Headers. LoadData marks which columns to apply and how, then hands
 * ProcessRowData to the reader, which calls it once per data row. Each row is looked up by BookId,
 * cleaned column by column, has names turned into ids where needed, and is written with UpDate.
 * Writes run under an import task that opens on the first written row and closes at the row limit
 * or the last row. Progress goes out through EvtRowIndex and errors through the log callback.
 */
using System;
using System.Data;
using OBDAL;
using OBModel;
using System.Collections.Generic;
using PELTEZO.Common;
using CommonLib;
using System.Runtime.Remoting;

namespace PELTEZO
{
    /// <summary>
    /// BLL_LoadDataFromFile 的摘要说明
    /// </summary>
    public class BLL_LoadDataFromFile : BLL_OB<MD_LoadDataFromFile, DAL_LoadDataFromFile>
    {
        /// <summary>
        /// Count of rows in the open task whose UpDate returned 1; reset when the task closes and
        /// at the start of LoadData.
        /// </summary>
        private int Rindex;
        /// <summary>
        /// Set to the file's row count by LoadData, so only a file with no failed rows reaches it
        /// before the last row.
        /// </summary>
        private int NewTaskMaxNum;
        /// <summary>
        /// True while a task sysId from Load2NewTask_I is open on mLoadDatafromFile.
        /// </summary>
        private bool IsNewTask;//是否是新的任务
        /// <summary>
        /// Reader created by the latest LoadHeader; LoadData throws if it is still null.
        /// </summary>
        private ILoadDataIntf mIntf;
        /// <summary>
        /// Lookup of typename and name_C to ID, used to turn names in Field2AddId columns into ids.
        /// </summary>
        private DataTable dtValueID;//额外支持的列名
        /// <summary>
        /// Configured import columns plus a synthetic BookId row; LoadHeader edits matched rows in
        /// place.
        /// </summary>
        private DataTable mFields;//基本的列名
        private BLL_AuthorRoleStandard bll_Author;//提取实例
        /// <summary>
        /// Upper-case English names whose imported text is resolved to an id; LoadHeader appends
        /// "ID" to the matching column names.
        /// </summary>
        private List<string> Field2AddId = new List<string>();
        /// <summary>
        /// Lower-case entries, because IsReadOnly lowercases its argument before the lookup.
        /// </summary>
        private List<string> FieldReadOnly = new List<string>();
        /// <summary>
        /// One entry per matched header column, holding its names, type, column index and the
        /// current row's value.
        /// </summary>
        private List<HeaderData> Headers = new List<HeaderData>();

        /// <summary>
        /// Raised once per processed row with the row number and a status: 2 when the row fails or
        /// has no BookId, otherwise the UpDate result. It is invoked without a null check, so a
        /// handler must be attached before LoadData.
        /// </summary>
        public event delProcessing EvtRowIndex;//进度条事件
        /// <summary>
        /// 构造函数
        /// </summary>
        public BLL_LoadDataFromFile(): base()
        {
            //列名
            MD_OB md = new MD_OB();
            // Limits columns to shown fields whose FieldStyle contains 3, ordered by Field_Sort.
            md.CmdType = 1;
            md.sqlCondition = "And IsShow = 1 And FieldStyle like '%3%' order by Field_Sort";
            mFields = BLL_GlbFunc.GetTable(md);

            // Adds a BookId row so a "BookId" caption in the file matches, giving ProcessRowData
            // the key it needs for every row.
            DataRow dr = mFields.NewRow();
            dr["ID"] = 10000;
            dr["FieldName_En"] = "BookId";
            dr["FieldName_Cn"] = "BookId";
            dr["field_type"] = "0";
            mFields.Rows.Add(dr);

            //导入时不能修改的列
            FieldReadOnly.Add("bookid");
            FieldReadOnly.Add("isbn");
            FieldReadOnly.Add("书名");
            FieldReadOnly.Add("定价");
            FieldReadOnly.Add("国别id");
            FieldReadOnly.Add("装帧id");

            //载入时需要变为id的字段
            //增加此项时，要把model中的中文名去掉。
            Field2AddId.Add("COUNTRY");
            Field2AddId.Add("BOOKBINDING");
            Field2AddId.Add("RECOMMENDLEVEL");
            Field2AddId.Add("BOOKSIZE");
            Field2AddId.Add("LANGUAGE");
            Field2AddId.Add("PAPER");
            // Loaded once per instance, so every file imported through this object uses the same
            // id table.
            dtValueID = new DAL_LoadDataFromFile().getValueFromID();

        }

        /// <summary>
        /// 根据文件类型获得读取excel实例
        /// </summary>
        /// <param name="filename"></param>
        private ILoadDataIntf getInstace(string filename)
        {
            // The extension is lowercased with its dot removed, e.g. "Books.XLS" gives "xls" and
            // the Koogra-based reader. Any name without one of the listed extensions throws.
            string ext = System.IO.Path.GetExtension(filename).ToLower().Replace(".","");
            switch (ext)
            {
                case "xls":
                    return new LoadDataFromExcel(filename);
                case "xlsx":
                case "mdb":
                case "accdb":
                case "db":
                case "csv":
                case "dbf":
                    return new LoadDataFromOther(filename);
                default:
                    throw new Exception("未实现【" + ext + "】文件的解析，请与开发人员联系！");
            }
        }

        /// <summary>
        /// 载入文件中的头
        /// </summary>
        /// <returns></returns>
        public object[] LoadHeader(string filename, out int rowcount)
        {
            // Cleared so Headers reflects only the file being opened.
            Headers.Clear();
            mIntf = getInstace(filename);

            // rowcount comes from the reader and is later passed back to LoadData.
            object[] headerdata = mIntf.GetHeader(out rowcount);
            for (int i = 0; i < headerdata.Length; i++)
            {
                if (headerdata[i] != null)
                {
                    // Captions must match FieldName_Cn exactly. Quotes are doubled for the Select
                    // filter, e.g. O'Brien becomes O''Brien.
                    DataRow[] drs = mFields.Select("FieldName_Cn='" + headerdata[i].ToString().Replace("'", "''") + "'");
                    if (drs == null || drs.Length == 0)
                    {
                        // Unmatched captions become null in the returned array, so the caller can
                        // tell which columns will be ignored.
                        headerdata[i] = null;
                    }
                    else
                    {
                        //需要加Id值的列，进行特殊处理，不放在Model类中的原因，可能将来支持其他外键列的引用
                        if (Field2AddId.Contains(drs[0]["FieldName_En"].ToString().ToUpper()))
                        {
                            // Marks the column as an id column. This edits the mFields row, so the
                            // change persists. A later LoadHeader does not append "ID" a second
                            // time, because the suffixed name is no longer in Field2AddId.
                            drs[0]["Field_Type"] = "1";
                            drs[0]["FieldName_En"] = drs[0]["FieldName_En"] + "ID";
                        }

                        // The type string joins Field_Type and Field_MakeUp, and i is the position
                        // used to read this column from each row array.
                        Headers.Add(new HeaderData(drs[0]["FieldName_Cn"].ToString(),
                            drs[0]["FieldName_En"].ToString(),
                            drs[0]["Field_Type"].ToString() + drs[0]["Field_MakeUp"].ToString(),
                            i));

                    }
                }
            }
            return headerdata;
        }

        /// <summary>
        /// Finds a header by caption without regard to case, or returns null.
        /// </summary>
        private HeaderData getHeader(string fieldname_cn)
        {
            foreach (HeaderData hd in this.Headers)
            {
                if (hd.mFieldName_Cn.ToLower() == fieldname_cn.ToLower())
                {
                    return hd;
                }
            }
            return null;
        }

        /// <summary>
        /// 设置不可修改的列
        /// </summary>
        /// <param name="paras"></param>
        private void SetHeader(Dictionary<string, string> paras)
        {
            // Every header starts unselected. It is selected only when paras has its caption as a
            // key, compared without case, with the value "补项" or "替换". Headers not named in paras
            // are skipped during row processing.
            for (int i = 0; i < Headers.Count; i++)
            {
                Headers[i].IsSelect = false;

                foreach (KeyValuePair<string, string> kvp in paras)
                {
                    if (kvp.Key.ToLower() == Headers[i].mFieldName_Cn.ToLower())
                    {
                        Headers[i].IsSelect = true;
                        if (kvp.Value == "补项")
                        {
                            Headers[i].mUType = UType.补项;
                            break;
                        }
                        else if (kvp.Value == "替换")
                        {
                            Headers[i].mUType = UType.替换;
                            break;
                        }
                        else//其他
                        {
                            // Any other value leaves the column unselected, so it is not written.
                            Headers[i].IsSelect = false;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// One model reused for every row. bookId and NewRoleFlag are reset for each row, while
        /// sysId is kept so that rows join the open task.
        /// </summary>
        MD_LoadDataFromFile mLoadDatafromFile = new MD_LoadDataFromFile();

        /// <summary>
        /// 处理每行数据
        /// </summary>
        /// <param name="rindex"></param>
        /// <param name="rowdata"></param>
        /// <param name="funclog"></param>
        private void ProcessRowData(int rowindex, int rowcount, object[] rowdata, delLogInfo funclog)
        {
            // Any exception marks only this row as failed (status 2) and logs it, so the reader
            // goes on with the next row.
            try
            {
                // Created on the first row and reused for role parsing in every later row.
                if (bll_Author == null)
                {
                    bll_Author = new BLL_AuthorRoleStandard();
                }

                //添加行标识
                mLoadDatafromFile.bookId = 0;
                mLoadDatafromFile.NewRoleFlag = 0;

                //图书标题
                string booktitle = "";
                // Per-row list of headers to write, including the extra text headers added for id
                // columns.
                List<HeaderData> md_hd = new List<HeaderData>();
                //遍历列
                for (int j = 0; j < Headers.Count; j++)
                {
                    // The BookId column is found by caption without regard to case. Its value is
                    // converted with a default of 0 and looked up with CmdType 1.
                    if (Headers[j].mFieldName_Cn.ToUpper() == "BOOKID")
                    {
                        //先获得BookID，并检查是否存在
                        mLoadDatafromFile.bookId = GlbFuncIntf.GetIntByObj(rowdata[Headers[j].mFieldIndex], 0);
                        mLoadDatafromFile.CmdType = 1;
                        DataTable dtb = GetDataTable(mLoadDatafromFile);
                        // A found book supplies its title for the SERIESTITLE and PAGES rules; an
                        // unknown id is treated like a missing one.
                        if (dtb.Rows.Count > 0)
                        {
                            booktitle = dtb.Rows[0]["Title"].ToString();
                        }
                        else
                        {
                            mLoadDatafromFile.bookId = 0;
                        }
                        dtb.Dispose();
                        break;
                    }
                }
                //BookID为空
                if (mLoadDatafromFile.bookId == 0)
                {
                    // A row with no BookId column or no matching book is reported with status 2
                    // and not written; the finally block still runs.
                    EvtRowIndex(rowindex, 2);
                    if (funclog != null)
                    {
                        funclog(rowindex, "未找到BookId值");
                    }
                    return;
                }

                //加载其他的列
                for (int j = 0; j < Headers.Count; j++)
                {
                    // BookId is only the key, and unselected columns are left out of the write.
                    if (Headers[j].mFieldName_Cn.ToUpper() == "BOOKID") continue;
                    if (!Headers[j].IsSelect) continue;

                    // Header objects are shared across rows, so this overwrites the previous row's
                    // value.
                    Headers[j].mFieldValue = rowdata[Headers[j].mFieldIndex];

                    //对导入的数据进行筛检，特殊符号变成半角，空白行改为''
                    if (Headers[j].mFieldValue != null && Headers[j].mFieldValue.ToString().Trim() != "")
                    {
                        Headers[j].mFieldValue = BLL_GlbFunc.SpecialStringReplace(Headers[j].mFieldValue.ToString());
                        // Passes true only for a column captioned "catalogue", without regard to
                        // case.
                        Headers[j].mFieldValue = BLL_GlbFunc.DeleteInvalidLinefeed(Headers[j].mFieldValue.ToString(), Headers[j].mFieldName_Cn.ToLower() == "catalogue");
                        //小于等于20为空
                        if (Headers[j].mFieldName_En.ToUpper() == "CATALOGUE"
                                || Headers[j].mFieldName_En.ToUpper() == "RECOMMENDATION"
                                || Headers[j].mFieldName_En.ToUpper() == "AUTHORINTRODUCTION")
                        {
                            // Short texts are blanked: a catalogue, recommendation or author
                            // introduction of 15 characters after trimming becomes "". The
                            // thresholds are 30 for ABSTRACT and 100 for CHAPTER.
                            if (Headers[j].mFieldValue.ToString().Trim().Length <= 20)
                            {
                                Headers[j].mFieldValue = "";
                            }
                        }
                        if (Headers[j].mFieldName_En.ToUpper() == "ABSTRACT")
                        {
                            if (Headers[j].mFieldValue.ToString().Trim().Length <= 30)
                            {
                                Headers[j].mFieldValue = "";
                            }
                        }

                        //小于等于100为空
                        if (Headers[j].mFieldName_En.ToUpper() == "CHAPTER")
                        {
                            if (Headers[j].mFieldValue.ToString().Trim().Length <= 100)
                            {
                                Headers[j].mFieldValue = "";
                            }
                        }
                        //包含图书标题信息，进行特殊处理。
                        if (Headers[j].mFieldName_En.ToUpper() == "SERIESTITLE")
                        {
                            // Blanked when, with symbols removed from both, the series title
                            // occurs in the book title, e.g. series "ABC" in title "ABC 2". A
                            // value that becomes empty after removal is also blanked, since
                            // IndexOf("") returns 0.
                            if (StringUtil.RemoveAllSymbol(booktitle).IndexOf(
                                StringUtil.RemoveAllSymbol(Headers[j].mFieldValue.ToString().Trim())) > -1)
                            {
                                Headers[j].mFieldValue = "";
                            }
                        }
                        //格式化页数
                        if (Headers[j].mFieldName_En.ToUpper() == "PAGES")
                        {
                            //1.纯数字，转换成数字+页
                            //2.加入书名后进行格式化处理，如果有误发回数据库进行处理。
                            Headers[j].mFieldValue = BookCommonProcess.FormatPages(
                                Headers[j].mFieldValue.ToString(), booktitle);

                        }
                    }

                    //角色特殊处理
                    if (Headers[j].mFieldName_En.ToUpper() == "ORIAUTHOR" && Headers[j].mFieldValue != null)
                    {
                        // Runs whenever the value is non-null, even if blank, and sets NewRoleFlag
                        // to 1 when a role keyword is found.
                        bll_Author.ParseAllRoleValue(Headers[j].mFieldValue.ToString(), "");
                        mLoadDatafromFile.NewRoleFlag = bll_Author.ContainRoleKeyWord ? 1 : 0;
                    }

                    //日期格式特殊处理
                    if (Headers[j].mFieldName_En.ToUpper() == "PUBLISHDATE"
                        && Headers[j].mFieldValue != null
                        && Headers[j].mFieldValue.ToString().Trim() != "")
                    {
                        //判断是否为纯数字，进行特殊处理。
                        GlbFuncIntf.ConvertIntDateTime(Headers[j].mFieldValue.ToString(), ref Headers[j].mFieldValue);
                    }

                    //判断是否有要更新的Id值
                    //去掉ID的列
                    if (Field2AddId.Contains(Headers[j].mFieldName_En.Substring(0, Headers[j].mFieldName_En.Length - 2).ToUpper())
                        && Headers[j].mFieldValue != null && Headers[j].mFieldValue.ToString().Trim() != "")
                    {
                        //增加一个表头
                        HeaderData hdd = new HeaderData("",
                            Headers[j].mFieldName_En.Substring(0, Headers[j].mFieldName_En.Length - 2),
                            "00", j);
                        // Id columns are those whose English name, less its last two characters,
                        // is in Field2AddId, e.g. "CountryID" gives "Country". For these, an extra
                        // header with the base name, type "00" and the trimmed text is added, so
                        // both the text and its id are written.
                        hdd.mFieldValue = Headers[j].mFieldValue.ToString().Trim();
                        md_hd.Add(hdd);

                        //根据中文名查找id，没找到值为null
                        DataRow[] drs = dtValueID.Select("typename = '"
                            + Headers[j].mFieldName_En.ToUpper()
                            + "' and name_C = '" + Headers[j].mFieldValue.ToString().Trim().Replace("'", "''") + "'");
                        // Looked up by the upper-case id column name and the text; with no match
                        // the id becomes null, otherwise it is the ID as a string.
                        if (drs.Length == 0)
                        {
                            Headers[j].mFieldValue = null;
                        }
                        else
                        {
                            Headers[j].mFieldValue = drs[0]["ID"].ToString();
                        }
                    }
                    // Each selected column is added after its extra text header, if it has one.
                    md_hd.Add(Headers[j]);
                }

                //添加数据入库
                mLoadDatafromFile.rowData = md_hd;
                // The first row to reach this point opens a task for the current book date and
                // MD.supId. Its sysId stays on the model for the rows that follow.
                if (!IsNewTask)
                {
                    mLoadDatafromFile.sysId = new DAL_LoadDataFromFile().Load2NewTask_I(
                        System.Convert.ToInt32(BLL_GlbFunc.GetBookDate()),
                        MD.supId);
                    IsNewTask = true;
                }

                //更新行
                int updateResult = UpDate(mLoadDatafromFile);

                // Only a result of 1 counts toward Rindex and the task's limit.
                if (updateResult == 1)
                {
                    Rindex++;
                }
                EvtRowIndex(rowindex, updateResult);
            }
            catch (Exception ex)
            {
                EvtRowIndex(rowindex, 2);
                if (funclog != null)
                {
                    funclog(rowindex, ex.Message);
                }
            }
            finally
            {
                // Runs for every row, including failed rows and rows without a BookId, so the last
                // row still closes an open task.
                try
                {
                    // An open task is closed when the limit is reached or at the last row. The
                    // last-row check relies on the readers numbering rows so the final one equals
                    // rowcount. If that update fails, its error is logged against row 1.
                    if (IsNewTask && (Rindex == NewTaskMaxNum || rowindex == rowcount))
                    {
                        // Closes the task with its written-row count, then resets the counter and
                        // flag so the next written row opens a new task.
                        new DAL_LoadDataFromFile().Load2NewTask_U(mLoadDatafromFile.sysId, Rindex, Rindex, 0, 0);
                        Rindex = 0;
                        IsNewTask = false;
                    }
                }
                catch (Exception aerr)
                {
                    if (funclog != null)
                    {
                        funclog(1, aerr.Message);
                    }
                }
            }
        }

        /// <summary>
        /// 载入数据至内存
        /// </summary>
        /// <param name="paras"></param>
        /// <param name="rowcount">总计的行数</param>
        public void LoadData(Dictionary<string, string> paras, int rowcount, delLogInfo func, bool setRoleFlag)
        {
            // LoadHeader must have run first to create the reader and fill Headers.
            if (mIntf == null) //对象不存在
            {
                throw new Exception("解析对象不存在！");
            }
            //设置列的只读设置及更新规则
            SetHeader(paras);
            // With 100 rows of which 3 fail, Rindex ends at 97 and never reaches the limit of 100,
            // so the task is closed by the last-row check.
            Rindex = 0;
            NewTaskMaxNum = rowcount;
            // Stored on the shared model, so it travels with every row's UpDate.
            mLoadDatafromFile.SetRoleFalg2 = setRoleFlag;
            //解析文件
            mIntf.LoadData(this.ProcessRowData, func);
        }

        /// <summary>
        /// 判断指定列是否为只读
        /// </summary>
        /// <param name="fieldname_cn"></param>
        /// <returns></returns>
        public bool IsReadOnly(string fieldname_cn)
        {
            // Lowercases the caption, so "ISBN" and "Isbn" both match.
            return FieldReadOnly.Contains(fieldname_cn.ToLower());
        }
    }
}
