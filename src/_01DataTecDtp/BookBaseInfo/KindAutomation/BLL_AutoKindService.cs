/*
 * Fills a DrateTor with descriptive fields read from the data layer, sends those fields as JSON to
 * one of two HTTP classification services, and returns the suggested kind in an AutoKindResult.
 * GetBookDetail is meant to run first. TryAutoKindBook reads the Title, Abstract, Catalogue and
 * other text fields that GetBookDetail copies in, and returns false for the null that
 * GetBookDetail yields on any exception. The three nested DataContract classes define the message
 * shapes. JsonBook's member names are the JSON keys sent to the first service, JsonBook2's are the
 * keys sent to the second, and ServiceKindResult reads the code-and-data reply of both.
 */
using System;
using System.Text;
using System.Data;
using System.Runtime.Serialization;
namespace PELTEZO._01DataTecDtp.BookBaseInfo.KindAutomation
{
    public class BLL_AutoKindService : BLL_OB<OBModel._01DataTecDtp.BookBaseInfo.KindAutomaiton.MD_KindAutomation, OBDAL._01DataTecDtp.BookBaseInfo.KindAutomation.DAL_KindAutomation>
    {
        public DrateTor GetBookDetail(DrateTor book) 
        {
            try
            {
                // MD carries the BookID and CmdType 21 into GetDataTable.
                MD.BookID = book.BookID;
                MD.CmdType = 21;
                DataTable dt = GetDataTable(MD);
                // With zero rows the caller's book comes back unchanged; with several rows only
                // the first is copied.
                if (dt.Rows.Count > 0)
                {
                    #region . 服务book属性映射 .

                    // Each cell goes through ToString, so a DBNull value becomes an empty string.
                    // A missing column throws, which lands in the catch and returns null.
                    book.ISBN = dt.Rows[0]["ISBN"].ToString();
                    book.Title = dt.Rows[0]["Title"].ToString();
                    book.SeriesTitle = dt.Rows[0]["SeriesTitle"].ToString();
                    book.ThemeWord = dt.Rows[0]["ThemeWord"].ToString();
                    book.Abstract = dt.Rows[0]["Abstract"].ToString();
                    book.PublishName = dt.Rows[0]["PublishName"].ToString();
                    book.Recommendation = dt.Rows[0]["Recommendation"].ToString();
                    book.KindSale = dt.Rows[0]["KindSale"].ToString();
                    book.Catalogue = dt.Rows[0]["Catalogue"].ToString();
                    book.BookEditor = dt.Rows[0]["BookEditor"].ToString();
                    book.Writer = dt.Rows[0]["Writer"].ToString();
                    book.ReaderGroup = dt.Rows[0]["ReaderGroup"].ToString();
                    #endregion
                }

                // The instance passed in is returned after being modified in place; it is not a
                // copy.
                return book;
            }
            catch
            {
                // Any failure, including a null book whose BookID read throws, yields null, and
                // TryAutoKindBook treats that as no result.
                return null;
            }
        }

        [DataContract]
        class JsonBook
        {
            /// <summary>
            /// Every member starts as an empty string, so no member is null when the object is
            /// serialized.
            /// </summary>
            public JsonBook()
            {
                书名 = "";
                丛书名 = "";
                建议上架类别 = "";
                读者群体 = "";
                主题词 = "";
                出版社推荐语 = "";
                内容简介 = "";
                目录 = "";
                著者 = "";
                编者 = "";
                出版社名称 = "";
                CIP分类 = "";
                新书客户名称 = "";
            }
            [DataMember]
            public string 书名 { set; get; }
            [DataMember]
            public string 丛书名 { set; get; }
            [DataMember]
            public string 建议上架类别 { set; get; }
            [DataMember]
            public string 读者群体 { set; get; }
            [DataMember]
            public string 主题词 { set; get; }
            [DataMember]
            public string 出版社推荐语 { set; get; }
            [DataMember]
            public string 内容简介 { set; get; }
            [DataMember]
            public string 目录 { set; get; }
            [DataMember]
            public string 著者 { set; get; }
            [DataMember]
            public string 编者 { set; get; }
            [DataMember]
            public string 出版社名称 { set; get; }
            [DataMember]
            public string CIP分类 { set; get; }
            [DataMember]
            public string 新书客户名称 { set; get; }
        }

        [DataContract]
        class JsonBook2
        {
            /// <summary>
            /// TryAutoKindBook_hyq never sets BookID or Kind, so every request it sends carries 0
            /// and "" for them.
            /// </summary>
            public JsonBook2()
            {
                BookID = 0;
                ISBN12 = "";
                Kind = "";
                Title = "";
                SeriesTitle = "";
                CIP = "";
                Author = "";
                KindSale = "";
            }
            [DataMember]
            public int? BookID { set; get; }
            [DataMember]
            public string Kind { set; get; }
            [DataMember]
            public string Title { set; get; }
            [DataMember]
            public string SeriesTitle { set; get; }
            [DataMember]
            public string CIP { set; get; }
            [DataMember]
            public string Author { set; get; }
            [DataMember]
            public string KindSale { set; get; }
            [DataMember]
            public string ISBN12 { set; get; }
        }

        [DataContract]
        class ServiceKindResult
        {
            [DataMember]
            public int code { set; get; }
            [DataMember]
            public string data { set; get; }
        }

        /// <summary>
        /// Returns true only when the reply parses and its code is 0. On every false return, result
        /// is a fresh AutoKindResult with Kind2 empty and AutoKindTypeID 0.
        /// </summary>
        public bool TryAutoKindBook(DrateTor book, out AutoKindResult result)
        {
            result = new AutoKindResult();
            if (book == null)
                return false;
            // Null or empty book fields are sent as ""; CIP分类 and 新书客户名称 are not set here and keep
            // the constructor's empty value.
            string strJson = CommonLib.JsonUtil.ObjectToJson(new JsonBook() { 书名 = string.IsNullOrEmpty(book.Title) ? "" : book.Title, 丛书名 = string.IsNullOrEmpty(book.SeriesTitle) ? "" : book.SeriesTitle, 主题词 = string.IsNullOrEmpty(book.ThemeWord) ? "" : book.ThemeWord, 内容简介 = string.IsNullOrEmpty(book.Abstract) ? "" : book.Abstract, 出版社名称 = string.IsNullOrEmpty(book.PublishName) ? "" : book.PublishName, 出版社推荐语 = string.IsNullOrEmpty(book.Recommendation) ? "" : book.Recommendation, 建议上架类别 = string.IsNullOrEmpty(book.KindSale) ? "" : book.KindSale, 目录 = string.IsNullOrEmpty(book.Catalogue) ? "" : book.Catalogue, 编者 = string.IsNullOrEmpty(book.BookEditor) ? "" : book.BookEditor, 著者 = string.IsNullOrEmpty(book.Writer) ? "" : book.Writer, 读者群体 = string.IsNullOrEmpty(book.ReaderGroup) ? "" : book.ReaderGroup });

            CommonLib.HttpHelper hp = new CommonLib.HttpHelper();
            // The URL comes from the KindPredictedUrl setting, with a built-in fallback. This call
            // sits outside the try, so any exception it throws is not caught here.
            string postResult = hp.Post(CommonLib.GlbFuncIntf.ReadCfgAsString("KindPredictedUrl", "http://203.0.113.69:8089/bookclassify/kindpredicted/book"), strJson, "", Encoding.UTF8, false);
            try
            {
                // A reply that fails to parse drops into the empty catch, and the method returns
                // false.
                ServiceKindResult Svr = CommonLib.JsonUtil.JsonToObject<ServiceKindResult>(postResult);
                if (Svr.code == 0)
                {
                    result.AutoKindTypeID = Convert.ToInt32(AutoKindTypeEnum.机器分类);
                    result.Kind2 = Svr.data;
                    return true;
                }
            }
            catch
            { }
            return false;
        }

        /// <summary>
        /// Returns true only for reply code 1. Code 2 still fills AutoKindTypeID and Kind2 but
        /// returns false, so callers may need to read result even on failure. Any other code clears
        /// Kind2.
        /// </summary>
        public bool TryAutoKindBook_hyq(DrateTor book, out  AutoKindResult result)
        {
            result = new AutoKindResult();
            if (book == null)
                return false;
            // ISBN is passed as is, while the other fields turn null into "".
            string strJson = CommonLib.JsonUtil.ObjectToJson(new JsonBook2() {ISBN12 = book.ISBN, Title = string.IsNullOrEmpty(book.Title) ? "" : book.Title, SeriesTitle = string.IsNullOrEmpty(book.SeriesTitle) ? "" : book.SeriesTitle, KindSale = string.IsNullOrEmpty(book.KindSale) ? "" : book.KindSale, CIP = string.IsNullOrEmpty(book.CIP) ? "" : book.CIP, Author = string.IsNullOrEmpty(book.Author) ? "" : book.Author });

            CommonLib.HttpHelper hp = new CommonLib.HttpHelper();
            try
            {
                // Here the HTTP call is inside the try, so a transport failure also ends in return
                // false.
                string postResult = hp.HttpPost(CommonLib.GlbFuncIntf.ReadCfgAsString("TryKindUrl", "http://203.0.113.123:8087/KindApi/BookKind/TryKind"), strJson);
                ServiceKindResult Svr = CommonLib.JsonUtil.JsonToObject<ServiceKindResult>(postResult);
                result.Kind2 = Svr.data;     //不管是否推荐，推荐结果是什么，都要返回到界面
                if (Svr.code == 1)         
                {
                    result.AutoKindTypeID = Convert.ToInt32(AutoKindTypeEnum.智能分类);
                    return true;
                }
                else if (Svr.code == 2)
                {
                    result.AutoKindTypeID = Convert.ToInt32(AutoKindTypeEnum.智能分类推荐);
                    return false;
                }
                else
                result.Kind2 = "";
            }
            catch
            { }
            return false;
        }
    }
}
