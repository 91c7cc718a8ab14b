/*
 * Lets the user edit the Companies table in a grid bound directly to it, so edits land in the
 * shared DataSet at once. Load accepts the table's current state as the baseline; Accept ends the
 * pending edit and returns OK; any other close cancels the edit and rejects every change back to
 * that baseline. The caller must set ds before the form loads.
 */
namespace CorreosOutLook
{
    using DevExpress.XtraEditors;
    using DevExpress.XtraGrid.Columns;
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Compañías (RFC) de cada configuración: proyecto del ERP y envío por FTP. Edita la tabla
    /// Companies del conjunto de datos que recibe; xIOC100010 la guarda en el archivo.
    /// </summary>
    public class frmCompanies : XtraForm
    {
        /// <summary>
        /// Blocks a second Accept from running while one is in progress; finally always restores
        /// it.
        /// </summary>
        private bool bEnableEvents = true;
        private DevExpress.XtraLayout.LayoutControl GenerallayoutControl;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private SimpleButton AcceptsimpleButton;
        private SimpleButton CancelsimpleButton;

        public frmCompanies()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Se asigna antes de mostrar la ventana.
        /// </summary>
        public dsConfiguration ds { get; set; }

        #region Eventos

        private void frmCompanies_Load(object sender, EventArgs e)
        {
            try
            {
                // Punto de partida de Cancelar: ReadXml deja las filas como agregadas y
                // RejectChanges las borraría.
                ds.Companies.AcceptChanges();
                // The grid's new-item row at the top lets the user add companies straight into the
                // table.
                gridControl1.DataSource = ds.Companies;
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("frmCompanies_Load: {0}", ex.Message), "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void AcceptsimpleButton_Click(object sender, EventArgs e)
        {
            if (bEnableEvents)
            {
                bEnableEvents = false;
                try
                {
                    // El foco en Aceptar termina la celda en edición y EndCurrentEdit pasa la fila
                    // a la tabla.
                    AcceptsimpleButton.Focus();
                    BindingContext[ds.Companies].EndCurrentEdit();
                    // Setting DialogResult closes the modal form; after an exception it stays
                    // unset and the form stays open.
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
        private void frmCompanies_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The Cancel button sets DialogResult.Cancel and the window's close box leaves it
            // other than OK, so both paths revert.
            if (DialogResult != DialogResult.OK)
            {
                // Discards the row still being edited first, so RejectChanges then restores added,
                // changed and deleted rows to the baseline set in Load.
                BindingContext[ds.Companies].CancelCurrentEdit();
                ds.Companies.RejectChanges();
            }
        }

        #endregion

        /// <summary>
        /// Grid columns find their data by FieldName, which must match the table's column names.
        /// </summary>
        private void InitializeComponent()
        {
            GenerallayoutControl = new DevExpress.XtraLayout.LayoutControl();
            layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            gridControl1 = new DevExpress.XtraGrid.GridControl();
            gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            AcceptsimpleButton = new SimpleButton();
            CancelsimpleButton = new SimpleButton();
            SuspendLayout();
            // 
            // GenerallayoutControl
            // 
            GenerallayoutControl.Controls.Add(gridControl1);
            GenerallayoutControl.Controls.Add(AcceptsimpleButton);
            GenerallayoutControl.Controls.Add(CancelsimpleButton);
            GenerallayoutControl.Dock = DockStyle.Fill;
            GenerallayoutControl.Name = "GenerallayoutControl";
            GenerallayoutControl.Root = layoutControlGroup1;
            // 
            // gridControl1
            // 
            gridControl1.MainView = gridView1;
            gridControl1.Name = "gridControl1";
            gridControl1.RepositoryItems.Add(repositoryItemCheckEdit1);
            gridControl1.ViewCollection.Add(gridView1);
            // 
            // gridView1
            // 
            gridView1.Columns.AddRange(new GridColumn[] {
            new GridColumn { Caption = "Id Configuración", FieldName = "ConfigurationId", Name = "gridColumn1", Visible = true, VisibleIndex = 0, Width = 100 },
            new GridColumn { Caption = "RFC", FieldName = "RFC", Name = "gridColumn2", Visible = true, VisibleIndex = 1, Width = 160 },
            new GridColumn { Caption = "Enviar FTP", ColumnEdit = repositoryItemCheckEdit1, FieldName = "EnviarFTP", Name = "gridColumn3", Visible = true, VisibleIndex = 2 },
            new GridColumn { Caption = "Id Proyecto", FieldName = "ProjectId", Name = "gridColumn4", Visible = true, VisibleIndex = 3, Width = 100 }});
            gridView1.GridControl = gridControl1;
            gridView1.Name = "gridView1";
            gridView1.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Top;
            gridView1.OptionsView.ShowGroupPanel = false;
            // 
            // repositoryItemCheckEdit1
            // 
            repositoryItemCheckEdit1.AutoHeight = false;
            repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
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
            layoutControlItem2,
            layoutControlItem3});
            layoutControlGroup1.Name = "layoutControlGroup1";
            layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.Control = gridControl1;
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Size = new System.Drawing.Size(489, 250);
            layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            layoutControlItem2.Control = AcceptsimpleButton;
            layoutControlItem2.Location = new System.Drawing.Point(269, 250);
            layoutControlItem2.Name = "layoutControlItem2";
            layoutControlItem2.Size = new System.Drawing.Size(112, 26);
            layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            layoutControlItem3.Control = CancelsimpleButton;
            layoutControlItem3.Location = new System.Drawing.Point(381, 250);
            layoutControlItem3.Name = "layoutControlItem3";
            layoutControlItem3.Size = new System.Drawing.Size(108, 26);
            layoutControlItem3.TextVisible = false;
            // 
            // frmCompanies
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = CancelsimpleButton;
            ClientSize = new System.Drawing.Size(509, 296);
            Controls.Add(GenerallayoutControl);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmCompanies";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Compañías";
            Load += frmCompanies_Load;
            FormClosed += frmCompanies_FormClosed;
            ResumeLayout(false);
        }
    }
}
