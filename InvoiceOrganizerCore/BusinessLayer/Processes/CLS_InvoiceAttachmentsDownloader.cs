/*
 * Copies invoice attachments from Outlook mailboxes into per-account folders on disk and records
 * each saved XML in the bitacora. Download visits every Outlook account whose SMTP address is in
 * the config, scans its Inbox and the direct subfolders that SkipFolder allows, and hands each
 * item to ProcessOulookItem. ProcessOulookItem names the attachments with RenameFiles and saves
 * them through SaveAttachments, which recurses into attached .msg mails and extracts XML and PDF
 * entries from archives via UncompressFile and SaveExtractedFile. When an account's items are
 * done, read mails are moved to a "Procesados" subfolder, temporary .msg copies are deleted and
 * leftover archives are extracted. Progress, loading state and cancellation all go through the
 * shared CLS_BackgroundCallBack, and PrepareToDownloadAttachments must run first to supply the
 * OutlookObjects that every Download overload uses.
 */
using MinetraLib.Utils;
using InvoiceOrganizerCore.EntityObjects;
using NASA.PROCNASA.BackgroundTask;
using SharpCompress.Archives;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

namespace InvoiceOrganizerCore.BusinessLayer.Processes
{
    /// <summary>
    /// All members are static and there are no static fields besides constants. Per-run state
    /// travels in parameters (the callback, the OutlookObjects pair and the config), so nothing
    /// carries over between calls except files on disk.
    /// </summary>
    public class CLS_InvoiceAttachmentsDownloader
    {
        /// <summary>
        /// Subfolder of an account directory that holds attached .msg files while they are opened.
        /// DeleteAttachedEmails removes it after each account.
        /// </summary>
        private const String AttachedEmailFoldeName = "AttachedEmails";
        /// <summary>
        /// Subfolder of an account directory where archive attachments are saved before extraction.
        /// Their XML and PDF contents are written to the account directory itself.
        /// </summary>
        private const String CompressedFilesFolderName = "CompressedFiles";
        /// <summary>
        /// Child of the compressed folder that receives archives whose extraction failed.
        /// UncompressFiles reads only the top level of the compressed folder, so files moved here
        /// are not picked up again.
        /// </summary>
        private const String CompressedErrorFolderName = "CompressedError";

        /// <summary>
        /// Outlook folder that read items are moved into. It is created under the Inbox and under
        /// each selected subfolder. Outside test mode SkipFolder excludes folders with this name,
        /// so moved mails are not scanned again.
        /// </summary>
        private const String ProcessedFolderName = "Procesados";

        /// <summary>
        /// Estructura local para compartir las referencias de Outlook entre métodos
        /// </summary>
        public struct OutlookObjects
        {
            /// <summary>
            /// Outlook application instance created in PrepareToDownloadAttachments. Its namespace,
            /// below, is the entry point for accounts, folders and OpenSharedItem.
            /// </summary>
            public Microsoft.Office.Interop.Outlook.Application outlookApp;
            public Microsoft.Office.Interop.Outlook.NameSpace outlookNS;
        }

        /// <summary>
        /// Prepara los objetos necesarios para acceder a la cuenta de Outlook
        /// </summary>
        /// <returns></returns>
        public static OutlookObjects PrepareToDownloadAttachments()
        {
            OutlookObjects outlookObj = new OutlookObjects();

            // Creating the Application object starts Outlook, or attaches to it, through COM.
            // "MAPI" is the only namespace Outlook's GetNamespace accepts, and every Download path
            // reads accounts from it.
            outlookObj.outlookApp = new Microsoft.Office.Interop.Outlook.Application();
            outlookObj.outlookNS = outlookObj.outlookApp.GetNamespace("MAPI");

            return outlookObj;
        }

        /// <summary>
        /// Descarga todos los archivos adjuntos recibidos en Outlook.
        /// </summary>
        /// <param name="Callback"></param>
        /// <param name="OutlookObj"></param>
        /// <param name="Config"></param>
        public static void Download(CLS_BackgroundCallBack Callback, OutlookObjects OutlookObj, CLS_AttachmentsDownloaderConfig_Info Config)
        {
            // Wraps a bare downloader config in a CLS_IOConfig_Info that has no ValidatorConfig.
            // As a result, SaveInBitacora never sets the FTP flag for files saved through this
            // overload.
            CLS_IOConfig_Info configInfo = new CLS_IOConfig_Info();

            configInfo.DownloaderConfig = Config;

            Download(Callback, OutlookObj, configInfo);
        }

        /// <summary>
        /// Runs the per-config download for each entry in list order. A null list throws inside the
        /// try and is swallowed, so only NEXTPROCESS is fired.
        /// </summary>
        public static void Download(CLS_BackgroundCallBack Callback, OutlookObjects OutlookObj, List<CLS_IOConfig_Info> Configs)
        {
            try
            {
                // currPos is 1-based. CONFIGINDEX is fired with IntValue 1 before the first
                // config's download begins, 2 before the second, and so on.
                int currPos = 0;
                foreach (var iConfig in Configs)
                {
                    currPos += 1;

                    if (Callback != null) Callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = "CONFIGINDEX", IntValue = currPos });
                    Download(Callback, OutlookObj, iConfig);

                    // Cancellation is checked only between configs here. The inner Download polls
                    // it much more often and returns early, after which this check ends the loop.
                    if (CLS_GeneralFunctions.TaskIsCanceling(Callback)) return;
                }
            }
            catch
            {
            }
            finally
            {
                // Because it sits in finally, NEXTPROCESS fires on every exit, including
                // cancellation and errors. Errors from this loop are discarded, and the per-config
                // overload handles its own.
                if (Callback != null) Callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = "NEXTPROCESS" });
            }
        }

        /// <summary>
        /// Processes one config from start to finish. Errors inside one account are logged and the
        /// loop moves on to the next account. An error outside that loop ends the run and reaches
        /// the connection probe in the outer catch.
        /// </summary>
        public static void Download(CLS_BackgroundCallBack Callback, OutlookObjects OutlookObj, CLS_IOConfig_Info Config)
        {
            try
            {
                // With no config, no downloader config, or an empty email list, nothing runs. The
                // only event fired is HIDELOADING from the finally block.
                if (Config != null &&
                    (Config.DownloaderConfig != null && Config.DownloaderConfig.Emails != null) &&
                    Config.DownloaderConfig.Emails.Count > 0)
                {
                    // SHOWLOADING pairs with the HIDELOADING fired in finally.
                    if (Callback != null) Callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = "SHOWLOADING" });

                    // emailCount counts every item visited, whether or not it was processed.
                    // emailAccount counts the folders entered. Both accumulate across all accounts
                    // of this config and feed CalculateProgress.
                    int emailCount = 0;
                    int emailAccount = 0;
                    // Progreso inicial
                    CalculateProgress(Callback, OutlookObj, Config.DownloaderConfig, emailCount, emailAccount);

                    // Every account in the Outlook profile is visited. Accounts whose SMTP address
                    // is not in the config list are skipped inside the try.
                    foreach (Microsoft.Office.Interop.Outlook.Account iAccount in OutlookObj.outlookNS.Session.Accounts)
                    {
                        // Cancellation is polled before each account, item and subfolder, and
                        // between the closing steps. A cancelled run returns without moving mails
                        // or extracting leftover archives for the current account.
                        if (CLS_GeneralFunctions.TaskIsCanceling(Callback)) return; // Proceso cancelado por el usuario

                        try
                        {
                            // Matching is case-insensitive and ignores surrounding spaces, so a
                            // config entry that differs from the account address only in case or
                            // padding still matches.
                            var accountEmail = Config.DownloaderConfig.Emails.Find(x => x.Trim().ToUpper() == iAccount.SmtpAddress.Trim().ToUpper());
                            if (String.IsNullOrWhiteSpace(accountEmail)) continue;

                            accountEmail = accountEmail.Trim();

                            // The directories are recomputed for each account. ProcessOulookItem
                            // computes them again from Account.SmtpAddress for each mail.
                            String inputDir = CheckInputDirectory(Config.DownloaderConfig.DownloadDirectory);
                            String inputDirAccount = CheckAccountDirectory(inputDir, accountEmail);


                            // Only the account's default Inbox and its direct child folders are
                            // scanned. Deeper folders are not visited.
                            Microsoft.Office.Interop.Outlook.MAPIFolder iFolder = iAccount.DeliveryStore.GetDefaultFolder(Microsoft.Office.Interop.Outlook.OlDefaultFolders.olFolderInbox);
                            emailAccount += 1;

                            if (iFolder.Items.Count > 0)
                            {
                                // iTime holds the clock second of the last progress report.
                                // CalculateProgress walks every account and folder through COM, so
                                // it runs only when the second changes. For example, 500 items
                                // handled within one second trigger a single report.
                                var iTime = -1;
                               
                                foreach (object iOulookItem in iFolder.Items)
                                {
                                    if (CLS_GeneralFunctions.TaskIsCanceling(Callback)) return;       // Proceso cancelado por el usuario

                                    emailCount += 1;

                                    int sec = DateTime.Now.Second;
                                    if (sec != iTime) CalculateProgress(Callback, OutlookObj, Config.DownloaderConfig, emailCount, emailAccount);
                                    iTime = sec;


                                    // The Inbox name is passed only for the location line logged
                                    // through the callback.
                                    ProcessOulookItem(Callback, OutlookObj, iAccount, iOulookItem, Config, iFolder.Name);
                                }
                            }


                            // Subfolders are enumerated after the Inbox items. The Procesados
                            // folder and any folder rejected by the SubFolders filter are skipped.
                            foreach (Microsoft.Office.Interop.Outlook.MAPIFolder iSubFolder in iFolder.Folders)
                            {
                                if (CLS_GeneralFunctions.TaskIsCanceling(Callback)) return; // Proceso cancelado por el usuario

                                if (SkipFolder(iSubFolder.Name, Config.DownloaderConfig.SubFolders, Config.DownloaderConfig.IsTest)) continue;
                                // Only folders that pass SkipFolder are counted, matching the way
                                // CalculateProgress counts FOLDERSTOPROCESS.
                                emailAccount += 1;

                                if (iSubFolder.Items.Count > 0)
                                {
                                    int sec, iTime = -1;

                                    foreach (object iOulookItem in iSubFolder.Items)
                                    {
                                        if (CLS_GeneralFunctions.TaskIsCanceling(Callback)) return;       // Proceso cancelado por el usuario

                                        emailCount += 1;


                                        sec = DateTime.Now.Second;
                                        if (sec != iTime) CalculateProgress(Callback, OutlookObj, Config.DownloaderConfig, emailCount, emailAccount);
                                        iTime = sec;


                                        // The logged location joins the Inbox and subfolder names
                                        // with the path separator.
                                        ProcessOulookItem(Callback,
                                                          OutlookObj,
                                                          iAccount,
                                                          iOulookItem,
                                                          Config,
                                                          Path.Combine(iFolder.Name, iSubFolder.Name));
                                    }
                                }
                            }

                            if (CLS_GeneralFunctions.TaskIsCanceling(Callback)) return;       // Proceso cancelado por el usuario
                            // The move depends on items having been marked read. ProcessOulookItem
                            // marks mails read only outside test mode, so in test mode both the
                            // marking and the move are left out.
                            if (!Config.DownloaderConfig.IsTest)
                            {
                                // No mover a "procesados" en modo de Pruebas (de lo contrario no se muestran los cambios en los correos en pruebas)
                                if (Callback != null && emailCount > 0)
                                    Callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = "PROGRESS", IntValue = -1, MssgGral = "Moviendo correos a la carpeta de procesados..." });

                                MoveFromInboxToFolderNoUnreadItems(iAccount, Config.DownloaderConfig.SubFolders, ProcessedFolderName);   // Mueve los correos leidos a una carpeta nueva
                            }

                            if (CLS_GeneralFunctions.TaskIsCanceling(Callback)) return;       // Proceso cancelado por el usuario

                            // Elimina los archivos de correos electronicos descargados en la carpeta AttachedEmailFoldeName
                            DeleteAttachedEmails(inputDirAccount);

                            if (CLS_GeneralFunctions.TaskIsCanceling(Callback)) return; // Proceso cancelado por el usuario

                            // Despues de procesar los correos electronicos, trata de extraer e integrar el contenido de los archivos comprimidos
                            try
                            {
                                // Anything still at the top of the compressed folder, such as an
                                // archive whose deletion failed or a file no archive format
                                // recognised, is tried again here. SaveAttachments has already
                                // extracted each archive right after saving it.
                                String comprssedFolder = Path.Combine(inputDirAccount, CompressedFilesFolderName);
                                String compressedErrorFolder = Path.Combine(comprssedFolder, CompressedErrorFolderName);

                                if (Directory.Exists(comprssedFolder))
                                {
                                    UncompressFiles(Callback, comprssedFolder, inputDirAccount, compressedErrorFolder);

                                    // Si ya no quedan archivos comprimidos, elimina la carpeta de comprimidos
                                    if (Directory.GetFiles(comprssedFolder, "*.*", SearchOption.AllDirectories)?.Length == 0)
                                        Directory.Delete(comprssedFolder);
                                }
                            }
                            catch { } // Si no se pueden extraer los archivos comprimidos, no mover/eliminar nada.
                        }
                        catch (Exception error)
                        {
                            // A failure in one account is logged with its address, and the loop
                            // continues with the next account.
                            CLS_GeneralFunctions.AppendToLogFile($"Error al procesar cuenta <{iAccount.SmtpAddress}>: {error.Message}", "Error");
                        }
                    }

                    // A final report after all accounts, so the closing counts are sent even if no
                    // second boundary was crossed at the end.
                    CalculateProgress(Callback, OutlookObj, Config.DownloaderConfig, emailCount, emailAccount);
                    if (Callback != null) Callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = "FINISHED" });
                }
            }
            catch
            {
                try
                {
                    // Reading Accounts acts as a probe. If the COM connection to Outlook is gone,
                    // this throws and RELOAD_OUTLOOKOBJ is raised. If the probe succeeds, the
                    // original error is dropped without a log entry.
                    _ = OutlookObj.outlookNS.Accounts;
                }
                catch
                {
                    // Si hubo error de conexion porque el programa de OUTLOOK fue cerrado automáticamente durante el proceso
                    if (Callback != null) Callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = "RELOAD_OUTLOOKOBJ" });
                }
            }
            finally
            {
                // HIDELOADING fires on every exit, including cancellation returns and errors.
                if (Callback != null) Callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = "HIDELOADING" });
            }
        }

        /// <summary>
        /// Returns the full paths of every file saved for one item; Level is the indentation level
        /// passed to AddMsg for its log lines. Items that are neither mail nor meeting items are
        /// ignored. The bitacora is written in finally, so files saved before an error are still
        /// recorded.
        /// </summary>
        static List<String> ProcessOulookItem(CLS_BackgroundCallBack Callback,
                                              OutlookObjects OutlookObj,
                                              Microsoft.Office.Interop.Outlook.Account Account,
                                              object OutlookItem,
                                              CLS_IOConfig_Info Config,
                                              String ParentFolder, int Level = 0)
        {
            CLS_IOBitacora_Info bitacoraInfo = null;
            // Download's loops ignore the returned list. The same list is also handed to
            // SaveInBitacora in finally.
            List<String> SavedFiles = new List<String>();

            Microsoft.Office.Interop.Outlook.MailItem mailItem = null;
            try
            {
                // Meeting items are only marked read and are never scanned for attachments. Being
                // read makes them eligible for the later move to Procesados, and this happens even
                // in test mode.
                Microsoft.Office.Interop.Outlook.MeetingItem mItem = OutlookItem as Microsoft.Office.Interop.Outlook.MeetingItem;
                if (mItem != null && mItem.UnRead) mItem.UnRead = false;

                mailItem = OutlookItem as Microsoft.Office.Interop.Outlook.MailItem;
                // A mail is processed when OnlyUnreadItems is off, or when the mail is still
                // unread. With OnlyUnreadItems on, read mails are skipped, so each mail is
                // normally handled once across runs.
                if (mailItem != null && (!Config.DownloaderConfig.OnlyUnreadItems || mailItem.UnRead || (!Config.DownloaderConfig.OnlyUnreadItems && Config.DownloaderConfig.IsTest)))
                {
                    // ==============================================================================
                    // Procesa cada uno de los correos electronicos
                    // ==============================================================================
                    bitacoraInfo = new CLS_IOBitacora_Info();
                    // These mail fields are copied later onto every XML record that SaveInBitacora
                    // writes for this mail.
                    bitacoraInfo.CorreoAsunto = mailItem.Subject;
                    bitacoraInfo.CorreoReceptor = Account.SmtpAddress;


                    String inputDir = CheckInputDirectory(Config.DownloaderConfig.DownloadDirectory);
                    String inputDirAccount = CheckAccountDirectory(inputDir, Account.SmtpAddress);

                    bitacoraInfo.CorreoTamanio = mailItem.Size;
                    bitacoraInfo.CorreoFechaEnvio = mailItem.SentOn;
                    bitacoraInfo.CorreoFechaRecepcion = mailItem.ReceivedTime;
                    // A null result from GetSenderSMTPAddress becomes an empty string, and
                    // RenameFiles then adds no sender prefix to the saved names.
                    String senderEmail = GetSenderSMTPAddress(mailItem); if (String.IsNullOrWhiteSpace(senderEmail)) senderEmail = String.Empty;
                    bitacoraInfo.CorreoEmisor = senderEmail;

                    CLS_GeneralFunctions.AddMsg(Callback, Level, $"Se recibe correo para: {Account.SmtpAddress.Trim().ToUpper()}");
                    CLS_GeneralFunctions.AddMsg(Callback, Level + 1, $"Correo a confirmar: {senderEmail.Trim().ToUpper()}");
                    CLS_GeneralFunctions.AddMsg(Callback, Level + 1, $"Ubicación: {ParentFolder}");
                    // subject is the null-safe copy used by the check below. The log line prints
                    // the raw Subject.
                    String subject = mailItem.Subject ?? String.Empty;
                    CLS_GeneralFunctions.AddMsg(Callback, Level + 1, $"Asunto: {mailItem.Subject}");

                    // Mails whose trimmed subject starts with "RECUPERAR:" in any case are skipped
                    // before any attachment is saved and are not marked read. For example,
                    // "recuperar: factura" matches, but "RECUPERAR" without the colon does not.
                    // With no saved files, the bitacora call in finally writes nothing.
                    if (subject.Trim().Length >= 10 && subject.Trim().Substring(0, 10).ToUpper() == "RECUPERAR:") return SavedFiles;

                    // Obtiene la lista con los nombres originales de archivos adjuntos + los posibles nuevos nombres de estos archivos
                    List<CLS_FileName_Info> AttachmentNames = GetAttachmentNames(mailItem.Attachments, inputDirAccount, senderEmail);

                    // Verifica si cada uno de los archivos adjuntos es del tipo permitido, y lo guarda en el directorio de entrada
                    foreach (Microsoft.Office.Interop.Outlook.Attachment iAttachedFile in mailItem.Attachments)
                    {
                        // Each call consumes its own entry from AttachmentNames. The shared list
                        // must therefore be the one built from this same Attachments collection.
                        var savedFiles = SaveAttachments(Callback, OutlookObj, iAttachedFile, senderEmail, inputDirAccount, AttachmentNames, Level + 2);
                        SavedFiles.AddRange(savedFiles);
                    }

                    // Marking the mail read is what lets the later move to Procesados pick it up,
                    // and what makes OnlyUnreadItems skip it on the next run. Test mode leaves the
                    // mail untouched.
                    if (!Config.DownloaderConfig.IsTest) mailItem.UnRead = false;
                }
            }
            catch (Exception error)
            {
                // Si no se pudo procesar algún correo, guarda el incidente en el log

                CLS_GeneralFunctions.AppendToLogFile($"No se pudo procesar correo recibido de la cuenta <{Account.SmtpAddress}>: {error.Message}", "Error");

                // Si está activado el guardado de correos con errores lo guarda en la carpeta EmailError
                if (Config.DownloaderConfig.SaveEmailError)
                {
                    try
                    {
                        // The error folder sits under the process's current directory, not the
                        // download directory. Each copy is named with a 17-digit yyyyMMddHHmmssfff
                        // timestamp. If the failing item was not a mail, mailItem is null and
                        // SaveAs throws into the empty catch.
                        String errorEmailFolder = Path.Combine(Environment.CurrentDirectory, "EmailError");
                        if (!Directory.Exists(errorEmailFolder)) Directory.CreateDirectory(errorEmailFolder);

                        mailItem.SaveAs(Path.Combine(errorEmailFolder, $"{DateTime.Now.ToString("yyyyMMddHHmmssfff")}.msg"));
                    }
                    catch { }
                }
            }
            finally
            {
                // This runs even after an error or the RECUPERAR return, so files already saved
                // are still logged. bitacoraInfo stays null for non-mail items, and SaveInBitacora
                // then does nothing.
                SaveInBitacora(Config, SavedFiles, bitacoraInfo);
            }

            return SavedFiles;
        }

        /// <summary>
        /// Obtiene la dirección de correo del remitente.
        /// En cuentas de Exchange la obtiene del usuario de Exchange o de la propiedad PR_SMTP_ADDRESS del remitente.
        /// En otro caso utiliza SenderEmailAddress o Sender.Address si contienen un correo válido.
        /// </summary>
        /// <param name="mail"></param>
        /// <returns></returns>
        static String GetSenderSMTPAddress(Microsoft.Office.Interop.Outlook.MailItem mail)
        {
            // Property tag for PR_SMTP_ADDRESS in the form PropertyAccessor expects. It is read
            // for Exchange senders that are not Exchange user entries.
            String PR_SMTP_ADDRESS = "http://schemas.microsoft.com/mapi/proptag/0x39FE001E";
            if (mail == null) throw new ArgumentNullException();

            // SenderEmailType "EX" marks an Exchange sender whose SenderEmailAddress is an
            // Exchange-form address rather than SMTP, which is why the lookups below are needed.
            if (mail.SenderEmailType != null && mail.SenderEmailType.ToUpper() == "EX") // Si es cuenta de Exchange, para obtener el correo del remitente lo obtiene del atributo PR_SMTP_ADDRESS
            {
                //This is an Exchange recipient
                Microsoft.Office.Interop.Outlook.AddressEntry sender = mail.Sender;
                if (sender != null)
                {
                    if (sender.AddressEntryUserType == Microsoft.Office.Interop.Outlook.OlAddressEntryUserType.olExchangeUserAddressEntry ||
                        sender.AddressEntryUserType == Microsoft.Office.Interop.Outlook.OlAddressEntryUserType.olExchangeRemoteUserAddressEntry)
                    {
                        //Use the ExchangeUser object PrimarySMTPAddress
                        Microsoft.Office.Interop.Outlook.ExchangeUser exchUser = sender.GetExchangeUser();
                        if (exchUser != null)
                        {
                            return exchUser.PrimarySmtpAddress;
                        }

                        // An Exchange user entry without ExchangeUser details yields null, which
                        // ProcessOulookItem turns into an empty sender.
                        return null;
                    }
                    else
                    {
                        // Other Exchange entry types take the SMTP address from the MAPI property.
                        // A result that is not a string becomes null through "as".
                        return sender.PropertyAccessor.GetProperty(PR_SMTP_ADDRESS) as String;
                    }
                }
                else
                {
                    return null;
                }
            }
            else
            {
                // Verifica si la propiedad SenderEmailAddress contiene un correo electrónico válido.
                if (CLS_GeneralFunctions.isEmail(mail.SenderEmailAddress))
                {
                    return mail.SenderEmailAddress;
                }
                else if (mail.Sender != null && !String.IsNullOrWhiteSpace(mail.Sender.Address) && CLS_GeneralFunctions.isEmail(mail.Sender.Address))
                {
                    return mail.Sender.Address;
                }
                else if (!String.IsNullOrWhiteSpace(mail.SenderEmailAddress))
                {
                    // When no valid address exists, only the literal POSTMASTER (trimmed, any
                    // case) is kept, and it is returned in upper case. Everything else yields
                    // null.
                    switch (mail.SenderEmailAddress.Trim().ToUpper())
                    {
                        case "POSTMASTER": return "POSTMASTER";
                    }

                    return null;
                }

                return null;
            }
        }

        /// <summary>
        /// Guarda en el directorio de entrada los archivos XML y PDF adjuntos, extrae los archivos comprimidos
        /// y procesa los adjuntos de los correos adjuntos (MSG)
        /// </summary>
        /// <param name="callback"></param>
        /// <param name="OutlookObj"></param>
        /// <param name="AttachedFile"></param>
        /// <param name="SenderEmail"></param>
        /// <param name="InputDirectory"></param>
        /// <param name="FilesNames"></param>
        /// <param name="level"></param>
        /// <returns></returns>
        static List<String> SaveAttachments(CLS_BackgroundCallBack callback,
                                            OutlookObjects OutlookObj,
                                            Microsoft.Office.Interop.Outlook.Attachment AttachedFile,
                                            String SenderEmail,
                                            String InputDirectory,
                                            List<CLS_FileName_Info> FilesNames,
                                            int level = 0)
        {
            // Collects the full paths written for this attachment, including files extracted from
            // archives and from the attachments of an attached mail.
            List<String> savedFiles = new List<String>();

            try
            {
                // Looks up the name that RenameFiles worked out for this attachment. If none is
                // found, the next line throws and the attachment is only logged as an error. The
                // name is removed from the list after use, so a second attachment with the same
                // file name gets the next mapping.
                CLS_FileName_Info currFileName = FilesNames.Find(x => x.FileName.Trim().ToUpper() == AttachedFile.FileName.Trim().ToUpper());
                FilesNames.Remove(currFileName);

                // The match is on the extension only.
                string[] zipTypes = new string[] { ".ZIP", ".7Z", ".7ZIP", ".GZ", ".GZIP", ".RAR", ".TAR" };

                // For attachments of an opened .msg, Parent is that inner mail, so saved files
                // take the inner mail's received time. If Parent is not a MailItem, the creation
                // time is left as written.
                var mailItem = AttachedFile.Parent as Microsoft.Office.Interop.Outlook.MailItem;

                // The type comes from the original attachment name, while the file is written
                // under the new name. Both names have the same extension, because RenameFiles
                // keeps it (lower-cased).
                String ext = Path.GetExtension(currFileName.FileName).Trim().ToUpper();
                if (ext == ".XML" || ext == ".PDF")
                {
                    // ==============================================================================
                    // Procesa los archivos que están directamente adjuntos al correo (XML, PDF)
                    // ==============================================================================

                    String fileName = Path.Combine(InputDirectory, currFileName.NewFileName);

                    // XML and PDF files go straight into the account directory under the names
                    // from RenameFiles, so a matched XML/PDF pair shares one base name.
                    AttachedFile.SaveAsFile(fileName);

                    // Setting the creation time to the mail's received time is best-effort. A
                    // failure here does not drop the file from the result.
                    try { if (mailItem != null && File.Exists(fileName)) File.SetCreationTime(fileName, mailItem.ReceivedTime); } catch { }

                    savedFiles.Add(fileName);
                    CLS_GeneralFunctions.AddMsg(callback, level, currFileName.FileName);
                }
                else if (zipTypes.Contains(ext))
                {
                    // ==============================================================================
                    // Procesa los archivos que vienen en un archvio comprimido (.rar, .zip, etc.)
                    // ==============================================================================

                    String compressedFolder = Path.Combine(InputDirectory, CompressedFilesFolderName);
                    if (!Directory.Exists(compressedFolder)) Directory.CreateDirectory(compressedFolder);

                    String fileName = Path.Combine(compressedFolder, currFileName.NewFileName);

                    AttachedFile.SaveAsFile(fileName);

                    // The archive's creation time becomes the mail's received time, and
                    // UncompressFile copies the archive's creation time onto every file it
                    // extracts.
                    if (mailItem != null && File.Exists(fileName)) File.SetCreationTime(fileName, mailItem.ReceivedTime);
                    CLS_GeneralFunctions.AddMsg(callback, level, currFileName.FileName);

                    // Procesa los archivos que están dentro del ARCHIVO COMPRIMIDO
                    List<String> extractedFiles = UncompressFiles(callback, compressedFolder, InputDirectory, Path.Combine(compressedFolder, CompressedErrorFolderName), level + 1);
                    savedFiles.AddRange(extractedFiles);

                    // Elimina el archivo comprimido
                    try { File.Delete(fileName); } catch { }
                }
                else if (ext == ".MSG")
                {
                    // ==============================================================================
                    // Procesa los archivos tipo EMAIL (MSG) adjuntos
                    // ==============================================================================

                    String tmpDir = Path.Combine(InputDirectory, AttachedEmailFoldeName);
                    if (!Directory.Exists(tmpDir)) Directory.CreateDirectory(tmpDir);

                    // tmpDir is reused as the full .msg path. RenameFiles gives each .msg a
                    // millisecond-timestamp name, and an existing file with that name is not
                    // overwritten.
                    tmpDir = Path.Combine(tmpDir, currFileName.NewFileName);
                    if (!File.Exists(tmpDir)) AttachedFile.SaveAsFile(tmpDir);
                    CLS_GeneralFunctions.AddMsg(callback, level, currFileName.FileName);


                    Microsoft.Office.Interop.Outlook.MailItem iEmail = null;
                    try
                    {
                        try
                        {
                            // OpenSharedItem loads the saved .msg as a standalone item. If it
                            // fails, or the item is not a MailItem, its attachments are skipped,
                            // but the .msg is still deleted below.
                            iEmail = OutlookObj.outlookNS.Session.OpenSharedItem(tmpDir) as Microsoft.Office.Interop.Outlook.MailItem;
                        }
                        catch { }

                        if (iEmail != null)
                        {
                            List<CLS_FileName_Info> emailAttachments = null;
                            // The attached mail gets its own name list, built with the outer
                            // mail's sender, so its files carry the same sender prefix as the
                            // outer mail's.
                            emailAttachments = GetAttachmentNames(iEmail.Attachments, InputDirectory, SenderEmail);


                            foreach (Microsoft.Office.Interop.Outlook.Attachment iEmailAttachment in iEmail.Attachments)
                            {
                                // The recursion also handles mails nested inside attached mails,
                                // raising the log indentation by one at each level.
                                var attachmentFiles = SaveAttachments(callback, OutlookObj, iEmailAttachment, SenderEmail, InputDirectory, emailAttachments, level + 1);
                                savedFiles.AddRange(attachmentFiles);
                            }
                        }
                    }
                    finally
                    {
                        if (iEmail != null)
                        {
                            try
                            {
                                // Closing with olDiscard drops the opened item without writing
                                // changes back to the .msg. Errors while closing are ignored.
                                iEmail.Close(Microsoft.Office.Interop.Outlook.OlInspectorClose.olDiscard);
                            }
                            catch { }
                        }
                    }

                    // The temporary .msg is removed immediately. DeleteAttachedEmails later clears
                    // anything left in the folder.
                    try { File.Delete(tmpDir); } catch { }
                }
            }
            catch (Exception error)
            {
                // Any failure, including a missing name mapping, is logged with the attachment's
                // file name. The paths saved before the failure are still returned.
                CLS_GeneralFunctions.AppendToLogFile($"Error al procesar archivo adjunto: {error.Message} - {AttachedFile.FileName}", "Error");
            }

            return savedFiles;
        }

        /// <summary>
        /// Builds the name mapping for one attachment collection: one entry per attachment with its
        /// original file name, after which RenameFiles fills in NewFileName. Errors are rethrown
        /// with the method name prefixed, which sends the whole mail to ProcessOulookItem's catch.
        /// </summary>
        static List<CLS_FileName_Info> GetAttachmentNames(Microsoft.Office.Interop.Outlook.Attachments Attachments, String AccountDirectory, String SenderEmail)
        {
            try
            {
                List<CLS_FileName_Info> FilesNames = new List<CLS_FileName_Info>();
                foreach (Microsoft.Office.Interop.Outlook.Attachment iAttachedFile in Attachments)
                {
                    // Duplicate attachment names give duplicate entries. RenameFiles names each
                    // one separately, and SaveAttachments consumes them in order.
                    FilesNames.Add(new CLS_FileName_Info(iAttachedFile.FileName));
                }

                return RenameFiles(FilesNames, AccountDirectory, SenderEmail);
            }
            catch(Exception error)
            {
                throw new Exception($"GetAttachmentNames: {error.Message}");
            }
        }

        /// <summary>
        /// Writes one bitacora record per saved XML file that still exists. PDFs and other files
        /// get no record of their own, but a PDF with the XML's base name in the same folder is
        /// noted on the XML's record. Nothing is written when BitacoraInfo is null or no files were
        /// saved.
        /// </summary>
        static void SaveInBitacora(CLS_IOConfig_Info Config, List<String> SavedFiles, CLS_IOBitacora_Info BitacoraInfo)
        {
            try
            {
                if (BitacoraInfo != null && SavedFiles != null && SavedFiles.Count > 0)
                {
                    var bitacora = new CLS_IOBitacora_BAL();

                    foreach (var iSavedFile in SavedFiles)
                    {
                        // Paths reported as saved but no longer on disk are skipped.
                        if (File.Exists(iSavedFile))
                        {
                            if (Path.GetExtension(iSavedFile).Trim().ToUpper() == ".XML")
                            {
                                try
                                {
                                    // GetCfdInfo reads the invoice data from the XML. A null
                                    // result still produces a record, marked in Observaciones as
                                    // not loaded.
                                    var cfdInfo = CLS_GeneralFunctions.GetCfdInfo(iSavedFile);

                                    // When the XML has a UUID, the record kept for that UUID is
                                    // fetched and updated with this mail's data. With no UUID, or
                                    // when GetEntityObject returns null, a new record is used
                                    // instead.
                                    var bitInfo = cfdInfo != null && !String.IsNullOrWhiteSpace(cfdInfo.UUID) ? bitacora.GetEntityObject(cfdInfo.UUID) : null;
                                    if (bitInfo == null) bitInfo = new CLS_IOBitacora_Info();

                                    // The subject passes through StringLimit with a limit of 320
                                    // and an ellipsis before storage.
                                    bitInfo.CorreoAsunto = Funciones.StringLimit(BitacoraInfo.CorreoAsunto, 320, "...");
                                    bitInfo.CorreoEmisor = BitacoraInfo.CorreoEmisor;
                                    bitInfo.CorreoReceptor = BitacoraInfo.CorreoReceptor;

                                    bitInfo.CorreoFechaEnvio = BitacoraInfo.CorreoFechaEnvio;
                                    bitInfo.CorreoFechaRecepcion = BitacoraInfo.CorreoFechaRecepcion;
                                    bitInfo.CorreoTamanio = BitacoraInfo.CorreoTamanio;

                                    if (cfdInfo != null)
                                    {
                                        bitInfo.RfcEmisor = cfdInfo.RfcEmisor;
                                        bitInfo.RfcReceptor = cfdInfo.RfcReceptor;
                                        bitInfo.Serie = cfdInfo.Serie;
                                        bitInfo.Folio = cfdInfo.Folio;
                                        bitInfo.UUID = cfdInfo.UUID;
                                        bitInfo.TipoComprobante = cfdInfo.TipoComprobante;
                                        bitInfo.Total = (float)cfdInfo.Total;
                                    }
                                    else
                                    {
                                        bitInfo.Observaciones = "El archivo no se cargó correctamente, está vacío o no es un CFDI.";
                                    }

                                    // Stored names pass through RemoveEmailFromFileName, while the
                                    // files on disk keep their sender prefix.
                                    bitInfo.XmlNombreArchivo = CLS_GeneralFunctions.RemoveEmailFromFileName(Path.GetFileName(iSavedFile));

                                    // The PDF is looked up by the XML's own base name in the same
                                    // directory, which is the pairing RenameFiles set up. For
                                    // example, ((S))_F1.xml pairs with ((S))_F1.pdf.
                                    String pdfFileName = Path.Combine(Path.GetDirectoryName(iSavedFile), $"{Path.GetFileNameWithoutExtension(iSavedFile)}.pdf");
                                    if (File.Exists(pdfFileName)) bitInfo.PdfNombreArchivo = CLS_GeneralFunctions.RemoveEmailFromFileName(Path.GetFileName(pdfFileName));

                                    // Si está habilitado el envío a través de FTP, actualiza el flag para Envío por FTP
                                    if (cfdInfo != null &&
                                        Config != null && Config.ValidatorConfig != null && Config.ValidatorConfig.Companies != null && Config.ValidatorConfig.Companies.Count > 0)
                                    {
                                        // The company is matched on receptor RFC, trimmed and
                                        // case-insensitive. With no match, the FTP flag keeps
                                        // whatever value the record already had.
                                        var foundCompany = Config.ValidatorConfig.Companies.Find(x => !String.IsNullOrWhiteSpace(x.Rfc) && !String.IsNullOrWhiteSpace(bitInfo.RfcReceptor) &&
                                                                                                       x.Rfc.Trim().ToUpper() == bitInfo.RfcReceptor.Trim().ToUpper());
                                        if (foundCompany != null)
                                            bitInfo.EmpresaEnviaFtp = foundCompany.SendByFtp;
                                    }

                                    // Each XML is saved separately, so one failing file is logged
                                    // and the rest still continue.
                                    bitacora.Save(bitInfo);
                                }
                                catch (Exception error)
                                {
                                    CLS_GeneralFunctions.AppendToLogFile($"Bitácora: {error.Message}", "Error");
                                }
                            }

                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Fills NewFileName for every entry in Files and returns the same list. XML names get the
        /// sender prefix and are made unique against the destination directory and the names
        /// already assigned. A PDF with the same original base name inherits the XML's new base
        /// name, and the remaining entries are named by extension.
        /// </summary>
        static List<CLS_FileName_Info> RenameFiles(List<CLS_FileName_Info> Files,
                                                   String DestDirectory,
                                                   String SenderEmail)
        {
            try
            {
                // A sender S becomes the prefix "((S))_", the marker that RemoveExtraMailFileName
                // and UncompressFile look for later. An empty sender gives no prefix.
                String prefix = String.IsNullOrWhiteSpace(SenderEmail) ? String.Empty : $"(({SenderEmail}))_";

                // The types are lower case here because extensions below are lowered.
                // SaveAttachments keeps an upper-case copy of the same list.
                string[] zipTypes = new string[] { ".zip", ".7z", ".7zip", ".gz", ".gzip", ".rar", ".tar" };

                // The match is on the extension alone and ignores case, so a file named a.XML
                // counts as XML.
                List<CLS_FileName_Info> xmlFiles = Files.FindAll(x => Path.GetExtension(x.FileName).Trim().ToLower() == ".xml");
                List<CLS_FileName_Info> pdfFiles = Files.FindAll(x => Path.GetExtension(x.FileName).Trim().ToLower() == ".pdf");

                foreach (var iFileName in xmlFiles)
                {
                    String newName = Path.GetFileNameWithoutExtension(iFileName.FileName);
                    // Any existing "((…@…))_" marker is stripped first, so a re-sent file does not
                    // get a second prefix. An empty result falls back to a millisecond timestamp.
                    newName = RemoveExtraMailFileName(newName);
                    newName = CLS_GeneralFunctions.EliminaCaracteres(newName);
                    if (String.IsNullOrWhiteSpace(newName)) newName = DateTime.Now.ToString("yyyyMMddHHmmssfff");
                    newName = prefix + newName + ".xml";

                    String newPdfName = Path.GetFileNameWithoutExtension(newName) + ".pdf";

                    // Verifica que el nombre a utilizar no exista en la lista ya sea localmente o en disco
                    Boolean exit = false;
                    // Each pass checks the candidate XML name and its PDF twin, both on disk and
                    // among the names already assigned in this list. If either is taken,
                    // IncrementFileNameCopy produces the next candidate and the check repeats.
                    // Checking the PDF as well keeps the pair's base names equal.
                    while (!exit)
                    {
                        var XmlFileInfo = CLS_GeneralFunctions.GetNewFileNameCopy(Path.Combine(DestDirectory, newName));
                        var PdfFileInfo = new FileInfo(Path.Combine(XmlFileInfo.DirectoryName, Path.GetFileNameWithoutExtension(XmlFileInfo.Name) + ".pdf"));

                        var foundFiles = Files.FindAll(x => !String.IsNullOrWhiteSpace(x.NewFileName) && x.NewFileName.Trim().ToUpper() == XmlFileInfo.Name.Trim().ToUpper());
                        var foundPdfFiles = Files.FindAll(x => !String.IsNullOrWhiteSpace(x.NewFileName) && x.NewFileName.Trim().ToUpper() == PdfFileInfo.Name.Trim().ToUpper());

                        exit = (!XmlFileInfo.Exists && !PdfFileInfo.Exists && foundFiles.Count <= 0 && foundPdfFiles.Count <= 0);
                        if (!exit) XmlFileInfo = CLS_GeneralFunctions.IncrementFileNameCopy(XmlFileInfo.FullName);
                        newName = XmlFileInfo.Name;
                        newPdfName = Path.GetFileNameWithoutExtension(newName) + ".pdf";
                    }

                    iFileName.NewFileName = newName;

                    // A PDF pairs with the XML when their original base names match
                    // case-insensitively and the PDF has no FileKey or the same FileKey. For
                    // example, F1.xml pairs with f1.PDF, and the PDF then takes the XML's final
                    // base name with .pdf.
                    var pdfFileName = pdfFiles.Find(x => Path.GetFileNameWithoutExtension(x.FileName).Trim().ToUpper() == Path.GetFileNameWithoutExtension(iFileName.FileName).Trim().ToUpper() &&
                                                       (String.IsNullOrWhiteSpace(x.FileKey) || x.FileKey.Trim().ToUpper() == iFileName.FileKey.Trim().ToUpper()));
                    if (pdfFileName != null) pdfFileName.NewFileName = newPdfName;

                    // Si solo hay un XML y un PDF por colocar, entonces les asigna el mismo nombre ya que estad probablemente
                    // vienen juntos y sin keys que los identifique como iguales del origen
                    if (xmlFiles != null && xmlFiles.Count == 1 &&
                        pdfFiles != null && pdfFiles.Count == 1)
                    {
                        // Example: attachments A.xml and Scan001.pdf with sender S become
                        // ((S))_A.xml and ((S))_A.pdf, even though their original names differ.
                        pdfFiles[0].NewFileName = newPdfName;
                    }
                }

                // Revisa los archivos que no son xml/pdf (Msg, comprimidos, etc.)
                // Estas extensiones de archivos no requieren renombrar ya que cada archivo es único para cada correo
                foreach (var iFileName in Files)
                {
                    // Entries still unnamed here are .msg files, archives, unpaired PDFs and any
                    // other file type.
                    if (String.IsNullOrWhiteSpace(iFileName.NewFileName))
                    {
                        String tmpName = iFileName.FileName;
                        String tmpExtension = Path.GetExtension(tmpName).Trim().ToLower();

                        if(tmpExtension == ".msg")
                        {
                            // A .msg gets a bare timestamp with no sender prefix. The 1 ms sleep
                            // makes the next timestamp in this call differ.
                            tmpName = $"{DateTime.Now.ToString("yyyyMMddHHmmssfff")}{tmpExtension}";
                            Thread.Sleep(1);
                        }
                        else if(zipTypes.Contains(tmpExtension))
                        {
                            // Archives keep the sender prefix in front of the timestamp, as in
                            // ((S))_<17-digit stamp>.zip, so UncompressFile can recover the sender
                            // from the archive's name.
                            tmpName = $"{prefix}{DateTime.Now.ToString("yyyyMMddHHmmssfff")}{tmpExtension}";
                            Thread.Sleep(1);
                        }
                        else
                        {
                            // Other files are named the same way as XMLs: marker stripped,
                            // characters cleaned, sender prefix added, and the extension lowered.
                            tmpName = Path.GetFileNameWithoutExtension(iFileName.FileName);

                            tmpName = RemoveExtraMailFileName(tmpName);
                            tmpName = CLS_GeneralFunctions.EliminaCaracteres(tmpName);

                            if (String.IsNullOrWhiteSpace(tmpName)) tmpName = DateTime.Now.ToString("yyyyMMddHHmmssfff");
                            tmpName = prefix + tmpName + tmpExtension;

                            // As with the XML files, the name must be free on disk and in this
                            // list, so a file saved earlier is not overwritten.
                            FileInfo newFileInfo = CLS_GeneralFunctions.GetNewFileNameCopy(Path.Combine(DestDirectory, tmpName));
                            while (Files.Exists(x => !String.IsNullOrWhiteSpace(x.NewFileName) && x.NewFileName.Trim().ToUpper() == newFileInfo.Name.Trim().ToUpper()))
                                newFileInfo = CLS_GeneralFunctions.GetNewFileNameCopy(CLS_GeneralFunctions.IncrementFileNameCopy(newFileInfo.FullName).FullName);
                            tmpName = newFileInfo.Name;
                        }


                        iFileName.NewFileName = tmpName;
                    }
                }

                // The same list object is returned with NewFileName set on every entry. Callers
                // remove entries as they use them.
                return Files;
            }
            catch(Exception error)
            {
                throw new Exception($"RenameFiles: {error.Message}");
            }
        }

        /// <summary>
        /// Extracts each file at the top of CompressedDirectory into OutputDirectory and returns
        /// all extracted paths. In the calls in this class, ErrorDirectory lies inside
        /// CompressedDirectory, but as a subfolder it is not scanned. A blank or missing directory
        /// returns an empty list.
        /// </summary>
        public static List<String> UncompressFiles(CLS_BackgroundCallBack Callback,
                                                   String CompressedDirectory, String OutputDirectory, String ErrorDirectory, int Level = 0)
        {
            List<String> FlowToReturn = new List<String>();

            try
            {
                if (!String.IsNullOrWhiteSpace(CompressedDirectory) && Directory.Exists(CompressedDirectory))
                {
                    var compressedFiles = Directory.GetFiles(CompressedDirectory, "*.*", SearchOption.TopDirectoryOnly);

                    foreach (var iFileName in compressedFiles)
                    {
                        // Each file is tried on its own. UncompressFile logs and moves failures
                        // itself, so one bad archive does not stop the rest.
                        List<String> filesSavedExtractedFile = UncompressFile(Callback, iFileName, OutputDirectory, ErrorDirectory, Level);
                        FlowToReturn.AddRange(filesSavedExtractedFile);
                    }
                }
            }
            catch (Exception error)
            {
                CLS_GeneralFunctions.AppendToLogFile($"UncompressFiles: {error.Message}", "Error");
            }

            return FlowToReturn;
        }

        /// <summary>
        /// Extrae los archivos XML y PDF de un archivo comprimido
        /// </summary>
        /// <param name="Callback"></param>
        /// <param name="FullFileName"></param>
        /// <param name="OutputDirectory"></param>
        /// <param name="ErrorDirectory"></param>
        /// <param name="Level"></param>
        /// <returns></returns>
        public static List<String> UncompressFile(CLS_BackgroundCallBack Callback,
                                                  String FullFileName, String OutputDirectory, String ErrorDirectory, int Level = 0)
        {
            // Returns the paths of XML and PDF entries written to OutputDirectory. Entries of
            // other types are skipped.
            List<String> FlowToReturn = new List<String>();

            IArchive archive = null;
            try
            {
                // Formats are tried in the order zip, rar, 7z, gzip, tar, and the first match
                // opens the file. If none matches, nothing is extracted and the file is neither
                // deleted nor moved, so it stays where it is.
                if (archive == null && SharpCompress.Archives.Zip.ZipArchive.IsZipFile(FullFileName, null)) archive = SharpCompress.Archives.Zip.ZipArchive.Open(FullFileName);
                if (archive == null && SharpCompress.Archives.Rar.RarArchive.IsRarFile(FullFileName)) archive = SharpCompress.Archives.Rar.RarArchive.Open(FullFileName);
                if (archive == null && SharpCompress.Archives.SevenZip.SevenZipArchive.IsSevenZipFile(FullFileName)) archive = SharpCompress.Archives.SevenZip.SevenZipArchive.Open(FullFileName);
                if (archive == null && SharpCompress.Archives.GZip.GZipArchive.IsGZipFile(FullFileName)) archive = SharpCompress.Archives.GZip.GZipArchive.Open(FullFileName);
                if (archive == null && SharpCompress.Archives.Tar.TarArchive.IsTarFile(FullFileName)) archive = SharpCompress.Archives.Tar.TarArchive.Open(FullFileName);

                if (archive != null)
                {
                    FileInfo archiveFileInfo = new FileInfo(FullFileName);

                    // Determina si los archivos extraídos pertenecen a un correo electrónico => @"^(\([a-zA-Z0-9_.+-]+@[a-zA-Z0-9-]+\.[a-zA-Z0-9_.+-]+\))_"
                    int firstParenthesis = archiveFileInfo.Name.IndexOf("((");
                    // Only the first "((" and the first "))_" in the name are used.
                    int lastparentheis = archiveFileInfo.Name.IndexOf("))_");

                    String suggestedAccount = null;
                    // Both markers must be present, with "((" first. For example,
                    // "((x@y))_123.zip" yields x@y, while "((abc))_1.zip" yields no account
                    // because there is no "@".
                    if (firstParenthesis >= 0 && lastparentheis > 0 && firstParenthesis < lastparentheis)
                    {
                        firstParenthesis += 2;
                        suggestedAccount = archiveFileInfo.Name.Substring(firstParenthesis, lastparentheis - firstParenthesis);
                        if (!suggestedAccount.Contains("@")) suggestedAccount = null;
                    }

                    // Solid archives can only be read front to back with a reader. Names are
                    // therefore gathered in a first pass, the archive is reopened, and the data is
                    // read in a second pass. Non-solid archives allow their Entries to be listed
                    // twice directly.
                    if (archive.IsSolid)
                    {
                        List<CLS_FileName_Info> filesList = new List<CLS_FileName_Info>();
                        using (var reader = archive.ExtractAllEntries())
                        {
                            while (reader.MoveToNextEntry())
                            {
                                if(reader.Entry != null && !reader.Entry.IsDirectory)
                                {
                                    // Entries are recorded with their directory and file name.
                                    // Only the file name is used later, to find the entry's
                                    // mapping in SaveExtractedFile.
                                    if (!reader.Entry.IsDirectory) filesList.Add(new CLS_FileName_Info(Path.GetDirectoryName(reader.Entry.Key), Path.GetFileName(reader.Entry.Key)));
                                }
                            }
                        }

                        // Extracted names get the archive's sender prefix when one was found, and
                        // are made unique in OutputDirectory in the same way as attachment names.
                        filesList = RenameFiles(filesList, OutputDirectory, suggestedAccount);        //- Lista con el nombre de los archivos + el equivalencia con sus nuevos nombres


                        // Limpia todos los cursores creados para dejar abierto el archivo extraído
                        archive.Dispose();
                        archive = null;
                        // Reopening repeats the same format probe, so the second pass reads the
                        // archive with the same type as the first.
                        if (archive == null && SharpCompress.Archives.Zip.ZipArchive.IsZipFile(FullFileName, null)) archive = SharpCompress.Archives.Zip.ZipArchive.Open(FullFileName);
                        if (archive == null && SharpCompress.Archives.Rar.RarArchive.IsRarFile(FullFileName)) archive = SharpCompress.Archives.Rar.RarArchive.Open(FullFileName);
                        if (archive == null && SharpCompress.Archives.SevenZip.SevenZipArchive.IsSevenZipFile(FullFileName)) archive = SharpCompress.Archives.SevenZip.SevenZipArchive.Open(FullFileName);
                        if (archive == null && SharpCompress.Archives.GZip.GZipArchive.IsGZipFile(FullFileName)) archive = SharpCompress.Archives.GZip.GZipArchive.Open(FullFileName);
                        if (archive == null && SharpCompress.Archives.Tar.TarArchive.IsTarFile(FullFileName)) archive = SharpCompress.Archives.Tar.TarArchive.Open(FullFileName);


                        // Si es archivo es Solido, descomprime archivo por archivo
                        using (var reader = archive.ExtractAllEntries())
                        {
                            while (reader.MoveToNextEntry())
                            {
                                if (reader.Entry != null && !reader.Entry.IsDirectory)
                                {
                                    FileInfo fileInfo = new FileInfo(reader.Entry.Key);

                                    // The extension check uses the entry's file name. Entries in
                                    // archive subfolders are written flat into OutputDirectory
                                    // under their mapped names.
                                    if (fileInfo.Extension.Trim().ToUpper() == ".XML" || fileInfo.Extension.Trim().ToUpper() == ".PDF")
                                    {
                                        // The entry size is cast to int and caps the bytes copied.
                                        // SaveExtractedFile stops sooner if the stream ends first.
                                        int fizeSize = (int)reader.Entry.Size;

                                        using (Stream inStream = reader.OpenEntryStream())
                                        {
                                            // The archive's creation time, set to the mail's
                                            // received time when the archive came from a mail, is
                                            // copied onto the extracted file.
                                            String fileExtracted = SaveExtractedFile(fileInfo.Name, filesList, OutputDirectory, suggestedAccount, fizeSize, inStream, archiveFileInfo.CreationTime);
                                            FlowToReturn.Add(fileExtracted);

                                            inStream.Close();

                                            CLS_GeneralFunctions.AddMsg(Callback, Level, reader.Entry.Key);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        List<CLS_FileName_Info> filesList = new List<CLS_FileName_Info>();

                        foreach (IArchiveEntry entry in archive.Entries)
                        {
                            if (!entry.IsDirectory) filesList.Add(new CLS_FileName_Info(Path.GetDirectoryName(entry.Key), Path.GetFileName(entry.Key)));
                        }

                        filesList = RenameFiles(filesList, OutputDirectory, suggestedAccount);        //- Lista con el nombre de los archivos + el equivalencia con sus nuevos nombres

                        // Entries is enumerated a second time for the data. Directory entries and
                        // non-XML/PDF files are skipped.
                        foreach (IArchiveEntry entry in archive.Entries)
                        {
                            if (!entry.IsDirectory)
                            {
                                FileInfo fileInfo = new FileInfo(entry.Key);

                                if (fileInfo.Extension.Trim().ToUpper() == ".XML" || fileInfo.Extension.Trim().ToUpper() == ".PDF")
                                {
                                    int fizeSize = (int)entry.Size;

                                    using (Stream inStream = entry.OpenEntryStream())
                                    {
                                        String fileExtracted = SaveExtractedFile(fileInfo.Name, filesList, OutputDirectory, suggestedAccount, fizeSize, inStream, archiveFileInfo.CreationTime);
                                        FlowToReturn.Add(fileExtracted);

                                        inStream.Close();

                                        CLS_GeneralFunctions.AddMsg(Callback, Level, entry.Key);
                                    }
                                }
                            }
                        }
                    }

                    // The archive is disposed before the delete, so its own open handle is
                    // released first.
                    archive.Dispose();
                    archive = null;


                    // Si no pudo eliminar el archivo original, no hay problema; solo se va a volver a procesar en la siguiente ejecución
                    try { File.Delete(FullFileName); } catch { }
                }
            }
            catch (Exception error)
            {
                // The failure is logged only if the file had already been opened as an archive.
                // Either way, the file is then moved to ErrorDirectory so that later scans of the
                // compressed folder pass it by.
                if (archive != null)
                {
                    CLS_GeneralFunctions.AppendToLogFile($"No se pudo extraer correctamente el archivo <{FullFileName}>: {error.Message}", "Error");

                    // Cierra el manejador de resultados
                    archive.Dispose();
                    archive = null;
                }

                try { CLS_GeneralFunctions.MoveFileToDirectory(FullFileName, ErrorDirectory); } catch { }
            }
            finally
            {
                // Libera todos los manejadores abiertos
                if (archive != null)
                {
                    // Disposes the archive if an earlier step left it open.
                    archive.Dispose();
                    archive = null;
                }
            }

            return FlowToReturn;
        }

        /// <summary>
        /// Writes one archive entry to OutputDirectory and returns the destination path. The name
        /// comes from the first mapping whose original file name matches, and that mapping is
        /// removed, so a second entry with the same name takes the next mapping. Without a mapping,
        /// the original name is used, prefixed with the email when one is given.
        /// </summary>
        static String SaveExtractedFile(String OriginalFileName, List<CLS_FileName_Info> FilesNames, String OutputDirectory, String Email, int FileSize, Stream EntryStream, DateTime CreationTime)
        {
            if (!Directory.Exists(OutputDirectory)) Directory.CreateDirectory(OutputDirectory);

            var fileName = FilesNames.Find(x => x.FileName.Trim().ToUpper() == OriginalFileName.Trim().ToUpper());
            String newName = String.Empty;
            if (fileName == null)
            {
                newName = String.IsNullOrWhiteSpace(Email) ? OriginalFileName : $"(({Email}))_{OriginalFileName}";
            }
            else
            {
                newName = fileName.NewFileName;
                FilesNames.Remove(fileName);
            }

            String destFileName = Path.Combine(OutputDirectory, newName);


            byte[] buff = new byte[81920];
            long totalRead = 0;
            // FileMode.Create replaces any existing file with that name.
            using (FileStream outStream = new FileStream(destFileName, FileMode.Create, FileAccess.Write))
            {
                // Copies in 81920-byte chunks up to FileSize bytes. A 200000-byte entry takes
                // reads of 81920, 81920 and 36160 bytes. A stream that ends early stops the loop
                // and leaves a shorter file.
                while (totalRead < FileSize)
                {
                    int read = EntryStream.Read(buff, 0, (int)Math.Min(buff.Length, FileSize - totalRead));
                    if (read <= 0) break;
                    outStream.Write(buff, 0, read);
                    totalRead += read;
                }
            }
            // The creation time is the one passed in, normally the archive's creation time.
            if (File.Exists(destFileName)) File.SetCreationTime(destFileName, CreationTime);

            return destFileName;
        }

        /// <summary>
        /// Moves read mail and meeting items out of the Inbox, and out of each selected subfolder,
        /// into a Procesados folder created inside that same folder. An exception outside the
        /// per-item handling ends the whole method and is logged once.
        /// </summary>
        static void MoveFromInboxToFolderNoUnreadItems(Microsoft.Office.Interop.Outlook.Account Account, List<String> SubFolders, String NewFolderName)
        {
            try
            {
                Microsoft.Office.Interop.Outlook.MAPIFolder inboxFolder = Account.DeliveryStore.GetDefaultFolder(Microsoft.Office.Interop.Outlook.OlDefaultFolders.olFolderInbox);

                // Carpeta "Procesados" en el root de la carpeta de entrada
                bool processedFolderCreated = CreateProcessedFolder(inboxFolder, NewFolderName);
                // Inbox items are moved only when the Procesados folder exists or could be
                // created.
                if (processedFolderCreated)
                {
                    // Passes repeat while the folder still holds read items, up to five in total.
                    // Read items of types that MoveOutlookItems ignores keep the count above zero
                    // and simply use up the passes. If a pass throws, it still counts before the
                    // exception leaves through the outer catch.
                    int maxSteps = 5;
                    Boolean readItemsLeft;
                    do
                    {
                        try
                        {
                            foreach (object outlookItem in inboxFolder.Items)
                            {
                                MoveOutlookItems(outlookItem, Account, inboxFolder, NewFolderName);
                            }
                        }
                        finally { maxSteps--; }
                        // Restrict("[Unread]=false") counts read items of every type still in the
                        // folder.
                        readItemsLeft = (inboxFolder.Items.Restrict("[Unread]=false").Count > 0 && maxSteps > 0);
                    } while (readItemsLeft);
                }


                // Aplica el mismo criterio para las carpetas hijas
                foreach (Microsoft.Office.Interop.Outlook.MAPIFolder iSubFolder in inboxFolder.Folders)
                {
                    // IsTest is false here, so the Procesados subfolder itself is always skipped.
                    // The SubFolders filter is the same one used while downloading.
                    if (SkipFolder(iSubFolder.Name, SubFolders, false)) continue;

                    // Unlike the Inbox case, the return value is not checked. The passes run even
                    // if creation failed, and each move then fails and is logged.
                    CreateProcessedFolder(iSubFolder, NewFolderName);

                    // Carpeta procesadas dentro de la carpeta del correo
                    int maxSteps = 5;
                    Boolean readItemsLeft;
                    do
                    {
                        try
                        {
                            foreach (object outlookItem in iSubFolder.Items)
                            {
                                MoveOutlookItems(outlookItem, Account, iSubFolder, NewFolderName);
                            }
                        }
                        finally { maxSteps--; }
                        readItemsLeft = (iSubFolder.Items.Restrict("[Unread]=false").Count > 0 && maxSteps > 0);
                    } while (readItemsLeft);
                }
            }
            catch (Exception error)
            {
                CLS_GeneralFunctions.AppendToLogFile($"MoveFromInboxToFolderNoUnreadItems: {error.Message}", "Error");
            }
        }

        /// <summary>
        /// Moves one item into FolderName under InboxFolder, but only if it is a read MailItem or
        /// MeetingItem; unread items and other types stay put. The destination is looked up by name
        /// on every call.
        /// </summary>
        static void MoveOutlookItems(object obj, Microsoft.Office.Interop.Outlook.Account Account, Microsoft.Office.Interop.Outlook.MAPIFolder InboxFolder, String FolderName)
        {
            try
            {
                Microsoft.Office.Interop.Outlook.MailItem mdfItem = obj as Microsoft.Office.Interop.Outlook.MailItem;
                if (mdfItem != null && !mdfItem.UnRead)
                {
                    try
                    {
                        // The Folders indexer throws if the named folder is missing. That
                        // exception is caught and logged, and the item stays where it is.
                        Microsoft.Office.Interop.Outlook.MAPIFolder destFolder = InboxFolder.Folders[FolderName.Trim()];
                        mdfItem.Move(destFolder);
                    }
                    catch (Exception error)
                    {
                        CLS_GeneralFunctions.AppendToLogFile($"Error al mover correos a la carpeta <{FolderName.Trim()}>: {error.Message} - {mdfItem.SenderName}", "Error");
                    }

                    // An object that is a MailItem is not also a MeetingItem, so the method
                    // returns after the mail branch.
                    return;
                }

                Microsoft.Office.Interop.Outlook.MeetingItem mItem = obj as Microsoft.Office.Interop.Outlook.MeetingItem;
                if (mItem != null && !mItem.UnRead)
                {
                    try
                    {
                        Microsoft.Office.Interop.Outlook.MAPIFolder destFolder = InboxFolder.Folders[FolderName.Trim()];
                        mItem.Move(destFolder);
                    }
                    catch (Exception error)
                    {
                        CLS_GeneralFunctions.AppendToLogFile($"Error al mover correos a la carpeta <{FolderName.Trim()}>: {error.Message} - {mItem.SenderName}", "Error");
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Returns true when the folder already exists or was added, and false when adding it
        /// failed. The Folders indexer throws for a missing name, and that exception is what
        /// triggers the creation.
        /// </summary>
        static Boolean CreateProcessedFolder(Microsoft.Office.Interop.Outlook.MAPIFolder OutlookFolder, String NewFolderName)
        {
            Boolean FlowToReturn = false;
            try
            {
                try
                {
                    _ = OutlookFolder.Folders[NewFolderName.Trim()];
                }
                catch
                {
                    // Passing Type.Missing creates the folder with the default type, that of its
                    // parent.
                    OutlookFolder.Folders.Add(NewFolderName.Trim(), Type.Missing);
                }

                FlowToReturn = true;
            }
            catch (Exception error)
            {
                CLS_GeneralFunctions.AppendToLogFile($"Error al tratar de crear la carpeta <{NewFolderName.Trim()}> en <{OutlookFolder.Name.Trim()}>: {error.Message}", "Error");
            }

            return FlowToReturn;
        }

        /// <summary>
        /// Reports PROCESSEDITEMS against all items in the Inbox and selected subfolders of every
        /// configured account, recounted through COM on each call. IntValue is the integer
        /// percentage: 45 processed of 180 gives 25. With zero items the divisor becomes 1, so the
        /// result is 0. The totals include read items even when only unread ones are processed. Any
        /// COM error drops the report silently.
        /// </summary>
        static void CalculateProgress(CLS_BackgroundCallBack Callback, OutlookObjects OutlookObj, CLS_AttachmentsDownloaderConfig_Info Config, int ProcessedEmails, int ProcessedFolders)
        {
            try
            {
                int _Email = 0;
                int unReadEmails = 0;
                int iFolders = 0;

                foreach (Microsoft.Office.Interop.Outlook.Account iAccount in OutlookObj.outlookNS.Session.Accounts)
                {
                    Microsoft.Office.Interop.Outlook.MAPIFolder iFolder = iAccount.DeliveryStore.GetDefaultFolder(Microsoft.Office.Interop.Outlook.OlDefaultFolders.olFolderInbox);

                    // This is the same trimmed, case-insensitive account match that Download uses.
                    var accountEmail = Config.Emails.Find(x => x.Trim().ToUpper() == iAccount.SmtpAddress.Trim().ToUpper());
                    if (String.IsNullOrWhiteSpace(accountEmail)) continue;

                    _Email += iFolder.Items.Count;
                    unReadEmails += iFolder.Items.Restrict("[Unread]=true").Count;
                    iFolders += 1;

                    // Folders are filtered with the same SkipFolder rule as Download, so
                    // FOLDERSTOPROCESS counts the same folders the download enters.
                    foreach (Microsoft.Office.Interop.Outlook.Folder iSubFolder in iFolder.Folders)
                    {
                        if (SkipFolder(iSubFolder.Name, Config.SubFolders, Config.IsTest)) continue;

                        _Email += iSubFolder.Items.Count;
                        unReadEmails += iSubFolder.Items.Restrict("[Unread]=true").Count;
                        iFolders += 1;
                    }
                }

                Dictionary<string, Object> stepCustom = new Dictionary<string, object>();
                stepCustom.Add("ITEMS", _Email); // Conteo total de correos
                stepCustom.Add("UNREADITEMS", unReadEmails); // Conteo solo de correos no leidos
                stepCustom.Add("PROCESSEDITEMS", ProcessedEmails); // Conteo de correos procesados
                stepCustom.Add("FOLDERSTOPROCESS", iFolders); // Conteo de carpetas a procesar
                stepCustom.Add("PROCESSEDFOLDERS", ProcessedFolders); // Conteo de carpetas procesadas

                if (Callback != null) Callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = "PROGRESS", IntValue = (ProcessedEmails * 100 / Math.Max(1, _Email)), Obj = stepCustom });
            }
            catch { }
        }

        /// <summary>
        /// Takes the account directory, not the AttachedEmails folder itself. The .msg files are
        /// deleted one by one, with each failure ignored, and then the folder is removed
        /// recursively together with anything else inside it.
        /// </summary>
        static void DeleteAttachedEmails(String AttachedEmailsDirectory)
        {
            try
            {
                if (!String.IsNullOrWhiteSpace(AttachedEmailsDirectory) && Directory.Exists(AttachedEmailsDirectory))
                {
                    String attachedEmailsDirectory = Path.Combine(AttachedEmailsDirectory, AttachedEmailFoldeName);
                    if (Directory.Exists(attachedEmailsDirectory))
                    {
                        var iFiles = Directory.GetFiles(attachedEmailsDirectory, "*.msg");
                        foreach (var iFile in iFiles)
                        {
                            try { File.Delete(iFile); } catch { }
                        }

                        // Elimina la carpeta temporal, no es problema si no la puede eliminar
                        Directory.Delete(attachedEmailsDirectory, true);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Verifica si la carpeta enviada como argumento debe omitir su procesamiento.
        /// Revisando que no sea carpeta de "procesados" o que no coincida con el filtro para omitir carpetas
        /// </summary>
        /// <param name="FolderName"></param>
        /// <param name="SubFolders"></param>
        /// <param name="IsTest"></param>
        /// <returns></returns>
        static bool SkipFolder(string FolderName, List<String> SubFolders, Boolean IsTest)
        {
            // A null filter skips every subfolder. Procesados is skipped outside test mode.
            if (SubFolders == null || (FolderName.Trim().ToUpper() == ProcessedFolderName.Trim().ToUpper() && !IsTest)) return true;

            // An entry containing "*" anywhere turns the list into an exclusion list: with
            // ["*","Spam"], Spam is skipped and Facturas is processed. Without it, the list is an
            // inclusion list: with ["Facturas"], only Facturas is processed, and an empty list
            // skips every folder. Names are compared trimmed and case-insensitively.
            Boolean allSubfolders = !String.IsNullOrWhiteSpace(SubFolders.Find(x => x.Trim().Contains("*")));
            Boolean skipSubFolder = String.IsNullOrWhiteSpace(SubFolders.Find(x => x.Trim().ToUpper() == FolderName.Trim().ToUpper()));

            // Con "*" se procesan todos los subfolders excepto los indicados; sin "*" solo los subfolders indicados
            if (allSubfolders) { if (!skipSubFolder) return true; }
            else { if (skipSubFolder) return true; }

            return false;
        }

        /// <summary>
        /// Obtiene el path física 
        /// </summary>
        /// <param name="InputDirectory"></param>
        /// <returns></returns>
        static String CheckInputDirectory(String InputDirectory)
        {
            try
            {
                // Returns the configured directory, creating it if it is missing. A blank setting,
                // or a failure to create it, falls back to "InputDirectory" under the current
                // directory. Null comes back only if that fallback also fails.
                String defaultDirectory = Path.Combine(Environment.CurrentDirectory, "InputDirectory");

                try
                {
                    if (!String.IsNullOrWhiteSpace(InputDirectory))
                    {
                        if (!Directory.Exists(InputDirectory)) Directory.CreateDirectory(InputDirectory);
                        return InputDirectory;
                    }
                }
                catch { }

                if (!Directory.Exists(defaultDirectory)) Directory.CreateDirectory(defaultDirectory);

                return defaultDirectory;
            }
            catch (Exception error)
            {
                CLS_GeneralFunctions.AppendToLogFile($"CheckInputDirectory: {error.Message}", "Error");
                // A null result here makes Path.Combine throw in CheckAccountDirectory, which logs
                // the error and also returns null.
                return null;
            }
        }

        /// <summary>
        /// Creates and returns a subfolder of InputDirectory named exactly as the address string
        /// passed in. Returns null, after logging, if creation fails.
        /// </summary>
        static String CheckAccountDirectory(String InputDirectory, String AccountAddress)
        {
            try
            {
                String tmpTestDirectory = Path.Combine(InputDirectory, AccountAddress);
                if (!Directory.Exists(tmpTestDirectory)) Directory.CreateDirectory(tmpTestDirectory);

                return tmpTestDirectory;
            }
            catch (Exception error)
            {
                CLS_GeneralFunctions.AppendToLogFile($"CheckAccountDirectory: {error.Message}", "Error");
                return null;
            }
        }

        /// <summary>
        /// Strips leading sender markers by scanning for "(", "(", "@", ")", ")" and then "_" in
        /// that order; the characters need not be adjacent. Other characters are ignored while
        /// matching. The cut moves past each complete marker, so "((x@y))_((x@y))_F_1" becomes
        /// "F_1", and text before a complete marker is dropped too.
        /// </summary>
        static String RemoveExtraMailFileName(String FileName)
        {
            // Esto normalmente se utiliza para un nombre con un formato similar a: ((correo@empresa.example))_.Nombre del archivo.xml
            // Solo debe remover la primeras partes el archivo hasta el guión al piso (_) ya que puede incluir guiones demás en el nombre del archivo

            List<char> newFileName = FileName.ToList();
            int startPosition = 0;

            Boolean firstOpenParenthesis = false;
            Boolean secondOpenParenthesis = false;
            Boolean emailSeparator = false;
            Boolean firstCloseParenthesis = false;
            Boolean secondCloseParenthesis = false;

            for (int i = 0; i < newFileName.Count(); i++)
            {
                if (newFileName[i].ToString() == "(" || newFileName[i].ToString() == ")" || newFileName[i].ToString() == "@" || newFileName[i].ToString() == "_")
                {
                    if (newFileName[i].ToString() == "(" && !firstOpenParenthesis) firstOpenParenthesis = true;
                    else if (newFileName[i].ToString() == "(" & firstOpenParenthesis && !secondOpenParenthesis) secondOpenParenthesis = true;
                    else if (newFileName[i].ToString() == "@" & firstOpenParenthesis & secondOpenParenthesis && !emailSeparator) emailSeparator = true;
                    else if (newFileName[i].ToString() == ")" & firstOpenParenthesis & secondOpenParenthesis & emailSeparator && !firstCloseParenthesis) firstCloseParenthesis = true;
                    else if (newFileName[i].ToString() == ")" & firstOpenParenthesis & secondOpenParenthesis & emailSeparator & firstCloseParenthesis && !secondCloseParenthesis) secondCloseParenthesis = true;
                    else
                    {
                        if (newFileName[i].ToString() == "_" & firstOpenParenthesis & secondOpenParenthesis & emailSeparator & firstCloseParenthesis & secondCloseParenthesis)
                        {
                            // Cuts just after the underscore and resets every flag, so a later
                            // complete marker can move the cut further along.
                            startPosition = i + 1;
                            firstOpenParenthesis = false;
                            secondOpenParenthesis = false;
                            emailSeparator = false;
                            firstCloseParenthesis = false;
                            secondCloseParenthesis = false;
                        }
                    }
                }
            }

            // When no complete marker was found, startPosition is 0 and the whole name is returned
            // unchanged.
            return FileName.Substring(startPosition);
        }

    }
}
