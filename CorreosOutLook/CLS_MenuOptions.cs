using System;
using System.Windows.Forms;
using InvoiceOrganizerCore.BusinessLayer;
using NASA.CONSOFT.WinForms;
using NASA.CONSOFT.WinForms.Common;

namespace CorreosOutLook
{
	/// <summary>
	/// Represents a Software Platform Menu's Options elements.
	/// Clase que maneja el acceso a las diferentes opciones del menú de la aplicación.
	/// </summary>
	internal class CLS_MenuOptions : BaseMenuOptions
	{
		/// <summary>
		/// Creates an instance of CLS_MenuOptions for specific Main Menu Bar Object.
		/// </summary>
		/// <param name="MenuOptionKeys">Menu Option's keys.</param>
		public CLS_MenuOptions(string MenuOptionKeys) : base(MenuOptionKeys) { }

		/// <summary>
		/// Ejecuta la acción correspondiente a cada opción del menú de la aplicación.
		/// </summary>
		public override void PerformOption()
		{
			try
			{
				// Each menu key runs one wizard or process. Any other key only shows an
				// information message.
				switch (base.OptionKeys)
				{
					#region Administradores de tablas
					case "CHK":
						this.PerformCHK();
						break;
					#endregion
					#region Archivos de cabeceras
					case "COA":
						this.PerformCorreosOutlook();
						break;
					case "COB":
						this.PerformInvoiceAttachmentsDownloader();
						break;
					case "COC":
						this.PerformInvoiceOrganizer();
						break;
					case "COD":
						this.PerformInvoiceValidator();
						break;
					case "COE":
						this.PerformInvoiceFtpSender();
						break;
					#endregion
					#region 
					default:
						MessageBox.Show(string.Format("No existe la opción <{0}>.", base.OptionKeys), "Información", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						break;
						#endregion
				}
			}
			catch (Exception ex)
			{
				// Exceptions not handled inside an option end here and are shown as a warning, so
				// a failing option never closes the menu host.
				MessageBox.Show(string.Format("PerformOption: {0}", ex.Message), "Información", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// APertura del administrador de tabla de verificación de operaciones.
		/// </summary>
		private void PerformCHK()
		{
			// The table check only runs after the user confirms it.
			if (MessageBox.Show("¿Confirma que desea ejecutar el proceso de verificación de tabla?", "Pregunta", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				CLS_IOCHK mCHK = new CLS_IOCHK();

				// Desplegamos la barra de progreso.
				using (xFrmProgress oProgress = new xFrmProgress(mCHK.ProgressTable))
				{
					// The progress form is shown without blocking, and the check runs right after
					// it on the same thread.
					oProgress.Show();

					mCHK.ExecuteAssemblyBookStructure();

					// The bar is set to 100 after the check ends, and the pause keeps the full bar
					// on screen for about a second before the form closes.
					oProgress.ProgressBarControl1.EditValue = 100;
					// Paramos el thread por aprox. 1 seg
					System.Threading.Thread.Sleep(1000);

					oProgress.Close();
				}
				// This success message appears whenever the check returns without an exception.
				MessageBox.Show("Proceso de verificación de tablas terminado correctamente.", "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		/// <summary>
		/// Apertura del asistente de lectura de correos de outlook.
		/// </summary>
		private void PerformCorreosOutlook()
		{
			try
			{
				using (Forms.xIOP100010 oFrmIOP100010 = new Forms.xIOP100010())
				{
					// The dialog result is discarded. The wizard does its own work, and the using
					// block disposes the form when it closes.
					_ = oFrmIOP100010.ShowDialog();
				}
			}
			catch (Exception ex)
			{
				// Each wizard catches its own errors, and the message names the method so the user
				// can tell which option failed.
				MessageBox.Show(string.Format("PerformCorreosOutlook: {0}", ex.Message), "Información", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Apertura del asistente de descarga de archivos de cabecera y detalle.
		/// </summary>
		private void PerformInvoiceAttachmentsDownloader()
		{
			try
			{
				using (Forms.xIOP110010 oFrmIOP110010 = new Forms.xIOP110010())
				{
					// IsAutomatic is false because a menu launch is interactive.
					oFrmIOP110010.IsAutomatic = false;
					_ = oFrmIOP110010.ShowDialog();
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(string.Format("PerformInvoiceAttachmentsDownloader: {0}", ex.Message), "Información", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Apertura del asistente de ordenamiento de archivos de cabecera y detalle.
		/// </summary>
		private void PerformInvoiceOrganizer()
		{
			try
			{
				using (Forms.xIOP120010 oFrmIOP120010 = new Forms.xIOP120010())
				{
					// Menu launches run the organizer interactively, as with the downloader.
					oFrmIOP120010.IsAutomatic = false;
					_ = oFrmIOP120010.ShowDialog();
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(string.Format("PerformInvoiceOrganizer: {0}", ex.Message), "Información", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Apertura del asistente de validación.
		/// </summary>
		private void PerformInvoiceValidator()
		{
			try
			{
				MessageBox.Show("En desarrollo.", "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			catch (Exception ex)
			{
				MessageBox.Show(string.Format("PerformInvoiceValidator: {0}", ex.Message), "Información", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Apertura del asistente de carga de archivos al FTP.
		/// </summary>
		private void PerformInvoiceFtpSender()
		{
			try
			{
				MessageBox.Show("En desarrollo.", "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			catch (Exception ex)
			{
				MessageBox.Show(string.Format("PerformInvoiceFtpSender: {0}", ex.Message), "Información", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
	}
}
