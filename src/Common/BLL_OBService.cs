/*
 * Keeps one lazily created BLL_OBService object and uses it to fetch a book's details from a
 * remote crawler service as JSON over HTTP. CreateInstance calls Connect, which builds the object
 * only when none exists. DisConnect calls the object's Dispose and clears the field, so the next
 * CreateInstance builds a fresh one. CrawlerOneBook packs its request into a ToCrawlBook, posts it
 * and turns the reply into a Book. ParseBook can flatten a Book's public properties into a one-row
 * DataTable of strings.
 */
using System;
using System.Data;
using System.Runtime.Serialization;
using CommonLib;
using System.Net.Sockets;
using System.Data.SqlClient;
using System.Reflection;

namespace PELTEZO.Common
{
    /// <summary>
    /// 为三个winform用户端提供服务
    /// </summary>
    public class BLL_OBService
    {
        /// <summary>
        /// The single shared object. Every CreateInstance call returns this same reference until
        /// DisConnect sets it back to null.
        /// </summary>
        static BLL_OBService instance;

        private BLL_OBService()
        {
        }
        /// <summary>
        /// Has an empty body, so the only lasting effect of DisConnect is dropping the reference.
        /// </summary>
        void Dispose()
        {
        }

        public static BLL_OBService CreateInstance()
        {
            Connect();
            return instance;
        }

        public static void Connect()
        {
            if (instance == null)
            {
                instance = new BLL_OBService();                
            }
        }

        public static void DisConnect()
        {
            if (instance != null)
            {
                instance.Dispose();
            }
            instance = null;
        }

        /// <summary>
        /// Delegate type for a message callback. RcvMsg holds one such callback per instance, and a
        /// message arrives as a plain object.
        /// </summary>
        public delegate void ReceiveOBServiceMsg(object msg);

        public ReceiveOBServiceMsg RcvMsg { get; set; }

        #region 图书信息采集

        /// <summary>
        /// 抓取一条图书信息
        /// </summary>
        /// <returns>Book类型</returns>
        public object CrawlerOneBook(string ISBN, double Price, string CrawlerID, out string errMsg)
        {
            errMsg = "";
            try
            {
                // Posts the JSON of tcb to the BookCrawler/CrawlTest path under the OBServiceUrl
                // setting, passing a fixed default to ReadCfgAsString, and deserialises the reply
                // text as a Book. Any failure in the request or the conversion lands in the catch,
                // which returns null and puts the exception message in errMsg.
                HttpHelper httpHelper = new HttpHelper();
                ToCrawlBook tcb = new ToCrawlBook();
                tcb.ISBN = ISBN;
                tcb.Price = Price;
                // CrawlerID is passed through as given. BookID keeps the constructor's 0.
                tcb.CrawlerIDs = CrawlerID;
                return JsonUtil.JsonToObject<Book>(httpHelper.HttpPost(GlbFuncIntf.ReadCfgAsString("OBServiceUrl", "http://192.168.0.123:8087") + "/BookCrawler/CrawlTest", JsonUtil.ObjectToJson(tcb)));               
            }
            catch (Exception ex)
            {
                errMsg = ex.Message;
                return null;
            }
        }

        //解析图书数据
        private DataTable ParseBook(Book book)
        {
            try
            {
                // Adds one string column for each public property of the runtime type, then fills
                // a single row with each property value's ToString.
                DataTable Dt = new DataTable();

                Type t = book.GetType();
                foreach (PropertyInfo pi in t.GetProperties())
                {
                    Dt.Columns.Add(pi.Name, typeof(String));
                }

                DataRow Dr = Dt.NewRow();
                foreach (PropertyInfo pi in t.GetProperties())
                {
                    // A null property value makes ToString throw, and the catch then returns null
                    // for the whole table. Book's constructor sets its string properties to empty
                    // text, and the int BookID always has a value.
                    Dr[pi.Name] = pi.GetValue(book, null).ToString();
                }
                Dt.Rows.Add(Dr);
                return Dt;
            }
            catch
            { 
                return null;
            }            
        }        
        #endregion
    }

    /// <summary>
    /// 图书实体类
    /// 定义采集得到的图书并且网格绑定
    /// </summary>
    [DataContract]
    public class Book
    {
        /// <summary>
        /// Uses reflection to set every string property to an empty string, so a new Book starts
        /// with no null text. BookID stays at 0.
        /// </summary>
        public Book()
        {
            foreach (PropertyInfo pi in this.GetType().GetProperties())
            {
                if (pi.PropertyType==typeof(string))
                {
                    pi.SetValue(this, "", null);
                }
            }
        }

        [DataMember]
        public int BookID { get; set; }
        [DataMember]
        public string ISBN { get; set; }
        [DataMember]
        public string OBTitle { get; set; }
        [DataMember]
        public string Title { get; set; }
        /// <summary>
        /// Price is text here, while the ToCrawlBook request carries it as a double.
        /// </summary>
        [DataMember]
        public string Price { get; set; }
        [DataMember]
        public string Publish { get; set; }
        [DataMember]
        public string Author { get; set; }
        [DataMember]
        public string Translator { get; set; }
        [DataMember]
        public string Dealer { get; set; }
        [DataMember]
        public string Title_E { get; set; }
        [DataMember]
        public string Author_E { get; set; }
        [DataMember]
        public string CIP { get; set; }
        [DataMember]
        public string SeriesTitle { get; set; }
        [DataMember]
        public string PublishDate { get; set; }
        [DataMember]
        public string Pages { get; set; }
        [DataMember]
        public string DeliveryTime { get; set; }
        [DataMember]
        public string BookNum { get; set; }
        [DataMember]
        public string Sheet { get; set; }
        [DataMember]
        public string WordNum { get; set; }
        [DataMember]
        public string Weight { get; set; }
        [DataMember]
        public string Thickness { get; set; }
        [DataMember]
        public string Illustrator { get; set; }
        [DataMember]
        public string BookVersion { get; set; }
        [DataMember]
        public string Editor { get; set; }
        [DataMember]
        public string PrintCase { get; set; }
        [DataMember]
        public string Copyright { get; set; }
        [DataMember]
        public string ThemeWord { get; set; }
        [DataMember]
        public string KindSale { get; set; }
        [DataMember]
        public string Country { get; set; }
        [DataMember]
        public string BookBinding { get; set; }
        [DataMember]
        public string Paper { get; set; }
        [DataMember]
        public string Language { get; set; }
        [DataMember]
        public string BookSize { get; set; }
        [DataMember]
        public string ReaderGroup { get; set; }
        [DataMember]
        public string Abstract { get; set; }
        [DataMember]
        public string Recommendation { get; set; }
        [DataMember]
        public string Catalogue { get; set; }
        [DataMember]
        public string AuthorIntroduction { get; set; }
        [DataMember]
        public string Chapter { get; set; }
        [DataMember]
        public string TranslatorIntroduction { get; set; }
        [DataMember]
        public string PGND { get; set; }
        [DataMember]
        public string JDKind { get; set; }
        [DataMember]
        public string DDKind { get; set; }
        [DataMember]
        public string Writer { get; set; }
        [DataMember]
        public string BookEditor { get; set; }
        [DataMember]
        public string Photographer { get; set; }
        [DataMember]
        public string ChiefEditor { get; set; }
        [DataMember]
        public string Checker { get; set; }
        [DataMember]
        public string Dictate { get; set; }
        [DataMember]
        public string Tidier { get; set; }
        [DataMember]
        public string Rewriter { get; set; }
        [DataMember]
        public string OtherAuthor { get; set; }
        [DataMember]
        public string PlanningEditor { get; set; }
        [DataMember]
        public string ImageUrl { get; set; }
        [DataMember]
        public string OtherImageUrl { get; set; }
        [DataMember]
        public string IllustrationUrl { get; set; }
        [DataMember]
        public string AuthorOtherInfo { get; set; }
    }

    [DataContract]
    public class ToCrawlBook
    {
        /// <summary>
        /// Request payload for CrawlerOneBook. The defaults give empty text and zero numbers, so no
        /// member starts out null.
        /// </summary>
        public ToCrawlBook()
        {
            ISBN = "";
            Price = 0;
            BookID = 0;
            CrawlerIDs = "";
        }
        [DataMember]
        public string ISBN { get; set; }
        [DataMember]
        public int BookID { get; set; }
        [DataMember]
        public double Price { get; set; }
        [DataMember]
        public string CrawlerIDs { get; set; }
    }
}
