// Stand-in for NASA.CONSOFT.WinForms.Common.xFrmProgress (the maker's progress window): the progress table
// (Tabla, Estado) in a grid and a progress bar.
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace NASA.CONSOFT.WinForms.Common
{
	public class xFrmProgress : XtraForm
	{
		public ProgressBarControl ProgressBarControl1 = new ProgressBarControl { Dock = DockStyle.Bottom, Height = 20 };

		public xFrmProgress(DataTable ProgressTable)
		{
			Text = "Progreso";
			ClientSize = new Size(420, 260);
			StartPosition = FormStartPosition.CenterScreen;
			ControlBox = false;
			Controls.Add(new DataGridView { Dock = DockStyle.Fill, DataSource = ProgressTable, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill });
			Controls.Add(ProgressBarControl1);
			// El proceso corre en el hilo de la ventana: cada cambio de la tabla la vuelve a pintar.
			ProgressTable.RowChanged += (s, e) => { if (Visible) Application.DoEvents(); };
		}

		public new void Show()
		{
			base.Show();
			Application.DoEvents();
		}
	}
}
