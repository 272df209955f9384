/*
 * Loads spreadsheet files of book records into one DataTable per file. Each cell is cleaned and
 * checked against the field list and rules configured for the file's data source, and the records
 * are then submitted through the data layer. LoadFiles fetches the configuration into Ds_Cfg and
 * the recommend-level map for each file, then LoadFromExcel runs loadHeader, loadContent (which
 * calls ParseByColName for every cell), RemoveSpaceCol and AddAuthorColumn. ImportData later
 * splits author text into role columns and inserts each loaded file, optionally moving the source
 * file into a backup folder that a background thread prunes. Ds_Cfg, RecommendLevelSwitch,
 * CurrentRow, ColIndex and Task are instance state shared by these steps, so LoadFiles must run
 * before ImportData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using Net.SourceForge.Koogra.Excel;
using System.Threading;
using System.IO;
using System.Text.RegularExpressions;

namespace PELTEZO
{
    /// <summary>
    /// 预入库 业务逻辑类
    /// </summary>
    public partial class BLL_DataPreEnter : BLL_OB<OBModel.MD_DataPreEnter, OBDAL.DAL_DataPreEnter>
    {
        /// <summary>
        /// Signature of dataEnterState, which ImportData raises once per file with the file path
        /// and either "入库成功" or the message of the exception that stopped that file.
        /// </summary>
        public delegate void DataEnterStateEvent(string filename, string status);
        /// <summary>
        /// Signature of ShowAnalyseResult, which receives the finished FileDetailInfo of one file.
        /// </summary>
        public delegate void ShowAnalyseResultEvent(OBModel.MD_DataPreEnter.FileDetailInfo detail);

        /// <summary>
        /// Raised at the end of every LoadFromExcel call, including calls where loading failed, so
        /// a listener must check detail.ErrCode and ErrString instead of assuming success.
        /// </summary>
        public event ShowAnalyseResultEvent ShowAnalyseResult;

        /// <summary>
        /// Created once in the static constructor and shared by all instances; loadHeader asks it
        /// which required columns a sheet lacks.
        /// </summary>
        public static OBCols Needcols;
        
        /// <summary>
        /// Returns the same object as Task, so writes made through this property (as GetSysIdState
        /// does) change the state every other method sends to the data layer.
        /// </summary>
        public OBModel.MD_DataPreEnter _task { get { return Task; } }
        /// <summary>
        /// A single model object reused for every data-layer call; each caller sets CmdType and the
        /// fields it needs just before the call, and any field it does not set keeps the value left
        /// by the previous call.
        /// </summary>
        private OBModel.MD_DataPreEnter Task = new OBModel.MD_DataPreEnter();
        /// <summary>
        /// Keyed by file path; LoadFiles clears and refills it, and AnalyseAuthor and ImportData
        /// index it directly, so every path passed to ImportData must have been loaded in the
        /// latest LoadFiles call.
        /// </summary>
        private Dictionary<string, OBModel.MD_DataPreEnter.FileDetailInfo> FilesDetail 
            = new Dictionary<string, OBModel.MD_DataPreEnter.FileDetailInfo>();
        //推荐等级代码字典
        private Dictionary<string, int> RecommendLevelSwitch = new Dictionary<string, int>();
        #region 获取表头和系统状态
        /// <summary>
        /// Convert.ToInt32 throws if Field_Type is DBNull, so the configured field rows must all
        /// carry a type.
        /// </summary>
        private OBModel.MD_DataPreEnter.OB_FieldSet row2FieldSet(DataRow row)
        {
            return new OBModel.MD_DataPreEnter.OB_FieldSet()
            {
                fieldName_Cn = row["FieldName_Cn"].ToString(),
                fieldName_En = row["FieldName_En"].ToString(),
                field_Type = Convert.ToInt32(row["Field_Type"])
            };
        }
        //返回系统状态
        private bool getFieldSetAndSysState(List<OBModel.MD_DataPreEnter.OB_FieldSet> fields)
        {
            // Appends to the caller's list without clearing it, and reports the system state as a
            // bool.
            bool retbool = false;
            if (fields == null)
                throw new Exception("未初始化对象列表！");
            // Runs with whatever CmdType and supId this.Task already holds; the task passed to
            // Import is not used here.
            DataTable dt = GetDataTable(this.Task);//获取配置的数据源的字段
            // Read after GetDataTable so it reflects the state that call left in Task.
            retbool = this.Task.sysIdState == 1;
            
            if (dt != null && dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    fields.Add(row2FieldSet(dr));
                }
            }
            return retbool;
        }
        #endregion
        //判断是否重复
        private bool Exists(int supid, int sysid)
        {
            return false;
        }
        /// <summary>
        /// Results come back in the fields of the task passed in, the same way the other
        /// GetSysIdState overload reads breed, fieldNum and sysIdState after a CmdType 2 Scalar
        /// call.
        /// </summary>
        public void GetSysIdState(OBModel.MD_DataPreEnter task)
        {
            task.CmdType = 2;
            Scalar(task);
        }
        //从excel读取数据固定格式
        private string[,] getDataFromExcel(string filename, int cols)
        {
            return null;
        }
        //实现导入操作  -> 入库
        public void Import(string filename, OBModel.MD_DataPreEnter task)
        {
            // Checks run in this order: missing file, data source id of zero, then an empty
            // configured field list; each failure throws a plain Exception carrying a message for
            // the user.
            if (!File.Exists(filename))
                throw new Exception("文件不存在！");
            if (task.supId == 0)
                throw new Exception("数据源不能为空！");
            //获取数据源的字段
            List<OBModel.MD_DataPreEnter.OB_FieldSet> fields = new List<OBModel.MD_DataPreEnter.OB_FieldSet>();
            //获取数据源的字段和系统状态
            getFieldSetAndSysState(fields);
            if (fields == null || fields.Count < 1)
                throw new Exception("客户未配置字段！");
        }
        #region 实现验证  和按条件过滤
        //关闭后台线程
        //实现清除历史文件
        static readonly string DirFileBk;
        /// <summary>
        /// Runs once before the first use of the class: it creates the shared Needcols, makes sure
        /// the DataBk folder under the application base directory exists, and registers
        /// delHistoryFile with OBThread under the name "预入库".
        /// </summary>
        static BLL_DataPreEnter()
        {
            BLL_DataPreEnter.Needcols = new OBCols();
            //实现备份
            DirFileBk = AppDomain.CurrentDomain.BaseDirectory + @"DataBk\";
            if (!Directory.Exists(DirFileBk))
                Directory.CreateDirectory(DirFileBk);
            //注册线程  实现删除历史文件60天之前的
            CommonLib.OBThread.RegisterThread("预入库", new ThreadStart(delHistoryFile));
        }
        /// <summary>
        /// Deletes every file in the backup folder whose last write time is more than 60 days
        /// before now; exceptions from the file system are not caught here and leave the method
        /// after the finally block runs.
        /// </summary>
        private static void delHistoryFile()
        {
            try
            {
                // If the folder is missing there is nothing to prune, so it is recreated and the
                // method ends.
                if (!Directory.Exists(DirFileBk))
                {
                    Directory.CreateDirectory(DirFileBk);
                    return;
                }
                foreach (string file in Directory.GetFiles(DirFileBk))
                {
                    FileInfo filei = new FileInfo(file);
                    // Example: on a run where a file was last written 61 days earlier, the cut-off
                    // of now minus 60 days is later than its time and the file is deleted; a file
                    // written 59 days earlier is kept.
                    if (filei.LastWriteTime < DateTime.Now.AddDays(-60)) //最后写入时间 大于60天了
                    {
                        File.Delete(file);
                    }
                }
            }
            finally
            {
                // Runs on both the normal and the exception path.
                CommonLib.OBThread.UnRegisterThread();
            }
        }
        //常量定义 
        //目标类型
        private const int Tn_StringReplace = 0; //字符串替换
        /// <summary>
        /// Tn_StringReplace, Tn_DeleteCondition and Tn_OBField are indexes of tables in Ds_Cfg, the
        /// DataSet that LoadFiles fetches with CmdType 1; tables 3 and 5 of the same set go to the
        /// pre-analyser.
        /// </summary>
        private const int Tn_DeleteCondition = 1; //删除条件
        //验证类型
        private const int Tn_OBField = 2; //对象字段
        //删除列条件
        private string[] CondStrs = new string[] { "前包含", 
                                   "后包含", "包含", "等于", "大于", "大于等于", "小于", "小于等于" };
        //文件明晰
        public Dictionary<string,OBModel.MD_DataPreEnter.FileDetailInfo> filesDetail { get { return FilesDetail; } }
        //配置
        private DataSet Ds_Cfg;
        //实现ISBN验证
        private bool getISBN(string value, OBModel.MD_DataPreEnter.HeaderInfo header,
            ref object retobj)
        {
            // The default reason, used when checkISBNValue fails without giving its own; on
            // failure the reason is appended to the digits shown to the user.
            string errstr = "(长度不正确)";
            try
            {
                //直接截取前面
                if (value.IndexOf("/") > -1)
                {
                    // Only the text before the first slash is kept, so a trailing classification
                    // such as "/I" is dropped.
                    value = value.Substring(0, value.IndexOf("/"));
                }
                //从中间截取
                value = CommonLib.GlbFuncIntf.GetDigit(value);
                // Set before validation so the failure path below can still report the digits that
                // were found.
                retobj = value;
                if (value == "")
                {
                    errstr = "(不能为空)";
                }
                else if (checkISBNValue(ref value, ref errstr))
                {
                    retobj = value;
                    return true;
                }
            }
            catch { }
            //最后返回
            retobj = value + errstr;
            // Failure path: retobj becomes the digits plus the reason, such as "12345(长度不正确)", and
            // the header gets ErrCode -4 so the column is marked as having an ISBN error.
            header.ErrCode = -4;
            return false;
        }
        //检查ISBN数字串 不合格时给出错误说明
        private bool checkISBNValue(ref string value, ref string errstr)
        {
            // Normalises a digit string to the 13-digit form in place and returns false when it
            // cannot; fewer than 9 digits always fails.
            if (value.Length < 9)
                return false;
            // A 9-digit string stays 9 digits, 10 or 11 digits are cut to 10, 12 or 13 digits are
            // left alone and longer strings are cut to 13.
            if (value.Length < 12) //如果小于12，我取前面 定是978开头
            {
                value = value.Substring(0, Math.Min(value.Length, 10));
            }
            else if (value.Length > 13)
            {
                value = value.Substring(0, Math.Min(value.Length, 13));
            }
            string s_start = value.Substring(0, 3);
            // A string starting with 978 that has only 10 digits cannot hold a complete 13-digit
            // number.
            if (s_start == "978" && value.Length < 12)
                return false;
            // Anything that starts neither with 7 nor with 978 is rejected with the reason "非书".
            if (s_start[0] != '7' && s_start != "978")
            {
                errstr = "非书";
                return false;
            }
            //如果以7开头
            if (s_start[0] == '7')
            {
                if (value.Length < 9) //小于9 不符合
                    return false;
                // A 9-digit string starting with 7 becomes 12 digits (978 plus all 9); one of 10
                // or more digits becomes 978 plus its first 10 digits, for example "7532112345"
                // becomes "9787532112345".
                if (value.Length == 9)
                {
                    value = "978" + value.Substring(0, 9);
                }
                else if (value.Length >= 10)
                {
                    value = "978" + value.Substring(0, 10);
                }
            }
            //最后判断
            if (value.Length > 10)
            {
                // After the prefix, the fourth digit must be 7 and the next digits must not begin
                // with 788, 779 or 74; these are reported as "非书".
                if (value[3] != '7' || value.Substring(3, 3) == "788" || value.Substring(3, 3) == "779" || value.Substring(3, 2) == "74")
                {
                    errstr = "非书";
                    return false;
                }
                s_start = value.Substring(0, 3);
                // Only the prefixes 978, 979, 980 and 981 are accepted.
                if (s_start != "979" && s_start != "978" && s_start != "980" && s_start != "981")
                {
                    errstr = "非书";
                    return false;
                }
            }
            // The normalised value goes back through the ref parameter, and getISBN uses it as the
            // result.
            return true;
        }
        //还要考虑全角问题 实现去除开头和尾部的 非法字符 空格 全角空格
        private void RemoveErrChr(ref string value)
        {
            //去除开头
            if (value.Length > 0)
            {
                // Strips leading and then trailing characters whose BLL_GlbFunc.Asc code is below
                // 33, one character at a time; the breaks stop the loops before indexing an empty
                // string.
                byte k = BLL_GlbFunc.Asc(value[0]);
                while (k >= 0 && k < 33)
                {
                    value = value.Substring(1, value.Length - 1);
                    if (value.Length == 0) break;
                    k = BLL_GlbFunc.Asc(value[0]);
                }
                //去除尾巴
                if (value.Length > 0)
                {
                    k = BLL_GlbFunc.Asc(value[value.Length - 1]);
                    while (k >= 0 && k < 33)
                    {
                        value = value.Substring(0, value.Length - 1);
                        if (value.Length == 0) break;
                        k = BLL_GlbFunc.Asc(value[value.Length - 1]);
                    }
                }
            }
        }
        //实现著者或译者
        //规则 去除符号  「
        private bool getAuthor(string value, 
            ref object retobj)
        {
            // A blank author is accepted as it is, and retobj is left with the value the caller
            // put there.
            value = value.Trim();
            if (value == "")
                return true;
            //尾部是 · 
            if (value.Substring(value.Length - 1) == "·")
                value = value.Substring(0, value.Length - 1);
            RemoveErrChr(ref value);
            retobj = value;
            return true;
        }
        //实现附注说明格式化
        private void getFmtStr(string field_cn, ref string value)
        {
            // The names are wrapped in colons and compared in lower case, so a field named
            // "catalogue" matches while a part of a name such as "cata" does not.
            string outof_field = ":Catalogue:Abstract:Recommendation:AuthorIntroduction:TranslatorIntroduction:Chapter:PGND:";
            if (outof_field.ToLower().IndexOf(":" + field_cn.ToLower() + ":") > -1)
            {
                // Replace is case-sensitive, so only these exact tag spellings change: &nbsp;
                // becomes a space, the opening DIR, LI and P tags and the closing DIR tag are
                // dropped, and closing LI and P tags and <br> become a line feed.
                value = value.Replace("&nbsp;", " ").Replace("<DIR>", "").Replace("</DIR>", "").Replace("<LI>", "").Replace("</LI>", BLL_GlbFunc.Chr(10)).Replace("<P>", "").Replace("</P>", BLL_GlbFunc.Chr(10)).Replace("<br>", BLL_GlbFunc.Chr(10));
            }
        }
        //书名和小丛书名的验证
        private bool getBookName(string value, OBModel.MD_DataPreEnter.HeaderInfo header,
            ref object retobj)
        {
            // A blank title fails, leaving retobj as the caller set it.
            value = value.Trim();
            if (value == "") 
                return false;
            // Maps full-width round brackets to ASCII ones, 『 and 』 to a curly quote, << and >> to
            // 《 and 》, and 【】 to round brackets.
            value = value.Replace('（', '(').Replace('）', ')').Replace('『', '“').Replace('』', '“');
            value = value.Replace("<<", "《").Replace(">>", "》").Replace("【", "(").Replace("】", ")");
            //实现 替换 -- 为 -
            if (value.IndexOf("— — ") > -1)
                value = value.Replace("— ", "-");
            // Each pass halves runs of hyphens, so the loop repeats until one is left. Example:
            // "a----b" becomes "a--b" after the first pass and "a-b" after the second.
            while (value.IndexOf("--") > -1)
            {
                value = value.Replace("--", "-");
            }
            //还要考虑全角问题 实现去除开头和尾部的 非法字符 空格 全角空格
            RemoveErrChr(ref value);
            value = value.Trim();
            retobj = value;
            if (value == "") 
                return false;
            // Passing every cleanup step still fails if the configured byte length is exceeded.
            return chkColStrLen(ref value, header);
        }
        //丛书名的验证 与本行书名相同的不是丛书名
        private bool chkSeriesTitle(string title, string value, ref object retobj, ref object retobj2)
        {
            // title comes from CurrentRow, which loadContent fills column by column in header
            // order, so the title is only present here if the 书名 column comes before the series
            // column in the sheet.
            value = value.Trim();
            RemoveErrChr(ref value);
            retobj = value;
            retobj2 = title;
            if (value != "" && value == title.Trim())
            {
                // The value gets "(与书名相同)" appended so the error cell shows why it was rejected.
                retobj = value + "(与书名相同)";
                return false;
            }
            return true;
        }
        //读取小数
        public bool getDouble(string value, ref object retobj)
        {
            // Conversion uses the current culture; on failure the result is 0 and false.
            try
            {
                retobj = Convert.ToDouble(value);
                return true;
            }
            catch
            {
                retobj = 0;
                return false;
            }
        }
        //实现价格的验证
        private bool getBookPrice(string value, OBModel.MD_DataPreEnter.HeaderInfo header,
            ref object retobj)
        {
            // Blank, non-numeric, zero and prices with more than two decimals all fail, and every
            // failure sets ErrCode -3 on the header.
            bool retbool = false;
            if (value.Trim() == "")
            {
                retobj = 0;
                retbool = false;
            }
            else
            {
                value = CommonLib.GlbFuncIntf.CharToHalf(value.Trim());
                retbool = getDouble(value, ref retobj);
                if (retbool)
                {
                    // Decimals are counted on the converted double's text. Example: "12.50"
                    // converts to 12.5 and passes, while "12.345" has three decimals and fails.
                    double d = Convert.ToDouble(retobj);
                    if (d == 0)
                        retbool = false;
                    else if(d.ToString().IndexOf('.')>-1 && d.ToString().Split('.')[1].Length>2)
                        retbool = false;
                }
            }
            if(!retbool)
                header.ErrCode = -3;
            return retbool;
        }
        //实体书尺寸格式：78mm×210mm  检测六开 900
        public bool getBookSize(string value, OBModel.MD_DataPreEnter.HeaderInfo header, ref object retobj)
        {
            //去除换行
            value = value.Replace("\r", "").Replace("\n", "");
            // A blank value is allowed; line breaks are removed before the check.
            retobj = value;
            if (value.Trim() == "") //允许不存在
                return true;
            //全角转半角 
            value = CommonLib.GlbFuncIntf.CharToHalf(value);
            retobj = value;
            // After half-width conversion the text must contain "开" and must not contain "mm" or
            // any multiplication sign, so "16开" passes and "185mm×260mm" fails.
            if (!System.Text.RegularExpressions.Regex.IsMatch(value, "开"))
            {
                return false;
            }
            if (System.Text.RegularExpressions.Regex.IsMatch(value, "mm|\\*|×|＊|×"))
            {
                return false;
            }
            return true;//合格
        }
        //页码 检测是否int
        public bool getIntValue(string value, OBModel.MD_DataPreEnter.HeaderInfo header,
           ref object retobj)
        {
            // Spaces are removed and a blank value counts as valid with result 0.
            value=value.Replace(" ", "");
            retobj = 0;
            if(value=="")//允许不填
                return true;//合格
            double t;
            // Parsed as a double so integral text such as "300.0" is accepted as 300;
            // Convert.ToInt32 rounds, so any fractional part makes the difference non-zero, for
            // example "300.5" fails. A value outside the int range makes Convert.ToInt32 throw out
            // of this method.
            if(Double.TryParse(value, out t))
            {
                if(t-Convert.ToInt32(t)!=0)
                {
                    return false;//说明非int
                }
                retobj = Convert.ToInt32(t); 
                return true;//合格
            }
            return false;//字符串非数字格式
        }
        //检查是否是小数
        public bool getWordNum(string value, OBModel.MD_DataPreEnter.HeaderInfo header, 
            ref object retobj)
        {
            // Spaces are removed and a blank value counts as valid with result 0.
            value = value.Replace(" ", "");
            retobj = 0;
            if (value == "")//允许不填
                return true;//合格
            double wordnum;
            if (Double.TryParse(value, out wordnum))
            {
                // Decimals are counted on the input text. Example: "12.345" passes with three
                // decimals, while "12.3456" fails.
                if (value.IndexOf('.') > -1 && value.Split('.')[1].Length > 3)
                {
                    return false;//小数位超过3
                }
                retobj = wordnum;
                return true;//合格

            }
            return false;//字符串非数字格式

        }
        //主要实现半角转全角
        public bool getMeasurement(string value, ref object retobj)
        {
            // Always succeeds; the result is whatever FormatMeasurement returns.
            retobj = CommonLib.BookCommonProcess.FormatMeasurement(value);
            return true;
        }
        //实现版次  1版2次  或者第1版第2次
        public bool getBookVersion(string value, OBModel.MD_DataPreEnter.HeaderInfo header,
            ref object retobj)
        {
            // Spaces are removed and a blank value counts as valid.
            value = value.Replace(" ", "");
            retobj = value;
            if (value == "")//允许不填
                return true;//合格
            value = CommonLib.GlbFuncIntf.CharToHalf(value);
            // The text goes through CharToHalf and ReplaceDigitCn so the pattern below only has to
            // match ASCII digits.
            value = CommonLib.GlbFuncIntf.ReplaceDigitCn(value);
            System.Text.RegularExpressions.Regex regex;
            // Accepts "N版N次" with an optional 第 before each number, or "第N版" on its own.
            regex = new System.Text.RegularExpressions.Regex("第?\\d+版第?\\d+次|第\\d+版", System.Text.RegularExpressions.RegexOptions.Singleline);
            System.Text.RegularExpressions.Match match = regex.Match(value);
            if (match.Success)
            {
                // The match must cover the whole string. Example: "第1版第2次印刷" matches only its
                // start and fails with "(格式错误)".
                if(match.Groups[0].Length < value.Length)
                {
                    retobj = value + "(格式错误)";
                    return false;
                }
                // When both 版 and 次 appear the 第 characters are removed, so "第1版第2次" is stored as
                // "1版2次"; "第2版" is stored unchanged.
                if (value.IndexOf("版") > -1 && value.IndexOf("次") > -1)
                {
                    retobj = value.Replace("第", "");
                }
                else
                    retobj=value;
                return true;
            }
            retobj = value + "(格式错误)";//格式非法
            return false;
        }
        //实现CIP数据的处理
        private bool getCIP(string value, OBModel.MD_DataPreEnter.HeaderInfo header,
            ref object retobj)
        {
            // Spaces are removed, long dashes become hyphens and full-width colons become
            // half-width.
            value = value.Replace(" ", "").Replace("—", "-").Replace("：", ":"); //还需要去除空格，将全长横线替换成半长  还有中文冒号
            retobj = value;
            // A blank value counts as valid and no further checks run.
            if (value == "")//允许不填//后面不用继续验证了
                return true;//合格
            value = CommonLib.GlbFuncIntf.CharToHalf(value);
            // Each check below that fails sets retobj to an empty string and still returns true,
            // so an invalid CIP is cleared rather than reported as an error.
            value = value.ToUpper();
            retobj = value;
            string validstring = ""; //CIP 验证串规范定义
            char[] ch;
            //1. 验证串只允许为以下字符
            validstring = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789a-:()=“”\"<>/[]{}+.\\;；,，、①②③④⑤⑥⑦⑧⑨";
            ch = value.ToCharArray();
            // Step 1: every character must come from the allowed set.
            if (!CommonLib.GlbFuncIntf.CheckContainAllChar(validstring, ch))
            {
                retobj = "";  //格式非法
                return true;
            }
            //2. 去除标点后 只含字母非法 只含数字 非法
            validstring = "-:()=“”\"<>/[]{}+.\\;；,，、①②③④⑤⑥⑦⑧⑨";
            // Step 2: after removing the punctuation, text made only of letters or only of digits
            // is cleared.
            validstring = CommonLib.GlbFuncIntf.RemoveCharInString(value, validstring.ToCharArray());
            if (CommonLib.GlbFuncIntf.CheckOnlyLetter(validstring) || CommonLib.GlbFuncIntf.CheckOnlyNumber(validstring))
            {
                retobj = "";  //格式非法
                return true;
            }
            //3. 检测出连续四个以上的数字就非法
            if (CommonLib.GlbFuncIntf.GetMaxCountOfContinuousNumber(value) >= 4)
            {
                retobj = "";  //格式非法
                return true;
            }
            //4. 含W或Y 非法
            validstring = "WwYy";
            // Step 4: any W or Y clears the value.
            if (CommonLib.GlbFuncIntf.CheckContainChar(value, validstring.ToCharArray()))
            {
                retobj = "";  //格式非法
                return true;
            }

            //5. 有L或M（T后的除外）都算问题
            validstring = "LlMm";
            // Step 5: an L or M clears the value unless a T comes right before it; the prefix
            // gives a leading L or M a character to test against.
            if (CommonLib.GlbFuncIntf.CheckContainChar(value, validstring.ToCharArray()) && Regex.IsMatch("辅助字符" + value.ToUpper(), "[^T][L|M]"))
            {
                retobj = "";  //格式非法
                return true;
            }
            //6. 不含括号等符号时 按段落编号整理
            validstring = "()=“”\"<>[]{}+";
            // Step 6 runs only when no bracket, quote or plus symbol is present; each class number
            // found is prefixed with GetCircleNumber of its position.
            if (!CommonLib.GlbFuncIntf.CheckContainChar(value, validstring.ToCharArray()))
            {
                System.Text.RegularExpressions.Regex regex;
                regex = new System.Text.RegularExpressions.Regex("[A-Z]+[\\d|-]{0,1}\\d[\\d.|-]{0,}\\d{0,}A?", System.Text.RegularExpressions.RegexOptions.Singleline);
                //正则验证
                System.Text.RegularExpressions.MatchCollection matchs = regex.Matches(value);
                int paraidx = 0;
                retobj = "";
                foreach (System.Text.RegularExpressions.Match match in matchs)
                {
                    if (match.Success)
                        paraidx++;
                    // Example: "I247.5G624" yields the matches "I247.5" and "G624", stored as
                    // GetCircleNumber(1) + "I247.5" + GetCircleNumber(2) + "G624"; trailing
                    // hyphens are trimmed from each match.
                    retobj = retobj.ToString() + CommonLib.GlbFuncIntf.GetCircleNumber(paraidx) + match.Groups[0].Value.TrimEnd('-');
                }
                // With exactly one match, the first character of the result, where its numbering
                // mark was placed, is dropped.
                if (paraidx == 1)
                {
                    retobj = retobj.ToString().Substring(1);
                }
            }
            return true;
        }
        //设置列标题
        private void loadHeader(Worksheet ws, DataTable ob_fields,
             OBModel.MD_DataPreEnter.FileDetailInfo detail)
        {
            // Row 0 of the sheet is the header; a sheet with no rows at all throws.
            if (ws.Rows.MaxRow < 0)
                throw new Exception("没有表头！");
            if (detail.Headers.Count > 0)
            {
                detail.Headers.Clear();
            }
            // Headers, DataTable columns and ColIndex are rebuilt together so that position i in
            // each refers to the same column.
            detail.Dt_ExcelDetail.Columns.Clear();
            ColIndex.Clear();
            for (uint i = 0, t = ws.Rows[0].Cells.MaxCol + 1; i < t; i++)
            {
                // A header cell with no value throws, naming its 1-based column number.
                if (ws.Rows[0].Cells[i].Value == null)
                    throw new Exception(string.Format("第{0}列 列名不能为空！", i + 1));
                string fieldname_cn = CommonLib.GlbFuncIntf.ClearSpace(
                        CommonLib.GlbFuncIntf.CharToHalf(ws.Rows[0].Cells[i].Value.ToString())).ToUpper();
                // A header made only of spaces is skipped with no ColIndex entry. Example: with
                // sheet columns ISBN, blank and 书名, Headers[1] is 书名 and ColIndex[1] is 2.
                if (fieldname_cn.Trim() == "") continue;
                // The name also matches a configured name followed by "(必传)"; single quotes are
                // doubled so the text stays a valid filter expression.
                DataRow[] fields = ob_fields.Select(
                    string.Format("fieldname_cn = '{0}' or (fieldname_cn + '(必传)') = '{0}'",
                        fieldname_cn.Replace("'", "''")));
                OBModel.MD_DataPreEnter.HeaderInfo h = new OBModel.MD_DataPreEnter.HeaderInfo(fieldname_cn);
                if (fields.Length != 0)
                {
                    h.Field_Cn = fields[0]["fieldname_cn"].ToString().ToLower();
                    h.Field_En = fields[0]["fieldname_en"].ToString().ToLower();
                    h.Field_Type = Convert.ToInt32(fields[0]["Field_Type"]);
                    h.IsOption = Convert.ToInt32(fields[0]["IsOption"]);
                    // ErrCode starts as the field type; the validators later overwrite it with
                    // negative codes (-2 for length, -3 for numbers and price, -4 for ISBN).
                    h.ErrCode = h.Field_Type;
                    h.ErrCodeDesc = h.ErrCode;
                    h.Field_Len = Convert.ToInt32(fields[0]["Field_Len"]);

                }
                else
                {
                    // An unmatched header is still added, but a non-zero UnDefineColCount makes
                    // LoadFromExcel skip reading the rows.
                    detail.UnDefineColCount++;
                }
                detail.Headers.Add(h);
                ColIndex.Add(i);
                if (detail.Dt_ExcelDetail.Columns[h.Field_Cn] == null)
                {
                    //特殊处理 由于出版社翻译原因 实现 必须为字符串
                    if (h.Field_Cn == "出版日期" ||
                        h.Field_Cn == "初版时间" || h.Field_Cn == "发货时间")
                    {
                        detail.Dt_ExcelDetail.Columns.Add(h.Field_Cn, typeof(string));
                    }
                    else
                    {
                        
                        detail.Dt_ExcelDetail.Columns.Add(h.Field_Cn, OBModel.MD_DataPreEnter.HeaderInfo.getTypeByField
                            (h.Field_Type));//防止列名重复
                    }
                }
                else
                    throw new Exception(string.Format("[{0}]列重复", h.Field_Cn));
            }
            // Runs after all headers are read, so the message can list every required column that
            // is missing.
            string NeedsStr = Needcols.NotExistsNeedCol(detail.Headers);
            if (NeedsStr != "")
                throw new Exception("缺少必备字段[" + NeedsStr + "]");
        }
        //各类验证 包括字符串  整型数 浮点数
        //检测字符串长度
        private bool chkColStrLen(ref string value, OBModel.MD_DataPreEnter.HeaderInfo header)
        {
            bool retbool;
            // A Field_Len of 0 means no length limit.
            if (header.Field_Len == 0) return true;
            //检测长度需要字节
            retbool = System.Text.Encoding.GetEncoding(936).GetBytes(value).Length <= header.Field_Len;
            if(!retbool)
                header.ErrCode = -2;//长度错误
            return retbool;
        }
        //比较字符串
        private bool compareStr(string cond, string src, string tgt)
        {
            // Handles only the three containment conditions; any other condition returns false.
            if (cond == "前包含" || cond == "后包含" || cond == "包含")
            {
                if (cond == "前包含")
                    return src.IndexOf(tgt) == 0;
                else if (cond == "后包含")
                {
                    // Example: src "ABC" and tgt "BC" give LastIndexOf 1, and 1 + 2 equals 3, so
                    // the suffix test succeeds.
                    int i = src.LastIndexOf(tgt);
                    return i > -1 && (i + tgt.Length == src.Length);
                }
                else if (cond == "包含")
                    return src.IndexOf(tgt) > -1;
            }
            return false;
        }
        //比较数字 各类数字比较  条件分为 等于 不等于   大于  小于 
        private bool compareValue(OBModel.MD_DataPreEnter.HeaderInfo header, string cond, string src, string tgt)
        {
            // "等于" is checked first as a plain text comparison for every type, so "10" and "10.0"
            // are not equal.
            if (cond == "等于")
                return src == tgt;
            if (header.Field_Type == 0)//字符串类型
            {
                // Type 0 compares as text, 1 as int and 2 as double; any other type never matches.
                return compareStr(cond, src, tgt);
            }       
            else if (header.Field_Type == 1) //整型
            {
                // Text that cannot be converted throws out of compareReal; along this chain the
                // exception leaves ParseByColName through its finally block and is caught in
                // LoadFromExcel, which marks the whole file with ErrCode 1.
                return compareReal<int>(cond, src, tgt,   Convert.ToInt32);
            }
            else if (header.Field_Type == 2) //double类型
            {
                return compareReal<double>(cond, src, tgt,   Convert.ToDouble);
            }
            return false;
        }
        private delegate T Dgt_CastData<T>(string src) where T : IComparable ;//类型转换
        //比较实数  主要实现比较 整型 double
        private bool compareReal<T>(string cond, string src, string tgt, Dgt_CastData<T> castproc
            ) where T :IComparable
        {
            // Both sides are converted first and compared through IComparable, so "9" is less than
            // "10" here although it sorts after it as text.
            IComparable icomsrc;
            IComparable icomtgt;
            icomsrc = castproc(src);
            icomtgt = castproc(tgt);
            if (cond == "等于")
            {
                return icomsrc.CompareTo(icomtgt) == 0;
            }
            else if (cond == "大于")
            {
                return icomsrc.CompareTo(icomtgt) > 0;
            }
            else if (cond == "大于等于")
            {
                return icomsrc.CompareTo(icomtgt) >= 0;
            }
            else if (cond == "小于")
            {
                return icomsrc.CompareTo(icomtgt) < 0;
            }
            else if (cond == "小于等于")
            {
                return icomsrc.CompareTo(icomtgt) <= 0;
            }
            return false;
        }
        #region 删除的条件性检测
        //实现条件比较
        //条件格式  分解为客户编号 列名 比较操作 值
        //注意 ([开本] 大于 210mm) 并且 ([字数] 大于 9) (([页码] 大于 9) 并且 ([字数] 大于 9))
        //解决方案 [书名] 并且 [书名] 这样的书名就不合法了
        private bool compareCondition(OBModel.MD_DataPreEnter.HeaderInfo header, string value,string condstr)
        {
            // The header name is upper-cased before the search, so for an English column such as
            // isbn the condition must spell it in capitals.
            if (condstr.IndexOf(header.Field_Cn.ToUpper()) < 0)
            {
                return false;//不含列名
            }
            // Double spaces are collapsed so the split below gives exactly one token per word.
            while (condstr.IndexOf("  ") > 0)
            {
                condstr = condstr.Replace("  ", " ");
            }
            //切割
            string[] retarr = condstr.Replace("(", "").Replace(")", "").Trim().Split(" ".ToCharArray());
            // After brackets are removed the condition must be exactly three tokens: the column,
            // the operator and the value. Example: "([页码] 大于 300)" gives the operator "大于" and the
            // value "300".
            if (retarr.Length != 3)
                return false;
            string operate = retarr[1].Trim();
            return compareValue(header, operate, value, retarr[2]);
        }
        //判断删除条件
        private bool deletionCondition(OBModel.MD_DataPreEnter.HeaderInfo header, int supid, string value)
        {
            // Empty values and "0" are never marked for deletion.
            if (value == "" || value=="0")//如果为空 也清除
                return false;
            // Rules with SupId -1 apply to every data source and are read together with the rules
            // of this data source.
            DataRow[] rows = Ds_Cfg.Tables[BLL_DataPreEnter.Tn_DeleteCondition]
                .Select(string.Format("(SupId = -1 or SupId = {0} )", supid));
            bool retbool = false;
            foreach (DataRow dr in rows)
            {
                string delCondition = dr["DelCondition"].ToString();
                foreach (string cond in delCondition.Split(new string[] { "并且" },
                    StringSplitOptions.None))
                {
                    // The first condition text for which compareCondition returns true ends the
                    // search with true.
                    retbool = retbool || compareCondition(header, value, cond);
                    if (retbool) 
                        return true;
                }
            }
            return false;
        }
        #endregion
        //字符串替换实现
        //字符串替换类型 1 包含 2 相等 3 后包含 4 包含 5 前包含 6 前包含 7 后包含 注意 权重 SupId越高 权重越高 覆盖以前的权重  
        private void StringReplace(int supid,string colname_cn,ref string value)
        {
            // Rules for this column are sorted by SupId descending, so rules of the data source
            // run before the shared rules with SupId -1, and each rule sees the value already
            // changed by the previous ones.
            DataRow[] retdrs = (Ds_Cfg.Tables[BLL_DataPreEnter.Tn_StringReplace])
                .Select(string.Format("fieldname_cn = '{0}' and (SupId = -1 or SupId = {1})", 
                    colname_cn, supid), "SupId Desc");
            foreach(DataRow dr in retdrs)
            {
                int reptype = Convert.ToInt32(dr["ReplaceTypeID"]);
                string psstr = dr["old_string"].ToString();
                string relstr = dr["Replace_string"].ToString();
                // Types 1, 3 and 5 replace only the matched part (every occurrence, the suffix or
                // the prefix); types 2, 4, 6 and 7 replace the whole value when it equals,
                // contains, starts with or ends with old_string. Any other type is ignored.
                switch(reptype)
                {
                    case 1://包含
                        if(!value.Contains(psstr))
                            break;
                        value = value.Replace(psstr, relstr);
                        break;
                    case 2://相等
                        if (!value.Equals(psstr))
                            break;
                        value = relstr;
                        break;
                    case 3://后包含
                        // The suffix test requires the last occurrence to end exactly at the end.
                        // Example: with old_string "出版社" and Replace_string "社", "人民出版社" becomes
                        // "人民社".
                        if (!(value.LastIndexOf(psstr) > -1
                            && value.LastIndexOf(psstr) == value.Length - psstr.Length))
                            break;
                        value = value.Substring(0,value.LastIndexOf(psstr)) + relstr;
                        break;
                    case 5://前包含
                        if (value.IndexOf(psstr) != 0)
                            break;
                        value = relstr + value.Substring(psstr.Length);
                        break;
                    case 4://包含
                        if (!value.Contains(psstr))
                            break;
                        value = relstr;
                        break;
                    case 6://前包含
                        if (value.IndexOf(psstr) != 0)
                            break;
                        value = relstr;
                        break;
                    case 7:
                        if (!(value.LastIndexOf(psstr) > -1
                            && value.LastIndexOf(psstr) == value.Length - psstr.Length))
                            break;
                        value = relstr;
                        break;
                }
            }
            // SpecialStringReplace runs after all configured rules, whether or not any of them
            // matched.
            value = BLL_GlbFunc.SpecialStringReplace(value);
        }
        #region 按条件 去除列
        //按条件 验证和去除列
        //目前有列验证  自己的校验（ISBN 书名 书名 CIP 页码 印张 版次 书尺寸[ 定价 自己 标准处理（ 电话 ）] 邮箱 自己） 
        //客户配置规则 包括删除条件处理   标准处理（ 字符串替换、类型验证、 长度验证 ）
        //该验证 
        private bool ParseByColName(OBModel.MD_DataPreEnter.FileDetailInfo detail,
            int colindex, string value, out object retobj, out bool isdel)
        {
            // retobj starts as the raw cell text, so paths that return without assigning it hand
            // that text back unchanged.
            retobj = value;
            try 
            {
                string field_en = detail.Headers[colindex].Field_En.ToLower();
                int vType = detail.Headers[colindex].Field_Type;
                // A header typed -1 always fails; the finally block still sets isdel.
                if (vType == -1) return false;
                //实现替换处理 主要处理如 美国 替换为 USA
                StringReplace(detail.SupId, 
                    detail.Headers[colindex].Field_Cn, ref value);
                //这里把找到满足条件的 值都替换掉  备注：替换操作是在 上一步骤中包括的 按照优先级别不同 调用函数

                //去除头尾空格
                value = BLL_GlbFunc.DeleteInvalidLinefeed(value.Trim(), field_en == "catalogue");
                //验证
                if (field_en == "publishdate" || field_en == "editiondate")
                {
                    if (CommonLib.GlbFuncIntf.ConvertIntDateTime(value, ref retobj))
                        return true;
                    return false;
                }
                if (field_en == "deliverytime")
                {
                    if (CommonLib.GlbFuncIntf.ConvertDateTimeStringToInt(value, ref retobj))
                        return true;
                    return false;
                }
                if (field_en == "serno")
                {
                    int intval = 0;
                    if (CommonLib.GlbFuncIntf.GetIntByString(value, ref intval))
                    {
                        retobj = intval;
                        return true;
                    }
                    retobj = intval;
                    return false;
                }
                // The fields below are matched by English name and use their own validators; every
                // other column falls through to the checks by field type.
                if (field_en == "isbn")//ISBN
                {
                    return getISBN(value, detail.Headers[colindex], ref retobj);
                }
                if (field_en == "title")//书名
                {
                    return getBookName(value, detail.Headers[colindex], ref retobj);
                }
                if (field_en == "price")//定价
                {
                    return getBookPrice(value, detail.Headers[colindex], ref retobj);
                }
                if (field_en == "author")//著者或译者 在内部作者信息进行翻译  和 数据管理中的 作者库关联 以便提高作者著录准确性
                {
                    return getAuthor(value, ref retobj);
                }
                if (field_en == "cip")//CIP-CIP数据
                {
                    return getCIP(value, detail.Headers[colindex], ref retobj);
                }
                if (field_en == "bookversion")//版次
                {
                    return getBookVersion(value, detail.Headers[colindex], ref retobj);
                }
                if (field_en == "pages")//页码
                {
                    return getIntValue(value, detail.Headers[colindex], ref retobj);
                }
                if (field_en == "wordnum")//字数
                {
                    return getWordNum(value, detail.Headers[colindex], ref retobj);
                }
                if (field_en == "recommendlevel")
                {
                    // An empty value is accepted; any other value must be a key of the map loaded
                    // for this data source, otherwise "(无匹配项)" is appended.
                    if (value != string.Empty && !this.RecommendLevelSwitch.ContainsKey(value))
                    {
                        retobj = value + "(无匹配项)";
                        return false;
                    }
                    return true;
                }
                if (field_en == "measurement")//实体书尺寸
                {
                    return getMeasurement(value, ref retobj);
                }
                if (field_en == "seriestitle")
                {
                    object retobj2 = null;
                    return chkSeriesTitle(CurrentRow["书名"].ToString(),
                        value, ref retobj, ref retobj2);
                }
                //数据类检测
                if (vType == 0) //字符串类型
                {
                    // getFmtStr gets the English name, which loadHeader stored in lower case, to
                    // match against its list of note fields.
                    getFmtStr(detail.Headers[colindex].Field_En, ref value);
                    RemoveErrChr(ref value);
                    retobj = value;
                    return chkColStrLen(ref value, detail.Headers[colindex]);
                }
                else if (vType == 1) //整型
                {
                    try
                    {
                        // A blank integer cell becomes 0 and is valid; Convert.ToInt32 rejects
                        // text such as "12.0" and sets ErrCode -3.
                        if(value=="")
                        {
                            retobj = 0;
                            return true;
                        }
                        retobj = Convert.ToInt32(value);
                        return true;
                    }
                    catch
                    {
                        retobj = 0;
                        detail.Headers[colindex].ErrCode = -3;
                        return false;
                    }
                }
                else if (vType == 2) //double类型
                {
                    // A blank decimal cell becomes 0 and is valid.
                    if (value == "")
                    {
                        retobj = 0;
                        return true;
                    }
                    bool retbool = getDouble(value, ref retobj);
                    if(!retbool)
                        detail.Headers[colindex].ErrCode = -3;
                    return retbool;
                }
            }
            catch
            {
                // Any exception inside the checks makes the cell invalid, with retobj holding
                // whatever was last assigned.
                return false;
            }
            finally //依照删除条件判断是否应该删除
            {
                // Runs on every path, including early returns and exceptions, which both sets the
                // out parameter and checks the deletion rules against the final result text, error
                // suffixes included.
                isdel = deletionCondition(detail.Headers[colindex],
                    detail.SupId,retobj.ToString());
            }
            // Reached only for field types other than 0, 1 and 2, which are accepted unchanged.
            return true;
        }
        #endregion
        #endregion
        #region 实现读取并验证Excel
        //实现退回也写入数据
        private DataRow CurrentRow; //正在验证的行
        /// <summary>
        /// Index i holds the sheet column number of DataTable column i; filled by loadHeader and
        /// read by loadContent.
        /// </summary>
        private List<uint> ColIndex = new List<uint>(); //每列在表中的列号
        //加载内容
        private void loadContent(Worksheet ws, OBModel.MD_DataPreEnter.FileDetailInfo detail,
            delOnProcessing processing)
        {
            // Rows and error lists are cleared so a reload does not mix with earlier results;
            // FilterRows is not cleared here.
            if (detail.Dt_ExcelDetail.Rows.Count > 0)
                detail.Dt_ExcelDetail.Rows.Clear();
            if (detail.ErrRows.Count > 0)
                detail.ErrRows.Clear();
            //转换并验证 数据类型
            object value;
            bool isnull = false;
            //验证数据
            for (uint maxRow = ws.Rows.MaxRow, rowi = 1; rowi <= maxRow; rowi++)
            {
                if (ws.Rows[rowi] == null)
                    continue;
                DataRow dr = detail.Dt_ExcelDetail.NewRow();
                // Saved so chkSeriesTitle can read the title already written into this row.
                CurrentRow = dr;
                bool isdel = false;//是否 符合删除条件
                List<int> haverror = null;
                List<int> havefilter = null;
                isnull = true;
                bool foundISBN = false; //是否有ISBN
                bool foundPrice = false; //是否有价格
                for (uint cc = 0; cc < detail.Dt_ExcelDetail.Columns.Count; cc++)
                {
                    Cell cell = ws.Rows[rowi].Cells[ColIndex[(int)cc]];
                    string strValue = "";
                    if (cell != null && cell.Value != null)
                        strValue = cell.Value.ToString().Trim();
                    // IsSpace stays true only while every cell read so far in that column is
                    // empty; RemoveSpaceCol uses it to drop empty columns.
                    detail.Headers[(int)cc].IsSpace = detail.Headers[(int)cc].IsSpace && strValue == "";
                    isnull = isnull && strValue == "";

                    bool tmpdel = false;//临时删除
                    
                    // value receives the cleaned result or the error text and is written into the
                    // row whether or not the check passed.
                    if (!ParseByColName(detail, (int)cc, strValue, out value, out tmpdel))
                    {
                        if (haverror == null)
                            haverror = new List<int>();
                        haverror.Add((int)cc);
                        //如果本行中 既含有定价又含有ISBN 就把整行跳过 否则就转入校验错误中
                        if (detail.Headers[(int)cc].Field_En.ToLower() == "isbn") foundISBN = true;
                        if (detail.Headers[(int)cc].Field_En.ToLower() == "price") foundPrice = true;
                        // When both the ISBN and the price cells of a row fail, the row is treated
                        // as empty and dropped instead of being listed as an error row.
                        if (foundISBN && foundPrice) 
                        {
                            isnull = true;//这里我还着实想了一会儿
                            break;
                        }
                    }
                    isdel = isdel || tmpdel;
                    if (tmpdel)//记录过滤过的行
                    {
                        if (havefilter == null)
                            havefilter = new List<int>();
                        havefilter.Add((int)cc);
                    }
                    dr[(int)cc] = value;
                }
                // Only non-empty rows are kept; their error and filter entries use rowi - 1, the
                // position among the sheet's data rows, which still counts rows that were dropped.
                if (!isnull)
                {
                    detail.UpErrCode();
                    if (haverror != null)
                    {
                        detail.ErrRows.Add(new OBModel.MD_DataPreEnter.RowInfo((int)rowi-1,haverror));
                    }
                    if (havefilter != null)
                    {
                        detail.FilterRows.Add(new OBModel.MD_DataPreEnter.RowInfo((int)rowi - 1, havefilter));
                    }
                    detail.Dt_ExcelDetail.Rows.Add(dr);
                }
                // Progress is reported for every sheet row there is, including dropped ones, using the
                // sheet's last row number as the total.
                if (processing != null)
                    processing(detail.FileName, (int)maxRow, (int)rowi);
            }

        }
        //实现删除列
        private void RemoveSpaceCol(OBModel.MD_DataPreEnter.FileDetailInfo detail)
        {
            // Walks from the last column down so that removing a column does not shift the indexes
            // still to be visited.
            int k = detail.Headers.Count - 1;
            detail.UnDefineColCount = 0;
            //检测并删除列
            for (int i = k; i > -1; i--)
            {
                // Columns that were empty in every row read are removed, except ISBN, 定价 and 书名,
                // and are kept in ColsEmpty.
                if (detail.Headers[i].IsSpace &&
                    detail.Headers[i].Field_Cn.ToLower() != "isbn" &&
                    detail.Headers[i].Field_Cn != "定价" && detail.Headers[i].Field_Cn != "书名")//如果为空 的列 还有Field_Cn 不等于 isbn 还有价格
                {
                    detail.ColsEmpty.Add(detail.Headers[i]);
                    detail.Headers.RemoveAt(i);
                    detail.Dt_ExcelDetail.Columns.RemoveAt(i);
                    //删除行中的该列
                    for (int j = detail.ErrRows.Count - 1; j > -1; j--)
                    {
                        if (detail.ErrRows[j].ErrCols.Contains(i))
                        {
                            detail.ErrRows[j].ErrCols.Remove(i);
                        }
                        //实现整体自减1
                        for (int ccount = detail.ErrRows[j].ErrCols.Count - 1; ccount > -1; ccount--)
                        {
                            if (detail.ErrRows[j].ErrCols[ccount] > i)
                            {
                                detail.ErrRows[j].ErrCols[ccount] = detail.ErrRows[j].ErrCols[ccount] - 1;
                            }
                        }
                        //最后判断该行是否应该删除
                        if (detail.ErrRows[j].ErrCols.Count == 0)
                            detail.ErrRows.RemoveAt(j);
                    }

                }
                else if (detail.Headers[i].ErrCode == -1)
                {
                    // UnDefineColCount is recounted here as the number of kept headers with
                    // ErrCode -1.
                    detail.UnDefineColCount++;
                }
            }
            //已过滤的行 从错误行中去除
            foreach (OBModel.MD_DataPreEnter.RowInfo ri_filter in detail.FilterRows)
            {
                for (int j =0;j < detail.ErrRows.Count;j++)
                {
                    if (ri_filter.RowIndex == detail.ErrRows[j].RowIndex)
                    {
                        detail.ErrRows.RemoveAt(j);
                        break;
                    }
                }
            }

        }
        private Dictionary<string, int> getRecommendLevelSwitch(int supid)
        {
            Dictionary<string, int> result = new Dictionary<string, int>();
            // Uses the base class's MD model with CmdType 6 rather than Task.
            this.MD.supId = supid;
            this.MD.CmdType = 6;
            DataTable dt = this.GetDataTable(this.MD);
            if (dt != null)
			{
                foreach (DataRow dr in dt.Rows)
                {
                    // Dictionary.Add throws if two rows share the same RecommendLevelSrc.
                    result.Add(dr["RecommendLevelSrc"].ToString(), Convert.ToInt16(dr["RecommendLevelID"]));
                }
			}
            return result;
        }
        //实现加载文件
        public void LoadFiles(List<string> files,delOnProcessing processing)
        {
            // Only the files of this call remain afterwards; a path listed twice is loaded twice
            // and keeps the second result.
            FilesDetail.Clear();
            foreach (string file in files)
            {
                Task.CmdType = 1;
                // The data source id is the first element of GetFileInfo(file), converted to int;
                // Ds_Cfg and the recommend-level map are reloaded per file because each file may
                // have a different data source.
                Task.supId = Convert.ToInt32(OBModel.MD_DataPreEnter.FileDetailInfo.GetFileInfo(file)[0]);
                this.Ds_Cfg = GetDataSet(Task);
                this.RecommendLevelSwitch = getRecommendLevelSwitch(Task.supId);
                if (FilesDetail.ContainsKey(file))
                    FilesDetail.Remove(file);
                OBModel.MD_DataPreEnter.FileDetailInfo detail = 
                    new OBModel.MD_DataPreEnter.FileDetailInfo(file);
                FilesDetail.Add(file, detail);
                //预分析
                PELTEZO.DataProcess.BLL_ExcelPreAnalyze preAnalyze = new PELTEZO.DataProcess.BLL_ExcelPreAnalyze();
                preAnalyze.HeaderRowIndex = 0;
                // The pre-analyser writes a temporary copy of the file, starting from header row
                // 0, the same row loadHeader reads; LoadFromExcel prefers that copy.
                detail.TempFileName = preAnalyze.PreAnalyzeExcelFile(file,
                    this.Ds_Cfg.Tables[3], this.Ds_Cfg.Tables[5]);
                LoadFromExcel(FilesDetail[file], processing);
                //删除预分析临时文件
                if (!string.IsNullOrEmpty(detail.TempFileName))
                {
                    // The temporary copy is deleted after it has been loaded.
                    System.IO.File.Delete(detail.TempFileName);
                }
            }
        }
        //实现加载Excel
        public void LoadFromExcel(OBModel.MD_DataPreEnter.FileDetailInfo detail, delOnProcessing processing)
        {
            // Errors from opening or reading the workbook are caught below and stored on detail,
            // so one bad file does not stop LoadFiles.
            Workbook book = null;
            try
            {
                //备注没有清除数据信息了
                book = new Workbook(string.IsNullOrEmpty(detail.TempFileName) ? detail.FileName : detail.TempFileName);
                // If the temporary copy has no sheets, the original file is opened instead.
                if(book.Sheets.Count == 0)
                    book = new Workbook(detail.FileName);
                //加载表头
                loadHeader(book.Sheets[0],
                    this.Ds_Cfg.Tables[BLL_DataPreEnter.Tn_OBField], detail);
                // Rows are read only when every header matched a configured field; otherwise
                // detail keeps the headers and empty columns only.
                if (detail.UnDefineColCount == 0)
                {
                    //按顺序生成 DataTable  需要包含行序号
                    loadContent(book.Sheets[0], detail, processing);  
                    RemoveSpaceCol(detail);
                    AddAuthorColumn(detail);
                    detail.ErrString = "";    
              }
            }
            catch (Exception ex) 
            {
                // ErrCode 1 marks a file-level failure, and the exception message becomes the text
                // shown for the file.
                detail.ErrCode = 1;
                detail.ErrString = ex.Message;
            }
            book = null;
            // Runs even after a failure, so the data layer receives the column count of whatever
            // headers were read.
            UpdateSubmitColumnInfo(detail);//给提交数据的列数赋值
            //实现处理完毕后 马上显示分析结果
            if (ShowAnalyseResult != null)
            {
                ShowAnalyseResult(detail);
            }
        }

        /// <summary>
        /// 给提交数据的列数赋值
        /// </summary>
        /// <param name="detail">同一次上传的数据信息</param>
        private void UpdateSubmitColumnInfo(OBModel.MD_DataPreEnter.FileDetailInfo detail)
        {
            // Builds a comma-separated list of configured field IDs in header order. Example:
            // headers ISBN and 书名 with IDs 3 and 7 give "3,7" and a count of 2; headers without a
            // configured field, such as added author columns that have no configured entry, are
            // left out.
            string fieldIds = "";
            int fieldNum = 0;
            foreach (OBModel.MD_DataPreEnter.HeaderInfo hInfo in detail.Headers)
            {
                string field_cn = hInfo.Field_Cn == null ? null : hInfo.Field_Cn.Replace("'", "''");
                if (this.Ds_Cfg.Tables[Tn_OBField].Select(string.Format("FieldName_Cn='{0}'", field_cn)).Length != 0)
                {
                    fieldIds += this.Ds_Cfg.Tables[Tn_OBField].Select(string.Format("FieldName_Cn='{0}'", field_cn))[0]["ID"].ToString() + ",";
                    fieldNum++;
                }
            }
            fieldIds = fieldIds.TrimEnd(',');
            this.Task.fieldIds = fieldIds;
            this.Task.fieldNum = fieldNum;
            
            // Writes through the shared Task with CmdType 3 and the file's SysId.
            this.Task.CmdType = 3;
            this.Task.sysId = detail.SysId;
            this.UpDate(this.Task);
        }

        /// <summary>
        /// 给客户把没传而系统里面有的 列给予补充不然导入的时候无法校验 
        /// </summary>
        /// <param name="fdi"></param>
        /// <param name="Field_Cn"></param>
        /// <param name="Field_En"></param>
        /// <param name="Field_Type"></param>
        /// <param name="Field_Len"></param>
        private void AddColumn(OBModel.MD_DataPreEnter.FileDetailInfo fdi, string Field_Cn, string Field_En, int Field_Type, int Field_Len)
        {

            // A column already present from the sheet keeps its own header and values; a new
            // column is DBNull in every existing row.
            if (!fdi.Dt_ExcelDetail.Columns.Contains(Field_Cn))
            {
                fdi.Dt_ExcelDetail.Columns.Add(Field_Cn, OBModel.MD_DataPreEnter.HeaderInfo.getTypeByField(Field_Type));
                OBModel.MD_DataPreEnter.HeaderInfo h = new OBModel.MD_DataPreEnter.HeaderInfo(Field_Cn);
                h.Field_Cn = Field_Cn;
                h.Field_En = Field_En;
                h.Field_Type = Field_Type;
                h.IsOption = 0;
                h.ErrCode = h.Field_Type;
                h.ErrCodeDesc = h.ErrCode;
                h.Field_Len = Field_Len;
                // The header and the DataTable column are appended together, which keeps Headers
                // and columns aligned by position.
                fdi.Headers.Add(h);
            }
        }

        private void AddAuthorColumn(OBModel.MD_DataPreEnter.FileDetailInfo fdi)
        {
            // These role columns must exist because AnalyseAuthor reads and writes them on every
            // row; LoadFromExcel adds them only when the rows were read.
            AddColumn(fdi, "原始作者", "OriAuthor", 0, 300);
            AddColumn(fdi, "著者", "Writer", 0, 100);
            AddColumn(fdi, "编者", "BookEditor", 0, 100);
            AddColumn(fdi, "摄影", "Photographer", 0, 100);
            AddColumn(fdi, "主编", "ChiefEditor", 0, 100);
            AddColumn(fdi, "校注", "Checker", 0, 100);
            AddColumn(fdi, "口述", "Dictate", 0, 100);
            AddColumn(fdi, "整理", "Tidier", 0, 100);
            AddColumn(fdi, "改写", "Rewriter", 0, 100);
            AddColumn(fdi, "其它创作者", "OtherAuthor", 0, 100);
            AddColumn(fdi, "译者", "Translator", 0, 100);
            AddColumn(fdi, "绘者", "Illustrator", 0, 100);

            // AuthorRoleFlag gets a DataTable column but no header, so the table has one more
            // column than Headers.
            if (!fdi.Dt_ExcelDetail.Columns.Contains("AuthorRoleFlag"))
            {
                fdi.Dt_ExcelDetail.Columns.Add("AuthorRoleFlag", typeof(int));
            }
        }

        private void AnalyseAuthor(List<string> files)
        {
            PELTEZO.Common.BLL_AuthorRoleStandard bllAuthorFormat = new PELTEZO.Common.BLL_AuthorRoleStandard();
            
            foreach (string file in files)
            {
                OBModel.MD_DataPreEnter.FileDetailInfo fdi = this.filesDetail[file];
                bool hasCountryField = fdi.Dt_ExcelDetail.Columns.Contains("作者国别/地区");
                bool hasTitleField = fdi.Dt_ExcelDetail.Columns.Contains("书名");
                bool hasSubtitleField = fdi.Dt_ExcelDetail.Columns.Contains("丛书名");
                foreach (DataRow dr in fdi.Dt_ExcelDetail.Rows)
                {
                    // Cleared first so rows that skip role parsing are stored with a flag of 0.
                    dr["AuthorRoleFlag"] = 0;
                    //原始作者为空，由各角色作者拼接出原始作者
                    if (dr["原始作者"] == DBNull.Value || string.IsNullOrEmpty(dr["原始作者"].ToString().Trim()))
                    {
                        // When 原始作者 is empty it is rebuilt from the role columns instead of being
                        // parsed. Example: 著者 "A" and 译者 "B" give "A;B;", trimmed to "A;B".
                        dr["原始作者"] = "";
                        dr["原始作者"] += GetFieldStringValue(dr, "著者");
                        dr["原始作者"] += GetFieldStringValue(dr, "编者");
                        dr["原始作者"] += GetFieldStringValue(dr, "译者");
                        dr["原始作者"] += GetFieldStringValue(dr, "绘者");
                        dr["原始作者"] += GetFieldStringValue(dr, "摄影");
                        dr["原始作者"] += GetFieldStringValue(dr, "主编");
                        dr["原始作者"] += GetFieldStringValue(dr, "校注");
                        dr["原始作者"] += GetFieldStringValue(dr, "口述");
                        dr["原始作者"] += GetFieldStringValue(dr, "整理");
                        dr["原始作者"] += GetFieldStringValue(dr, "改写");
                        dr["原始作者"] += GetFieldStringValue(dr, "其它创作者");
                        dr["原始作者"] = dr["原始作者"].ToString().Trim(';');
                        continue; 
                    }
                    string authorInfo = dr["原始作者"].ToString().Trim();
                    string countryRegion = "";
                    if (hasCountryField && dr["作者国别/地区"] != DBNull.Value )
                    {
                        countryRegion = dr["作者国别/地区"].ToString().Trim();
                    }
                    // A country other than 中 or 中国 is put in square brackets before the author
                    // text, unless that text already starts with a bracket of any listed kind.
                    // Example: country 美 with "X著" gives "[美]X著".
                    if (!string.IsNullOrEmpty(countryRegion) && countryRegion != "中"
                        && countryRegion != "中国"
                        && !CommonLib.StringUtil.ReplaceString(authorInfo, new string[] {"(", "（", "【"}, "[").StartsWith("[")
                       )
                    {
                        authorInfo = "[" + dr["作者国别/地区"].ToString().Trim() + "]" + authorInfo;
                    }
                    string bookTitle = "";
                    if (hasTitleField && dr["书名"] != DBNull.Value )
                    {
                        bookTitle = dr["书名"].ToString().Trim();
                    }
                    if (hasSubtitleField && dr["丛书名"] != DBNull.Value)
                    {
                        // The series title is joined to the title with "_" and passed to the
                        // parser together with the author text.
                        bookTitle = bookTitle + "_" + dr["丛书名"].ToString().Trim();
                    }
                    Dictionary<CommonLib.BookAuthorRoleParser.AuthorRole, string> allAuthor = bllAuthorFormat.ParseAllRoleValue(authorInfo, bookTitle);
                    this.MergeFieldValue(bllAuthorFormat, dr, "著者", allAuthor[CommonLib.BookAuthorRoleParser.AuthorRole.ARWriter]);
                    this.MergeFieldValue(bllAuthorFormat, dr, "编者", allAuthor[CommonLib.BookAuthorRoleParser.AuthorRole.AREditor]);
                    this.MergeFieldValue(bllAuthorFormat, dr, "译者", allAuthor[CommonLib.BookAuthorRoleParser.AuthorRole.ARTranslator]);
                    this.MergeFieldValue(bllAuthorFormat, dr, "绘者", allAuthor[CommonLib.BookAuthorRoleParser.AuthorRole.ARPainter]);
                    this.MergeFieldValue(bllAuthorFormat, dr, "摄影", allAuthor[CommonLib.BookAuthorRoleParser.AuthorRole.ARPhotographer]);
                    this.MergeFieldValue(bllAuthorFormat, dr, "主编", allAuthor[CommonLib.BookAuthorRoleParser.AuthorRole.ARChiefEditor]);
                    this.MergeFieldValue(bllAuthorFormat, dr, "校注", allAuthor[CommonLib.BookAuthorRoleParser.AuthorRole.ARChecker]);
                    this.MergeFieldValue(bllAuthorFormat, dr, "口述", allAuthor[CommonLib.BookAuthorRoleParser.AuthorRole.ARDictator]);
                    this.MergeFieldValue(bllAuthorFormat, dr, "整理", allAuthor[CommonLib.BookAuthorRoleParser.AuthorRole.ARTidier]);
                    this.MergeFieldValue(bllAuthorFormat, dr, "改写", allAuthor[CommonLib.BookAuthorRoleParser.AuthorRole.ARRewriter]);
                    this.MergeFieldValue(bllAuthorFormat, dr, "其它创作者", allAuthor[CommonLib.BookAuthorRoleParser.AuthorRole.AROtherAuthor]);
                    // ContainRoleKeyWord is read from the parser after ParseAllRoleValue has run
                    // on this row.
                    dr["AuthorRoleFlag"] = bllAuthorFormat.ContainRoleKeyWord ? 1 : 0;
                }
            }
        }
        
        private string GetFieldStringValue(DataRow dr, string field)
        {
            // Returns the trimmed value followed by ";", or an empty string for DBNull or blank
            // values, so the callers can join the pieces directly.
            string result = "";
            if (dr[field] != DBNull.Value)
            {
                result = dr[field].ToString().Trim();
            }
            if (!string.IsNullOrEmpty(result))
            {
                result += ";";
            }
            return result;
        }

        private void MergeFieldValue(PELTEZO.Common.BLL_AuthorRoleStandard bllFormat, DataRow dr, string field, string newvalue)
        {
            //如果新值为空 就直接返回
            if (string.IsNullOrEmpty(newvalue)) return ;
            //如果老值为空
            if (dr[field] == DBNull.Value || string.IsNullOrEmpty(dr[field].ToString().Trim()))
            {
                dr[field] = newvalue;
            }
            //如果老值中存在新值，就不用合并操作
            else if (("," + dr[field].ToString() + ",").IndexOf("," + newvalue + ",") < 0)
            {
                dr[field] = dr[field].ToString() + "," + newvalue;
            }
            // The merged text is always reformatted, even when nothing new was appended.
            dr[field] = bllFormat.FormatAuthorInfo(dr[field].ToString());
        }
        public event DataEnterStateEvent dataEnterState;
        //实现导入 
        public bool ImportData(List<string> files,bool removefile)
        {
            // Returns true whenever it returns normally; the outcome of each file reaches callers
            // only through dataEnterState.
            string Result = "";
            // Author parsing runs for all files before any insert and outside the per-file try, so
            // an exception here stops the whole call.
            AnalyseAuthor(files);
            Task.userId = BLL_GlbFunc.UserInfo.userID;
            foreach (string filename in files)
            {
                try 
                {
                    Task.fileDetail = FilesDetail[filename];
                    // The current status of the task is read through MD with CmdType 11 before
                    // anything is written.
                    MD.sysId = Task.fileDetail.SysId;
                    MD.CmdType = 11;
                    DataTable retdt = GetDataTable(MD);
                    if (retdt.Rows.Count > 0)
                    {
                        // Tasks in status 20, 30 or 60 are refused with a message and nothing is
                        // inserted for that file.
                        if (Convert.ToInt32(retdt.Rows[0]["StatusID"]) == 20
                            || Convert.ToInt32(retdt.Rows[0]["StatusID"]) == 30
                            || Convert.ToInt32(retdt.Rows[0]["StatusID"])== 60)
                        {
                            throw new Exception("自动预入库的任务不允许人工预入库！");
                        }
                    }  
                    // Insert with CmdType 3 runs first, then UpDate with CmdType 2, both on the
                    // shared Task carrying this file's detail.
                    Task.CmdType = 3;
                    Insert(Task);
                    Task.CmdType = 2;
                    UpDate(Task);
                    Result = "入库成功";
                    if (removefile)
                    {
                        // The source file is copied into the backup folder, overwriting a file of
                        // the same name, and deleted only if the copy exists; a failed delete is
                        // ignored. A failed copy makes the file report that error even though its
                        // insert succeeded.
                        File.Copy(filename, DirFileBk + Path.GetFileName(filename), true);
                        if (File.Exists(DirFileBk + Path.GetFileName(filename)))
                        {
                            try
                            {
                                File.Delete(filename);
                            }
                            catch
                            { }
                        }
                    }
                }
                catch (Exception ex) { Result = ex.Message; }
                if (dataEnterState != null) dataEnterState(filename, Result);
            }
            return true;
        }
        #endregion
        //实现获取状态
        public bool GetSysIdState(int sysid, int supid, out int breed, out int fieldnum)
        {
            // Writes through _task, so the shared Task keeps these ids for later calls.
            _task.sysId = sysid;
            _task.supId = supid;
            breed = 0;
            fieldnum = 0;
            _task.CmdType = 9;
            // A count below 1 from the CmdType 9 query returns false with breed and fieldnum left
            // at 0.
            if(Convert.ToInt16(this.Scalar(_task)) < 1)
            {
                return false;
            }
            _task.CmdType = 2;
            // The CmdType 2 query refreshes breed, fieldNum and sysIdState on the task, which are
            // read back below.
            Scalar(_task);
            breed = _task.breed;
            fieldnum = _task.fieldNum;
            PELTEZO.BLL_GlbVar.LogInfo(string.Format("任务ID[{0}] 任务状态[{1}]", sysid, _task.sysIdState));
            // Only states 100 and 300 return true.
            return _task.sysIdState == 100 || _task.sysIdState == 300;//今天的最后阶段 改变返回值 以便触发下一功力自动的预入库操作
        }


    }
}
