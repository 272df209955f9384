// Plain stand-in for the maker's CommonApi.Net: the Windows credential store and network-drive
// mapping, which this machine has not. Credentials are kept for the process; a connection
// succeeds where its folder exists.
using System;
using System.Collections.Generic;
using System.IO;

namespace CommonApi.Net
{
    public enum CRED_TYPE { CRED_TYPE_GENERIC = 1, CRED_TYPE_DOMAIN_PASSWORD = 2 }

    public enum CRED_PERSIST { CRED_PERSIST_SESSION = 1, CRED_PERSIST_LOCAL_MACHINE = 2, CRED_PERSIST_ENTERPRISE = 3 }

    public static class CredentialsManager
    {
        private static readonly Dictionary<string, string[]> mCreds = new Dictionary<string, string[]>();

        public static void WriteCred(string target, string user, string password, CRED_TYPE type, CRED_PERSIST persist)
        {
            lock (mCreds) mCreds[type + target] = new[] { user, password };
        }

        public static bool WReadCred(string target, CRED_TYPE type, int flags, out IntPtr cred)
        {
            cred = IntPtr.Zero;
            lock (mCreds) return mCreds.ContainsKey(type + target);
        }

        public static void DeleteCred(string target, CRED_TYPE type, int flags)
        {
            lock (mCreds) mCreds.Remove(type + target);
        }
    }

    public static class NetApi
    {
        /// <summary>0 where the remote folder (a UNC path, read as a local one) exists, else 67 (the network name cannot be found).</summary>
        public static uint NetAddConntection(string remoteDir, string localDrive, string user, string password)
        {
            return Directory.Exists(remoteDir.Replace('\\', '/')) ? 0u : 67u;
        }

        public static bool NetDisConnection(string localDrive)
        {
            return true;
        }
    }
}
