/*
 * Runs a background job from a ribbon form and reports its progress. The Start button loads the
 * saved configurations, builds the worker thread and hands it to a shared callback object, whose
 * GralCallBack events then update the message list, status label and progress bar. Events are told
 * apart by StepCustom: MESSAGE adds a line, CONFIGINDEX sets the current configuration, PROGRESS
 * updates the label and bar, and NEXTPROCESS re-enables Start. Subclasses override CreateProcess,
 * StepIcon and StepText to run another job in the same window. While Start is disabled the form
 * refuses to close, and in automatic mode it closes itself when the job ends or fails to start.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using NASA.PROCNASA.BackgroundTask;
using InvoiceOrganizerCore.BusinessLayer.Processes;
using InvoiceOrganizerCore.EntityObjects;

namespace CorreosOutLook.Forms
{
    /// <summary>
    /// Descarga de los adjuntos de Outlook con la configuración guardada. xIOP120010 (organizador)
    /// usa la misma ventana con su propio proceso.
    /// </summary>
    public class xIOP110010 : LORVAVEX.MINETRA.WinForms.eBookGeneralRibbonForm
    {
        /// <summary>
        /// Created once in Load and shared with every worker thread, so its handler stays attached
        /// for the life of the form.
        /// </summary>
        protected CLS_BackgroundCallBack Callback;
        /// <summary>
        /// Filled by LoadConfig before each run; the worker receives it and PROGRESS uses its Count
        /// in the label.
        /// </summary>
        protected List<CLS_IOConfig_Info> Configs;
        /// <summary>
        /// Number shown as the current configuration; it stays 1 until the worker sends a
        /// CONFIGINDEX event.
        /// </summary>
        int ConfigIndex = 1;

        /// <summary>
        /// El proceso inicia al mostrarse la ventana y ésta se cierra al terminar.
        /// </summary>
        public bool IsAutomatic { get; set; }

        public xIOP110010()
        {
            InitializeComponent();
        }

        private void xIOP110010_Load(object sender, EventArgs e)
        {
            FormNameBarStaticItem.Caption = Name;
            Callback = new CLS_BackgroundCallBack();
            // The handler is attached here, not at each Start, so repeated runs don't add
            // duplicate handlers.
            Callback.GralCallBack += Callback_GralCallBack;
        }

        private void xIOP110010_Shown(object sender, EventArgs e)
        {
            // Shown fires after Load, so Callback already exists when the simulated click starts
            // the run.
            if (IsAutomatic) StartbarButtonItem.PerformClick();
        }

        private void StartbarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                if (LoadConfig())
                {
                    // The thread is built before the button is disabled, so if preparing it
                    // throws, Start stays enabled and the form can still close.
                    Thread process = CreateProcess();
                    StartbarButtonItem.Enabled = false;
                    InfolistView.Items.Clear();
                    Callback.RunMethod(process);
                    // Returning here skips the Close below; in automatic mode the NEXTPROCESS
                    // event closes the form instead.
                    return;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("StartbarButtonItem_ItemClick: {0}", ex.Message), "Información", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Sin proceso en curso no hay nada que esperar.
            if (IsAutomatic) Close();
        }

        /// <summary>
        /// Hilo del proceso de la ventana: la descarga de adjuntos.
        /// </summary>
        protected virtual Thread CreateProcess()
        {
            var outlookObjects = CLS_InvoiceAttachmentsDownloader.PrepareToDownloadAttachments();
            // The Outlook objects are prepared on the calling thread and captured by the lambda,
            // so the worker only receives them.
            return new Thread(() => CLS_InvoiceAttachmentsDownloader.Download(Callback, outlookObjects, Configs));
        }

        /// <summary>
        /// Icono de las líneas del proceso y texto de su avance.
        /// </summary>
        protected virtual int StepIcon => 0;
        protected virtual string StepText => "Descargando";

        /// <summary>
        /// Dispatches on StepCustom; values other than the four below are ignored.
        /// </summary>
        void Callback_GralCallBack(object sender, CLS_BackgroundResponse e)
        {
            switch (e.Response.StepCustom)
            {
                case "MESSAGE":
                    // Las líneas de detalle empiezan con espacio y van sin icono.
                    if (e.Response.StrValue.StartsWith(" ")) InfolistView.Items.Add(e.Response.StrValue);
                    else InfolistView.Items.Add(e.Response.StrValue, StepIcon);
                    // Scrolls the list so the newest line stays in view.
                    InfolistView.EnsureVisible(InfolistView.Items.Count - 1);
                    break;
                case "CONFIGINDEX":
                    ConfigIndex = e.Response.IntValue;
                    break;
                case "PROGRESS":
                    // The doubled braces leave a literal {0} for the second format; with
                    // ConfigIndex 2 and 3 configurations, StepText gives "Descargando...
                    // (Configuración 2 de 3)".
                    var format = string.Format("{{0}}... (Configuración {0} de {1})", ConfigIndex, Configs.Count);
                    // Un valor negativo trae un mensaje de estado en lugar del porcentaje.
                    if (e.Response.IntValue < 0) InfosimpleLabelItem.Text = string.Format(format, e.Response.MssgGral);
                    else
                    {
                        InfosimpleLabelItem.Text = string.Format(format, StepText);
                        IOprogressBarControl.EditValue = e.Response.IntValue;
                    }
                    break;
                case "NEXTPROCESS":
                    InfosimpleLabelItem.Text = "Proceso terminado";
                    // Start is enabled before Close so that FormClosing, which checks it, lets the
                    // form close.
                    StartbarButtonItem.Enabled = true;
                    if (IsAutomatic) Close();
                    break;
            }
        }

        private void xIOP110010_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A disabled Start button is the only sign the form has that a run is in progress.
            if (!StartbarButtonItem.Enabled)
            {
                MessageBox.Show("Espere a que termine el proceso.", "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Lee la configuración guardada; sin archivo no hay nada que procesar.
        /// </summary>
        bool LoadConfig()
        {
            // A relative name is resolved against the current working directory.
            if (!File.Exists(Properties.Resources.ConfigFileName))
            {
                MessageBox.Show("No existe una configuración guardada.", "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            var ds = new dsConfiguration();
            ds.ReadXml(Properties.Resources.ConfigFileName);
            // Replaces the list from any earlier run.
            Configs = Classes.CLS_GeneralFunctions.GetConfigs(ds);
            return true;
        }

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraBars.BarButtonItem StartbarButtonItem;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage1;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup1;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private System.Windows.Forms.ListView InfolistView;
        private System.Windows.Forms.ColumnHeader InfocolumnHeader;
        private System.Windows.Forms.ImageList InfoIconsimageList;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.SimpleLabelItem InfosimpleLabelItem;
        private DevExpress.XtraEditors.ProgressBarControl IOprogressBarControl;

        /// <summary>
        /// components holds the image list, so it is disposed here along with the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the ribbon with the Start button and a layout of the message list, status label
        /// and progress bar, and wires Load, Shown and FormClosing.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ribbonPage1 = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonPageGroup1 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.StartbarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.InfolistView = new System.Windows.Forms.ListView();
            this.InfocolumnHeader = new System.Windows.Forms.ColumnHeader();
            this.InfoIconsimageList = new System.Windows.Forms.ImageList(this.components);
            this.IOprogressBarControl = new DevExpress.XtraEditors.ProgressBarControl();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.InfosimpleLabelItem = new DevExpress.XtraLayout.SimpleLabelItem();
            ((System.ComponentModel.ISupportInitialize)(this.RibbonControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // RibbonControl
            // 
            this.RibbonControl.Items.Add(this.StartbarButtonItem);
            this.RibbonControl.Pages.Add(this.ribbonPage1);
            this.ribbonPage1.Groups.Add(this.ribbonPageGroup1);
            this.ribbonPage1.Text = "Opciones";
            this.ribbonPageGroup1.ItemLinks.Add(this.StartbarButtonItem);
            this.ribbonPageGroup1.Text = "General";
            this.StartbarButtonItem.Caption = "Iniciar";
            this.StartbarButtonItem.Name = "StartbarButtonItem";
            this.StartbarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.StartbarButtonItem_ItemClick);
            // 
            // ClientPanel
            // 
            this.ClientPanel.Controls.Add(this.layoutControl1);
            this.layoutControl1.Controls.Add(this.InfolistView);
            this.layoutControl1.Controls.Add(this.IOprogressBarControl);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Root = this.layoutControlGroup1;
            // 
            // InfolistView
            // 
            this.InfolistView.Columns.Add(this.InfocolumnHeader);
            this.InfolistView.SmallImageList = this.InfoIconsimageList;
            this.InfolistView.View = System.Windows.Forms.View.Details;
            this.InfocolumnHeader.Text = "Información";
            this.InfocolumnHeader.Width = 747;
            // Iconos en blanco: 0 descarga, 1 organización.
            this.InfoIconsimageList.Images.Add(new Bitmap(16, 16));
            this.InfoIconsimageList.Images.Add(new Bitmap(16, 16));
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.InfosimpleLabelItem,
            this.layoutControlItem2});
            this.layoutControlItem1.Control = this.InfolistView;
            this.layoutControlItem1.Size = new System.Drawing.Size(758, 362);
            this.layoutControlItem1.TextVisible = false;
            this.InfosimpleLabelItem.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.InfosimpleLabelItem.Size = new System.Drawing.Size(758, 17);
            this.InfosimpleLabelItem.Text = "...";
            this.layoutControlItem2.Control = this.IOprogressBarControl;
            this.layoutControlItem2.Size = new System.Drawing.Size(758, 22);
            this.layoutControlItem2.TextVisible = false;
            // 
            // xIOP110010
            // 
            this.DescripcionFormulario = "Descarga los comprobantes adjuntos (XML, PDF) de los correos de MS Outlook";
            this.ClientSize = new System.Drawing.Size(778, 582);
            this.Name = "xIOP110010";
            this.Text = "Descarga de adjuntos";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.xIOP110010_FormClosing);
            this.Load += new System.EventHandler(this.xIOP110010_Load);
            this.Shown += new System.EventHandler(this.xIOP110010_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.RibbonControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
