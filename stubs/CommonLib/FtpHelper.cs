// Stand-in for the maker's CommonLib.FtpHelper: FTP on one folder URL, over FtpWebRequest.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;

namespace CommonLib
{
    public class FtpHelper : IDisposable
    {
        private readonly string mBaseUri;
        private readonly NetworkCredential mCredential;

        public FtpHelper(string baseUri, string user, string password)
        {
            mBaseUri = baseUri.TrimEnd('/') + "/";
            mCredential = new NetworkCredential(user, password);
        }

        private FtpWebRequest Request(string name, string method)
        {
            FtpWebRequest request = (FtpWebRequest)WebRequest.Create(mBaseUri + name);
            request.Credentials = mCredential;
            request.Method = method;
            request.UseBinary = true;
            request.KeepAlive = false;
            return request;
        }

        private string Call(string name, string method)
        {
            using (FtpWebResponse response = (FtpWebResponse)Request(name, method).GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream()))
            {
                return reader.ReadToEnd();
            }
        }

        public void Upload(string localFile, string remoteName)
        {
            FtpWebRequest request = Request(remoteName, WebRequestMethods.Ftp.UploadFile);
            using (FileStream source = File.OpenRead(localFile))
            using (Stream target = request.GetRequestStream())
            {
                source.CopyTo(target);
            }
            request.GetResponse().Close();
        }

        public void Download(string localDir, string remoteName, string localName)
        {
            using (WebResponse response = Request(remoteName, WebRequestMethods.Ftp.DownloadFile).GetResponse())
            using (Stream source = response.GetResponseStream())
            using (FileStream target = File.Create(Path.Combine(localDir, localName)))
            {
                source.CopyTo(target);
            }
        }

        public void DeleteFile(string remoteName)
        {
            Call(remoteName, WebRequestMethods.Ftp.DeleteFile);
        }

        public bool CreateDirectory(string name)
        {
            Call(name, WebRequestMethods.Ftp.MakeDirectory);
            return true;
        }

        public bool IsFileExist(string remoteName)
        {
            return GetFileList().Contains(remoteName);
        }

        public List<string> GetDirectoryList()
        {
            return List(true);
        }

        public List<string> GetFileList()
        {
            return List(false);
        }

        /// <summary>Names in the folder from the long listing: folders (lines starting with d) or files.</summary>
        private List<string> List(bool directories)
        {
            List<string> names = new List<string>();
            foreach (string line in Call("", WebRequestMethods.Ftp.ListDirectoryDetails).Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = line.Split(new[] { ' ' }, 9, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length == 9 && (line[0] == 'd') == directories)
                    names.Add(parts[8]);
            }
            return names;
        }

        public void Dispose()
        {
        }
    }
}
