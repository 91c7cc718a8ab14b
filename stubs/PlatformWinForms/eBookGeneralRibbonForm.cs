// Stand-in for LORVAVEX.MINETRA.WinForms.eBookGeneralRibbonForm (the maker's ribbon base form): a ribbon on top,
// the client panel filling the rest and a bar with the form's name at the bottom.
using System;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

namespace LORVAVEX.MINETRA.WinForms
{
	public class eBookGeneralRibbonForm : XtraForm
	{
		protected RibbonControl RibbonControl = new RibbonControl();
		protected PanelControl ClientPanel = new PanelControl { Dock = DockStyle.Fill };
		protected BarStaticItem FormNameBarStaticItem = new BarStaticItem();
		protected ImageCollection GeneralSmallImageCollection = new ImageCollection();
		protected RepositoryItemProgressBar RepositoryItemProgressBar1 = new RepositoryItemProgressBar();
		protected bool bEnableEvents = true;

		public eBookGeneralRibbonForm()
		{
			var nameBar = new Label { Dock = DockStyle.Bottom, Height = 24, TextAlign = System.Drawing.ContentAlignment.MiddleLeft, BorderStyle = BorderStyle.Fixed3D };
			FormNameBarStaticItem.Changed += (s, e) => nameBar.Text = FormNameBarStaticItem.Caption;
			// El panel va primero para acomodarse en el espacio que dejan la cinta y la barra.
			Controls.AddRange(new Control[] { ClientPanel, RibbonControl, nameBar });
		}

		public DateTime FechaCreacionFormulario { get; set; }
		public string ProgramadorAutor { get; set; }
		public string DescripcionFormulario { get; set; }
	}
}
