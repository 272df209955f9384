/*
 * Normalizes one imported sale or stock row in the engine's shared MD model, rewriting each text
 * field in place and reporting problems through Ret, where a Code above 0 means failure.
 * Validating is the entry point. It handles the ISBN, then the count, price, title and publisher,
 * and stops at the first error. It ends with author, kind and paid amount, whose results are not
 * checked. Clear resets the model and Ret between rows.
 */
using System;
using System.Data;
using System.Linq;
using CommonLib;
using PELTEZO._01DataTecDtp.SaleDataHandle.PreImport.Core;

namespace PELTEZO.SaleDataHandle.PreImport.Core
{
    public class FormatBook
    {
        private IDataEngine Engine;

        public bool IsSaleNumMinus = false;

        /// <summary>
        /// Taken from Engine.Logic.Md at construction, so every step edits the engine's current row
        /// directly.
        /// </summary>
        public OBModel._01DataTecDtp.SaleDataHandle.MD_PreImport MD;

        /// <summary>
        /// Delegates to Engine.Ret, so codes set here are the engine's codes.
        /// </summary>
        public Retv Ret
        {
            get
            {
                return Engine.Ret;
            }
        }

        public bool IsCalcPrice = false;

        /// <summary>
        /// When set, a '7' is put in front of a non-empty digit string before the prefix rules,
        /// e.g. '5063123456' becomes '75063123456'.
        /// </summary>
        public bool ISBNAdd7 = false;

        public FormatBook(IDataEngine engine)
        {
            Engine = engine;
            this.MD = Engine.Logic.Md;
        }

        /// <summary>
        /// Pairs are applied in row order, so a later pair sees the output of earlier ones; null or
        /// empty input is left unchanged.
        /// </summary>
        private void StringReplace(ref string source, DataRow[] rows)
        {
            if (String.IsNullOrEmpty(source))
                return;

            foreach (DataRow row in rows)
                source = source.Replace(row["Old_String"].ToString(), row["Replace_String"].ToString());
        }
        /// <summary>
        /// Column 0 is the text to find and column 1 its replacement, applied row by row in order.
        /// </summary>
        private void StringReplace(ref string source, string[,] rows)
        {
            if (String.IsNullOrEmpty(source))
                return;

            for (int i = 0; i < rows.GetLength(0); i++)
                source = source.Replace(rows[i, 0], rows[i, 1]);
        }
        /// <summary>
        /// Applies the steps in this order: trim, invalid-character removal, configured
        /// replacements, removal of a trailing '·', a cut to 100 by SubStringChinese, then the
        /// parameter formatter.
        /// </summary>
        public void FormatAuthor()
        {
            string colObj = MD.Author.Trim();

            colObj = colObj.RemoveInvalidChar();
            if (colObj != "")
                StringReplace(ref colObj, Engine.StringReplaceForAuthor);

            if (colObj != "")
                colObj = colObj.TrimEnd("·");

            this.MD.Author = colObj.SubStringChinese(100);

            // Exceptions from the formatter are swallowed, so the author keeps its truncated
            // value.
            try
            {
                if (MD.Author != "")
                    MD.Author = Engine.Paramerter.FormatInvalidAuthorString(MD.Author);
            }
            catch
            {

            }

            // An author made only of digits is cleared.
            if (MD.Author.Trim() != "" && MD.Author.IsNumberic())
            { MD.Author = ""; }
        }

        /// <summary>
        /// Example, with no configured replacement: ' ISBN 7-5063-1234-5' cleans to '7506312345'.
        /// The prefix rules turn that into '978' + '750631234', which passes the region checks, so
        /// ISBN12 becomes '978750631234' and ISBN gets the computed check code appended.
        /// </summary>
        public void FormatISBN12()
        {
            string[,] StringRepDefaultRows = new string[,] { { " ", "" },{ "ISBN", "" },{ "\"", "" },{ "'", "" },{ "''", "" },{ ".", "" },
                { "-", "" }, { "－", "" },{ "/r", "" },{ "/n", "" },
                { "０", "0" },  { "１", "1" },  { "２", "2" },  { "３", "3" },  { "４", "4" },  { "５", "5" },  { "６", "6" },  { "７", "7" },
                { "８", "8" },  { "９", "9" },{ "。", "" },{ "\\", "" },{ "/", "" }};
            // Raw text kept for the error message.
            string colObjOri = MD.ISBN12;
            string colObj = MD.ISBN12.ToUpper();

            StringReplace(ref colObj, StringRepDefaultRows);

            if (colObj != "")
                StringReplace(ref colObj, Engine.StringReplaceForISBN);

            colObj = StringUtil.CatchOnlyNumberInString(colObj);

            if (colObj != "" && ISBNAdd7)
                colObj = "7" + colObj;

            // This interim ISBN survives only if ISBN12 ends up shorter than 12; otherwise the
            // check-code step below overwrites it.
            this.MD.ISBN = colObj;

            if (this.MD.ISBN.Length > 13)
                this.MD.ISBN = this.MD.ISBN.Substring(0, 13);
            else if (this.MD.ISBN.Length == 10 || this.MD.ISBN.Length == 9)
            {
                if (this.MD.ISBN.StartsWith("7"))
                    this.MD.ISBN = "978" + this.MD.ISBN;
            }

            if (colObj != "" && colObj.Length > 4 && colObj.Substring(0, 3) == "979")
            {
                colObj = "978" + colObj.Substring(3, colObj.Length - 3);
            }

            if (colObj != "")
            {
                // A value already starting 978 keeps its first 12 digits. A value starting with 7
                // and at least 9 long gets '978' before its first 9 digits. Anything else becomes
                // the marker '非书'.
                if (colObj.Length >= 12 && colObj.Substring(0, 3) == "978")
                    colObj = colObj.Substring(0, 12);
                else if (colObj.Length >= 9 && colObj[0] == '7')
                    colObj = "978" + colObj.Substring(0, 9);
                else
                {
                    colObj = "非书";
                }
            }

            if (colObj != "")
            {
                // MD.ISBN12 still holds the raw input here. A non-ASCII second character (above
                // 127) swaps the marker to '串行列'.
                if (colObj == "非书" && MD.ISBN12.Length > 1)
                {
                    if (MD.ISBN12[1] > 127)
                    {
                        colObj = "串行列";
                    }
                }
                else
                {
                    for (int i = 0; i < colObj.Length; i++)
                        if (!ExtensionMethod.IsNumberChar((byte)colObj[i]))
                        {
                            colObj = "";
                            break;
                        }
                }
            }

            // Only 12-digit values with 7 after 978 pass, and those continuing 788, 779 or 74 are
            // still marked '非书'.
            if (colObj != "" && colObj != "串行列")
                if (colObj.Length < 12 || colObj.Substring(3, 1) != "7" || colObj.Substring(3, 3) == "788" || colObj.Substring(3, 3) == "779" || colObj.Substring(3, 2) == "74")
                    colObj = "非书";

            if (colObj.Length >= 12)
                MD.ISBN12 = colObj.Substring(0, 12);
            else
                MD.ISBN12 = colObj;

            if (MD.ISBN12.Length == 12)
                MD.ISBN = MD.ISBN12 + BookCommonProcess.GetISBNCheckCode(MD.ISBN12);

            // An empty or marker result fails with Code 1.
            if (MD.ISBN12 == "" || MD.ISBN12 == "非书" ||MD.ISBN12 == "串行列")
            {
                Ret.Code = 1; Ret.Message = "ISBN解析异常:" + colObjOri;
            }
        }

        public void FormatPrice()
        {
            string colObjOri = MD.Price;
            string colObj = MD.Price.Replace(",", "").Replace(" ", "").TrimEnd("_");

            // Values ToDecimal reads below 0.01 are blanked, so the next check fails them with
            // Code 1.
            if (ExtensionMethod.ToDecimal(colObj) < 0.01m)
                colObj = "";

            this.MD.Price = colObj;

            if (this.MD.Price.Trim() == "")
            {
                Engine.Ret.Code = 1; Ret.Message = "定价解析异常:" + colObjOri;
            }

            // A price starting 9787 has ISBN form and fails with Code 2.
            if (this.MD.Price.Trim().StartsWith("9787"))
            { Engine.Ret.Code = 2; Ret.Message = "定价解析异常:" + colObjOri; }

            // Returns on any error code, including one set before this call.
            if (Ret.Code > 0)
                return;

            int Pos = MD.Price.IndexOf('.');

            if (Pos > 0)                
            {
                string tval = this.MD.Price.Substring(Pos + 1).Trim();
                // Only three or more decimals are changed. If the 2nd and 3rd are '99', two
                // decimals are kept and 0.01 added: '29.899' gives 29.89 + 0.01. If the 2nd is 0
                // and all later ones are zeros, the price is cut to two decimals, e.g. '25.5000'
                // to '25.50'. Otherwise a non-zero digit from the 3rd on sets Code 2, e.g.
                // '25.123', and '25.120' is left unchanged.
                if (tval.Length > 2)
                {
                    if (tval[1] == '9' && tval[2] == '9')
                        this.MD.Price = (Convert.ToDouble(MD.Price.Substring(0, Pos + 3)) + 0.01).ToString();
                    else if (tval[1] == '0' && tval.Substring(2).TrimEnd('0') == "")
                        this.MD.Price = this.MD.Price.Substring(0, Pos + 3);
                    else for (int i = 2; i < tval.Length; i++)
                        {
                            if (tval[i] != '0')
                            {
                                Ret.Code = 2;
                                Ret.Message = string.Format("定价异常【ISBN:{0}；书名：{1}；定价：{2}】",MD.ISBN12 , MD.Title, MD.Price);
                                break;
                            }
                        }
                }
            }

            // For sale data the list amount is replaced by count times price, e.g. 3 × '25.50'
            // gives '76.50'.
            if (this.MD.SysDataType < OBModel. ModelEnumType.SysDataType.库存)
            {
                if (this.MD.Price != "" && this.MD.SaleNum != "")
                {
                    MD.SaleNumList = (this.MD.SaleNum.ToInt32() * this.MD.Price.ToDecimal()).ToString("F2");
                }
                else
                    this.MD.SaleNumList = "";                
            }
            
        }

        public void FormatPublish()
        {
            // Errors only go to Engine.Logic.Message and leave Ret unchanged.
            try
            {
                // ISBN12 values whose digits after 978 start with one of these prefixes skip the
                // lookup and keep the text publisher.
                string[] PublishISBNMapPrefixS = new string[] { "7100", "7200", "7300", "79", "789", "75445", "781106", "780245", "75374", "75373", "7110", "7111", "7101" };

                string Publish = MD.Publish.Trim();
                string isbnPublishPrefix = "";

                bool lookUpPublisher = true;
                foreach (string prefix in PublishISBNMapPrefixS)
                {
                    if (MD.ISBN12.Length >= prefix.Length + 3 && MD.ISBN12.Substring(3, prefix.Length) == prefix)
                    {
                        lookUpPublisher = false;
                        break;
                    }
                }

                if (lookUpPublisher && MD.ISBN12.Length == 12 && MD.ISBN12[3] == '7')
                {
                    // This digit sets the code length after 978: 0 takes 3 digits, 1-3 take 4, 5-6
                    // take 5 and 8 takes 6; 4, 7 and 9 give no code. For example, '978750631234'
                    // yields '75063'.
                    int publisherFirstDigit = MD.ISBN12[4].ToString().ToInt32();

                    if (publisherFirstDigit == 0)
                        isbnPublishPrefix = MD.ISBN12.Substring(3, 3);
                    else if (publisherFirstDigit >= 1 && publisherFirstDigit <= 3)
                        isbnPublishPrefix = MD.ISBN12.Substring(3, 4);
                    else if (publisherFirstDigit >= 5 && publisherFirstDigit <= 6)
                        isbnPublishPrefix = MD.ISBN12.Substring(3, 5);
                    else if (publisherFirstDigit == 8)
                        isbnPublishPrefix = MD.ISBN12.Substring(3, 6);

                    if (isbnPublishPrefix != "")
                    {
                        DataRow[] rows = Engine.Paramerter.FindPublishISBN(isbnPublishPrefix);
                        if (rows != null && rows.Length > 0)
                        {
                            // The code itself becomes the publisher value when the lookup finds
                            // it.
                            Publish = isbnPublishPrefix;
                        }
                    }
                }

                this.MD.Publish = Publish.SubStringChinese(50);
            }
            catch (Exception ee) { Engine.Logic.Message("Publish:"+ee.Message); }
        }

        public void FormatSaleNum()
        {
            string colObj = MD.SaleNum.Replace(",", "").Trim().Replace(" ","");

            // Sets code 2 without returning, so the decimal rule still runs and the text is
            // stored.
            if (!StringUtil.CheckOnlyNumber(colObj) || string.IsNullOrEmpty(colObj))
            {
                Ret.SetMessage(2, "销量册数异常");
            }
            // '12.00' keeps '12'; '12.5' blanks the count and sets code 4.
            if (colObj.Contains('.'))
            {
                string[] valArr = colObj.Split('.');
                if (valArr[1].ToInt32(0) == 0)
                    colObj = valArr[0];
                else
                {
                    colObj = "";
                    Ret.SetMessage(4, "销售册数为小数，请调整后重新预入库");
                }
            }

            this.MD.SaleNum = colObj;
        }

        public void FormatSaleNumList()
        {
            string colObj = MD.SaleNumList.Replace(",", "");

            // For example, an amount of '1,200' over a count of 48 gives a price of '25.00'; a
            // zero amount or count sets code 2 instead.
            if (IsCalcPrice)//计算定价
            {
                if (colObj.ToDecimal() != 0 && MD.SaleNum.ToInt32(0) != 0)
                {
                    MD.Price = ((colObj.ToDecimal()) / MD.SaleNum.ToInt32()).ToString("F2");
                }
                else
                {
                    Ret.SetMessage(2, "没有码洋或码洋为0不能计算定价");
                }
            }
        }

        /// <summary>
        /// 实售金额
        /// </summary>
        public void FormatSaleNumFact()
        {
            // '￥1,234.5元' becomes '1234.50'; a zero amount is blanked.
            MD.SaleNumFact = MD.SaleNumFact.Replace("，", "").Replace(",", "").Replace("￥", "").Replace("元", "").Replace(" ","");
            if (MD.SaleNumFact.ToDecimal() != 0)
            {
                MD.SaleNumFact = Convert.ToDouble(MD.SaleNumFact).ToString("F2");
            }
            else
            {
                MD.SaleNumFact = "";
            }
        }

        public void FormatStockNum()
        {
            string colObjOri = MD.StockNum;
            string colObj = MD.StockNum.Replace(",", "").Trim().Replace(" ", "");

            if (colObj.Contains('.'))
            {
                string[] valArr = colObj.Split('.');
                if (valArr[1].ToInt32(0) == 0)
                    colObj = valArr[0];
                else
                {
                    colObj = "";
                    Ret.SetMessage(4, "库存册数为小数，请调整后重新预入库");
                }
            }

            // Zero or negative stock fails with code 1 and the raw text.
            if (colObj.ToInt32(0) <= 0)
            {
                Ret.Code = 1; Ret.Message = "库存册数解析异常:" + colObjOri;
            }
            this.MD.StockNum = colObj;
        }

        public void FormatTitle()
        {
            string colObjOri = MD.Title;
            string colObj = MD.Title.Trim();
            if (colObj != "")
                StringReplace(ref colObj, Engine.StringReplaceForTitle);

            colObj = colObj.RemoveInvalidChar();

            // '<<' and '>>' come before '<' and '>', so '<<x>>' becomes '《x》' rather than '《《x》》'.
            string[,] ReplaceRows = new string[,] { { "（", "(" }, { "）", ")" }, { @"\", "/" } ,{"●","-"},
                                                    { "『", "(" }, { "』", ")" }, { "<<", "《" }, { ">>", "》" }, 
                                                    { "<", "《" }, { ">", "》" }, { "【", "(" }, { "】", ")" } };

            StringReplace(ref colObj, ReplaceRows);

            if (colObj != "")
            {
                // One pass halves dash runs, e.g. '----' becomes '--'.
                colObj = colObj.Replace("——", "-");
                colObj = colObj.Replace("--", "-");
            }

            colObj = Engine.Paramerter.FormatInvalidTitleString(colObj);

            this.MD.Title = colObj.SubStringChinese(200);

            if (MD.Title == "")
            {
                Ret.SetMessage(2, "书名为空");
                return;
            }

            if (MD.Title == "非书")
                { Ret.Code = 1; Ret.Message = "书名解析异常:" + colObjOri; }
        }

        public void FormatKind()
        {
            MD.Kind = MD.Kind.SubStringChinese(50);
        }

        public void FormatCip()
        {

        }

        public void Validating()
        {
            try
            {
                //isbn转为标准格式[12+1]
                FormatISBN12();
                if (Ret.Code > 0) return;

                //有码洋优先验证销量册数
                if (this.MD.SysDataType < OBModel. ModelEnumType.SysDataType.库存)
                    FormatSaleNum();
                else 
                    FormatStockNum();
                // The count comes before the price because FormatPrice multiplies it into the list
                // amount.
                if (Ret.Code > 0) return;

                //计算定价
                if (IsCalcPrice)
                    FormatSaleNumList();
                //格式化定价
                FormatPrice();
                if (Ret.Code > 0) return;

                //书名
                FormatTitle();
                if (Ret.Code > 0) return;

                //出版社
                FormatPublish(); if (Ret.Code > 0) return;

                //作者
                FormatAuthor();

                //分类
                FormatKind();

                //实售金额
                FormatSaleNumFact();
            }
            catch (Exception ee)
            {
                Ret.Code = 2; Ret.Message = ee.Message;
            }
        }
        /// <summary>
        /// 清除信息
        /// </summary>
        public void Clear()
        {
            // MD belongs to the engine, so it and Ret must be cleared before the next row is
            // formatted.
            MD.OriISBN = "";
            MD.ISBN12 = "";
            MD.ISBN = "";
            MD.Title = "";
            MD.Price = "";
            MD.Publish = "";
            MD.Kind = "";
            MD.SaleNum = "";
            MD.SaleNumList = "";
            MD.SaleNumFact = "";
            MD.Author = "";
            MD.Country = "";
            MD.SalesRoomBookID = "";
            MD.StockNum = "";
            Ret.Clear();
        }

    }//cls end
}
