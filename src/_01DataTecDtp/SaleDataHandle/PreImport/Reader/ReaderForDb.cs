/*
 * Reads sales records from the first table of a SQLite file and passes each one to the import
 * pipeline inherited from ReaderSkeleton. InitCfg first maps each header name of the file to a
 * business field type through parameter table 6, which fills FieldsOBSet. Reader then picks the
 * table, checks whether the first quantity column is stored as text, and builds one SELECT from
 * FieldsOBSet. When IsSumSale is set, that SELECT sums the quantities and groups by the other
 * fields, and it also applies any filter values. Reader counts the query's rows into RowCount and
 * streams each row through GetFields into InsertOneRecord. Each public method opens its own
 * connections on the file.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Text;
using CommonLib;

namespace PELTEZO._01DataTecDtp.SaleDataHandle.PreImport.Reader
{
    /// <summary>
    /// SQLite文件读取
    /// </summary>
    public class ReaderForDb : ReaderSkeleton
    {
        /// <summary>
        /// 连接字符串
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        private string ConnectString(string filename)
        {
            // Builds the System.Data.SQLite connection string for the given path; Version=3
            // selects the SQLite 3 file format.
            return string.Format("Data Source={0};Version=3;",filename);
        }

        /// <summary>
        /// 表名、字段名加引号
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        private static string QuoteName(string name)
        {
            // Wraps a table or column name in double quotes and doubles any embedded quote, so the
            // name a"b becomes "a""b" and is still read as one identifier; null becomes the empty
            // identifier "".
            return "\"" + (name ?? "").Replace("\"", "\"\"") + "\"";
        }

        #region 获取表字段信息

        /// <summary>
        /// 获取表字段信息
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public override List<string> GetTableFields(string fileName)
        {
            List<string> ret=new List<string>();
            string tableName = getFirstTableName(fileName);//第一个表的表名
            DataTable table = GetSqliteDataTable(fileName, "PRAGMA table_info(" + QuoteName(tableName) + ")");
            foreach (DataRow dr in table.Rows)
            {
                ret.Add(dr["name"].ToString());//字段名
            }
            return ret;
        }

        /// <summary>
        /// 获取sqlitedatatable表
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="sql"></param>
        /// <returns></returns>
        private DataTable GetSqliteDataTable(string fileName,string sql)
        {
            // The connection is closed also where Open or Fill throws.
            DataTable dt = new DataTable();
            // Runs any SQL on a fresh connection and returns a disconnected DataTable, so callers
            // such as getFirstTableName and the room lookups leave nothing open on the file.
            using (SQLiteConnection con = new SQLiteConnection(ConnectString(fileName)))
            {
                con.Open();
                using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(new SQLiteCommand(con)
                                                                   {
                                                                       CommandText = sql
                                                                   }))
                    adapter.Fill(dt);
            }
            return dt;
        }
        #endregion

        #region 生成查询与读取字段

        /// <summary>
        /// 判断文件格式为且是数字型或字符串型
        /// </summary>
        /// <param name="isSumSale">数字型求和，字符串分组</param>
        /// <param name="tablename"></param>
        /// <param name="numeric"></param>
        /// <returns></returns>
        private string GetSelectSQL(bool isSumSale, string tablename, bool numeric)
        {
            // Builds the query that Reader runs, walking FieldsOBSet in order and keeping each
            // column's own name so GetFields can read it back by FieldSale. With isSumSale, the
            // four quantity types are summed, Other fields become NULL placeholders, and every
            // remaining field is both selected and used as a group key. Without isSumSale, every
            // non-Other field is selected as is. Example: Code (another type), Qty (SaleNum) and
            // Memo (Other), summing and numeric, give SELECT "Code",SUM("Qty") AS "Qty",NULL AS
            // "Memo" FROM "T" WHERE 1=1 AND "Qty" is not null GROUP BY LTRIM(RTRIM(CAST("Code" AS
            // VARCHAR(300)))).
            string ms_sql = "";
            //字符串合计时条件有用
            string groupSql = "";
            List<string> fSales = new List<string>();
            foreach (var item in FieldsOBSet)
            {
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
                            // Quantities stored as text are cast to text before summing; the WHERE
                            // condition added below keeps only rows whose trimmed value is not
                            // blank.
                            ms_sql += ",SUM(CAST(" + QuoteName(item.FieldSale) + " AS VARCHAR(200))) AS " + QuoteName(item.FieldSale);
                        }
                        // Remembered so the WHERE clause can drop rows whose quantity is missing.
                        fSales.Add(item.FieldSale);
                    }
                    else if (item.FieldOB == "Other")
                    {
                        ms_sql += ",NULL AS " + QuoteName(item.FieldSale);//此处的NULL业务处理中不适用GetColumnValue_Without_Error获取(无法区分DBNULL和NULL)
                    }
                    else
                    {
                        ms_sql += "," + QuoteName(item.FieldSale);
                        // The group key is the trimmed text form of the field, so values differing
                        // only by surrounding spaces fall into one group, while the bare selected
                        // column takes its value from a row of that group.
                        groupSql += ",LTRIM(RTRIM(CAST(" + QuoteName(item.FieldSale) + " AS VARCHAR(300))))";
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
            // The Substring above drops the leading comma, so FieldsOBSet needs at least one
            // field; WHERE 1=1 lets every later condition begin with AND.
            ms_sql += " WHERE 1=1 ";
            if (fSales.Count > 0)//上面如果有操作套数，则操作套数为空或者null则不抓取，所以判断需要抓取的sheet的样式
            {
                foreach (string strFieldName in fSales)
                {
                    // Numeric quantities need only be non-null; text quantities must be non-null
                    // and also non-blank after trimming, which drops rows holding only spaces.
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

            if (isSumSale && groupSql != "")
            {
                // If grouping is on but every field is a quantity or Other, there is no group key
                // and the sums are taken over all rows.
                ms_sql += " GROUP BY " + groupSql.Substring(1, groupSql.Length - 1);
            }
            return ms_sql;
        }

        /// <summary>
        /// Returns an AND … IN(…) clause that limits FilterFieldName to FilterValues, or an empty
        /// string when there is no field name, no list or an empty list. Both the column and the
        /// values are trimmed and stripped of tabs, and quotes in values are doubled; the values "
        /// A\t" and B'C yield IN('A','B''C').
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
                string sql = " AND REPLACE(LTRIM(RTRIM(CAST(" + QuoteName(FilterFieldName) + " AS VARCHAR(300)))),'\t','') IN(";
                foreach (var item in FilterValues)
                {
                    sql += "'" + item.ToString().Trim().Replace("\t", "").Replace("'", "''") + "',";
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
        private void GetFields(SQLiteDataReader reader)
        {
            // Clearing first keeps the previous row's values from carrying over. Each FieldsOBSet
            // column is read by name, in FieldsOBSet order, into FieldsValue and also appended to
            // the comma-joined Line. Line breaks are removed, so "a\r\nb" is stored as "ab", and a
            // DBNull value becomes an empty string through ToString.
            FieldsValue.Clear();
            Line = "";
            StringBuilder sb = new StringBuilder(Line);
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
        /// 获取第一张表的名称
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private string getFirstTableName(string fileName)
        {
            // Returns the alphabetically first table whose name does not start with "~". If every
            // table starts with "~", the last one listed is returned, and a file with no tables
            // yields an empty string.
            DataTable dt = GetSqliteDataTable(fileName, "select name from sqlite_master where type='table' order by name;");

            string saleSheetName = "";
            foreach (DataRow dr in dt.Rows)
            {
                saleSheetName = dr["name"].ToString();
                if (!saleSheetName.StartsWith("~"))//可能加上对筛选字段的判断
                {
                    break;
                }
            }
            return saleSheetName;           
        }

        /// <summary>
        /// 获取销售室ID值列表(有重复)
        /// </summary>
        /// <returns></returns>
        public override List<string> GetSalesRoomList(string filename, string fieldname)
        {
            // Returns each distinct value of fieldname in the first table, trimmed, with NULL as
            // an empty string. DISTINCT compares raw values, so "12" and " 12" both come back as
            // "12", which is why the list can repeat.
            List<string> result = new List<string>();//1,2,3,4,5

           string tablename= getFirstTableName(filename);
           DataTable dt = GetSqliteDataTable(filename, string.Format("select distinct {0} from {1}", QuoteName(fieldname), QuoteName(tablename)));
           foreach (DataRow dr in dt.Rows)
           {
               result.Add(dr[0] == DBNull.Value ? "" : dr[0].ToString().Trim());
           }
           return result;
        }

        /// <summary>
        /// 获取以分组的销售室ID及销售室记录数
        /// </summary>
        /// <returns></returns>
        public override Dictionary<string, int> GetSalesRoomCountList(string filename, string fieldname)
        {
            // Counts rows per value of fieldname in the first table. Grouping happens on raw
            // values and trimming happens afterwards, so groups that differ only by spaces are
            // merged by adding their counts: "12" with 3 rows and " 12" with 2 rows give 12 → 5.
            // NULL rows are counted under the empty string.
            Dictionary<string, int> result = new Dictionary<string, int>();//1,2,3,4,5

            string tablename = getFirstTableName(filename);
            DataTable dt = GetSqliteDataTable(filename, string.Format("select {0} as Item,count(*) as Cnt from {1} group by {0}", QuoteName(fieldname), QuoteName(tablename)));
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow dr = dt.Rows[i];
                string value = dr["Item"] == System.DBNull.Value ? "" : dr["Item"].ToString().Trim();
                if(result.ContainsKey(value))
                {
                    result[value] = result[value] + Convert.ToInt32(dr["Cnt"]);
                
                }
                else
                {
                    result.Add(value, Convert.ToInt32(dr["Cnt"]));
                }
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

            bool numeric = true;//为true时表示数值型,为false表示非数值型
            // WHERE 1=0 returns only the column schema, which is enough to see whether quantities
            // are stored as text. Only the first quantity-type field in FieldsOBSet is checked
            // before the loop stops; with no quantity field, numeric stays true.
            DataTable dtTemp = GetSqliteDataTable(filename, string.Format("select * from {0} where 1=0", QuoteName(tablename)));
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

            using (SQLiteConnection conn = new SQLiteConnection(ConnectString(filename)))
            {
                conn.Open();
                using (SQLiteCommand cmd = conn.CreateCommand())
                {
                    // The select is built once and used for both the count and the read, so
                    // RowCount matches the rows the loop can see (grouped rows when summing).
                    string selectSql = GetSelectSQL(Engine.Logic.Md.IsSumSale, tablename, numeric);//20130510 记录总条数
                    cmd.CommandText = "SELECT COUNT(*) FROM (" + selectSql + ")";
                    // A scalar that cannot be read as an integer gives 0.
                    RowCount = GlbFuncIntf.GetIntByObj(cmd.ExecuteScalar(), 0);//0为默认值

                    cmd.CommandText = selectSql;
                    using (SQLiteDataReader reader = cmd.ExecuteReader())
                    {
                        #region 逐行读取
                        RowIndex = 0;
                        // Reading stops early once the engine is terminated; the buffer completion
                        // call after the loop runs in either case.
                        while (reader.Read() && !Engine.IsTerminated)
                        {
                            RowIndex++;
                            ReadOneRecord(reader);
                            // Progress is reported against RowIndex, which counts result rows
                            // rather than table rows.
                            Engine.Logic.FileRecordProcessing(RowCountForData, RowIndex);
                        }
                        InsertOneRecord_Buufer_Complete();//20130507
                        reader.Close();
                        #endregion
                    }
                }
                conn.Close();
            }
        }

        /// <summary>
        /// 读取一条记录
        /// </summary>
        /// <param name="reader"></param>
        private void ReadOneRecord(SQLiteDataReader reader)
        {
            // An exception while reading or inserting one row is recorded through InsertError, so
            // one bad row does not end the loop in Reader.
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
            // Rebuilds FieldsOBSet only when it is empty or the sales room has changed since the
            // last build. Each header name from the file's first row becomes one entry, with
            // SortID set to its column position. The entry's type comes from the first
            // parameter-table-6 row whose FieldSale equals that name, or Other when none matches.
            // Quotes are doubled so a name with ' does not break the DataTable.Select filter.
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
            // Fields are built before base.InitCfg runs, and the title flags are assigned after
            // it, so these values stand: a header row at a known position.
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
            // The extension is expected without the dot and compared ignoring case: "db" matches,
            // ".db" does not.
            return exname.ToUpper() == "DB";
        }


    }
}
