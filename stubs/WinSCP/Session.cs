// Stand-in for WinSCP's .NET assembly (WinSCPnet): only the members CLS_FTP calls, done over the
// framework's FtpWebRequest (FTP in passive mode, explicit TLS when FtpSecure.Explicit).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography;

namespace WinSCP
{
    public enum Protocol { Ftp }
    public enum FtpMode { Passive, Active }
    public enum FtpSecure { None, Explicit }
    public enum TransferMode { Binary, Ascii }

    public class SessionOptions
    {
        public Protocol Protocol { get; set; }
        public string HostName { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public int PortNumber { get; set; }
        public FtpMode FtpMode { get; set; }
        public FtpSecure FtpSecure { get; set; }
        public string TlsHostCertificateFingerprint { get; set; }
        /// <summary>
        /// TlsClientCertificatePath is never read in this stub, so no client certificate is sent,
        /// unlike WinSCP.
        /// </summary>
        public string TlsClientCertificatePath { get; set; }
        /// <summary>
        /// Only MinTlsVersion "12" is read from these settings, and it changes the process-wide
        /// ServicePointManager protocol; other raw settings do nothing here, unlike WinSCP, which
        /// applies them to the session.
        /// </summary>
        internal Dictionary<string, string> RawSettings = new Dictionary<string, string>();
        public void AddRawSettings(string setting, string value) { RawSettings[setting] = value; }
    }

    public class TransferOptions
    {
        public TransferMode TransferMode { get; set; }
    }

    public class TransferEventArgs
    {
        public string FileName { get; internal set; }
        internal Exception Error;
    }

    public class TransferOperationResult
    {
        public List<TransferEventArgs> Transfers { get; } = new List<TransferEventArgs>();

        /// <summary>Lanza el primer error de transferencia.</summary>
        public void Check()
        {
            TransferEventArgs t = Transfers.FirstOrDefault(x => x.Error != null);
            if (t != null) throw new Exception(string.Format("Error al transferir {0}: {1}", t.FileName, t.Error.Message), t.Error);
        }
    }

    public class Session : IDisposable
    {
        SessionOptions Options;

        /// <summary>Inicia sesión en el servidor (PWD), así un usuario o contraseña errónea lanza excepción.</summary>
        public void Open(SessionOptions sessionOptions)
        {
            Options = sessionOptions;
            if (Options.FtpSecure == FtpSecure.Explicit)
            {
                if (Options.RawSettings.TryGetValue("MinTlsVersion", out string v) && v == "12")
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                // El certificado del servidor se acepta si es válido o si su huella coincide.
                string fp = Clean(Options.TlsHostCertificateFingerprint);
                ServicePointManager.ServerCertificateValidationCallback = (s, cert, chain, errors) =>
                    errors == SslPolicyErrors.None || (cert != null && fp != "" &&
                    (fp == Clean(cert.GetCertHashString()) || fp == Clean(BitConverter.ToString(SHA256.Create().ComputeHash(cert.GetRawCertData())))));
            }
            Run("/", WebRequestMethods.Ftp.PrintWorkingDirectory, null);
        }

        /// <summary>true si la ruta remota es un archivo (MDTM) o una carpeta (listado).</summary>
        public bool FileExists(string path)
        {
            try { Run(path.TrimEnd('/'), WebRequestMethods.Ftp.GetDateTimestamp, null); return true; }
            catch (WebException) { }
            try { Run(path.TrimEnd('/') + "/", WebRequestMethods.Ftp.ListDirectory, null); return true; }
            catch (WebException) { return false; }
        }

        public void CreateDirectory(string path)
        {
            Run(path.TrimEnd('/'), WebRequestMethods.Ftp.MakeDirectory, null);
        }

        /// <summary>
        /// Uploads one local file to exactly remotePath; WinSCP also accepts wildcard masks and a
        /// remote path ending in '/' as the target folder, which this stub does not.
        /// </summary>
        public TransferOperationResult PutFiles(string localPath, string remotePath, bool remove, TransferOptions options)
        {
            TransferOperationResult result = new TransferOperationResult();
            TransferEventArgs t = new TransferEventArgs() { FileName = localPath };
            try
            {
                Run(remotePath, WebRequestMethods.Ftp.UploadFile, options, localPath);
                if (remove) File.Delete(localPath);
            }
            catch (Exception ex) { t.Error = ex; }
            result.Transfers.Add(t);
            return result;
        }

        public void Close() { Options = null; }

        public void Dispose() { Close(); }

        void Run(string path, string method, TransferOptions options, string upload = null)
        {
            if (Options == null) throw new InvalidOperationException("La sesión no está abierta");
            FtpWebRequest req = (FtpWebRequest)WebRequest.Create(new Uri(string.Format("ftp://{0}:{1}/{2}", Options.HostName,
                Options.PortNumber > 0 ? Options.PortNumber : 21, path.TrimStart('/'))));
            req.Method = method;
            req.Credentials = new NetworkCredential(Options.UserName, Options.Password);
            req.UsePassive = Options.FtpMode == FtpMode.Passive;
            req.EnableSsl = Options.FtpSecure == FtpSecure.Explicit;
            req.UseBinary = options == null || options.TransferMode == TransferMode.Binary;
            // Every call opens its own connection and logs in again, whereas a WinSCP session
            // keeps one connection open.
            req.KeepAlive = false;
            if (upload != null)
                using (Stream s = req.GetRequestStream())
                using (FileStream f = File.OpenRead(upload))
                    f.CopyTo(s);
            using (FtpWebResponse resp = (FtpWebResponse)req.GetResponse())
            using (Stream r = resp.GetResponseStream())
                r?.CopyTo(Stream.Null);
        }

        static string Clean(string s)
        {
            return (s ?? "").Replace(":", "").Replace("-", "").Replace(" ", "").ToLowerInvariant();
        }
    }
}
