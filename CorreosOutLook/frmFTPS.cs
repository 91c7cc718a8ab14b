/*
 * Edits the FTPS and Carpetas tables of the dsConfiguration that the caller assigns to ds, with
 * one grid per table. Load marks both tables unchanged and binds the grids straight to them, so
 * every edit lands in ds as it is made. Aceptar finishes pending edits and closes with OK, which
 * leaves the changes in ds for the caller to save. Any other close cancels the open edit and rolls
 * both tables back to their state at Load.
 */
namespace CorreosOutLook
{
    using DevExpress.XtraEditors;
    using DevExpress.XtraGrid.Columns;
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Sitios FTP (tabla FTPS) y sus carpetas (tabla Carpetas), unidos por IdFTP, el mismo que
    /// lleva cada configuración. xIOC100010 guarda ambas tablas en el archivo.
    /// </summary>
    public class frmFTPS : XtraForm
    {
        /// <summary>
        /// Is false only while the Aceptar handler runs, so a second click in that time is ignored.
        /// The finally block always sets it back, so an error does not leave the button dead.
        /// </summary>
        private bool bEnableEvents = true;
        private DevExpress.XtraLayout.LayoutControl GenerallayoutControl;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.SimpleLabelItem simpleLabelItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraGrid.GridControl FTPSgridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView FTPSgridView;
        private DevExpress.XtraGrid.GridControl CarpetasgridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView CarpetasgridView;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private SimpleButton AcceptsimpleButton;
        private SimpleButton CancelsimpleButton;

        public frmFTPS()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Se asigna antes de mostrar la ventana.
        /// </summary>
        public dsConfiguration ds { get; set; }

        #region Eventos

        /// <summary>
        /// If ds was not assigned, the first AcceptChanges throws, the message box shows the error
        /// and both grids stay without data.
        /// </summary>
        private void frmFTPS_Load(object sender, EventArgs e)
        {
            try
            {
                // Punto de partida de Cancelar: ReadXml deja las filas como agregadas y
                // RejectChanges las borraría.
                ds.FTPS.AcceptChanges();
                ds.Carpetas.AcceptChanges();
                FTPSgridControl.DataSource = ds.FTPS;
                CarpetasgridControl.DataSource = ds.Carpetas;
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("frmFTPS_Load: {0}", ex.Message), "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void AcceptsimpleButton_Click(object sender, EventArgs e)
        {
            if (bEnableEvents)
            {
                bEnableEvents = false;
                try
                {
                    // El foco en Aceptar termina la celda en edición y EndCurrentEdit pasa las filas
                    // a las tablas.
                    AcceptsimpleButton.Focus();
                    BindingContext[ds.FTPS].EndCurrentEdit();
                    BindingContext[ds.Carpetas].EndCurrentEdit();
                    // Setting DialogResult on a form shown with ShowDialog closes it, and
                    // FormClosed then keeps the edits. If an EndCurrentEdit above throws,
                    // DialogResult is never set and the form stays open with the message.
                    DialogResult = DialogResult.OK;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(string.Format("AcceptsimpleButton_Click: {0}", ex.Message), "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                finally
                {
                    bEnableEvents = true;
                }
            }
        }

        /// <summary>
        /// Cancelar (o cerrar la ventana) deshace los cambios hechos en ella.
        /// </summary>
        private void frmFTPS_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (DialogResult != DialogResult.OK)
            {
                // Cancelling the row in edit first drops a half-typed row. RejectChanges then
                // removes added rows and restores changed and deleted ones to what Load accepted.
                BindingContext[ds.FTPS].CancelCurrentEdit();
                BindingContext[ds.Carpetas].CancelCurrentEdit();
                ds.FTPS.RejectChanges();
                ds.Carpetas.RejectChanges();
            }
        }

        #endregion

        /// <summary>
        /// Each column's FieldName must match a DataColumn name of ds.FTPS or ds.Carpetas.
        /// NewItemRowPosition Top gives each grid a row for typing new records, and CancelButton
        /// makes Esc act as Cancelar.
        /// </summary>
        private void InitializeComponent()
        {
            GenerallayoutControl = new DevExpress.XtraLayout.LayoutControl();
            layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            simpleLabelItem1 = new DevExpress.XtraLayout.SimpleLabelItem();
            layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            FTPSgridControl = new DevExpress.XtraGrid.GridControl();
            FTPSgridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            CarpetasgridControl = new DevExpress.XtraGrid.GridControl();
            CarpetasgridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            AcceptsimpleButton = new SimpleButton();
            CancelsimpleButton = new SimpleButton();
            SuspendLayout();
            // 
            // GenerallayoutControl
            // 
            GenerallayoutControl.Controls.Add(FTPSgridControl);
            GenerallayoutControl.Controls.Add(CarpetasgridControl);
            GenerallayoutControl.Controls.Add(AcceptsimpleButton);
            GenerallayoutControl.Controls.Add(CancelsimpleButton);
            GenerallayoutControl.Dock = DockStyle.Fill;
            GenerallayoutControl.Name = "GenerallayoutControl";
            GenerallayoutControl.Root = layoutControlGroup1;
            // 
            // FTPSgridControl
            // 
            FTPSgridControl.MainView = FTPSgridView;
            FTPSgridControl.Name = "FTPSgridControl";
            FTPSgridControl.RepositoryItems.Add(repositoryItemCheckEdit1);
            FTPSgridControl.ViewCollection.Add(FTPSgridView);
            // 
            // FTPSgridView
            // 
            FTPSgridView.Columns.AddRange(new GridColumn[] {
            new GridColumn { Caption = "Id FTP", FieldName = "IdFTP", Name = "gridColumn1", Visible = true, VisibleIndex = 0 },
            new GridColumn { Caption = "Servidor", FieldName = "FTPPath", Name = "gridColumn2", Visible = true, VisibleIndex = 1, Width = 130 },
            new GridColumn { Caption = "Usuario", FieldName = "UName", Name = "gridColumn3", Visible = true, VisibleIndex = 2 },
            new GridColumn { Caption = "Contraseña", FieldName = "PWD", Name = "gridColumn4", Visible = true, VisibleIndex = 3 },
            new GridColumn { Caption = "Puerto", FieldName = "Puerto", Name = "gridColumn5", Visible = true, VisibleIndex = 4, Width = 50 },
            new GridColumn { Caption = "FTPS", ColumnEdit = repositoryItemCheckEdit1, FieldName = "FTPS", Name = "gridColumn6", Visible = true, VisibleIndex = 5, Width = 40 },
            new GridColumn { Caption = "Certificado", FieldName = "CERTIFICADO", Name = "gridColumn7", Visible = true, VisibleIndex = 6, Width = 100 }});
            FTPSgridView.GridControl = FTPSgridControl;
            FTPSgridView.Name = "FTPSgridView";
            FTPSgridView.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Top;
            FTPSgridView.OptionsView.ShowGroupPanel = false;
            // 
            // repositoryItemCheckEdit1
            // 
            repositoryItemCheckEdit1.AutoHeight = false;
            repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            // 
            // CarpetasgridControl
            // 
            CarpetasgridControl.MainView = CarpetasgridView;
            CarpetasgridControl.Name = "CarpetasgridControl";
            CarpetasgridControl.ViewCollection.Add(CarpetasgridView);
            // 
            // CarpetasgridView
            // 
            CarpetasgridView.Columns.AddRange(new GridColumn[] {
            new GridColumn { Caption = "Id FTP", FieldName = "IdFTP", Name = "gridColumn8", Visible = true, VisibleIndex = 0 },
            new GridColumn { Caption = "Identificador", FieldName = "Identificador", Name = "gridColumn9", Visible = true, VisibleIndex = 1, Width = 120 },
            new GridColumn { Caption = "Carpeta", FieldName = "FolderName", Name = "gridColumn10", Visible = true, VisibleIndex = 2, Width = 250 }});
            CarpetasgridView.GridControl = CarpetasgridControl;
            CarpetasgridView.Name = "CarpetasgridView";
            CarpetasgridView.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Top;
            CarpetasgridView.OptionsView.ShowGroupPanel = false;
            // 
            // AcceptsimpleButton
            // 
            AcceptsimpleButton.Image = Properties.Resources.symbol_check;
            AcceptsimpleButton.Name = "AcceptsimpleButton";
            AcceptsimpleButton.Text = "Aceptar";
            AcceptsimpleButton.Click += AcceptsimpleButton_Click;
            // 
            // CancelsimpleButton
            // 
            CancelsimpleButton.DialogResult = DialogResult.Cancel;
            CancelsimpleButton.Image = Properties.Resources.symbol_delete_12x12;
            CancelsimpleButton.Name = "CancelsimpleButton";
            CancelsimpleButton.Text = "Cancelar";
            // 
            // layoutControlGroup1
            // 
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            layoutControlItem1,
            simpleLabelItem1,
            layoutControlItem2,
            layoutControlItem3,
            layoutControlItem4});
            layoutControlGroup1.Name = "layoutControlGroup1";
            layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.Control = FTPSgridControl;
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Size = new System.Drawing.Size(609, 130);
            layoutControlItem1.TextVisible = false;
            // 
            // simpleLabelItem1
            // 
            simpleLabelItem1.Location = new System.Drawing.Point(0, 130);
            simpleLabelItem1.Name = "simpleLabelItem1";
            simpleLabelItem1.Size = new System.Drawing.Size(609, 24);
            simpleLabelItem1.Text = "Carpetas de cada sitio FTP (Identificador DEFAULT: carpeta donde se envían los archivos):";
            // 
            // layoutControlItem2
            // 
            layoutControlItem2.Control = CarpetasgridControl;
            layoutControlItem2.Location = new System.Drawing.Point(0, 154);
            layoutControlItem2.Name = "layoutControlItem2";
            layoutControlItem2.Size = new System.Drawing.Size(609, 160);
            layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            layoutControlItem3.Control = AcceptsimpleButton;
            layoutControlItem3.Location = new System.Drawing.Point(389, 314);
            layoutControlItem3.Name = "layoutControlItem3";
            layoutControlItem3.Size = new System.Drawing.Size(112, 26);
            layoutControlItem3.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            layoutControlItem4.Control = CancelsimpleButton;
            layoutControlItem4.Location = new System.Drawing.Point(501, 314);
            layoutControlItem4.Name = "layoutControlItem4";
            layoutControlItem4.Size = new System.Drawing.Size(108, 26);
            layoutControlItem4.TextVisible = false;
            // 
            // frmFTPS
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = CancelsimpleButton;
            ClientSize = new System.Drawing.Size(629, 360);
            Controls.Add(GenerallayoutControl);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmFTPS";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Sitios FTP";
            Load += frmFTPS_Load;
            FormClosed += frmFTPS_FormClosed;
            ResumeLayout(false);
        }
    }
}
