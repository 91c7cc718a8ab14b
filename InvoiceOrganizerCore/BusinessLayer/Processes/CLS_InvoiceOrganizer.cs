/*
 * Sorts incoming invoice files into folders under an output directory and records organized CFDI
 * by UUID through CLS_IOBitacora_BAL. The per-configuration Organize gathers the files, then picks
 * a target folder for each one. An XML whose CFDI data suits the organize type goes to an
 * RFC-based folder, placed under [UNCONFIGURED] when the receiver company is not configured.
 * Unusable XML, PDFs without a matching XML and other files go to [UNORGANIZED] subfolders chosen
 * by kind and content. Moves happen in a finally block, where a PDF sharing an XML's base name is
 * carried along with it.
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
    /// Every member is static; each Organize call keeps its state in locals and creates its own
    /// CLS_IOBitacora_BAL.
    /// </summary>
    public class CLS_InvoiceOrganizer
    {

        #region Const

        /// <summary>
        /// Parent folder for files that could not be organized; GetUnorganizedDirectory splits it
        /// into Empty, Cfdi, Ack, Pdf and Others.
        /// </summary>
        public const string UnorganizedFolderName = "[UNORGANIZED]";
        /// <summary>
        /// Parent folder for CFDI whose receiver RFC matches no configured company; the RFC folders
        /// are built beneath it.
        /// </summary>
        public const string UnconfiguredFolderName = "[UNCONFIGURED]";
        /// <summary>
        /// Fallback output folder, created under the current directory when OutputDirectory is
        /// blank or cannot be created.
        /// </summary>
        public const string OrganizedFolderName = "Organized";

        #endregion

        #region Public


        /// <summary>
        /// Wraps organizer settings and a company list in a new CLS_IOConfig_Info; the company list
        /// is the only validator setting carried over.
        /// </summary>
        public static void Organize(CLS_BackgroundCallBack Callback, CLS_OrganizerConfig_Info OrganizerConfig, List<CLS_CompanyProject_Info> Companies, List<string> Files = null)
        {
            CLS_IOConfig_Info objConfig = new CLS_IOConfig_Info();
            objConfig.OrganizerConfig = OrganizerConfig;
            objConfig.ValidatorConfig = new CLS_ValidatorConfig_Info() { Companies = Companies };
            CLS_InvoiceOrganizer.Organize(Callback, objConfig, Files);
        }

        /// <summary>
        /// For each configuration, fires CONFIGINDEX with a 1-based position, then organizes
        /// through the wrapping overload. Only OrganizerConfig and Companies are used, and files
        /// always come from the input directories. Cancellation stops the loop after the current
        /// configuration. Exceptions are swallowed, and NEXTPROCESS is always fired from finally.
        /// </summary>
        public static void Organize(CLS_BackgroundCallBack Callback, List<CLS_IOConfig_Info> Configs)
        {
            try
            {
                int indxCnf = 0;
                foreach (InvoiceOrganizerCore.EntityObjects.CLS_IOConfig_Info cnfg in Configs)
                {
                    indxCnf += 1;
                    if (Callback != null) Callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = "CONFIGINDEX", IntValue = indxCnf });

                    CLS_InvoiceOrganizer.Organize(Callback, cnfg.OrganizerConfig, cnfg.ValidatorConfig.Companies);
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
        /// Organizes one configuration. A non-empty InputDirectory list is required even when Files
        /// is given; a non-empty Files list replaces the directory scan. SHOWLOADING and PROGRESS 0
        /// come first and FINISHED at the normal end, while PROGRESS 100 and HIDELOADING are always
        /// sent from finally.
        /// </summary>
        public static void Organize(CLS_BackgroundCallBack Callback, CLS_IOConfig_Info Config, List<string> Files = null)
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
                if (Config == null || Config.OrganizerConfig == null) return;

                //Check Valid
                if (Config.OrganizerConfig.InputDirectory == null ||
                    Config.OrganizerConfig.InputDirectory.Count == 0) return;

                //Obtener archivos
                List<string> lstFilesOrganize = null;
                // With no explicit files, every existing, non-blank input directory is listed
                // through GetSortedFiles and the results are appended in directory order.
                if (Files == null || Files.Count <= 0)
                {
                    //Temp
                    lstFilesOrganize = new List<string>();

                    foreach (string directory in Config.OrganizerConfig.InputDirectory)
                    {
                        if (CLS_GeneralFunctions.TaskIsCanceling(Callback)) return;

                        if (!string.IsNullOrWhiteSpace(directory) && System.IO.Directory.Exists(directory))
                        {
                            lstFilesOrganize.AddRange(CLS_GeneralFunctions.GetSortedFiles(directory));
                        }
                    }
                }
                else
                {
                    lstFilesOrganize = CLS_GeneralFunctions.GetSortedFiles(Files);
                }

                //CheckDirectoryOut
                string OutputPath = CLS_InvoiceOrganizer.CheckOutputDirectory(Config.OrganizerConfig.OutputDirectory);

                //Process
                int index = 0;
                // OutputPath is the configured folder, or the Organized fallback when that folder
                // is blank or cannot be created.
                CLS_IOBitacora_BAL ioBitacora = new CLS_IOBitacora_BAL();
                foreach (string direcIn in lstFilesOrganize)
                {
                    if (CLS_GeneralFunctions.TaskIsCanceling(Callback)) return;

                    //Exists?
                    FileInfo InFileInfo = new FileInfo(direcIn);
                    // Files that no longer exist are skipped. This is how a PDF already moved with
                    // its XML earlier in the list is passed over.
                    if (!InFileInfo.Exists) continue;

                    //Def Out
                    string OutDirFile = null;
                    // OrganizaOk is set only for a CFDI placed under a configured company, and the
                    // finally block clears it when the move fails. lUUID_In is filled only from a
                    // parsed XML.
                    bool OrganizaOk = false;
                    string lUUID_In = string.Empty;
                    try
                    {
                        //Indicator
                        if (Callback != null) Callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = "PROGRESS", IntValue = Math.Min((index * 100) / Math.Max(1, lstFilesOrganize.Count), 100) });
                        // Progress is Math.Min(index*100 / max(1, count), 100). index also
                        // advances when a listed PDF is moved with its XML. For example, with
                        // [a.xml, a.pdf], a.xml reports 0 and index goes to 1, then the PDF move
                        // makes it 2, and a.pdf then skips as missing without an event.
                        index += 1;

                        // The extension check ignores case, so ".XML" and ".Pdf" take the same
                        // branches.
                        switch (InFileInfo.Extension.ToLower())
                        {
                            case ".xml":
                                {
                                    //GetInfo From Xml
                                    CLS_Cfdi_Info objCfd = CLS_GeneralFunctions.GetCfdInfo(InFileInfo.FullName);
                                    // The UUID is kept even when the file turns out unorganizable;
                                    // it is recorded only if OrganizaOk ends true.
                                    if (objCfd != null) lUUID_In = objCfd.UUID;

                                    //CheckOrganizeFile
                                    if (!CfdiCanOrganize(objCfd, Config.OrganizerConfig.OrganizeType))
                                    {
                                        // An XML that fails CfdiCanOrganize goes to an
                                        // [UNORGANIZED] subfolder chosen from its content. Its PDF
                                        // is only named in the messages here; it moves in finally.
                                        CLS_GeneralFunctions.AddMsg(Callback, 0, string.Format("Sin Organizar: {0}", InFileInfo.Name));

                                        string lpdfPath = GetPdfPath(InFileInfo.FullName);
                                        if (!string.IsNullOrWhiteSpace(lpdfPath)) CLS_GeneralFunctions.AddMsg(Callback, 1, Path.GetFileName(lpdfPath));

                                        OutDirFile = GetUnorganizedDirectory(OutputPath, InFileInfo);
                                    }
                                    else
                                    {
                                        CLS_GeneralFunctions.AddMsg(Callback, 0, string.Format("Organizando CFDI de: {0} - {1}", objCfd.RfcEmisor, objCfd.RazonSocialEmisor));
                                        CLS_GeneralFunctions.AddMsg(Callback, 1, string.Format("Para: {0} - {1}", objCfd.RfcReceptor, objCfd.RazonSocialReceptor));
                                        CLS_GeneralFunctions.AddMsg(Callback, 2, InFileInfo.Name);

                                        string lpdfPath = GetPdfPath(InFileInfo.FullName);
                                        if (!string.IsNullOrWhiteSpace(lpdfPath)) CLS_GeneralFunctions.AddMsg(Callback, 2, Path.GetFileName(lpdfPath));

                                        //Check Company Configured
                                        CLS_CompanyProject_Info objCompProj = null;
                                        // The company lookup runs only when unconfigured companies
                                        // are not ignored and the list is non-empty. It matches
                                        // Rfc to RfcReceptor after trimming and uppercasing.
                                        if (!Config.OrganizerConfig.IgnoreUnconfiguredCompanies &&
                                            Config.ValidatorConfig.Companies != null && Config.ValidatorConfig.Companies.Count > 0)
                                            objCompProj = Config.ValidatorConfig.Companies.Find(x =>
    !string.IsNullOrWhiteSpace(x.Rfc) && !string.IsNullOrWhiteSpace(objCfd.RfcReceptor) &&
    x.Rfc.ToUpper().Trim() == objCfd.RfcReceptor.ToUpper().Trim());

                                        // When unconfigured companies matter and no company
                                        // matches, including when the company list is empty or
                                        // missing, the RFC folders are built under [UNCONFIGURED]
                                        // and OrganizaOk stays false, so no record is written.
                                        // With IgnoreUnconfiguredCompanies set, every organizable
                                        // CFDI goes straight under OutputPath.
                                        if (!Config.OrganizerConfig.IgnoreUnconfiguredCompanies && objCompProj == null)
                                        {
                                            OutDirFile =
                                            CLS_InvoiceOrganizer.GetOrganizedDirectory(Config.OrganizerConfig.OrganizeType, objCfd, Path.Combine(OutputPath, CLS_InvoiceOrganizer.UnconfiguredFolderName));
                                        }
                                        else
                                        {
                                            OutDirFile =
                                            CLS_InvoiceOrganizer.GetOrganizedDirectory(Config.OrganizerConfig.OrganizeType, objCfd, OutputPath);
                                            // The flag is provisional; the finally block clears it
                                            // if the move fails.
                                            OrganizaOk = true;
                                        }
                                    }
                                }
                                break;
                            case ".pdf":
                                {
                                    // A PDF that has an XML with the same base name beside it gets
                                    // no target here. It is left for that XML to carry in finally,
                                    // whichever of the two comes first in the list. Only a PDF
                                    // without such an XML goes to [UNORGANIZED]\Pdf.
                                    string lxmlPath = GetXmlPath(InFileInfo.FullName);
                                    if (string.IsNullOrWhiteSpace(lxmlPath))
                                    {
                                        CLS_GeneralFunctions.AddMsg(Callback, 0, string.Format("Sin Organizar: {0}", InFileInfo.Name));
                                        OutDirFile = GetUnorganizedDirectory(OutputPath, InFileInfo);
                                    }
                                }
                                break;
                            default:
                                {
                                    CLS_GeneralFunctions.AddMsg(Callback, 0, string.Format("Sin Organizar: {0}", InFileInfo.Name));
                                    // Any other extension goes to [UNORGANIZED]\Others.
                                    OutDirFile = GetUnorganizedDirectory(OutputPath, InFileInfo);
                                }
                                break;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception while choosing a target sends the file to [UNORGANIZED]
                        // and logs its full path.
                        CLS_GeneralFunctions.AddMsg(Callback, 0, string.Format("Sin Organizar: {0}", InFileInfo.Name));
                        OutDirFile = GetUnorganizedDirectory(OutputPath, InFileInfo);
                        CLS_GeneralFunctions.AppendToLogFile(string.Format("No se proceso correctamente el archivo <{0}>: {1}", InFileInfo.FullName, ex.Message), "Error");
                    }
                    finally
                    {
                        //Move
                        try
                        {
                            if (!string.IsNullOrWhiteSpace(OutDirFile))
                            {
                                // The PDF with the same base name follows its XML. Both are moved
                                // even to the unorganized and unconfigured folders. When the XML
                                // is not moved, its PDF stays and it is not marked organized.
                                if (!CLS_GeneralFunctions.MoveFileToDirectory(InFileInfo.FullName, OutDirFile)) OrganizaOk = false;
                                else if (InFileInfo.Extension.ToLower() == ".xml")
                                {
                                    // InFileInfo still holds the original path after the move, so
                                    // GetPdfPath looks in the XML's original folder, where the PDF
                                    // still sits.
                                    string PdfPath = GetPdfPath(InFileInfo.FullName);
                                    if (!string.IsNullOrWhiteSpace(PdfPath))
                                    {
                                        //Move Pdf
                                        if (CLS_GeneralFunctions.MoveFileToDirectory(PdfPath, OutDirFile))
                                        {
                                            //Cuenta el pdf de la lista como procesado
                                            if (!string.IsNullOrWhiteSpace(lstFilesOrganize.Find(x => x.Trim().ToUpper() == PdfPath.Trim().ToUpper())))
                                            {
                                                // The list match is trimmed and case-insensitive. A
                                                // failed PDF move leaves OrganizaOk unchanged, so
                                                // the XML can still be recorded.
                                                index += 1;
                                            }
                                        }
                                    }
                                }
                            }
                            // Without an output folder (for an XML, one that could not be created)
                            // nothing moves, so nothing is marked organized.
                            else OrganizaOk = false;
                        }
                        catch (Exception ex)
                        {
                            // A move exception clears the flag so no record is written, and it is
                            // logged with the file's full path.
                            OrganizaOk = false;
                            CLS_GeneralFunctions.AppendToLogFile(string.Format("No se movió correctamente el archivo <{0}>: {1}", InFileInfo.FullName, ex.Message), "Error");
                        }

                        //Only Xml
                        try
                        {
                            // Uses the non-short-circuit &. Only an XML with a UUID whose
                            // organized move succeeded is recorded, and errors from the record
                            // call are ignored.
                            if (!string.IsNullOrWhiteSpace(lUUID_In) &
                                OrganizaOk)
                            {
                                ioBitacora.UpdateFieldOrganized(lUUID_In);
                            }
                        }
                        catch { }
                    }

                }

                //Finished
                if (Callback != null) Callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = "FINISHED" });
            }
            catch (Exception ex)
            {
                // Unexpected errors are only logged here; unlike CLS_InvoiceFtpSender, no ERROR
                // event is fired.
                CLS_GeneralFunctions.AppendToLogFile(ex.Message, "Error");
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

        #endregion

        #region Private

        /// <summary>
        /// Decides whether a CFDI can go to an RFC folder, checking in order: it was parsed, the
        /// type is not Unorganize, and at least one RFC is present. Sender needs RfcEmisor,
        /// Receiver needs RfcReceptor, and SenderReceiver and ReceiverSender need both. For
        /// example, Receiver with only RfcEmisor gives false. A type value not named here passes,
        /// and GetOrganizedDirectory then uses [UNORGANIZED].
        /// </summary>
        private static bool CfdiCanOrganize(InvoiceOrganizerCore.EntityObjects.CLS_Cfdi_Info cfdInfo, InvoiceOrganizerCore.EntityObjects.CLS_OrganizerConfig_Info.eOrganizeType OrganizeType)
        {
            if (cfdInfo == null) return false;
            else
            if (OrganizeType == InvoiceOrganizerCore.EntityObjects.CLS_OrganizerConfig_Info.eOrganizeType.Unorganize) return false;
            else
            if (string.IsNullOrWhiteSpace(cfdInfo.RfcEmisor) && string.IsNullOrWhiteSpace(cfdInfo.RfcReceptor)) return false;
            else
            if (OrganizeType == InvoiceOrganizerCore.EntityObjects.CLS_OrganizerConfig_Info.eOrganizeType.Sender && string.IsNullOrWhiteSpace(cfdInfo.RfcEmisor)) return false;
            else
            if (OrganizeType == InvoiceOrganizerCore.EntityObjects.CLS_OrganizerConfig_Info.eOrganizeType.Receiver && string.IsNullOrWhiteSpace(cfdInfo.RfcReceptor)) return false;
            else
            if ((OrganizeType == InvoiceOrganizerCore.EntityObjects.CLS_OrganizerConfig_Info.eOrganizeType.SenderReceiver ||
                OrganizeType == InvoiceOrganizerCore.EntityObjects.CLS_OrganizerConfig_Info.eOrganizeType.ReceiverSender) && (
                string.IsNullOrWhiteSpace(cfdInfo.RfcEmisor) || string.IsNullOrWhiteSpace(cfdInfo.RfcReceptor))) return false;
            else
                return true;
        }


        /// <summary>
        /// Returns the configured directory, creating it if needed. When it is blank or cannot be
        /// created, it falls back to Organized under the current directory, creating that too. If
        /// that also fails, the error is logged and null is returned.
        /// </summary>
        private static string CheckOutputDirectory(string OutputDirectory)
        {
            try
            {
                //Default
                string lOut = Path.Combine(Environment.CurrentDirectory, CLS_InvoiceOrganizer.OrganizedFolderName);

                try
                {
                    if (!string.IsNullOrWhiteSpace(OutputDirectory))
                    {
                        if (!Directory.Exists(OutputDirectory)) Directory.CreateDirectory(OutputDirectory);

                        return OutputDirectory;
                    }
                }
                catch { }

                if (!Directory.Exists(lOut)) Directory.CreateDirectory(lOut);

                return lOut;
            }
            catch (Exception ex)
            {
                CLS_GeneralFunctions.AppendToLogFile(string.Format("CheckOutputDirectory: {0}", ex.Message), "Error");
                return null;
            }
        }


        /// <summary>
        /// Builds and creates the RFC folder under OutputDirectory. For example, SenderReceiver
        /// with RfcEmisor "AAA" and RfcReceptor "BBB" under "D:\Out" gives "D:\Out\AAA\BBB", and
        /// ReceiverSender gives "D:\Out\BBB\AAA". When a needed RFC fails IsFolderSegment, the
        /// folder is [UNORGANIZED] under the given base. Any failure returns null, which leaves the
        /// file unmoved.
        /// </summary>
        private static string GetOrganizedDirectory(InvoiceOrganizerCore.EntityObjects.CLS_OrganizerConfig_Info.eOrganizeType OrganizeType, InvoiceOrganizerCore.EntityObjects.CLS_Cfdi_Info cfdInfo, string OutputDirectory)
        {
            //Defa
            string Out = null;

            try
            {
                //Defa
                string fileN = string.Empty;

                //Name
                switch (OrganizeType)
                {
                    case CLS_OrganizerConfig_Info.eOrganizeType.Sender:
                        fileN = IsFolderSegment(cfdInfo.RfcEmisor) ? cfdInfo.RfcEmisor : string.Empty;
                        break;
                    case CLS_OrganizerConfig_Info.eOrganizeType.Receiver:
                        fileN = IsFolderSegment(cfdInfo.RfcReceptor) ? cfdInfo.RfcReceptor : string.Empty;
                        break;
                    case CLS_OrganizerConfig_Info.eOrganizeType.SenderReceiver:
                        fileN = (IsFolderSegment(cfdInfo.RfcEmisor) && IsFolderSegment(cfdInfo.RfcReceptor)) ? Path.Combine(cfdInfo.RfcEmisor, cfdInfo.RfcReceptor) : string.Empty;
                        break;
                    case CLS_OrganizerConfig_Info.eOrganizeType.ReceiverSender:
                        fileN = (IsFolderSegment(cfdInfo.RfcReceptor) && IsFolderSegment(cfdInfo.RfcEmisor)) ? Path.Combine(cfdInfo.RfcReceptor, cfdInfo.RfcEmisor) : string.Empty;
                        break;
                    default:
                        fileN = CLS_InvoiceOrganizer.UnorganizedFolderName;
                        break;
                }

                if (string.IsNullOrWhiteSpace(fileN)) fileN = CLS_InvoiceOrganizer.UnorganizedFolderName;

                //Output
                Out = Path.Combine(OutputDirectory, fileN);

                //IncrementDirectory
                if (!Directory.Exists(Out)) Directory.CreateDirectory(Out);
            }
            catch
            {
                Out = null;
            }

            return Out;
        }

        /// <summary>
        /// True only for a name usable as a single folder level. It must not be blank or made only
        /// of dots and spaces, so "." and ".." are rejected. It must also hold no character invalid
        /// in file names, a set that includes the platform's directory separator.
        /// </summary>
        private static bool IsFolderSegment(string Name)
        {
            return !string.IsNullOrWhiteSpace(Name) &&
                   Name.Trim().Trim('.').Trim().Length > 0 &&
                   Name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
        }

        /// <summary>
        /// Picks an [UNORGANIZED] subfolder. For XML, the text is uppercased and stripped of spaces
        /// and the platform newline. A blank result gives Empty, the opening and closing
        /// cfdi:Comprobante tags together give Cfdi, all four markers tested below give Ack, and
        /// anything else gives Others. PDFs go to Pdf and other files to Others. A read error
        /// leaves the bare [UNORGANIZED] folder, and a creation failure returns null.
        /// </summary>
        private static string GetUnorganizedDirectory(string OutputDirectory, FileInfo File)
        {
            //Default
            string Out = Path.Combine(OutputDirectory, CLS_InvoiceOrganizer.UnorganizedFolderName);

            try
            {
                switch (File.Extension.ToLower())
                {
                    case ".xml":
                        {
                            //Get
                            string lRead = System.IO.File.ReadAllText(File.FullName);

                            //Ok
                            string lToCompare = lRead.ToUpper().Replace(" ", string.Empty).Replace(Environment.NewLine, string.Empty);
                            if (string.IsNullOrWhiteSpace(lToCompare.Trim()))
                            {
                                Out = Path.Combine(Out, "Empty");
                            }
                            else
                            if (lToCompare.Contains("<CFDI:COMPROBANTE") && lToCompare.Contains("</CFDI:COMPROBANTE>"))
                            {
                                Out = Path.Combine(Out, "Cfdi");
                            }
                            else if (lToCompare.Contains("HTTP://CANCELACFD.SAT.GOB.MX") &&
                                lToCompare.Contains("RFCEMISOR") &&
                                lToCompare.Contains("UUID") &&
                                lToCompare.Contains("ESTATUSUUID"))
                            {
                                Out = Path.Combine(Out, "Ack");
                            }
                            else
                            {
                                Out = Path.Combine(Out, "Others");
                            }
                        }
                        break;
                    case ".pdf":
                        Out = Path.Combine(Out, "Pdf");
                        break;
                    default:
                        Out = Path.Combine(Out, "Others");
                        break;
                }
            }
            catch { }

            //IncrementDirectory
            try
            {
                if (!Directory.Exists(Out)) Directory.CreateDirectory(Out);
            }
            catch
            {
                Out = null;
            }

            return Out;
        }

        /// <summary>
        /// Looks for a PDF beside the XML with the same base name, for example "C:\In\f1.xml" gives
        /// "C:\In\f1.pdf". Returns null when that file does not exist. The extension is appended in
        /// lowercase.
        /// </summary>
        private static string GetPdfPath(string XmlFilePath)
        {
            string lPdfPath = Path.Combine(Path.GetDirectoryName(XmlFilePath), Path.GetFileNameWithoutExtension(Path.GetFileName(XmlFilePath))) + ".pdf";
            return File.Exists(lPdfPath) ? lPdfPath : null;
        }

        /// <summary>
        /// Mirror of GetPdfPath: "C:\In\f1.pdf" gives "C:\In\f1.xml", or null when no such XML
        /// exists.
        /// </summary>
        private static string GetXmlPath(string PdfFilePath)
        {
            string lXmlPath = Path.Combine(Path.GetDirectoryName(PdfFilePath), Path.GetFileNameWithoutExtension(Path.GetFileName(PdfFilePath))) + ".xml";
            return File.Exists(lXmlPath) ? lXmlPath : null;
        }

        #endregion
    }
}
