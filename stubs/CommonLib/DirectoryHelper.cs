// Plain stand-in for the maker's CommonLib.DirectoryHelper: the logon to a Windows share for as long as it lives. The
// share's path comes from a setting and is a local folder here, which needs no logon.
using System;

namespace CommonLib
{
    public class DirectoryHelper : IDisposable
    {
        public DirectoryHelper(string path, string user, string password)
        {
        }

        public void Dispose()
        {
        }
    }
}
