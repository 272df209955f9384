// Stand-in for the maker's CommonLib.OBThread: the program's named worker threads. Written from its callers.
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace CommonLib
{
    public static class OBThread
    {
        private static readonly Dictionary<string, Thread> mThreads = new Dictionary<string, Thread>();

        /// <summary>Starts the body on a background thread under the name; false, and nothing started, where a thread of that name still runs.</summary>
        public static bool RegisterThread(string name, ThreadStart body)
        {
            lock (mThreads)
            {
                Thread running;
                if (mThreads.TryGetValue(name, out running) && running.IsAlive)
                    return false;
                Thread thread = new Thread(body) { IsBackground = true, Name = name };
                mThreads[name] = thread;
                thread.Start();
                return true;
            }
        }

        /// <summary>Takes the calling thread off the list.</summary>
        public static void UnRegisterThread()
        {
            lock (mThreads)
                foreach (string name in mThreads.Where(p => p.Value == Thread.CurrentThread).Select(p => p.Key).ToList())
                    mThreads.Remove(name);
        }

        /// <summary>Takes the thread of the name off the list, so that the name can be started again.</summary>
        public static void UnRegisterThread(string name)
        {
            lock (mThreads)
                mThreads.Remove(name);
        }
    }
}
