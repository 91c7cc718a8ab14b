using System;
using WinSCP;

namespace CorreosOutLook
{
	/// <summary>
	/// CLS_FTP.
	/// </summary>
	public class CLS_FTP
	{
		#region Miembros de la clase
		/// <summary>
		/// FolderName.
		/// </summary>
		private string FolderName;

		/// <summary>
		/// FilePath.
		/// </summary>
		private string FilePath;

		/// <summary>
		/// Name_File.
		/// </summary>
		private string Name_File;
		#endregion

		#region Propiedades de la clase
		/// <summary>
		/// folderName.
		/// </summary>
		public string folderName { set { FolderName = value; } }

		/// <summary>
		/// Property Filepath.
		/// </summary>
		public string filePath { set { FilePath = value; } }

		/// <summary>
		/// name_file.
		/// </summary>
		public string name_file { set { Name_File = value; } }
		#endregion

		#region Constructor de la clase
		/// <summary>
		/// Constructor de la clase CLS_FTP.
		/// </summary>
		public CLS_FTP() { }
		#endregion

		#region Metodos de la clase
		/// <summary>
		/// ConnectFTP.
		/// </summary>
		/// <param name="EsFtpExplicit"></param>
		/// <param name="FTPPath"></param>
		/// <param name="UName"></param>
		/// <param name="PWD"></param>
		/// <param name="port"></param>
		/// <param name="Certifidado"></param>
		/// <returns></returns>
		public string ConnectFTP(bool EsFtpExplicit, string FTPPath, string UName, string PWD, int port, string Certifidado)
		{
			if (EsFtpExplicit)
				return FTPS(FTPPath, UName, PWD, port, Certifidado, true);
			else
				return FTPS(FTPPath, UName, PWD, port, Certifidado);
		}


		/// <summary>
		/// FTPS.
		/// </summary>
		/// <param name="FTPPath"></param>
		/// <param name="UName"></param>
		/// <param name="PWD"></param>
		/// <param name="port"></param>
		/// <param name="opCertificate"></param>
		/// <param name="EsFtpExplicit"></param>
		/// <returns></returns>
		private string FTPS(string FTPPath, string UName, string PWD, int port, string opCertificate = "", bool EsFtpExplicit = false)
		{
			// Conectando por medio de WinSCP

			SessionOptions sessionOptions = new SessionOptions
			{
				Protocol = Protocol.Ftp,
				HostName = FTPPath,
				UserName = UName,
				Password = PWD,
				PortNumber = port,
				FtpMode = FtpMode.Passive,
			};

			// Validando si el FTP es explícito (TLS).
			if (EsFtpExplicit)
			{
				// TLS follows the explicit flag; the server certificate is pinned to the
				// fingerprint when one is given. Otherwise the session stays plain FTP.
				sessionOptions.FtpSecure = FtpSecure.Explicit;
				sessionOptions.TlsHostCertificateFingerprint = opCertificate;
				sessionOptions.TlsClientCertificatePath="";
				sessionOptions.AddRawSettings("Utf", "1");
				sessionOptions.AddRawSettings("MinTlsVersion", "12");
			}

			using (Session session = new Session())
			{
				// Open throws if the connection or login fails, and the using block still disposes
				// the session.
				session.Open(sessionOptions);

				// Verifica que exista el folder.

				bool folderExiste =  session.FileExists(FolderName) ;

				if (!folderExiste)
				{
					// crea el folder para guardar en sic los PDF de la factura correspondiente.
					session.CreateDirectory(FolderName);
				}
				// Retorna la ruta del archivo cargado.
				string FileName = string.Empty;
				// The folder and file name are joined with no separator, so FolderName must
				// already end with the remote path separator.
				if (!session.FileExists(FolderName+Name_File))
				{
					// Upload files
					TransferOptions transferOptions = new TransferOptions();
					transferOptions.TransferMode = TransferMode.Binary;

					TransferOperationResult transferResult;
					transferResult =	session.PutFiles(FilePath, FolderName+Name_File, false, transferOptions);

					// Throw on any error
					transferResult.Check();
					if (session.FileExists(FolderName + Name_File))
					{
						// Print results
						foreach (TransferEventArgs transfer in transferResult.Transfers)
						{
							// FileName ends up as the absolute local path of the last transfer in
							// the result.
							FileName= System.IO.Path.GetFullPath( transfer.FileName);
						}
					}
					else
					{
						// This marker is returned when the file is not found on the server after a
						// transfer that reported no error.
						FileName = "<NotSent>";
					}
				}
				else
				{
					// NOMBRE DE DOCUMENTO XML.
					bool continuar = true;
					string NewNombreXML ="";
					string Sufix = "";
					int CantidadDocEncontrados = 1;
					// Each pass checks one candidate name on the server, so a folder holding many
					// same-named copies costs one round trip per copy.
					while (continuar)
					{
						// This assumes a three-letter extension plus the dot. For example,
						// "factura.pdf" becomes "factura(1).pdf", then "factura(2).pdf". A name
						// shorter than four characters makes Substring throw.
						Sufix = string.Format("{0}({1}){2}", Name_File.Substring(0,Name_File.Length-4), CantidadDocEncontrados.ToString(), Name_File.Substring(Name_File.Length - 4));
						if (!session.FileExists(FolderName + Sufix))
						{
							NewNombreXML = Sufix;
							continuar = false;
						}
						else
							CantidadDocEncontrados++;
					}
					if (!string.IsNullOrWhiteSpace(NewNombreXML))
					{
						// ASIGNANDO NUEVO NOMBRE AL XML.
						System.IO.FileInfo F = new System.IO.FileInfo(FilePath);
						string ruta = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(FilePath), NewNombreXML);
						// CopyTo throws if a local file with the new name already exists.
						F.CopyTo(ruta);

						// Upload files
						TransferOptions transferOptions = new TransferOptions();
						transferOptions.TransferMode = TransferMode.Binary;

						TransferOperationResult transferResult;
						try
						{
							transferResult = session.PutFiles(FilePath, FolderName + NewNombreXML, false, transferOptions);

							// Throw on any error
							transferResult.Check();
						}
						finally
						{
							// ELIMINANDO EL NOMBRE DEL XML, PARA DEJAR EL ORIGINAL.
							System.IO.FileInfo f = new System.IO.FileInfo(ruta);
							// The temporary local copy is removed after the upload, even a failed
							// one, so only the original name stays on disk.
							f.Delete();
						}

						if (session.FileExists(FolderName + NewNombreXML))
						{
							// Print results
							foreach (TransferEventArgs transfer in transferResult.Transfers)
							{
								FileName = System.IO.Path.GetFullPath(transfer.FileName);
							}
						}
						else
						{
							FileName = "<NotSent>";
						}
					}
				}

				// The session is closed before the return, and Dispose runs after it when the
				// using block ends.
				session.Close();

				return FileName;
			}
		}

		#endregion
	}
}
