/*
 * Collects invoice files from local folders and uploads their XML and PDF parts to an FTP server,
 * reporting progress through a background callback. The list overload builds one company FTP
 * folder path per configuration from its output directory and company list. The per-configuration
 * overload then gathers the files, tests the connection once and picks a single remote root
 * folder. It sends each XML and then its PDF through one shared CLS_FTP whose file path and name
 * are reset before every upload. CheckFtpResult turns each upload result into a message and may
 * delete the sent file, and sends are recorded by UUID through CLS_IOBitacora_BAL.
 */
using InvoiceOrganizerCore.EntityObjects;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using NASA.PROCNASA.BackgroundTask;

namespace InvoiceOrganizerCore.BusinessLayer.Processes
{
    /// <summary>
    /// Every member is static, so calls share no fields; each per-configuration send creates its
    /// own CLS_FTP and CLS_IOBitacora_BAL.
    /// </summary>
    public class CLS_InvoiceFtpSender
    {
        #region Public

        /// <summary>
        /// Wraps a bare FTP configuration in a new CLS_IOConfig_Info so the per-configuration
        /// overload can run; only FtpConfig is set, which is the only part of the configuration
        /// that overload reads.
        /// </summary>
        public static void SendFiles(CLS_BackgroundCallBack Callback, CLS_FtpConfig_Info FtpConfig, List<string> InputDirectories)
        {
            CLS_IOConfig_Info objConfig = new CLS_IOConfig_Info();
            objConfig.FtpConfig = FtpConfig;
            CLS_InvoiceFtpSender.SendFiles(Callback, objConfig, InputDirectories);
        }

        /// <summary>
        /// Runs one send per configuration, in list order, firing CONFIGINDEX with a 1-based
        /// position before each. Any exception, including one from a null list, ends the loop
        /// silently, and NEXTPROCESS is fired from finally in every case, so listeners always see
        /// this step end.
        /// </summary>
        public static void SendFiles(CLS_BackgroundCallBack Callback, List<CLS_IOConfig_Info> Configs)
        {
            try
            {
                int indxCnf = 0;
                foreach (InvoiceOrganizerCore.EntityObjects.CLS_IOConfig_Info cnfg in Configs)
                {
                    indxCnf += 1;
                    if (Callback != null) Callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = "CONFIGINDEX", IntValue = indxCnf });

                    // The input folders come from GetCompaniesFtpFolders over this configuration's
                    // OrganizerConfig.OutputDirectory, so only the FTP subfolders of companies
                    // marked SendByFtp are scanned.
                    CLS_InvoiceFtpSender.SendFiles(Callback, cnfg, CLS_InvoiceFtpSender.GetCompaniesFtpFolders(new List<string>() { cnfg.OrganizerConfig.OutputDirectory }, cnfg.ValidatorConfig.Companies));
                    if (CLS_GeneralFunctions.TaskIsCanceling(Callback)) return;
                }
            }
            catch { }
            finally
            {
                //Indicator
                if (Callback != null) Callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = "NEXTPROCESS" });
            }
        }

        /// <summary>
        /// Sends the files of one configuration. SHOWLOADING and PROGRESS 0 come first, and
        /// FINISHED only when the run reaches the end. PROGRESS 100 and HIDELOADING are always sent
        /// from finally, even after the early returns for invalid input, a failed connection check
        /// or cancellation.
        /// </summary>
        public static void SendFiles(CLS_BackgroundCallBack Callback, CLS_IOConfig_Info Config, List<string> InputDirectories)
        {
            try
            {
                //Indicator
                if (Callback != null)
                {
                    Callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = "SHOWLOADING" });
                    Callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = "PROGRESS", IntValue = 0 });
                }

                //Check Null
                if (Config == null || Config.FtpConfig == null) return;

                //Check Valid
                if (Config.FtpConfig == null || Config.FtpConfig.Connection == null ||
                    InputDirectories == null || InputDirectories.Count == 0 ||
                    !Config.FtpConfig.Enabled) return;

                //Temp
                List<CLS_InvoiceFiles_Info> lstFls = new List<CLS_InvoiceFiles_Info>();

                //OutputDirectory
                foreach (string direcOut in InputDirectories)
                {
                    // Cancellation is polled before each directory and again before each file, so
                    // a run stops between files, never during an upload.
                    if (CLS_GeneralFunctions.TaskIsCanceling(Callback)) return;

                    //Directory Exists
                    if (System.IO.Directory.Exists(direcOut))
                    {
                        // Subfolders are searched too. Results from all directories are appended
                        // in directory order, and missing directories are skipped without a
                        // message.
                        List<CLS_InvoiceFiles_Info> lsXmlFile = CLS_GeneralFunctions.GetInvoiceFiles(direcOut, System.IO.SearchOption.AllDirectories);
                        if (lsXmlFile != null && lsXmlFile.Count > 0)
                        {
                            lstFls.AddRange(lsXmlFile);
                        }
                    }
                }

                //Upload
                if (lstFls != null && lstFls.Count > 0)
                {
                    //Init FTP
                    CLS_FTP ObjFTP = new CLS_FTP();

                    //Check Connection
                    try
                    {
                        // The connection is tested once before any upload, passing the certificate
                        // only when Ftps is set. On failure the whole configuration is abandoned
                        // with a message and a log entry, and FINISHED is not fired.
                        ObjFTP.CheckFtpConnection(Config.FtpConfig.Connection.HostName,
                                                  Config.FtpConfig.Connection.UserName,
                                                  Config.FtpConfig.Connection.Password,
                                                  Config.FtpConfig.Connection.Port,
                                                  Config.FtpConfig.Connection.Ftps ? Config.FtpConfig.Connection.Certificate : string.Empty);
                    }
                    catch (Exception ex)
                    {
                        CLS_GeneralFunctions.AddMsg(Callback, 0, string.Format("Error de FTP: {0}", ex.Message));
                        CLS_GeneralFunctions.AppendToLogFile(string.Format("No fue posible conectarse al servidor FTP: {0}", ex.Message), "Error");
                        return;
                    }

                    //Temp
                    string cRootFolderName = string.Empty;
                    // Picks the entry whose FolderKey is "DEFAULT" after trimming and uppercasing,
                    // else the first entry. With no folders the name stays empty and the remote
                    // folder below becomes "//".
                    if (Config.FtpConfig.Folders != null && Config.FtpConfig.Folders.Count > 0)
                    {
                        CLS_FptFolder_Info ftpFolder = Config.FtpConfig.Folders.Find(x => (!string.IsNullOrWhiteSpace(x.FolderKey) && x.FolderKey.Trim().ToUpper() == "DEFAULT"));
                        if (ftpFolder == null) ftpFolder = Config.FtpConfig.Folders[0];

                        cRootFolderName = ftpFolder.FolderName;
                    }
                    // folderName is set once on the shared ObjFTP and applies to every upload in
                    // the loop.
                    ObjFTP.folderName = "/" + cRootFolderName + "/";

                    //Send
                    int index = 0;
                    CLS_IOBitacora_BAL ioBitacora = new CLS_IOBitacora_BAL();

                    foreach (CLS_InvoiceFiles_Info Fls in lstFls)
                    {
                        if (CLS_GeneralFunctions.TaskIsCanceling(Callback)) return;

                        //GetInfo
                        InvoiceOrganizerCore.EntityObjects.CLS_Cfdi_Info cfd = CLS_GeneralFunctions.GetCfdInfo(Fls.XmlFile.FullName);

                        //SkipOnly XmlPagoSend
                        bool lSendIt = true;
                        // A payment (TipoComprobante "P", trimmed, case-insensitive) is skipped
                        // only when SkipPayments is set and the XML could be parsed. A skipped
                        // file goes to the else branches below, which delete its local XML and PDF
                        // instead of sending them.
                        if (Config.FtpConfig.SkipPayments &&
                            cfd != null && !string.IsNullOrWhiteSpace(cfd.TipoComprobante) &&
                            cfd.TipoComprobante.Trim().ToUpper() == "P") lSendIt = false;

                        //Indicator
                        if (Callback != null) Callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = "PROGRESS", IntValue = (index * 100) / Math.Max(1, lstFls.Count * 2) });
                        // Each file takes two progress steps, one before its XML and one before
                        // its PDF, on a scale of twice the file count. With 4 files, the second
                        // file reports (2*100)/8 = 25 and then (3*100)/8 = 37. Math.Max keeps the
                        // divisor at least 1.
                        index += 1;

                        // Lets the "Enviando archivos por FTP:" header appear once per file, even
                        // when both parts are sent.
                        bool lMsgSending = false;
                        #region XML
                        try
                        {
                            // Uses the non-short-circuit & on two bools, which gives the same
                            // result as &&. When XML sending is off, or the file is a skipped
                            // payment, the else branch deletes the local XML.
                            if (Config.FtpConfig.SendXml & lSendIt)
                            {
                                if (Fls.XmlFile != null && Fls.XmlFile.Exists)
                                {
                                    //SendMsg
                                    CLS_GeneralFunctions.AddMsg(Callback, 0, "Enviando archivos por FTP:");
                                    lMsgSending = true;

                                    //Send
                                    ObjFTP.filePath = Fls.XmlFile.FullName;
                                    // The remote name drops the e-mail part through
                                    // RemoveEmailFromFileName, while filePath still points at the
                                    // local file name.
                                    string FileName = CLS_GeneralFunctions.RemoveEmailFromFileName(Fls.XmlFile.Name);
                                    ObjFTP.name_file = FileName;
                                    CLS_GeneralFunctions.AddMsg(Callback, 1, FileName);
                                    string lftpRslt = ObjFTP.ConnectFTP(Config.FtpConfig.Connection.Ftps,
                                                                           Config.FtpConfig.Connection.HostName,
                                                                           Config.FtpConfig.Connection.UserName,
                                                                           Config.FtpConfig.Connection.Password,
                                                                           Config.FtpConfig.Connection.Port,
                                                                           Config.FtpConfig.Connection.Ftps ? Config.FtpConfig.Connection.Certificate : string.Empty);
                                    // Any result other than "<FILEEXISTS>" or "<NOTSENT>" counts
                                    // as success, and the local XML is then deleted when
                                    // RemoveFilesAfterSend is set.
                                    string lFtpInfo = CheckFtpResult(lftpRslt, Fls.XmlFile, Config.FtpConfig.RemoveFilesAfterSend);
                                    if (!string.IsNullOrWhiteSpace(lFtpInfo)) CLS_GeneralFunctions.AddMsg(Callback, 2, lFtpInfo);

                                    //RegSent
                                    if (cfd != null && !string.IsNullOrWhiteSpace(cfd.UUID) && lftpRslt != "<NOTSENT>")
                                    {
                                        // The record is written for any result other than exactly
                                        // "<NOTSENT>", so "<FILEEXISTS>" and an empty result also
                                        // count as sent. This comparison is exact, unlike the
                                        // trimmed, uppercased one in CheckFtpResult.
                                        ioBitacora.UpdateFiledFtpXmlSent(cfd.UUID, Fls.XmlFile.DirectoryName, cRootFolderName);
                                    }
                                }

                            }
                            else
                            {
                                //Delete
                                try
                                {
                                    // The delete is best-effort; an error leaves the file in place
                                    // with no message.
                                    if (Fls.XmlFile != null && Fls.XmlFile.Exists) Fls.XmlFile.Delete();
                                }
                                catch { }

                            }
                        }
                        catch (Exception ex)
                        {
                            // An upload error is reported and logged for this part only; the loop
                            // goes on with the PDF and the remaining files.
                            CLS_GeneralFunctions.AddMsg(Callback, 2, string.Format("Error de envío: {0}", ex.Message));
                            CLS_GeneralFunctions.AppendToLogFile(string.Format("El envio por FTP no se realizó correctamente ({0}): {1}", Fls.XmlFile.Name, ex.Message), "Error");
                        }

                        //Indicator
                        if (Callback != null) Callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = "PROGRESS", IntValue = (index * 100) / Math.Max(1, lstFls.Count * 2) });
                        // Second progress step for this file, taken whether or not the XML was
                        // sent.
                        index += 1;
                        #endregion
                        #region PDF
                        try
                        {
                            // Follows the same rules as the XML: a disabled or skipped PDF is
                            // deleted locally, and a sent one may be removed by CheckFtpResult.
                            if (Config.FtpConfig.SendPdf & lSendIt)
                            {
                                if (Fls.PdfFile != null && Fls.PdfFile.Exists)
                                {
                                    //SendMsg
                                    if (!lMsgSending) CLS_GeneralFunctions.AddMsg(Callback, 0, "Enviando archivos por FTP:");

                                    //Send
                                    ObjFTP.filePath = Fls.PdfFile.FullName;
                                    string FileName = CLS_GeneralFunctions.RemoveEmailFromFileName(Fls.PdfFile.Name);
                                    ObjFTP.name_file = FileName;
                                    CLS_GeneralFunctions.AddMsg(Callback, 1, FileName);
                                    string lftpRslt = ObjFTP.ConnectFTP(Config.FtpConfig.Connection.Ftps,
                                                                           Config.FtpConfig.Connection.HostName,
                                                                           Config.FtpConfig.Connection.UserName,
                                                                           Config.FtpConfig.Connection.Password,
                                                                           Config.FtpConfig.Connection.Port,
                                                                           Config.FtpConfig.Connection.Ftps ? Config.FtpConfig.Connection.Certificate : string.Empty);
                                    string lFtpInfo = CheckFtpResult(lftpRslt, Fls.PdfFile, Config.FtpConfig.RemoveFilesAfterSend);
                                    if (!string.IsNullOrWhiteSpace(lFtpInfo)) CLS_GeneralFunctions.AddMsg(Callback, 2, lFtpInfo);

                                    //RegSent
                                    if (cfd != null && !string.IsNullOrWhiteSpace(cfd.UUID) && lftpRslt != "<NOTSENT>")
                                    {
                                        // The PDF record passes the XML's DirectoryName, the same
                                        // value given for the XML record of this pair.
                                        ioBitacora.UpdateFiledFtpPdfSent(cfd.UUID, Fls.XmlFile.DirectoryName, cRootFolderName);
                                    }
                                }
                            }
                            else
                            {
                                //Delete
                                try
                                {
                                    if (Fls.PdfFile != null && Fls.PdfFile.Exists) Fls.PdfFile.Delete();
                                }
                                catch { }
                            }
                        }
                        catch (Exception ex)
                        {
                            CLS_GeneralFunctions.AddMsg(Callback, 2, string.Format("Error de envío: {0}", ex.Message));
                            CLS_GeneralFunctions.AppendToLogFile(string.Format("El envio por FTP no se realizó correctamente ({0}): {1}", Fls.PdfFile.Name, ex.Message), "Error");
                        }
                        #endregion
                    }
                }

                //Finished
                if (Callback != null) Callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = "FINISHED" });
            }
            catch (Exception ex)
            {
                // Unexpected errors reach the callback as ERROR, with the text prefixed by
                // "SendFiles:"; finally still hides the loading indicator.
                if (Callback != null) Callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = "ERROR", StrValue = string.Format("SendFiles: {0}", ex.Message) });
            }
            finally
            {
                //Indicator
                if (Callback != null)
                {
                    Callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = "PROGRESS", IntValue = 100 });
                    Callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = "HIDELOADING" });
                }
            }
        }


        /// <summary>
        /// Returns Path.Combine(directory, Rfc, "FTP") for each pairing of an existing directory
        /// with a company that has an Rfc and SendByFtp set. For example, "C:\Out" and Rfc "ABC"
        /// give "C:\Out\ABC\FTP". The FTP folders themselves are not checked here; SendFiles skips
        /// those that do not exist.
        /// </summary>
        public static List<string> GetCompaniesFtpFolders(List<string> OrganizedDirectory, List<CLS_CompanyProject_Info> Companies)
        {
            List<string> lstCompInFolders = new List<string>();

            foreach (string direcOut in OrganizedDirectory)
            {
                if (Directory.Exists(direcOut))
                {
                    foreach (InvoiceOrganizerCore.EntityObjects.CLS_CompanyProject_Info comp in Companies)
                    {
                        if (!string.IsNullOrWhiteSpace(comp.Rfc) && comp.SendByFtp)
                        {
                            string lFtpFolder = Path.Combine(direcOut, comp.Rfc, "FTP");
                            lstCompInFolders.Add(lFtpFolder);
                        }
                    }
                }
            }

            return lstCompInFolders;
        }

        #endregion

        #region Private

        /// <summary>
        /// Looks up a folder name by key: first an entry whose FolderKey matches after trimming and
        /// uppercasing, else the "DEFAULT" entry, with null entries passed over. A blank key
        /// matches nothing directly, so it falls to DEFAULT. Returns the trimmed FolderName, or
        /// null when nothing matches, the name is blank, or an error occurs, which is logged.
        /// </summary>
        private static string GetFolderName(string FolderKey, List<CLS_FptFolder_Info> Folders)
        {
            //Def
            string lFolderName = null;

            try
            {
                //Cta
                string cFolderKey = (string.IsNullOrWhiteSpace(FolderKey) ? string.Empty : FolderKey.Trim());

                if (Folders != null && Folders.Count > 0)
                {
                    //Obj
                    CLS_FptFolder_Info objFld = Folders.Find(x =>
                                                     x != null &&
                                                    !string.IsNullOrWhiteSpace(x.FolderKey) &&
                                                    x.FolderKey.Trim().ToUpper() == cFolderKey.Trim().ToUpper());

                    if (objFld == null)
                        objFld = Folders.Find(x =>
                                              x != null &&
                                             !string.IsNullOrWhiteSpace(x.FolderKey) &&
                                             x.FolderKey.Trim().ToUpper() == "DEFAULT");

                    if (objFld != null)
                        lFolderName = (string.IsNullOrWhiteSpace(objFld.FolderName) ? null : objFld.FolderName.Trim());
                }
            }
            catch (Exception ex)
            {
                CLS_GeneralFunctions.AppendToLogFile(string.Format("No se pudo obtener carpeta FTP: {0}", ex.Message), "Error");
            }

            //Ret
            return lFolderName;
        }

        /// <summary>
        /// Maps an upload result to a user message. A blank result returns null, with no message
        /// and no delete. "&lt;FILEEXISTS&gt;" and "&lt;NOTSENT&gt;" (trimmed, case-insensitive)
        /// get their own messages and keep the file. Any other text counts as success: the local
        /// file is deleted when RemoveFile is set, delete errors are ignored, and the success
        /// message is returned.
        /// </summary>
        private static string CheckFtpResult(string FtpResult, FileInfo File, bool RemoveFile)
        {
            if (!string.IsNullOrWhiteSpace(FtpResult))
            {
                switch (FtpResult.Trim().ToUpper())
                {
                    case "<FILEEXISTS>":
                        return "El archivo ya se existe en el directorio FTP";
                    case "<NOTSENT>":
                        return "El archivo no se ha enviado";
                    default:
                        //Delete
                        if (RemoveFile)
                        {
                            try { File.Delete(); }
                            catch { }
                        }
                        break;
                }

                return "El archivo se envió correctamente";
            }
            else return null;
        }

        #endregion
    }
}
