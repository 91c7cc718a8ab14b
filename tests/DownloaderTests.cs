/*
 * These tests build a mail store of .eml files under a folder that OUTLOOK_STORE points to, run
 * CLS_InvoiceAttachmentsDownloader.Download over it, and then check the download folder, the
 * IOBitacora table and where each message ended up. Msg builds MimeKit messages whose attachments
 * are either files or whole nested messages. Put writes a message as an .eml file, with an
 * optional ".eml.read" marker beside it. Eml lists the .eml names in a folder. The first test runs
 * Download twice with the same config object, so the second run works on the folders the first run
 * has already moved and marked.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using InvoiceOrganizerCore.BusinessLayer.Processes;
using InvoiceOrganizerCore.EntityObjects;
using MimeKit;
using NASA.CONSOFT.CoreFoundation.Common.DataLayer;
using NASA.PROCNASA.DataAccess;
using Xunit;

namespace CorreosOutLook.Tests
{
    public class DownloaderTests
    {
        /// <summary>
        /// Prov is the sender of every test message. Acc is the only account named in the config,
        /// so the store folder of any other account must be left untouched.
        /// </summary>
        const String Prov = "prov@a.mx", Acc = "compras@empresa.mx";

        /// <summary>
        /// Every CFDI shares the same emitter and receiver RFCs and differs only in its UUID, which
        /// is the key the bitacora and the gz test check.
        /// </summary>
        static byte[] Cfdi(String uuid) => Encoding.UTF8.GetBytes(TestDatabase.Cfdi("4.0", "AAA010101AAA", "BBB010101BBB", uuid));

        // Correo con adjuntos: pares nombre/bytes, o un MimeMessage como correo adjunto
        static MimeMessage Msg(String from, String subject, params object[] att)
        {
            var body = new BodyBuilder { TextBody = "." };
            // att is read as a flat list. A MimeMessage takes one slot and becomes a nested
            // message part, while a file name takes two slots, name then bytes, which is why the
            // else branch advances i once more with ++i. For example, ("a.xml", bytes, inner)
            // yields two attachments, not three.
            for (int i = 0; i < att.Length; i++)
                if (att[i] is MimeMessage inner) body.Attachments.Add(new MessagePart { Message = inner });
                else body.Attachments.Add((String)att[i], (byte[])att[++i]);
            var msg = new MimeMessage { Subject = subject, Body = body.ToMessageBody() };
            msg.From.Add(MailboxAddress.Parse(from));
            return msg;
        }

        /// <summary>
        /// When read is true, an empty "&lt;name&gt;.eml.read" file is written beside the message;
        /// the asserts below treat that marker as the message's read state.
        /// </summary>
        static void Put(String dir, String name, MimeMessage msg, bool read = false)
        {
            Directory.CreateDirectory(dir);
            msg.WriteTo(Path.Combine(dir, name + ".eml"));
            if (read) File.WriteAllText(Path.Combine(dir, name + ".eml.read"), "");
        }

        /// <summary>
        /// Returns an empty array for a missing folder, so asserts on folders the downloader never
        /// created still compare cleanly. Names are sorted so array order is stable.
        /// </summary>
        static String[] Eml(String dir) => Directory.Exists(dir) ? Directory.GetFiles(dir, "*.eml").Select(Path.GetFileName).OrderBy(x => x).ToArray() : new String[0];

        [Fact]
        public void Download_GuardaAdjuntosRegistraBitacoraYMueveLeidos()
        {
            // cs is kept only for the raw SqlHelper count query further down.
            String cs = TestDatabase.Create(), tmp = TestDatabase.NewFolder();
            String store = Path.Combine(tmp, "store"), down = Path.Combine(tmp, "down"), zipDir = Path.Combine(tmp, "zip");
            String inbox = Path.Combine(store, Acc, "Inbox"), otherInbox = Path.Combine(store, "otra@empresa.mx", "Inbox");

            Directory.CreateDirectory(zipDir);
            File.WriteAllBytes(Path.Combine(zipDir, "F2.xml"), Cfdi("U2"));
            File.WriteAllBytes(Path.Combine(zipDir, "F2.pdf"), new byte[] { 2 });
            // The zip is written to tmp rather than into zipDir, so the archive never contains
            // itself. It holds a matching XML/PDF pair.
            ZipFile.CreateFromDirectory(zipDir, Path.Combine(tmp, "f.zip"));

            // The XML already carries another sender's "((...))_" prefix; the asserts expect it
            // replaced by the real sender's prefix, and the PDF renamed to match the XML.
            Put(inbox, "1", Msg(Prov, "Factura enero", "((viejo@x.mx))_Factura.xml", Cfdi("U1"), "impresa.pdf", new byte[] { 1 }));
            Put(inbox, "2", Msg(Prov, "Zip", "f.zip", File.ReadAllBytes(Path.Combine(tmp, "f.zip"))));
            // The CFDI sits inside a forwarded message. Its bitacora row must still name the outer
            // message's sender.
            Put(inbox, "3", Msg(Prov, "Reenviado", Msg("otro@c.mx", "Interno", "C3.xml", Cfdi("U3"))));
            Put(inbox, "4", Msg(Prov, "Leido", "Leido.xml", Cfdi("U5")), read: true);
            // A subject beginning "recuperar" must leave this message unread, in place and not
            // downloaded, on both runs.
            Put(inbox, "5", Msg(Prov, "recuperar: factura", "Recuperar.xml", Cfdi("U6")));
            // Same UUID U1 and same attachment name as message 1, but inside the allowed
            // subfolder, so it gives the numbered copy and the later bitacora update.
            Put(Path.Combine(inbox, "Proveedores"), "6", Msg(Prov, "Factura otra vez", "Factura.xml", Cfdi("U1"), "Factura.pdf", new byte[] { 3 }));
            Put(Path.Combine(inbox, "Otros"), "7", Msg(Prov, "Otros", "Otra.xml", Cfdi("U4")));
            Put(otherInbox, "8", Msg(Prov, "Otra cuenta", "Ajena.xml", Cfdi("U7")));

            Environment.SetEnvironmentVariable("OUTLOOK_STORE", store);
            var config = new CLS_AttachmentsDownloaderConfig_Info { Emails = new List<String> { Acc }, SubFolders = new List<String> { "Proveedores" }, OnlyUnreadItems = true, DownloadDirectory = down };
            // The first argument is passed as null, so no callback receives progress.
            CLS_InvoiceAttachmentsDownloader.Download(null, CLS_InvoiceAttachmentsDownloader.PrepareToDownloadAttachments(), config);

            // Adjuntos con prefijo del remitente; XML y PDF con el mismo nombre; la segunda copia numerada
            String accDir = Path.Combine(down, Acc), p = $"(({Prov}))_";
            var xmls = Directory.GetFiles(accDir, "*.xml").Select(Path.GetFileNameWithoutExtension).ToList();
            // The copy's exact suffix is not asserted. Single requires exactly one Factura name
            // other than the plain one.
            String copy = xmls.Single(x => x.StartsWith(p + "Factura") && x != p + "Factura");
            // Four XML files: the nested C3, F2 from the zip, and two Factura files. Recuperar,
            // Leido, Otra and Ajena are absent.
            Assert.Equal(new[] { p + "C3", p + "F2", p + "Factura", copy }.OrderBy(x => x), xmls.OrderBy(x => x));
            Assert.Equal(new[] { p + "F2", p + "Factura", copy }.OrderBy(x => x), Directory.GetFiles(accDir, "*.pdf").Select(Path.GetFileNameWithoutExtension).OrderBy(x => x));
            // Zip contents are unpacked straight into the account folder, with no subfolder.
            Assert.Empty(Directory.GetDirectories(accDir));
            Assert.False(Directory.Exists(Path.Combine(down, "otra@empresa.mx")));

            // Un renglón por XML; el UUID ya registrado se actualiza
            var bitacora = new InvoiceOrganizerCore.BusinessLayer.CLS_IOBitacora_BAL();
            String table = new CLS_MAESTRA().GetHeaderTableName("IOBitacora");
            // Four XML files were saved but only three rows exist, because U1 (messages 1 and 6)
            // shares one row and U2 and U3 add the others.
            Assert.Equal(3, Convert.ToInt32(SqlHelper.ExecuteScalar($"SELECT COUNT(*) FROM {table} WHERE NUM_DOC>0", cs)));
            Assert.Equal("Factura otra vez", bitacora.GetEntityObject("U1").CorreoAsunto);
            // Message 6 is processed after message 1, so the U1 row ends with its subject and with
            // the numbered file name, sender prefix stripped.
            Assert.Equal(copy.Substring(p.Length) + ".xml", bitacora.GetEntityObject("U1").XmlNombreArchivo);
            Assert.Equal(Prov, bitacora.GetEntityObject("U3").CorreoEmisor);

            // Leídos movidos a "Procesados"; RECUPERAR sin leer; carpeta no permitida y otra cuenta intactas
            Assert.Equal(new[] { "5.eml" }, Eml(inbox));
            Assert.False(File.Exists(Path.Combine(inbox, "5.eml.read")));
            // Message 4 was already read, so its attachment was not downloaded, yet it is still
            // moved along with 1 to 3.
            Assert.Equal(new[] { "1.eml", "2.eml", "3.eml", "4.eml" }, Eml(Path.Combine(inbox, "Procesados")));
            // One marker per moved message: three newly set, plus message 4's own, which moved
            // with it.
            Assert.Equal(4, Directory.GetFiles(Path.Combine(inbox, "Procesados"), "*.read").Length);
            Assert.Equal(new[] { "6.eml" }, Eml(Path.Combine(inbox, "Proveedores", "Procesados")));
            Assert.Equal(new[] { "7.eml" }, Eml(Path.Combine(inbox, "Otros")));
            Assert.Equal(new[] { "8.eml" }, Eml(otherInbox));
            // No Procesados folder may be created for an account missing from Emails.
            Assert.Equal(new[] { "Inbox" }, Directory.GetDirectories(Path.Combine(store, "otra@empresa.mx")).Select(Path.GetFileName));
            Assert.Empty(Directory.GetDirectories(otherInbox));
            Assert.False(File.Exists(Path.Combine(otherInbox, "8.eml.read")));

            // Con "*" se procesan todas las subcarpetas excepto las indicadas
            config.SubFolders = new List<String> { "*", "Proveedores" };
            CLS_InvoiceAttachmentsDownloader.Download(null, CLS_InvoiceAttachmentsDownloader.PrepareToDownloadAttachments(), config);
            Assert.True(File.Exists(Path.Combine(accDir, p + "Otra.xml")));
            Assert.Equal(new[] { "7.eml" }, Eml(Path.Combine(inbox, "Otros", "Procesados")));
            // Message 5 stays unread in the inbox across both runs.
            Assert.Equal(new[] { "5.eml" }, Eml(inbox));
        }

        [Fact]
        public void Download_GuardaAdjuntosDelMismoNombreYArchivosGz()
        {
            TestDatabase.Create();
            String tmp = TestDatabase.NewFolder(), down = Path.Combine(tmp, "down");
            var gz = new MemoryStream();
            // The writer is disposed at the end of the using statement, before gz.ToArray(), so
            // the gzip stream is complete when attached.
            using (var writer = new SharpCompress.Writers.GZip.GZipWriter(gz))
                writer.Write("F4.xml", new MemoryStream(Cfdi("U4")), null);
            // Two attachments share the name Dup.xml with different UUIDs, and the third arrives
            // gzip-compressed; all three must end up as separate XML files.
            Put(Path.Combine(tmp, "store", Acc, "Inbox"), "1", Msg(Prov, "Dos", "Dup.xml", Cfdi("U1"), "Dup.xml", Cfdi("U2"), "F4.xml.gz", gz.ToArray()));

            Environment.SetEnvironmentVariable("OUTLOOK_STORE", Path.Combine(tmp, "store"));
            CLS_InvoiceAttachmentsDownloader.Download(null, CLS_InvoiceAttachmentsDownloader.PrepareToDownloadAttachments(),
                new CLS_AttachmentsDownloaderConfig_Info { Emails = new List<String> { Acc }, OnlyUnreadItems = true, DownloadDirectory = down });

            // Files are checked by the UUID read from their content, because the duplicate's
            // numbered name is not fixed by the test.
            var uuids = Directory.GetFiles(Path.Combine(down, Acc), "*.xml").Select(f => CLS_GeneralFunctions.GetCfdInfo(f).UUID).OrderBy(x => x);
            Assert.Equal(new[] { "U1", "U2", "U4" }, uuids);
        }
    }
}
