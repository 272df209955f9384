/*
 * Starts one Python FTP server on a fresh temporary folder and one HttpStandIn server over the
 * same folder, then stores the HTTP server's address in the FtpApiUrl setting. All of this runs in
 * the static constructor, so the first use of any member of Servers does the startup. Tests reach
 * the servers through Ftp, FtpRoot and Http.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace PELTEZO.Tests
{
    /// <summary>
    /// The servers of the tests, started once: the FTP server (python3-pyftpdlib) on a folder, and the
    /// HTTP stand-in of stubs/, whose address the setting FtpApiUrl names.
    /// </summary>
    public static class Servers
    {
        /// <summary>
        /// The GUID suffix keeps this run's FTP folder apart from other folders in the shared temp
        /// directory.
        /// </summary>
        public static readonly string FtpRoot = Path.Combine(Path.GetTempPath(), "ob_ftp_" + Guid.NewGuid().ToString("N"));
        public static readonly string Ftp;
        public static readonly HttpStandIn.Server Http;

        static Servers()
        {
            Directory.CreateDirectory(FtpRoot);
            int port = FreePort();
            Process ftp = Process.Start(new ProcessStartInfo("/usr/bin/python3",
                "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ftpserver.py") + "\" " + port + " \"" + FtpRoot + "\"") { UseShellExecute = false });
            // Kills the Python process when the test domain unloads; any error from Kill is
            // swallowed, for example when the process has already exited.
            AppDomain.CurrentDomain.DomainUnload += (s, e) => { try { ftp.Kill(); } catch { } };
            // Polls up to 100 times, 100 ms apart (about ten seconds), until the port accepts a
            // connection; after that the constructor goes on either way.
            for (int i = 0; i < 100 && !Listening(port); i++)
                Thread.Sleep(100);
            Ftp = "ftp://127.0.0.1:" + port;
            Http = new HttpStandIn.Server(FreePort(), FtpRoot);
            CommonLib.GlbFuncIntf.WriteCfgByString("FtpApiUrl", Http.Url);
        }

        private static int FreePort()
        {
            // Binding to port 0 makes the system choose an unused loopback port, which is read
            // back and released for the server to take.
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        private static bool Listening(int port)
        {
            // A successful connect means something is listening; a refused connect raises
            // SocketException, which reads as not yet.
            try { using (new TcpClient("127.0.0.1", port)) return true; }
            catch (SocketException) { return false; }
        }
    }
}
