// Stand-in for the remote HTTP services the BLL calls (FTP-account service, image classification, the
// image servers' show addresses, author-credit parsing, kind prediction, same-name author analysis, the
// book crawler): one HttpListener on 127.0.0.1 serving their paths. Where the work is plain it is done for
// real on this machine; each path's handler is registered in Routes, and a path of none is read as a file
// under the FTP root.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using CommonLib.BookAuthorRoleParser;
using Newtonsoft.Json.Linq;

namespace HttpStandIn
{
    public partial class Server : IDisposable
    {
        private readonly HttpListener mListener = new HttpListener();
        /// <summary>The folder the tests' FTP server serves.</summary>
        public string FtpRoot { get; private set; }
        public string Url { get; private set; }
        /// <summary>The author-credit service's rules: its host fills them, as the service's own database would.</summary>
        public BookAuthorRoleParser AuthorParser { get; set; } = new BookAuthorRoleParser();

        /// <summary>A handler gets the query and the body and gives the answer, serialised as JSON.</summary>
        private readonly Dictionary<string, Func<NameValueCollection, string, object>> Routes =
            new Dictionary<string, Func<NameValueCollection, string, object>>(StringComparer.OrdinalIgnoreCase);

        public Server(int port, string ftpRoot)
        {
            FtpRoot = ftpRoot;
            Url = "http://127.0.0.1:" + port;
            // the FTP-account service: Code 1 where the folder name is free (its only caller, BLL_CreateFTPAccount.Create, reads 0 as "exists")
            Routes["/Ftp/CheckFolder"] = (q, body) => new { Code = Directory.Exists(Path.Combine(FtpRoot, q["folderName"] ?? "")) ? 0 : 1 };
            // a "传吧" account: its folder under the FTP root, and its entry in the FTP server's user file (UserFile); WriteIniInfo's
            // request carries the account's encrypted password only, which the entry takes as its password
            Routes["/Ftp/CreateFolder"] = (q, body) => new { Code = Directory.CreateDirectory(Path.Combine(FtpRoot, Field(body, "FtpFolderName"))).Exists ? 1 : 0 };
            Routes["/Ftp/WriteIniInfo"] = (q, body) => WriteUser(Field(body, "FtpAccount"), Field(body, "EncryptPassword"), Field(body, "FtpFolderName"));
            Routes["/Ftp/CreateT8FTPAccount"] = (q, body) =>
            {
                Directory.CreateDirectory(Path.Combine(FtpRoot, Field(body, "FtpFolderName")));
                return WriteUser(Field(body, "FtpAccount"), Field(body, "FtpPassword"), Field(body, "FtpFolderName"));
            };
            Routes["/Ftp/DeleteT8Account"] = (q, body) => WriteUser(Field(body, "FtpAccount"), null, null);
            // the image-classification service: its model cannot be rebuilt, so every image gets the plain kind code 0
            Routes["/bookimage-analyse"] = (q, body) =>
                new { code = 1, message = "", data = string.Join(",", ((string)JObject.Parse(body)["imageString"]).Split(',').Select(x => "0")) };
            // The book crawler reads the web, which this machine has not: the book is built from the request alone.
            Routes["/BookCrawler/CrawlTest"] = (q, body) =>
            {
                var tcb = Newtonsoft.Json.Linq.JObject.Parse(body);
                return new { BookID = (int)tcb["BookID"], ISBN = (string)tcb["ISBN"], Price = (string)tcb["Price"] };
            };
            // the author-credit service parses with CommonLib's parser and its rules
            Routes["/Author/TryParseAuthor/TryParse"] = (q, body) =>
            {
                JObject request = JObject.Parse(body);
                AuthorParser.BookTitle = (string)request["Title"] ?? "";
                Dictionary<AuthorRole, string> roles = AuthorParser.ParseAllRoleValue((string)request["OriAuthor"]);
                JObject answer = new JObject { ["ContainRoleKeyWord"] = AuthorParser.ContainRoleKeyWord, ["OriAuthor"] = roles[AuthorRole.unkown] };
                foreach (string role in new[] { "Writer", "BookEditor", "ChiefEditor", "Checker", "Photographer", "Tidier", "Dictate", "Rewriter", "Translator", "Illustrator", "OtherAuthor" })
                    answer[role] = roles[(AuthorRole)Enum.Parse(typeof(AuthorRole), role)];
                return answer.ToString();
            };
            Routes["/Author/TryParseAuthor/Format"] = (q, body) => JsonConvert.SerializeObject(AuthorParser.FormatAuthorInfo(JsonConvert.DeserializeObject<string>(body)));
            // The kind-prediction models cannot be rebuilt: they answer plainly with the kind the book's own data suggests.
            Routes["/bookclassify/kindpredicted/book"] = (q, body) =>
            {
                string kind = (string)JObject.Parse(body)["建议上架类别"];
                return new { code = string.IsNullOrEmpty(kind) ? 1 : 0, data = kind };
            };
            Routes["/KindApi/BookKind/TryKind"] = (q, body) =>
            {
                string kind = (string)JObject.Parse(body)["KindSale"];
                return new { code = string.IsNullOrEmpty(kind) ? 0 : 1, data = kind };
            };
            // The same-name author analysis has a model that cannot be rebuilt: each author ID sent is taken for one person.
            Routes["/author/analyse"] = (q, body) => new { code = 1, message = "", data = JObject.Parse(body)["books"].Select(b => new
                { distinctCode = "P" + (int)b["authorId"], bookId = (int)b["bookId"], authorId = (int)b["authorId"], similarBooks = "" }) };
            mListener.Prefixes.Add(Url + "/");
            mListener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private void Serve()
        {
            while (mListener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = mListener.GetContext(); }
                catch (HttpListenerException) { return; }
                catch (ObjectDisposedException) { return; }
                string body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
                Func<NameValueCollection, string, object> handler;
                byte[] answer;
                if (Routes.TryGetValue(ctx.Request.Url.AbsolutePath.TrimEnd('/'), out handler))
                {
                    object result = handler(ctx.Request.QueryString, body);
                    answer = result as byte[] ?? Encoding.UTF8.GetBytes(result as string ?? JsonConvert.SerializeObject(result));
                }
                else if (File.Exists(Path.Combine(FtpRoot, ctx.Request.Url.LocalPath.TrimStart('/'))))
                {
                    // the image servers' show addresses: plain reads of the files under the FTP root
                    answer = File.ReadAllBytes(Path.Combine(FtpRoot, ctx.Request.Url.LocalPath.TrimStart('/')));
                }
                else
                {
                    ctx.Response.StatusCode = 404;
                    answer = new byte[0];
                }
                ctx.Response.OutputStream.Write(answer, 0, answer.Length);
                ctx.Response.Close();
            }
        }

        /// <summary>The FTP server's user file, in the Serv-U form: "[Domain1]" with a line UserN=account|1|0 for each account, and a
        /// section "[USER=account|1]" with Password, HomeDir and Access1. tests/PELTEZO.Tests/ftpserver.py reads it at each login.</summary>
        public const string UserFile = "ServUDaemon.ini";

        private static string Field(string json, string name)
        {
            return (string)JObject.Parse(json)[name] ?? "";
        }

        /// <summary>Writes the account's entry into the user file (with a password), or takes it out (without one); {Code: 1}.</summary>
        private object WriteUser(string account, string password, string folder)
        {
            lock (Routes)
            {
                string file = Path.Combine(FtpRoot, UserFile);
                List<string> users = new List<string>(), rest = new List<string>();
                bool inDomain = false, inUser = false;
                foreach (string line in File.Exists(file) ? File.ReadAllLines(file) : new string[0])
                {
                    if (line.StartsWith("["))
                    {
                        inDomain = line == "[Domain1]";
                        inUser = line == "[USER=" + account + "|1]";
                    }
                    if (inDomain && line.StartsWith("User") && !line.Substring(line.IndexOf('=') + 1).StartsWith(account + "|"))
                        users.Add(line.Substring(line.IndexOf('=') + 1));
                    else if (!inDomain && !inUser)
                        rest.Add(line);
                }
                if (password != null)
                {
                    string home = Path.Combine(FtpRoot, folder);
                    users.Add(account + "|1|0");
                    rest.AddRange(new[] { "[USER=" + account + "|1]", "Password=" + password, "HomeDir=" + home, "Access1=" + home + "|RWAMLP" });
                }
                File.WriteAllLines(file, new[] { "[Domain1]" }.Concat(users.Select((u, i) => "User" + (i + 1) + "=" + u)).Concat(rest));
                return new { Code = 1 };
            }
        }

        public void Dispose()
        {
            mListener.Close();
        }

        /// <summary>Runs the stand-in: HttpStandIn.exe &lt;port&gt; &lt;ftp root folder&gt;.</summary>
        public static void Main(string[] args)
        {
            using (new Server(int.Parse(args[0]), args[1]))
            {
                Console.WriteLine("listening on 127.0.0.1:" + args[0]);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
