/*
 * Runs an external validator executable over folders of XML invoices. Each configured company has
 * a folder named by its RFC under the input directory, and each subfolder of the unconfigured
 * folder is also processed when a default project is set. The list and pair overloads both funnel
 * into the single-config overload, which reports progress through callback events and calls
 * CallValidaNet for each folder. CallValidaNet gathers the invoice UUIDs before starting the
 * executable, waits for it to finish, and then updates records for those UUIDs through the project
 * database. Callback may be null; every event is guarded, so the work runs silently without it.
 */
using System;
using System.IO;
using NASA.PROCNASA.BackgroundTask;
using InvoiceOrganizerCore.EntityObjects;
using System.Diagnostics;
using System.Collections.Generic;
using NASA.PROCNASA;

namespace InvoiceOrganizerCore.BusinessLayer.Processes
{
    public class CLS_InvoiceValidator
    {
        /// <summary>
        /// Wraps both settings in a new IO config and delegates. A null FtpConfig turns FTP sending
        /// off for every company.
        /// </summary>
        public static void Validate(
            NASA.PROCNASA.BackgroundTask.CLS_BackgroundCallBack Callback,
            CLS_ValidatorConfig_Info ValidatorConfig,
            CLS_FtpConfig_Info FtpConfig)
        {
            CLS_IOConfig_Info IOConfig = new CLS_IOConfig_Info();
            IOConfig.ValidatorConfig = ValidatorConfig;
            IOConfig.FtpConfig = FtpConfig;
            Validate(Callback, IOConfig);
        }
        /// <summary>
        /// Runs each config in turn. NEXTPROCESS fires from the finally block in every case,
        /// including after a cancel return or a swallowed exception, such as a null Configs.
        /// </summary>
        public static void Validate(
            NASA.PROCNASA.BackgroundTask.CLS_BackgroundCallBack Callback,
            List<CLS_IOConfig_Info> Configs)
        {
            try
            {
                int i = 0;
                foreach (CLS_IOConfig_Info c in Configs)
                {
                    // CONFIGINDEX is 1-based: with three configs the values sent are 1, 2 and 3,
                    // each before its run.
                    i++;
                    if (Callback != null)
                        Callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = "CONFIGINDEX", IntValue = i });
                    Validate(Callback, c);
                    // Cancellation is checked only after a config has finished, so a config that
                    // has started is never interrupted here.
                    if (CLS_GeneralFunctions.TaskIsCanceling(Callback)) return;
                }
            }
            catch
            {

            }
            finally
            {
                if (Callback != null)
                    Callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = "NEXTPROCESS" });
            }
        }
        /// <summary>
        /// SHOWLOADING and PROGRESS 0 are sent first. The finally block always sends PROGRESS 100
        /// and HIDELOADING, even after an early return. FINISHED is skipped by those returns and by
        /// a cancel.
        /// </summary>
        public static void Validate(
            NASA.PROCNASA.BackgroundTask.CLS_BackgroundCallBack Callback, 
            CLS_IOConfig_Info Config)
        {            
            try
            {
                if (Callback != null)
                {
                    Callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = "SHOWLOADING" });
                    Callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = "PROGRESS", IntValue = 0 });
                }

                // These silent returns send no ERROR event; the caller only sees the loading
                // events from the finally block.
                if (Config == null || Config.ValidatorConfig == null)
                    return;
                if (string.IsNullOrWhiteSpace(Config.ValidatorConfig.ValidaNetDirectory) || !Directory.Exists(Config.ValidatorConfig.ValidaNetDirectory))
                    return;

                DirectoryInfo ValidaNetDirectory = new DirectoryInfo(Config.ValidatorConfig.ValidaNetDirectory);
                // ValidaNET.exe is preferred and eFacturas.exe is the fallback. If neither exists,
                // no folder is processed, yet FINISHED is still sent below.
                string ValidaNetPath = Path.Combine(Config.ValidatorConfig.ValidaNetDirectory, "ValidaNET.exe");
                if (!File.Exists(ValidaNetPath))
                {
                    ValidaNetPath = Path.Combine(Config.ValidatorConfig.ValidaNetDirectory, "eFacturas.exe");
                }
                if (File.Exists(ValidaNetPath))
                {
                    // The task total is the company count plus the unconfigured subfolders, which
                    // are counted only when a default project exists. A null Companies list throws
                    // here and surfaces as an ERROR event.
                    int TotalTasks = Config.ValidatorConfig.Companies.Count;
                    DirectoryInfo[] NoConfigured = null;
                    if (Config.ValidatorConfig.DefaultProjectId > 0)
                    {
                        DirectoryInfo dir_NoConfigured = new DirectoryInfo(Path.Combine(Config.ValidatorConfig.InputDirectory, CLS_InvoiceOrganizer.UnconfiguredFolderName));
                        if (dir_NoConfigured.Exists)
                        {
                            NoConfigured = dir_NoConfigured.GetDirectories();
                            TotalTasks += NoConfigured.Length;
                        }
                    }

                    int ProgressIndex = 0;
                    foreach (CLS_CompanyProject_Info Company in Config.ValidatorConfig.Companies)
                    {
                        if (CLS_GeneralFunctions.TaskIsCanceling(Callback)) return;

                        if (Callback != null)
                            Callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = "PROGRESS", IntValue = Math.Min((ProgressIndex * 100) / Math.Max(1, TotalTasks), 100) });
                        // The index advances even for skipped companies, so a null company or a
                        // blank RFC still counts toward progress.
                        ProgressIndex++;
                        try
                        {
                            if (Company != null && !string.IsNullOrWhiteSpace(Company.Rfc))
                            {
                                // FTP is requested only when the FTP config exists, is enabled and
                                // the company opts in.
                                bool FtpSend = Config.FtpConfig != null && Config.FtpConfig.Enabled && Company.SendByFtp;
                                DirectoryInfo di = new DirectoryInfo(Path.Combine(Config.ValidatorConfig.InputDirectory, Company.Rfc));
                                int ProjectId = Company.ProjectId;
                                // A company without its own project uses the default. For example,
                                // ProjectId 0 with default 7 gives 7. When both are 0 or less, the
                                // folder is skipped.
                                if (ProjectId <= 0) 
                                    ProjectId = Config.ValidatorConfig.DefaultProjectId;
                                if (ProjectId > 0)
                                    CallValidaNet(Callback, ValidaNetDirectory, di, ProjectId, FtpSend);
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failure for one company is logged and the loop goes on to the
                            // next.
                            CLS_GeneralFunctions.AppendToLogFile($"Validate ({Company.Rfc}): {ex.Message}", "Error");
                        }
                    }

                    if (NoConfigured != null && NoConfigured.Length > 0)
                    {
                        //Aqui tratará de validar todas aquellas carpetas que no coincidan con ningún RFC 
                        //y las enviará al proyecto por default para que se procesen
                        foreach (DirectoryInfo di in NoConfigured)
                        {
                            if (Callback != null)
                                Callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = "PROGRESS", IntValue = Math.Min((ProgressIndex * 100) / Math.Max(1, TotalTasks), 100) });
                            ProgressIndex++;
                            if (CLS_GeneralFunctions.TaskIsCanceling(Callback)) return;
                            // Unconfigured folders always go to the default project with FTP off.
                            // Cancellation here is checked after the progress event, while the
                            // company loop checks it before.
                            CallValidaNet(Callback, ValidaNetDirectory, di, Config.ValidatorConfig.DefaultProjectId, false);
                        }
                    }
                }

                if (Callback != null)
                    Callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = "FINISHED" });
            }
            catch (Exception ex)
            {
                if (Callback != null)
                    Callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = "ERROR", StrValue = $"Validate: {ex.Message}" });
            }
            finally
            {
                if (Callback != null)
                {
                    Callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = "PROGRESS", IntValue = 100 });
                    Callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = "HIDELOADING" });
                }
            }
        }
        
        /// <summary>
        /// Does nothing when either directory is missing or the folder has no *.xml files. Any
        /// exception is logged rather than rethrown, so the caller's loop continues.
        /// </summary>
        private static void CallValidaNet(
            NASA.PROCNASA.BackgroundTask.CLS_BackgroundCallBack Callback,
            DirectoryInfo ValidaNetDirectory, 
            DirectoryInfo InvoicesDirectory, 
            int ProjectId,
            bool FtpSend)
        {
            //(ValidaNET.exe USUARIO PASSWORD tipo_tarea download_files proyecto "ruta_xml")
            try
            {
                if (ValidaNetDirectory != null && ValidaNetDirectory.Exists && InvoicesDirectory != null && InvoicesDirectory.Exists)
                {
                    FileInfo[] Invoices = InvoicesDirectory.GetFiles("*.xml");
                    if (Invoices != null && Invoices.Length > 0)
                    {
                        //Carga los UUIDs de los documentos que se van a validar
                        CLS_GeneralFunctions.AddMsg(Callback, 0, $"Validando facturas: {InvoicesDirectory.FullName}");
                        // UUIDs are trimmed and upper-cased before the duplicate check, so " abc-1
                        // " and "ABC-1" count once.
                        List<string> ValidatedUUIDs = new List<string>();
                        foreach(FileInfo fitmp in Invoices)
                        {
                            CLS_GeneralFunctions.AddMsg(Callback, 1, fitmp.Name);
                            try
                            {
                                CLS_Cfdi_Info DocTMP = CLS_GeneralFunctions.GetCfdInfo(fitmp.FullName);
                                if(DocTMP != null && !string.IsNullOrWhiteSpace(DocTMP.UUID) && !ValidatedUUIDs.Contains(DocTMP.UUID.Trim().ToUpper()))
                                {
                                    ValidatedUUIDs.Add(DocTMP.UUID.Trim().ToUpper());
                                }
                            }
                            catch { }
                        }

                        // Credentials come from the global user and are placed on the command line
                        // of the executable.
                        string Login = NASA.PROCNASA.GLOBAL.gUsuario.Login;
                        string Pass = NASA.PROCNASA.GLOBAL.gUsuario.Password;
                        // The argument order follows the usage line above. FtpSend is passed as 1
                        // or 0. The user, the password and the folder path are quoted so that
                        // values containing spaces or quotes stay a single argument.
                        string ExeParameters = $"{QuoteArgument(Login)} {QuoteArgument(Pass)} RECEIVECFD2 {ProjectId} {(FtpSend ? 1 : 0)} {QuoteArgument(InvoicesDirectory.FullName)}".Trim();
                        // The executable is resolved again with the same preference as the caller,
                        // because this method only receives the directory.
                        string ValidatorAppPath = Path.Combine(ValidaNetDirectory.FullName, "ValidaNET.exe");
                        if (!File.Exists(ValidatorAppPath))
                        {
                            ValidatorAppPath = Path.Combine(ValidaNetDirectory.FullName, "eFacturas.exe");
                        }
                        // Blocks until the executable exits or the timeout in ExecuteTask kills
                        // it.
                        ExecuteTask(ValidatorAppPath, ExeParameters);
                        //Marca como recibidos en el Satélite aquellos que se hayan recibido en el ERP al concluir la ejecución
                        //del proceso de validación en el ERP
                        string ConnectionString = CLS_GeneralFunctions.GetProjectConnectionString(ProjectId);
                        if (!string.IsNullOrWhiteSpace(ConnectionString))
                        {
                            CLS_IOBitacora_BAL bal = new CLS_IOBitacora_BAL();
                            // The UUIDs collected before the run are checked against the project
                            // database, and only a non-empty result is passed to
                            // UpdateFieldValidated.
                            List<string> UUIDsWithErrors = bal.GetValidatedUUIDs(ValidatedUUIDs, ConnectionString);
                            if (UUIDsWithErrors != null && UUIDsWithErrors.Count > 0)
                                bal.UpdateFieldValidated(UUIDsWithErrors);
                        }
                        
                    }
                }
            }
            catch (Exception ex)
            {
                CLS_GeneralFunctions.AppendToLogFile($"Validate (Unconfigured): {ex.Message}", "Error");
            }
        }
        
        /// <summary>
        /// Un argumento entre comillas: las comillas internas, y las diagonales que las preceden o
        /// que cierran el valor, se escapan como las lee la línea de comandos.
        /// </summary>
        private static string QuoteArgument(string Value)
        {
            // Each run of backslashes that comes before a quote or the end of the value is
            // doubled, and the quote itself becomes \". For example, a"b becomes "a\"b" and
            // c:\dir\ becomes "c:\dir\\". Backslashes elsewhere stay as they are, and null gives
            // "".
            return "\"" + System.Text.RegularExpressions.Regex.Replace(Value ?? string.Empty, @"(\\*)(""|$)",
                m => m.Groups[1].Value + m.Groups[1].Value + (m.Groups[2].Value == "\"" ? "\\\"" : string.Empty)) + "\"";
        }

        /// <summary>
        /// Starts the executable with its own folder as the working directory and waits for it.
        /// A failure is written to the log file; callers still go on to the database step.
        /// </summary>
        private static void ExecuteTask(string ExeFilePath, string Parameters)
        {
            //Ejecuta la aplicación que está scheduleada
            try
            {
                // A missing or blank path runs nothing and writes nothing to the log.
                if (!string.IsNullOrWhiteSpace(ExeFilePath) && File.Exists(ExeFilePath))
                {
                    ProcessStartInfo startInfo = new ProcessStartInfo();
                    using (Process pr = new Process())
                    {
                        FileInfo fi = new FileInfo(ExeFilePath);
                        startInfo.FileName = ExeFilePath;
                        // The executable's own folder is the working directory, so relative paths
                        // it uses resolve next to it.
                        startInfo.WorkingDirectory = fi.DirectoryName;
                        startInfo.Arguments = Parameters;
                        pr.StartInfo = startInfo;
                        pr.Start();
                        //Wait for process to finish 
                        bool Exited = pr.WaitForExit(3600000);
                        if (!Exited)
                            pr.Kill();
                    }
                }
            }
            catch (Exception ex)
            {
                CLS_GeneralFunctions.AppendToLogFile(string.Format("ExecuteTask: {0}", ex.Message), "Error");
            }
        }

    }
}
