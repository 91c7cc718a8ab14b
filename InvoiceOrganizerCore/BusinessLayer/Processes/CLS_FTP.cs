/*
 * Uploads one local file to a remote FTP folder through WinSCP and reports where the upload came
 * from. The three write-only properties must be set before ConnectFTP runs, because FTPS reads
 * them as shared state. FTPS creates the remote folder if it is absent. If the remote name is
 * already taken, it picks the first free "name(n).ext" variant. CheckFtpConnection uses the same
 * session settings but only opens and closes a connection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using WinSCP;

namespace InvoiceOrganizerCore.BusinessLayer.Processes
{
    public class CLS_FTP
    {
        /// <summary>
        /// Remote folder path, also used as a plain string prefix for remote file names, so it
        /// needs its trailing separator (for example "/in/" + "a.xml").
        /// </summary>
        string FolderName;
        public string folderName { set { FolderName = value; } }

        string FilePath;
        /// <summary>
        /// Local path of the file to upload; PutFiles reads it, and it also names the directory
        /// where the temporary renamed copy is placed.
        /// </summary>
        public string filePath { set { FilePath = value; } }

        string Name_File;
        public string name_file { set { Name_File = value; } }

        // FTP explícito
        public string ConnectFTP(bool EsFtpExplicit, string FTPPath, string UName, string PWD, int port, string Certifidado)
        { if (EsFtpExplicit) { return FTPS(FTPPath, UName, PWD, port, Certifidado); } else { return FTPS(FTPPath, UName, PWD, port, Certifidado); } }

        // FTP explícito
        private string FTPS(string FTPPath, string UName, string PWD, int port, string opCertificate = "")
        {
            SessionOptions sessionOptions = new SessionOptions
            {
                Protocol = Protocol.Ftp,
                HostName = FTPPath,
                UserName = UName,
                Password = PWD,
                PortNumber = port,
                FtpMode = FtpMode.Passive
            };
            if (opCertificate != "") // cuando no manda el certificado hay un error como si no lo estuviera enviando
            {
                // A non-empty string is treated as the server's TLS fingerprint. Explicit FTPS is
                // required, UTF-8 names are forced and TLS 1.2 is the minimum; an empty string
                // leaves plain passive FTP.
                sessionOptions.FtpSecure = FtpSecure.Explicit;
                sessionOptions.TlsHostCertificateFingerprint = opCertificate;
                sessionOptions.TlsClientCertificatePath = "";
                sessionOptions.AddRawSettings("Utf", "1");
                sessionOptions.AddRawSettings("MinTlsVersion", "12");
			}
			using (Session session = new Session())
            {
                session.Open(sessionOptions);
                // WinSCP's FileExists also reports directories, so this check decides whether the
                // folder must be created before any upload.
                bool Existe = session.FileExists(FolderName);
                if (!Existe)
                {
                    session.CreateDirectory(FolderName);
                }

                // Stays empty unless a transfer is confirmed or marked "<NOTSENT>".
                string EnvioXML = string.Empty;
                if (!session.FileExists(FolderName + Name_File))
                {
                    TransferOptions transferOptions = new TransferOptions();
                    transferOptions.TransferMode = TransferMode.Binary;
                    TransferOperationResult transferResult = session.PutFiles(FilePath, FolderName + Name_File, false, transferOptions);
                    transferResult.Check();
                    // The returned value is the full path of the transferred local file, or
                    // "<NOTSENT>" if the remote file is not found afterwards.
                    if (session.FileExists(FolderName + Name_File))
                    {
                        // One local path yields one transfer, so the loop leaves that file's full
                        // local path in EnvioXML.
                        foreach (TransferEventArgs transfer in transferResult.Transfers)
                        {
                            EnvioXML = Path.GetFullPath(transfer.FileName);
                        }
                    }
                    else
                    {
                        EnvioXML = "<NOTSENT>";
                    }
                }
                else
                {
                    // The loop stops at the first free numbered name and tries 1, 2, 3 and so on
                    // without an upper bound.
                    bool sigue = true;
                    string archivoNombreCorrecto = "";
                    string archivoNombreValido = "";
                    int num = 1;
                    while (sigue)
                    {
                        //recalcular nombre valido a utilizar
                        archivoNombreValido = String.Format("{0}({1}){2}", Name_File.Substring(0, Name_File.Length - 4), num.ToString(), Name_File.Substring(Name_File.Length - 4));
                        if (!session.FileExists(FolderName + archivoNombreValido))
                        {
                            archivoNombreCorrecto = archivoNombreValido;
                            sigue = false;
                        }
                        else
                            num++;
                    }

                    if (!string.IsNullOrWhiteSpace(archivoNombreCorrecto))
                    {
                        System.IO.FileInfo f = new System.IO.FileInfo(FilePath);
                        // A local copy under the new name is made beside the file, and deleted
                        // after the upload, even a failed one.
                        string destino = Path.Combine(Path.GetDirectoryName(FilePath), archivoNombreCorrecto);
                        // FileInfo.CopyTo without overwrite throws if a local file with the new
                        // name already exists.
                        f.CopyTo(destino);

                        TransferOptions transferOptions = new TransferOptions();
                        transferOptions.TransferMode = TransferMode.Binary;
                        TransferOperationResult transferResult;
                        try
                        {
                            // The original local file is sent, under the numbered remote name.
                            transferResult = session.PutFiles(FilePath, FolderName + archivoNombreCorrecto, false, transferOptions);
                            transferResult.Check();
                        }
                        finally
                        {
                            // Runs even when Check throws, so the local copy is removed before the
                            // exception leaves the method.
                            System.IO.FileInfo f0 = new System.IO.FileInfo(destino);
                            f0.Delete();
                        }

                        // Existence is checked again after the transfer, so a missing remote file
                        // gives "<NOTSENT>" instead of a path.
                        if (session.FileExists(FolderName + archivoNombreCorrecto))
                        {
                            foreach (TransferEventArgs transfer in transferResult.Transfers)
                            {
                                EnvioXML = Path.GetFullPath(transfer.FileName);
                            }
                        }
                        else
                        {
                            EnvioXML = "<NOTSENT>";
                        }
                    }
                }
                // The session is closed explicitly before returning; the using block still
                // disposes it if any earlier step throws.
                session.Close();

                return EnvioXML;
            }
        }

        //Metodo base para comprobar conexion al FTP obtenido de la bitácora
        // FTP explícito
        public string CheckFtpConnection(string FTPPath, string UName, string PWD, int port, string opCertificate = "")
        {
            // Settings match FTPS, so a successful check here means uploads can open the same
            // connection.
            SessionOptions sessionOptions = new SessionOptions
            {
                Protocol = Protocol.Ftp,
                HostName = FTPPath,
                UserName = UName,
                Password = PWD,
                PortNumber = port,
                FtpMode = FtpMode.Passive
            };
            if (opCertificate != "") // cuando no manda el certificado hay un error como si no lo estuviera enviando
            {
              sessionOptions.FtpSecure = FtpSecure.Explicit;
              sessionOptions.TlsHostCertificateFingerprint = opCertificate;
              sessionOptions.TlsClientCertificatePath = "";
              sessionOptions.AddRawSettings("Utf", "1");
              sessionOptions.AddRawSettings("MinTlsVersion", "12");
            }
            
            using (Session session = new Session())
            {
                // A failed login, host or certificate check surfaces as an exception from Open;
                // the method never returns anything but "OK".
                session.Open(sessionOptions);

                session.Close();

                return "OK";
            }
        }
    }
}
