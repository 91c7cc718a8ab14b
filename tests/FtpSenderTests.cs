/*
 * Each test gets a fresh database, a remote folder served by a local FTP server on a free port,
 * and a local "EMP1/FTP" folder holding f.xml and f.pdf, whose CFDI UUID already has a bitacora
 * row. Send runs CLS_InvoiceFtpSender.SendFiles with both file types enabled and removal after
 * sending, and returns the texts of the "MESSAGE" callback steps. Dispose kills the server and
 * waits for it to exit. The last test calls Dispose itself and restarts the server read-only
 * partway through.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using InvoiceOrganizerCore.BusinessLayer;
using InvoiceOrganizerCore.BusinessLayer.Processes;
using InvoiceOrganizerCore.EntityObjects;
using NASA.PROCNASA.BackgroundTask;
using Xunit;

namespace CorreosOutLook.Tests
{
    /// <summary>
    /// FTP send against a local pyftpdlib server started for each test.
    /// </summary>
    public class FtpSenderTests : IDisposable
    {
        readonly string remote = TestDatabase.NewFolder(), local = Path.Combine(TestDatabase.NewFolder(), "EMP1", "FTP");
        int port;
        Process server;

        public FtpSenderTests()
        {
            TestDatabase.Create();
            // The port is stored while the server starts, so Send and the upload lambdas connect
            // to this same server.
            server = TestDatabase.StartFtpServer(remote, port = TestDatabase.FreePort());
            Directory.CreateDirectory(local);
            File.WriteAllText(Path.Combine(local, "f.xml"), TestDatabase.Cfdi("4.0", "AAA010101AAA", "EMP1", "U-FTP"));
            File.WriteAllText(Path.Combine(local, "f.pdf"), "pdf");
            // The row must exist before sending so the send has a row on which to set
            // FtpXmlEnviado and FtpPdfEnviado.
            new CLS_IOBitacora_BAL().Save(new CLS_IOBitacora_Info { UUID = "U-FTP" });
        }

        public void Dispose()
        {
            server.Kill();
            // Waiting for exit ensures the process is gone before the next server starts or the
            // folders are reused.
            server.WaitForExit();
        }

        List<string> Send(string password)
        {
            var messages = new List<string>();
            var callback = new CLS_BackgroundCallBack();
            // Only MESSAGE steps are collected; the wrong-password test reads the first one.
            callback.GralCallBack += (s, e) => { if (e.Response.StepCustom == "MESSAGE") messages.Add(e.Response.StrValue); };
            // The files land in the "Facturas" folder of the DEFAULT entry; the OTRA entry does
            // not apply to them.
            CLS_InvoiceFtpSender.SendFiles(callback, new CLS_FtpConfig_Info
            {
                Enabled = true, SendXml = true, SendPdf = true, RemoveFilesAfterSend = true,
                Connection = new CLS_FtpConnection_Info { HostName = "127.0.0.1", Port = port, UserName = "user", Password = password },
                Folders = new List<CLS_FptFolder_Info> { new CLS_FptFolder_Info { FolderKey = "OTRA", FolderName = "Otra" }, new CLS_FptFolder_Info { FolderKey = "DEFAULT", FolderName = "Facturas" } }
            }, new List<string> { local });
            return messages;
        }

        [Fact]
        public void SendFilesUploadsIntoTheDefaultFolderMarksTheBookAndRemovesTheFiles()
        {
            Send("pass");

            Assert.Equal(TestDatabase.Cfdi("4.0", "AAA010101AAA", "EMP1", "U-FTP"), File.ReadAllText(Path.Combine(remote, "Facturas", "f.xml")));
            Assert.True(File.Exists(Path.Combine(remote, "Facturas", "f.pdf")));
            // With RemoveFilesAfterSend, both local files are deleted once uploaded.
            Assert.Empty(Directory.GetFiles(local));
            CLS_IOBitacora_Info row = new CLS_IOBitacora_BAL().GetEntityObject("U-FTP");
            Assert.True(row.FtpXmlEnviado && row.FtpPdfEnviado);
        }

        [Fact]
        public void NameClashOnTheServerAddsASuffix()
        {
            Directory.CreateDirectory(Path.Combine(remote, "Facturas"));
            File.WriteAllText(Path.Combine(remote, "Facturas", "f.pdf"), "otro");
            // f.pdf and f(1).pdf are both taken, so the upload must go to f(2).pdf and leave the
            // existing file as it was.
            File.WriteAllText(Path.Combine(remote, "Facturas", "f(1).pdf"), "otro");

            Send("pass");

            Assert.Equal("pdf", File.ReadAllText(Path.Combine(remote, "Facturas", "f(2).pdf")));
            Assert.Equal("otro", File.ReadAllText(Path.Combine(remote, "Facturas", "f.pdf")));
        }

        [Fact]
        public void WrongPasswordReportsTheErrorAndKeepsTheFiles()
        {
            List<string> messages = Send("mala");

            // A login failure is reported as a message beginning "Error de FTP: ", rather than
            // thrown out of SendFiles.
            Assert.StartsWith("Error de FTP: ", messages[0]);
            Assert.Equal(2, Directory.GetFiles(local).Length);
            // Nothing was sent, so the row stays unmarked and both local files remain.
            Assert.False(new CLS_IOBitacora_BAL().GetEntityObject("U-FTP").FtpXmlEnviado);
        }

        [Fact]
        public void ClashFromAnotherLocalNameAndFailedUploadsLeaveNoLocalCopy()
        {
            Directory.CreateDirectory(Path.Combine(remote, "Facturas"));
            File.WriteAllText(Path.Combine(remote, "Facturas", "remota.xml"), "otro");
            // The library's CLS_FTP and the module's, each sending a local file under another remote name
            var lib = new InvoiceOrganizerCore.BusinessLayer.Processes.CLS_FTP { folderName = "/Facturas/", filePath = Path.Combine(local, "f.xml"), name_file = "remota.xml" };
            var mod = new CorreosOutLook.CLS_FTP { folderName = "/Facturas/", filePath = Path.Combine(local, "f.pdf"), name_file = "remota.xml" };
            // Both lambdas read the port field when called, not when created, so after the server
            // restart below they reach the new server.
            Func<bool, string>[] uploads = { tls => lib.ConnectFTP(tls, "127.0.0.1", "user", "pass", port, ""), tls => mod.ConnectFTP(tls, "127.0.0.1", "user", "pass", port, "") };
            // remota.xml exists, so the first upload goes to remota(1).xml; remota(1).xml then
            // exists too, so the second goes to remota(2).xml.
            foreach (var upload in uploads) upload(false);
            Assert.Equal(File.ReadAllText(Path.Combine(local, "f.xml")), File.ReadAllText(Path.Combine(remote, "Facturas", "remota(1).xml")));
            Assert.Equal("pdf", File.ReadAllText(Path.Combine(remote, "Facturas", "remota(2).xml")));

            // Explicit FTPS without a fingerprint does not fall back to plain FTP (this server has no TLS)
            Assert.ThrowsAny<Exception>(() => uploads[1](true));
            Assert.False(File.Exists(Path.Combine(remote, "Facturas", "remota(3).xml")));

            // On a read-only server the upload under the suffix fails, and the local copy is removed all the same
            Dispose();
            // A fresh port is needed for the new, write-disabled server over the same remote
            // folder.
            server = TestDatabase.StartFtpServer(remote, port = TestDatabase.FreePort(), Write: false);
            foreach (var upload in uploads) Assert.ThrowsAny<Exception>(() => upload(false));
            // After both failed uploads the local folder holds only the two originals; no renamed
            // copy is left behind.
            Assert.Equal(new[] { "f.pdf", "f.xml" }, Directory.GetFiles(local).Select(Path.GetFileName).OrderBy(x => x));
        }
    }
}
