/*
 * Turns a typed configuration DataSet into settings objects. GetConfigs builds one config per
 * Configuration row from four parts: downloader, organizer, validator and FTP. Later parts are
 * built from earlier ones: organizer input folders come from the download directory plus each
 * email, and the validator reads the organizer's output directory. Related Companies, FTPS and
 * Carpetas rows are found by filtering on the configuration Id or the FTP id. GetEmailConfig reads
 * only the first EmailConfig row and decrypts its password. Both methods turn any failure into a
 * new Exception whose message starts with the method name.
 */
using InvoiceOrganizerCore.EntityObjects;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using LORVAVEX.EVRERA.BusinessLayer;

namespace CorreosOutLook.Classes
{
    public class CLS_GeneralFunctions
    {
        /// <summary>
        /// Obtiene los valores de configuracion establecidos por el usuario.
        /// </summary>
        /// <returns>Lista de configuraciones de procesador.</returns>
        public static List<CLS_IOConfig_Info> GetConfigs(dsConfiguration ds)
        {
            // The list is returned only if every row converts. An exception on any row goes to the
            // catch, so no partial list is returned.
            List<CLS_IOConfig_Info> lstConfigs = new List<CLS_IOConfig_Info>();
            try
            {
                //---Obtener datos---//
                foreach (dsConfiguration.ConfigurationRow rowConfig in ds.Configuration)
                {
                    CLS_IOConfig_Info cfg = new CLS_IOConfig_Info();
                    cfg.Id = rowConfig.Id;

                    //DownloaderConfig
                    cfg.DownloaderConfig = new CLS_AttachmentsDownloaderConfig_Info();
                    // A null Email column counts as empty. In that case Emails is not assigned
                    // below, and the organizer gets no input folders.
                    string emails = (rowConfig.IsEmailNull()) ? string.Empty : rowConfig.Email;
                    if (!string.IsNullOrWhiteSpace(emails))
                        cfg.DownloaderConfig.Emails = emails.Trim().Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries).ToList();
                    cfg.DownloaderConfig.DownloadDirectory = (rowConfig.IsInputDirectoryNull()) ? string.Empty : rowConfig.InputDirectory;
                    // These downloader settings are fixed for every configuration and are not read
                    // from the row.
                    cfg.DownloaderConfig.OnlyUnreadItems = true;
                    cfg.DownloaderConfig.SaveEmailError = true;
                    cfg.DownloaderConfig.IsTest = false;
                    cfg.DownloaderConfig.SubFolders = null;

                    //OrganizerConfig
                    cfg.OrganizerConfig = new CLS_OrganizerConfig_Info();
                    // Organizing by receiver is fixed here for every configuration.
                    cfg.OrganizerConfig.OrganizeType = CLS_OrganizerConfig_Info.eOrganizeType.Receiver;
                    cfg.OrganizerConfig.OutputDirectory = (rowConfig.IsOutputDirectoryNull()) ? string.Empty : rowConfig.OutputDirectory;
                    cfg.OrganizerConfig.InputDirectory = new List<string>();
                    // Emails is set only when the Email column had text, so this null check keeps
                    // the organizer's input list empty rather than failing.
                    if (cfg.DownloaderConfig.Emails != null)
                    {
                        foreach (string email in cfg.DownloaderConfig.Emails)
                        {
                            cfg.OrganizerConfig.InputDirectory.Add(Path.Combine(cfg.DownloaderConfig.DownloadDirectory, email));
                        }
                    }

                    //ValidatorConfig
                    cfg.ValidatorConfig = new CLS_ValidatorConfig_Info();
                    // The validator reads from the organizer's output directory, which chains the
                    // two stages.
                    cfg.ValidatorConfig.InputDirectory = cfg.OrganizerConfig.OutputDirectory;
                    cfg.ValidatorConfig.ValidaNetDirectory = (rowConfig.IsDefaDirValidaNETNull()) ? string.Empty : rowConfig.DefaDirValidaNET;
                    cfg.ValidatorConfig.DefaultProjectId = (rowConfig.IsDefaultProjectIdNull()) ? 0 : rowConfig.DefaultProjectId;
                    cfg.ValidatorConfig.Companies = new List<CLS_CompanyProject_Info>();
                    // The filter expression is formatted from the DataColumn, whose ToString is
                    // its column name, with the numeric Id unquoted. Example: "ConfigurationId =
                    // 5".
                    DataRow[] rowsCompanies = ds.Companies.Select(string.Format("{0} = {1}", ds.Companies.ConfigurationIdColumn, cfg.Id));
                    // With no matching rows, Companies stays an empty list, not null.
                    if (rowsCompanies != null && rowsCompanies.Length > 0)
                    {
                        foreach (dsConfiguration.CompaniesRow rowCompany in rowsCompanies)
                        {
                            CLS_CompanyProject_Info project = new CLS_CompanyProject_Info
                            {
                                Rfc = (rowCompany.IsRFCNull()) ? string.Empty : rowCompany.RFC,
                                SendByFtp = (rowCompany.IsEnviarFTPNull()) ? false : rowCompany.EnviarFTP,
                                ProjectId = (rowCompany.IsProjectIdNull()) ? 0 : rowCompany.ProjectId,
                            };
                            cfg.ValidatorConfig.Companies.Add(project);
                        }
                    }

                    //FtpConfig
                    cfg.FtpConfig = new CLS_FtpConfig_Info();
                    // A null FTP flag column is read as false.
                    cfg.FtpConfig.Enabled = (rowConfig.IsActivarFTPNull()) ? false : rowConfig.ActivarFTP;
                    cfg.FtpConfig.SendXml = (rowConfig.IsEnviarXMLNull()) ? false : rowConfig.EnviarXML;
                    cfg.FtpConfig.SendPdf = (rowConfig.IsEnviarPDFNull()) ? false : rowConfig.EnviarPDF;
                    cfg.FtpConfig.SkipPayments = (rowConfig.IsOmitirComPagFTPNull()) ? false : rowConfig.OmitirComPagFTP;
                    // Removing files after sending is fixed to true and is not read from the row.
                    cfg.FtpConfig.RemoveFilesAfterSend = true;

                    string ftpId = (rowConfig.IsIdFTPNull()) ? string.Empty : rowConfig.IdFTP;
                    // IdFTP is a string, so the value is quoted. Example: id abc gives "IdFTP =
                    // 'abc'".
                    DataRow[] ftpRow = ds.FTPS.Select(string.Format("{0} = '{1}'", ds.FTPS.IdFTPColumn.ColumnName, ftpId));
                    if (ftpRow != null && ftpRow.Length > 0)
                    {
                        // Only the first matching FTPS row is used; any further matches are
                        // ignored.
                        dsConfiguration.FTPSRow row = (dsConfiguration.FTPSRow)ftpRow[0];
                        // Connection and Folders are assigned only when a matching FTPS row
                        // exists. Puerto goes through Convert.ToInt32, so a value that cannot be
                        // converted throws and is caught below.
                        cfg.FtpConfig.Connection = new CLS_FtpConnection_Info()
                        {
                            HostName = (row.IsFTPPathNull()) ? string.Empty : row.FTPPath,
                            UserName = (row.IsUNameNull()) ? string.Empty : row.UName,
                            Password = (row.IsPWDNull()) ? string.Empty : row.PWD,
                            Port = (row.IsPuertoNull()) ? 0 : Convert.ToInt32(row.Puerto),
                            Ftps = (row.IsFTPSNull()) ? false : row.FTPS,
                            Certificate = row.IsCERTIFICADONull() ? string.Empty : row.CERTIFICADO,
                        };

                        //Folders
                        cfg.FtpConfig.Folders = new List<CLS_FptFolder_Info>();
                        // Folder rows are filtered by the same FTP id and quoted the same way as
                        // the FTPS lookup.
                        DataRow[] folderRows = ds.Carpetas.Select(string.Format("{0} = '{1}'", ds.Carpetas.IdFTPColumn, ftpId));
                        if (folderRows != null && folderRows.Length > 0)
                        {
                            foreach (dsConfiguration.CarpetasRow folderRow in folderRows)
                            {
                                var folder = new CLS_FptFolder_Info()
                                {
                                    FolderKey = (folderRow.IsIdentificadorNull()) ? string.Empty : folderRow.Identificador,
                                    FolderName = (folderRow.IsFolderNameNull()) ? string.Empty : folderRow.FolderName
                                };
                                // Each matching Carpetas row adds one folder, in the order Select
                                // returns them.
                                cfg.FtpConfig.Folders.Add(folder);
                            }
                        }
                    }


                    //Agregar
                    lstConfigs.Add(cfg);
                }
                return lstConfigs;
            }
            catch (Exception ex)
            {
                // Only the original message is kept in the new exception. The original type, stack
                // trace and inner exception are not passed on.
                throw new Exception(string.Format("GetConfigs: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Obtiene informacion de configuracion de correo electronico de la base de datos
        /// </summary>
        public static CLS_EmailConfig_Info GetEmailConfig(dsConfiguration ds)
        {
            try
            {
                // With no EmailConfig rows, the method returns null instead of an object with
                // defaults.
                if (ds.EmailConfig != null && ds.EmailConfig.Rows.Count > 0)
                {
                    var cfg = new CLS_EmailConfig_Info();
                    // Only the first EmailConfig row is read; any other rows are ignored.
                    dsConfiguration.EmailConfigRow row = ds.EmailConfig[0];
                    cfg.Server = (row.IsServerNull()) ? string.Empty : row.Server;
                    cfg.Port = (row.IsPortNull()) ? 0 : row.Port;
                    cfg.Sender = (row.IsSenderNull()) ? string.Empty : row.Sender;
                    cfg.Password = (row.IsPasswordNull()) ? string.Empty : row.Password;
                    // Decrypt runs on whatever was stored, including the empty string used for a
                    // null column. A decryption failure comes out of the catch as a GetEmailConfig
                    // exception.
                    cfg.Password = CLS_Encryption.Decrypt(cfg.Password);
                    cfg.Receivers = (row.IsReceiversNull()) ? string.Empty : row.Receivers;
                    // DateTime.MinValue stands for "no scheduled time" when the column is null.
                    cfg.ScheduledTime = (row.IsScheduledTimeNull()) ? DateTime.MinValue : row.ScheduledTime;
                    cfg.SendStatusMail = (row.IsSendStatusMailNull()) ? false : row.SendStatusMail;
                    return cfg;
                }
                // Callers must handle null when no email configuration exists.
                return null;
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("GetEmailConfig: {0}", ex.Message));

            }
        }
    }
}
