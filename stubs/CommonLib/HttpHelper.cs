// Stand-in for the maker's CommonLib.HttpHelper, over HttpWebRequest.
using System.IO;
using System.Net;
using System.Text;

namespace CommonLib
{
    public class HttpHelper
    {
        /// <summary>GET of a URL, with an optional cookie header; the body decoded with the encoding.</summary>
        public string Get(string url, string cookie, Encoding encoding)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "GET";
            if (!string.IsNullOrEmpty(cookie))
                request.Headers[HttpRequestHeader.Cookie] = cookie;
            using (WebResponse response = request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), encoding))
            {
                return reader.ReadToEnd();
            }
        }

        /// <summary>POST of a JSON body (UTF-8); the answer's body.</summary>
        public string HttpPost(string url, string body)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";
            request.ContentType = "application/json; charset=utf-8";
            byte[] data = Encoding.UTF8.GetBytes(body);
            using (Stream stream = request.GetRequestStream())
                stream.Write(data, 0, data.Length);
            using (WebResponse response = request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                return reader.ReadToEnd();
        }
    }
}
