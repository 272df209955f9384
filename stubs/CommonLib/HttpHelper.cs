// Stand-in for the maker's CommonLib.HttpHelper, over HttpWebRequest.
using System.Drawing;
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

        /// <summary>A call of a JSON API with the method ("post", "get"…) and, where there is one, the JSON body (UTF-8); the answer's body.</summary>
        public static string HttpApi(string url, string json, string method)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = method.ToUpperInvariant();
            request.ContentType = "application/json; charset=utf-8";
            if (!string.IsNullOrEmpty(json))
            {
                byte[] body = Encoding.UTF8.GetBytes(json);
                using (Stream stream = request.GetRequestStream())
                    stream.Write(body, 0, body.Length);
            }
            using (WebResponse response = request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }

        /// <summary>POST of a JSON body (UTF-8); the answer's body.</summary>
        public string HttpPost(string url, string data)
        {
            return Post(url, data, null, Encoding.UTF8, false);
        }

        /// <summary>POST of the data, with an optional cookie header, as JSON or as a form; the answer's body decoded with the encoding.</summary>
        public string Post(string url, string data, string cookie, Encoding encoding, bool isForm)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";
            request.ContentType = (isForm ? "application/x-www-form-urlencoded" : "application/json") + "; charset=" + encoding.WebName;
            if (!string.IsNullOrEmpty(cookie))
                request.Headers[HttpRequestHeader.Cookie] = cookie;
            byte[] body = encoding.GetBytes(data ?? "");
            request.ContentLength = body.Length;
            using (Stream stream = request.GetRequestStream())
                stream.Write(body, 0, body.Length);
            using (WebResponse response = request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), encoding))
            {
                return reader.ReadToEnd();
            }
        }

        /// <summary>The image at the URL.</summary>
        public Image DownloadImage(string url)
        {
            using (WebClient client = new WebClient())
                return Image.FromStream(new MemoryStream(client.DownloadData(url)));
        }

        /// <summary>Saves the image at the URL to the file.</summary>
        public void DownloadImage(string url, string fileName)
        {
            using (WebClient client = new WebClient())
                client.DownloadFile(url, fileName);
        }
    }
}
