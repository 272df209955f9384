/*
 * Reads sales records from the first user table of an Access file over OLE DB and passes them to
 * the inherited import pipeline. InitCfg builds FieldsOBSet from the file's header names and
 * parameter table 6. Reader checks whether the first quantity column is text, then builds a Jet
 * SELECT from FieldsOBSet. That SELECT sums quantities when IsSumSale is set, drops rows whose
 * quantities or price are not numeric, and applies filter values. Reader counts its rows into
 * RowCount and streams each row into InsertOneRecord. Table lookup skips names starting with "~"
 * or "MSys", and each public method opens its own connection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using CommonLib;

namespace PELTEZO._01DataTecDtp.SaleDataHandle.PreImport.Reader
{
    /// <summary>
    /// Access文件读取
    /// </summary>
    public class ReaderForMdb : ReaderSkeleton
    {
        /// <summary>
        /// 连接字符串
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        private string ConnectString(string filename)
        {
            // Uses the Microsoft ACE OLE DB 12.0 provider, so that provider must be installed for
            // any method here to open the file.
            return string.Format("provider=microsoft.ace.oledb.12.0;data source={0}", filename);
        }

        /// <summary>
        /// 表名、字段名加方括号
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        private static string QuoteName(string name)
        {
            // Wraps a name in square brackets for Jet SQL. A name containing "]" cannot be escaped
            // this way, so it is rejected with ArgumentException rather than closing the bracket
            // early. A null name becomes [].
            if (name != null && name.IndexOf(']') >= 0)
                throw new ArgumentException("无效的名称：" + name);
            return "[" + name + "]";
        }

        /// <summary>
        /// 获取表字段信息
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public override List<string> GetTableFields(string fileName)
        {
            // Finds the first table whose name starts with neither "~" nor "MSys" from the OLE DB
            // table schema. It then lists that table's columns from the column schema, sorted by
            // ORDINAL_POSITION so the list follows the table's column order.
            List<string> ret=new List<string>();
            //连接字符串
            string conStr = ConnectString(fileName);
            //建立连接

            OleDbConnection conn = new OleDbConnection(conStr);
            conn.Open();

            //获得第一个表名
            DataTable dt = conn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });
            // If every table is skipped, the last name seen is used; with no tables the name stays
            // empty.
            string tableName = "";
            foreach (DataRow dr in dt.Rows)
            {
                tableName = dr["TABLE_NAME"].ToString();
                if (tableName.StartsWith("~")) continue;
                if (tableName.StartsWith("MSys")) continue;
                break;
            }

            DataTable table = conn.GetOleDbSchemaTable(OleDbSchemaGuid.Columns,
                new object[] { null, null, tableName, null });
            //按字段的顺序排列
            DataRow[] columnDetails = table.Select("1=1", "ORDINAL_POSITION ASC");
            foreach (DataRow dr in columnDetails)
            {
                ret.Add(dr["COLUMN_NAME"].ToString());

            }
            conn.Close();
            return ret;
        }
        

        #region 生成查询与读取字段

        /// <summary>
        /// 判断文件格式为且是数字型或字符串型
        /// </summary>
        /// <param name="isSumSale">数字型求和，字符串分组</param>
        /// <param name="tablename"></param>
        /// <param name="numeric"></param>
        /// <returns></returns>
        private string GetJetSQL(bool isSumSale, string tablename, bool numeric)
        {
            // Builds the query that Reader runs, walking FieldsOBSet in order and selecting each
            // column under its own name so GetFields can read it back. With isSumSale, the four
            // quantity types are summed, Other fields become NULL placeholders, and all remaining
            // fields are selected and grouped by their raw values. Without isSumSale, every
            // non-Other field is selected as is. Example: Code, Qty (SaleNum) and Price (Price),
            // summing and numeric, give SUM([Qty]) with IsNumeric tests on [Price] and [Qty],
            // [Qty] is not null, and GROUP BY [Code],[Price].
            string ms_sql = "";
            ////字符串合计时条件有用
            string groupSql = "";

            string strPrice = "";

            List<string> fSales = new List<string>();
            foreach (var item in FieldsOBSet)
            {
                // The last field typed Price is kept so the WHERE clause can test it.
                if (item.FieldOB == "Price")//对应金额的文本型
                    strPrice = item.FieldSale;//对应Excel中Mdb文件的金额列,确保EXCEL正确，否则提取文件有问题
                #region 对映射映射字段进行格式化操作
                if (isSumSale)
                {
                    if (item.FieldOB == "SaleNum" || item.FieldOB == "SaleNumList" || item.FieldOB == "SaleNumFact" || item.FieldOB == "StockNum")
                    {
                        if (numeric)//要求为数字型
                        {
                            ms_sql += ",SUM(" + QuoteName(item.FieldSale) + ") AS " + QuoteName(item.FieldSale);//操作套数
                        }
                        else//要求为字符串型
                        {
                            // Text quantities are summed from their trimmed string form; the
                            // IsNumeric test added below limits the rows to those whose text is a
                            // number.
                            ms_sql += ",SUM(LTRIM(RTRIM(CSTR(" + QuoteName(item.FieldSale) + ")))) AS " + QuoteName(item.FieldSale);
                        }
                        fSales.Add(item.FieldSale);
                    }
                    else if (item.FieldOB == "Other")
                    {
                        ms_sql += ",NULL AS " + QuoteName(item.FieldSale);//此处的NULL业务处理中不适用GetColumnValue_Without_Error获取(无法区分DBNULL和NULL)
                    }
                    else
                    {
                        ms_sql += "," + QuoteName(item.FieldSale);
                        // Grouping uses the bracketed column itself, with no trimming, unlike the
                        // SQLite reader.
                        groupSql += "," + QuoteName(item.FieldSale);
                    }
                }
                else if (item.FieldOB == "Other")
                    ms_sql += ",NULL AS " + QuoteName(item.FieldSale);//此处的NULL业务处理中不适用GetColumnValue_Without_Error获取(无法区分DBNULL和NULL)
                else
                {
                    ms_sql += "," + QuoteName(item.FieldSale);
                }

                #endregion
            }
           
            //拼sql，提取字符
            ms_sql = "SELECT " + ms_sql.Substring(1, ms_sql.Length - 1) + " FROM " + QuoteName(tablename);//[Sheet1$]
            // The Substring above drops the leading comma, and WHERE 1=1 lets every later
            // condition begin with AND.
            ms_sql += " WHERE 1=1 ";
            if (fSales.Count > 0)//上面如果有操作套数，则操作套数为空或者null则不抓取，所以判断需要抓取的sheet的样式
            {
                if (!string.IsNullOrEmpty(strPrice))//如果查询字段有价格，那么以下判断解决有些客户Excel中有部分合计
                {
                    // Jet's IsNumeric yields 0 for false, so <>0 keeps rows whose price is
                    // numeric: 12.5 passes, while a text cell such as Total is dropped.
                    ms_sql += string.Format(" AND IsNumeric({0})<>0 ", QuoteName(strPrice));
                }
                foreach (string strFieldName in fSales)
                {
                    // Each quantity must be numeric after trimming its text form. Numeric columns
                    // must also be non-null, and text columns non-blank after trimming.
                    ms_sql += " AND IsNumeric(LTRIM(RTRIM(CSTR(" + QuoteName(strFieldName) + "))))<>0 ";
                    if (numeric)
                    {
                        ms_sql += " AND " + QuoteName(strFieldName) + " is not null";
                    }
                    else
                    {
                        ms_sql += " AND LTRIM(RTRIM(" + QuoteName(strFieldName) + "))<>''";
                    }
                }
            }

            //Excel的过滤条件
            ms_sql += GetFitlerSql();

            // Every summing query gets a GROUP BY on the non-quantity, non-Other fields collected
            // above.
            if (isSumSale)
            {
                ms_sql += " GROUP BY " + groupSql.Substring(1, groupSql.Length - 1);
            }
            return ms_sql;
        }

        /// <summary>
        /// Returns an AND … IN(…) clause on the trimmed text form of FilterFieldName, or an empty
        /// string when there is no field name, no list or an empty list. Values are trimmed and
        /// their quotes doubled, so A and B'C yield IN('A','B''C').
        /// </summary>
        private string GetFitlerSql()
        {
            if (!string.IsNullOrEmpty(FilterFieldName) && FilterValues != null)
            {
                if (FilterValues.Count < 1)
                {
                    return "";
                }
                //附加条件
                string sql = " AND LTRIM(RTRIM(CSTR(" + QuoteName(FilterFieldName) + "))) IN(";
                foreach (var item in FilterValues)
                {
                    sql += "'" + item.ToString().Trim().Replace("'", "''") + "',";
                }
                sql = sql.TrimEnd(',') + ")";
                return sql;
            }
            return "";
        }

        /// <summary>
        /// 读取记录
        /// </summary>
        /// <param name="reader"></param>
        private void GetFields(OleDbDataReader reader)
        {
            // Reads each FieldsOBSet column of the current row by name, in FieldsOBSet order, into
            // FieldsValue and into the comma-joined Line. Line breaks are removed first, and a
            // DBNull value becomes an empty string. Clearing first keeps the previous row's values
            // from carrying over.
            FieldsValue.Clear();
            Line = "";
            System.Text.StringBuilder sb = new System.Text.StringBuilder(Line);
            foreach (OBFieldSet item in FieldsOBSet)
            {
                string strField = reader[item.FieldSale].ToString();
                strField = strField.Replace("\r\n", "");
                strField = strField.Replace("\r", "");
                strField = strField.Replace("\n", "");
                FieldsValue.Add(strField);
                sb.Append(strField + ",");
            }
            Line = sb.ToString().TrimEnd(',');
        }

        #endregion


        /// <summary>
        /// 获取第一个表名
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        private string getFirstTableName(string filename)
        {
            // Returns the first table in schema order whose name starts with neither "~" nor
            // "MSys". If every table is skipped, the last name seen is returned; with no tables,
            // an empty string.
            string mdbSheetName = "";
            using (OleDbConnection oleDBConn = new OleDbConnection(ConnectString(filename)))
            {
                oleDBConn.Open();
                DataTable dt = oleDBConn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });
                foreach (DataRow dr in dt.Rows)
                {
                    mdbSheetName = dr["Table_Name"].ToString();
                    //可能加上对筛选字段的判断
                    if (mdbSheetName.StartsWith("~")) continue;
                    if (mdbSheetName.StartsWith("MSys")) continue;
                    break;
                }
                oleDBConn.Close();
             }
            return mdbSheetName;
        }

        /// <summary>
        /// 获取销售室ID值列表(有重复)
        /// </summary>
        /// <returns></returns>
        public override List<string> GetSalesRoomList(string filename, string fieldname)
        {
            // Returns each distinct value of fieldname in the first table, trimmed, with NULL as
            // an empty string. Values that are distinct only by leading spaces appear more than
            // once after trimming.
            List<string> result = new List<string>();//1,2,3,4,5

           string tablename= getFirstTableName(filename);
            using (OleDbConnection oleConn = new OleDbConnection(ConnectString(filename)))
            {
                oleConn.Open();
                using (OleDbCommand cmd = oleConn.CreateCommand())
                {
                    cmd.CommandText = string.Format("select distinct {0} from {1}", QuoteName(fieldname), QuoteName(tablename));
                    OleDbDataAdapter adapter = new OleDbDataAdapter();
                    adapter.SelectCommand = cmd;
                    DataTable dt = new DataTable();
                    adapter.Fill(dt);
                    foreach (DataRow dr in dt.Rows)
                    {
                        result.Add(dr[0] == System.DBNull.Value ? "" : dr[0].ToString().Trim());
                    }
                }
                oleConn.Close();
            }
            return result;
        }

        /// <summary>
        /// 获取以分组的销售室ID及销售室记录数
        /// </summary>
        /// <returns></returns>
        public override Dictionary<string, int> GetSalesRoomCountList(string filename, string fieldname)
        {
            // Counts rows per value of fieldname in the first table. After trimming, groups that
            // differ only by spaces are merged by adding their counts: "12" with 3 rows and " 12"
            // with 2 rows give 12 → 5. NULL rows are counted under the empty string.
            Dictionary<string, int> result = new Dictionary<string, int>();//1,2,3,4,5

            string tablename = getFirstTableName(filename);
            using (OleDbConnection oleConn = new OleDbConnection(ConnectString(filename)))
            {
                oleConn.Open();
                using (OleDbCommand cmd = oleConn.CreateCommand())
                {
                    cmd.CommandText = string.Format("select {0} AS Item,count(*) AS Cnt from {1} group by {0}", QuoteName(fieldname), QuoteName(tablename));
                    OleDbDataAdapter adapter = new OleDbDataAdapter();
                    adapter.SelectCommand = cmd;
                    DataTable dt = new DataTable();
                    adapter.Fill(dt);
                    foreach (DataRow dr in dt.Rows)
                    {
                        string value = dr["Item"] == System.DBNull.Value ? "" : dr["Item"].ToString().Trim();
                        if (result.ContainsKey(value))
                        {
                            result[value] = result[value] + Convert.ToInt32(dr["Cnt"]);
                        }
                        else
                        {
                            result.Add(value, Convert.ToInt32(dr["Cnt"]));
                        }
                    }
                }
                oleConn.Close();
            }
            return result;
        }

        /// <summary>
        /// 逐行读取
        /// </summary>
        /// <param name="filename"></param>
        public override void Reader(string filename)
        {
            string tablename = getFirstTableName(filename);//第一个表的表名

            using (OleDbConnection oleConn = new OleDbConnection(ConnectString(filename)))
            {
                oleConn.Open();
                using (OleDbCommand cmd = oleConn.CreateCommand())
                {
                    bool numeric = true;//为true时表示数值型,为false表示非数值型
                    // TOP 1 loads a single row only to learn the column types. The first
                    // quantity-type field in FieldsOBSet decides numeric, and with no such field
                    // it stays true.
                    cmd.CommandText = "select top 1 * from " + QuoteName(tablename);
                    OleDbDataAdapter adapter = new OleDbDataAdapter();
                    adapter.SelectCommand = cmd;
                    DataTable dtTemp = new DataTable();
                    adapter.Fill(dtTemp);
                    foreach (var item in FieldsOBSet)
                    {
                        if (item.FieldOB == "SaleNum" || item.FieldOB == "SaleNumList" || item.FieldOB == "SaleNumFact" || item.FieldOB == "StockNum")
                        {
                            if ((dtTemp.Columns[item.FieldSale].DataType == typeof(string)))
                            {
                                numeric = false;
                                break;
                            }
                            numeric = true;
                            break;
                        }
                    }

                    // The same query is wrapped in COUNT(*) for RowCount and then executed, so the
                    // total matches the rows read; a scalar that is not an integer gives 0.
                    string getJetSql = GetJetSQL(Engine.Logic.Md.IsSumSale, tablename, numeric);//20130510 记录总条数
                    cmd.CommandText = "SELECT COUNT(*) FROM (" + getJetSql + ")";
                    RowCount = GlbFuncIntf.GetIntByObj(cmd.ExecuteScalar(), 0);//0为默认值

                    cmd.CommandText = getJetSql;
                    using (OleDbDataReader reader = cmd.ExecuteReader())
                    {
                        #region 逐行读取
                        RowIndex = 0;
                        // Reading stops once the engine is terminated; the buffer completion call
                        // after the loop runs in either case.
                        while (reader.Read() && !Engine.IsTerminated)
                        {
                            RowIndex++;
                            ReadOneRecord(reader);
                            Engine.Logic.FileRecordProcessing(RowCountForData, RowIndex);
                        }
                        InsertOneRecord_Buufer_Complete();//20130507
                        reader.Close();
                        #endregion
                    }
                }
                oleConn.Close();
            }
        }

        /// <summary>
        /// 读取一条记录
        /// </summary>
        /// <param name="reader"></param>
        private void ReadOneRecord(OleDbDataReader reader)
        {
            // A failure on one row is recorded through InsertError, and Reader's loop continues
            // with the next row.
            try
            {
                GetFields(reader);//获取此行中所有对应电子政务字段的值
                InsertOneRecord(0);
            }
            catch (Exception err)
            {
                InsertError(err.Message, false);
            }
        }

        /// <summary>
        /// 初始化字段配置
        /// </summary>
        private void initFieldsSet()
        {
            // Rebuilds FieldsOBSet when it is empty or when the current sales room differs from
            // SalesRoomIDLast. Each header name of the file's first row becomes one entry at its
            // column position, typed by the first parameter-table-6 row with that FieldSale, or
            // Other when none matches. Quotes are doubled for the DataTable.Select filter.
            if (FieldsOBSet.Count == 0 || SalesRoomIDLast != Convert.ToInt32(Engine.Logic.Md.SalesRoomID))
            {
                FieldsOBSet.Clear();
                //获取第一行中所有字段的值
                List<string> titleValue = CommonLib.StructuredDataFileParser.SELECTOR.ReaderSelector.SelectReader(Engine.Logic.Md.FileName).GetFieldList(0);

                DataTable dtField = Engine.Paramerter.GetParameter(6);
                for (int i = 0; i < titleValue.Count; i++)
                {
                    DataRow[] drSelect = dtField.Select("FieldSale='" + titleValue[i].Replace("'", "''") + "'");
                    if (drSelect.Length == 0)
                    {
                        FieldsOBSet.Add(new OBFieldSet() { FieldOB = "Other", FieldSale = titleValue[i], SortID = i });
                    }
                    else
                    {
                        FieldsOBSet.Add(new OBFieldSet() { FieldOB = drSelect[0]["FieldOB"].ToString(), FieldSale = titleValue[i], SortID = i });
                    }
                }
            }
        }

        /// <summary>
        /// 初始化配置
        /// </summary>
        protected override void InitCfg()
        {
            // Fields are built before base.InitCfg, and the title flags are set after it, so a
            // header row at a known position is assumed for Access files.
            initFieldsSet();
            base.InitCfg();
            HaveTitle = true;
            HeaderRowIndexNotSure = false;
        }

        /// <summary>
        /// 文件类型
        /// </summary>
        /// <param name="exname"></param>
        /// <returns></returns>
        public override bool IsSupportFileType(string exname)
        {
            // The extension is passed without the dot and compared ignoring case, so "mdb" matches
            // and ".mdb" does not.
            return exname.ToUpper() == "MDB";
        }
    }
}
