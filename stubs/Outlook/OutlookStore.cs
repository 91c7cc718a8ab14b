// Stand-in del almacén de correo de Outlook (sin Outlook ni COM): una carpeta del disco indicada por la
// variable de entorno OUTLOOK_STORE. Cada subcarpeta es una cuenta nombrada con su dirección SMTP; su bandeja de
// entrada es <OUTLOOK_STORE>\<cuenta>\Inbox\ y las subcarpetas de ésta son carpetas de Outlook. Cada correo es un
// archivo .eml (MimeKit); un correo leído tiene junto a él el archivo marcador <correo>.eml.read.
using MimeKit;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Microsoft.Office.Interop.Outlook
{
    #region Sesión y cuentas

    /// <summary>
    /// Aplicación y sesión MAPI sobre la carpeta del almacén
    /// </summary>
    class CLS_OutlookStore : Application, NameSpace
    {
        readonly String StoreDirectory = Environment.GetEnvironmentVariable("OUTLOOK_STORE") ?? String.Empty;

        public NameSpace GetNamespace(String type) => this;

        public NameSpace Session => this;

        public Accounts Accounts
        {
            get
            {
                var accounts = new CLS_StoreAccounts();
                if (Directory.Exists(StoreDirectory))
                    foreach (var iDir in Directory.GetDirectories(StoreDirectory).OrderBy(x => x)) accounts.Add(new CLS_StoreAccount(iDir));
                return accounts;
            }
        }

        /// <summary>
        /// Abre un correo guardado en disco (p. ej. el .msg de un correo adjunto)
        /// </summary>
        public Object OpenSharedItem(String fileName) => new CLS_StoreMailItem(fileName);
    }

    class CLS_StoreAccounts : List<Account>, Accounts { }

    class CLS_StoreAccount : Account, Store
    {
        readonly String AccountDirectory;

        public CLS_StoreAccount(String accountDirectory) { AccountDirectory = accountDirectory; }

        public String SmtpAddress => Path.GetFileName(AccountDirectory);

        public Store DeliveryStore => this;

        /// <summary>
        /// Solo existe la bandeja de entrada (carpeta Inbox de la cuenta)
        /// </summary>
        public MAPIFolder GetDefaultFolder(OlDefaultFolders folderType)
        {
            if (folderType != OlDefaultFolders.olFolderInbox) throw new NotSupportedException($"Carpeta no disponible: {folderType}");
            return new CLS_StoreFolder(Directory.CreateDirectory(Path.Combine(AccountDirectory, "Inbox")).FullName);
        }
    }

    #endregion

    #region Carpetas y correos

    class CLS_StoreFolder : Folder, Folders
    {
        public String FolderDirectory { get; private set; }

        public CLS_StoreFolder(String folderDirectory) { FolderDirectory = folderDirectory; }

        public String Name
        {
            get => Path.GetFileName(FolderDirectory);
            set
            {
                String newDirectory = Path.Combine(Path.GetDirectoryName(FolderDirectory), value);
                Directory.Move(FolderDirectory, newDirectory);
                FolderDirectory = newDirectory;
            }
        }

        public Items Items => new CLS_StoreItems(Directory.GetFiles(FolderDirectory, "*.eml").OrderBy(x => x).Select(x => new CLS_StoreMailItem(x)));

        public Folders Folders => this;

        /// <summary>
        /// Subcarpeta por nombre; si no existe lanza una excepción, igual que Outlook
        /// </summary>
        public MAPIFolder this[Object index]
        {
            get
            {
                String subDirectory = Path.Combine(FolderDirectory, index.ToString());
                if (!Directory.Exists(subDirectory)) throw new ArgumentException($"No existe la carpeta <{index}> en <{Name}>");
                return new CLS_StoreFolder(subDirectory);
            }
        }

        public MAPIFolder Add(String name, Object type) => new CLS_StoreFolder(Directory.CreateDirectory(Path.Combine(FolderDirectory, name)).FullName);

        public IEnumerator GetEnumerator() => Directory.GetDirectories(FolderDirectory).OrderBy(x => x).Select(x => new CLS_StoreFolder(x)).GetEnumerator();
    }

    class CLS_StoreItems : List<Object>, Items
    {
        public CLS_StoreItems(IEnumerable<Object> items) : base(items) { }

        /// <summary>
        /// Solo el filtro de leídos: "[Unread]=true" o "[Unread]=false"
        /// </summary>
        public Items Restrict(String filter)
        {
            var match = Regex.Match(filter ?? String.Empty, @"^\s*\[Unread\]\s*=\s*(true|false)\s*$", RegexOptions.IgnoreCase);
            if (!match.Success) throw new ArgumentException($"Filtro no soportado: {filter}");

            Boolean unRead = Boolean.Parse(match.Groups[1].Value);
            return new CLS_StoreItems(this.Where(x => ((MailItem)x).UnRead == unRead));
        }
    }

    class CLS_StoreMailItem : MailItem
    {
        String MailFile;
        MimeMessage message;

        public CLS_StoreMailItem(String mailFile) { MailFile = mailFile; }

        MimeMessage Message => message ?? (message = MimeMessage.Load(MailFile));

        MailboxAddress From => Message.From.Mailboxes.FirstOrDefault();

        String ReadMarker => MailFile + ".read";

        public Boolean UnRead
        {
            get => !File.Exists(ReadMarker);
            set { if (value) File.Delete(ReadMarker); else File.WriteAllText(ReadMarker, String.Empty); }
        }

        public String Subject { get => Message.Subject; set => Message.Subject = value; }

        public Int32 Size => (Int32)new FileInfo(MailFile).Length;

        public DateTime SentOn => Message.Date.LocalDateTime;

        public DateTime ReceivedTime => File.GetLastWriteTime(MailFile);

        public String SenderName => String.IsNullOrEmpty(From?.Name) ? From?.Address : From.Name;

        public String SenderEmailAddress => From?.Address;

        public String SenderEmailType => "SMTP";

        public AddressEntry Sender { get; set; }

        /// <summary>
        /// Partes con nombre de archivo y correos adjuntos (message/rfc822)
        /// </summary>
        public Attachments Attachments
        {
            get
            {
                var attachments = new CLS_StoreAttachments();
                foreach (var iPart in Message.BodyParts)
                {
                    if (iPart is MessagePart || !String.IsNullOrEmpty((iPart as MimePart)?.FileName)) attachments.Add(new CLS_StoreAttachment(this, iPart));
                }
                return attachments;
            }
        }

        public void Close(OlInspectorClose saveMode) { }

        /// <summary>
        /// Mueve el .eml y su marcador de leído a la carpeta destino
        /// </summary>
        public Object Move(MAPIFolder destFldr)
        {
            String destDirectory = ((CLS_StoreFolder)destFldr).FolderDirectory;
            String destFile = Path.Combine(destDirectory, Path.GetFileName(MailFile));
            if (File.Exists(destFile)) destFile = Path.Combine(destDirectory, $"{Guid.NewGuid():N}.eml");

            File.Move(MailFile, destFile);
            if (File.Exists(ReadMarker)) File.Move(ReadMarker, destFile + ".read");
            MailFile = destFile;

            return this;
        }

        public void SaveAs(String fileName, Object type) => Message.WriteTo(fileName);
    }

    #endregion

    #region Adjuntos

    class CLS_StoreAttachments : List<Attachment>, Attachments { }

    class CLS_StoreAttachment : Attachment
    {
        readonly MimeEntity Part;

        public CLS_StoreAttachment(Object parent, MimeEntity part) { Parent = parent; Part = part; }

        public Object Parent { get; }

        /// <summary>
        /// Un correo adjunto se nombra &lt;nombre&gt;.msg
        /// </summary>
        public String FileName
        {
            get
            {
                if (Part is MimePart mimePart) return mimePart.FileName;

                String name = Part.ContentDisposition?.FileName ?? Part.ContentType.Name ?? ((MessagePart)Part).Message?.Subject;
                if (String.IsNullOrWhiteSpace(name)) name = "Mensaje";
                if (name.EndsWith(".eml", StringComparison.OrdinalIgnoreCase)) name = name.Substring(0, name.Length - 4);
                return name + ".msg";
            }
        }

        /// <summary>
        /// Guarda el contenido decodificado; un correo adjunto se guarda como mensaje rfc822
        /// </summary>
        public void SaveAsFile(String fileName)
        {
            if (Part is MessagePart messagePart) { messagePart.Message.WriteTo(fileName); return; }

            using (var stream = File.Create(fileName)) ((MimePart)Part).Content.DecodeTo(stream);
        }
    }

    #endregion
}
