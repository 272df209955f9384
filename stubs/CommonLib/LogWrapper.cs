// Stand-in for the maker's CommonLib.LogWrapper: appends time-stamped lines to one log file.
using System;
using System.IO;

namespace CommonLib
{
    public class LogWrapper : IDisposable
    {
        private readonly string mFile;
        private readonly object mLock = new object();

        public LogWrapper(string file)
        {
            mFile = file;
        }

        public void LogInfo(string message)
        {
            lock (mLock)
            {
                File.AppendAllText(mFile, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + message + Environment.NewLine);
            }
        }

        public void Dispose()
        {
        }
    }
}
