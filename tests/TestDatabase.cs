using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using InvoiceOrganizerCore.BusinessLayer;
using NASA.PROCNASA;
using Xunit;

// The host's globals (system database, log file folder) are process-wide: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CorreosOutLook.Tests
{
    /// <summary>
    /// A fresh SQLite system database with the IOBitacora book, as the CHK menu key leaves it.
    /// </summary>
    public static class TestDatabase
    {
        public static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "io-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// A stamped CFDI of the given version (3.3 or 4.0).
        /// </summary>
        public static string Cfdi(string version, string issuer, string receiver, string uuid, string type = "I")
        {
            return string.Format("<cfdi:Comprobante xmlns:cfdi=\"http://www.sat.gob.mx/cfd/{0}\" xmlns:tfd=\"http://www.sat.gob.mx/TimbreFiscalDigital\" " +
                "Version=\"{1}\" Serie=\"A\" Folio=\"7\" Fecha=\"2026-01-02T10:00:00\" Total=\"116.50\" TipoDeComprobante=\"{5}\">" +
                "<cfdi:Emisor Rfc=\"{2}\" Nombre=\"EMISOR {2}\"/><cfdi:Receptor Rfc=\"{3}\" Nombre=\"RECEPTOR {3}\"/>" +
                "<cfdi:Complemento><tfd:TimbreFiscalDigital Version=\"1.1\" UUID=\"{4}\" FechaTimbrado=\"2026-01-02T10:05:00\"/></cfdi:Complemento></cfdi:Comprobante>",
                version[0], version, issuer, receiver, uuid, type);
        }

        /// <summary>
        /// A ValidaNet folder holding the stand-in console, pointed at the current system database.
        /// </summary>
        public static string ValidaNetFolder()
        {
            string folder = NewFolder();
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ValidaNET.exe"), Path.Combine(folder, "ValidaNET.exe"));
            File.WriteAllText(Path.Combine(folder, "ValidaNET.exe.config"),
                "<configuration><appSettings><add key=\"SystemConnectionString\" value=\"" + GLOBAL.CONFIG.SystemConnectionString + "\"/></appSettings></configuration>");
            return folder;
        }

        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Debian's pyftpdlib on 127.0.0.1 serving Root to user/pass, read-only unless Write; the caller kills it.
        /// </summary>
        public static Process StartFtpServer(string Root, int Port, bool Write = true)
        {
            Process server = Process.Start(new ProcessStartInfo("/usr/bin/python3", string.Format("-m pyftpdlib -i 127.0.0.1 -p {0} {2} -d \"{1}\" -u user -P pass", Port, Root, Write ? "-w" : ""))
                { UseShellExecute = false, RedirectStandardError = true });
            server.BeginErrorReadLine();
            for (int i = 0; i < 50; i++)
                try { new TcpClient("127.0.0.1", Port).Close(); break; } catch { Thread.Sleep(100); }
            return server;
        }

        public static string Create(bool withBook = true)
        {
            GLOBAL.CONFIG.SystemConnectionString = "Data Source=" + Path.Combine(NewFolder(), "system.db");
            if (withBook) new CLS_IOCHK().ExecuteAssemblyBookStructure();
            return GLOBAL.CONFIG.SystemConnectionString;
        }
    }
}
