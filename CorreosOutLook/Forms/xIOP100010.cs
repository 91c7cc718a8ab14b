/*
 * Runs a polling pipeline that downloads mail attachments through Outlook objects, then organizes,
 * validates and sends the files by FTP, one background step at a time. A Windows Forms timer
 * starts a cycle whenever none is running, and Callback_GralCallBack chains each finished step to
 * the next by the finished thread's name. Two flags hold the shared state: Processing is true
 * while the timer is running, and Busy is true while a cycle is in flight. Together they control
 * the Start/Stop button, the configuration dialog and closing the form. The constructor loads
 * Config and EmailConfig from the XML configuration file, and Load wires the callback and timer
 * before starting processing. Each timer tick also watches for a day change to clear the log and
 * send one daily status mail.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using LORVAVEX.PROCNASA.Controls;
using NASA.PROCNASA.BackgroundTask;
using CorreosOutLook.Classes;
using DevExpress.XtraEditors;
using DevExpress.Utils;
using System.Drawing;
using System.IO;
using DevExpress.XtraDialogs;
using System.Threading;
using InvoiceOrganizerCore.BusinessLayer.Processes;
using InvoiceOrganizerCore.EntityObjects;
using System.Linq;

namespace CorreosOutLook.Forms
{
    public class xIOP100010 : LORVAVEX.MINETRA.WinForms.eBookGeneralRibbonForm
    {
        /// <summary>
        /// LoadDatasetFromFile replaces this with a new instance on each reload, and the
        /// configuration dialog receives it through its ds property.
        /// </summary>
        dsConfiguration ds;
        /// <summary>
        /// Prepared once in the constructor and handed to every download step, so all cycles share
        /// the same instance for the life of the form.
        /// </summary>
        InvoiceOrganizerCore.BusinessLayer.Processes.CLS_InvoiceAttachmentsDownloader.OutlookObjects OutlookObjects;
        /// <summary>
        /// Runs one step thread at a time through RunMethod. ThreadToRun.Name tells which step is
        /// reporting, and GralCallBack delivers every ERROR, NEXTPROCESS, MESSAGE, CONFIGINDEX and
        /// PROGRESS response.
        /// </summary>
        CLS_BackgroundCallBack Callback;
        System.Windows.Forms.Timer ProcessTimer;
        bool Processing;
        bool Busy;
        List<CLS_IOConfig_Info> Config;
        CTRL_LoadingSplash splash;
        ToolTip BalloonTip;
        /// <summary>
        /// The 1-based number of the configuration currently being processed, as shown in the
        /// progress text.
        /// </summary>
        int ConfigIndex;
        /// <summary>
        /// The last date seen by IsDifferentDay.
        /// </summary>
        DateTime PreviousDate;
        CLS_EmailConfig_Info EmailConfig;
        /// <summary>
        /// True while a daily status mail is pending. SendMail clears it after a success, after the
        /// last allowed attempt, or when sending is disabled.
        /// </summary>
        bool SendStatusMail;
        int AttempsToSendStatusMail;
        /// <summary>
        /// Attempts made so far for today's mail. It starts at 0 as a field default and is compared
        /// against AttempsToSendStatusMail.
        /// </summary>
        int CurrentAttempToSendStatusMail;

        public xIOP100010()
        {
            Processing = false;
            Busy = false;
            BalloonTip = new ToolTip();
            ConfigIndex = 1;
            // Starting from yesterday makes the first tick count as a new day. That tick clears
            // the log and arms the status mail.
            PreviousDate = DateTime.Now.Date.AddDays(-1);
            SendStatusMail = false;
            AttempsToSendStatusMail = 3;
            OutlookObjects = CLS_InvoiceAttachmentsDownloader.PrepareToDownloadAttachments();
            InitializeComponent();
            // LoadConfig runs before the form is shown. On a first run without a configuration
            // file, the configuration dialog therefore opens before this form appears.
            LoadConfig();
        }

        private void xIOP100010_Load(object sender, EventArgs e)
        {
            try
            {
                Classes.CLS_GeneralFunctions.GetConfigs(ds);
                FormNameBarStaticItem.Caption = Name;
                // Callback, splash and ProcessTimer must all exist before the Start click below,
                // because the Start branch and every tick use them.
                Callback = new CLS_BackgroundCallBack();
                Callback.GralCallBack += Callback_GralCallBack;
                splash = new CTRL_LoadingSplash(this, CTRL_LoadingSplash.eLoadingType.DotsLineBackgroundColorAlpha, HorzAlignment.Center);
                ProcessTimer = new System.Windows.Forms.Timer();
                ProcessTimer.Interval = 1;
                ProcessTimer.Tick += ProcessTimer_Tick;
                // Processing starts automatically as soon as the form loads.
                StartbarButtonItem.PerformClick();
            }
            catch (Exception ex)
            {
                // If loading fails before the Start click, the form stays open but processing
                // never starts.
                MessageBox.Show(string.Format("xIOC110010_Load: {0}", ex.Message), "Información", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Each tick starts a cycle when idle, then checks for a new day and for a pending mail.
        /// </summary>
        private void ProcessTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                // The first tick fires almost immediately because Start sets the interval to 1 ms.
                // Every later tick then waits 10 seconds between polls.
                if (ProcessTimer.Interval < 10000) ProcessTimer.Interval = 10000;

                // Busy stays true for a whole download, organize, validate and FTP cycle. It is
                // cleared only when FTPSEND reports NEXTPROCESS or when StopProcess runs. This
                // means a tick never starts a second cycle while one is still running.
                if (!Busy)
                {
                    Busy = true;
                    // The step receives the shared OutlookObjects and the current Config list. Its
                    // thread name DOWNLOAD is what the callback handler uses to chain the organize
                    // step.
                    Callback.RunMethod(new Thread(() => CLS_InvoiceAttachmentsDownloader.Download(Callback, OutlookObjects, Config)) { Name = eProcessSteps.DOWNLOAD.ToString() });
                }

                // On each new day the log list is emptied and a status mail becomes pending.
                if (IsDifferentDay())
                {
                    InfolistView.Items.Clear();
                    SendStatusMail = true;
                }

                // While a mail is pending, SendMail runs on every tick, so retries are spaced by
                // the 10-second interval.
                if (SendStatusMail) SendMail();
            }
            catch (Exception ex)
            {
                // Tick errors are only logged, so the timer keeps polling.
                InvoiceOrganizerCore.BusinessLayer.Processes.CLS_GeneralFunctions.AppendToLogFile(ex.Message, "Error");
            }
        }

        private void xIOP100010_ClientSizeChanged(object sender, EventArgs e)
        {
            // Balloons are positioned relative to the form, so they are hidden when the form is
            // resized or moved.
            HideCursorBalloonTip();
        }

        private void xIOP100010_Move(object sender, EventArgs e)
        {
            HideCursorBalloonTip();
        }

        private void StartbarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // bEnableEvents blocks reentry while a handler is running. The finally block always
            // turns it back on.
            if (bEnableEvents)
            {
                bEnableEvents = false;
                try
                {
                    if (Processing)
                    {
                        // While a step is running, the button only requests cancellation and shows
                        // the splash. StopProcess later hides the splash.
                        if (Busy)
                        {
                            Callback.CancelTask();
                            splash.Show("Espere un momento", "Deteniendo de forma segura...");
                        }
                        else
                        {
                            // With no step running there is nothing to wait for, so the stop takes
                            // effect at once.
                            StopProcess();
                        }
                    }
                    else
                    {
                        // Index 1 is stop_32x32.png in LargeimageCollection and index 0 is
                        // play_32x32.png, so the button shows Stop while running.
                        StartbarButtonItem.LargeImageIndex = 1;
                        StartbarButtonItem.Caption = "Detener";
                        ProcessTimer.Interval = 1;
                        ProcessTimer.Start();
                        Processing = true;
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(string.Format("StartbarButtonItem_ItemClick: {0}", ex.Message), "Información", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    bEnableEvents = true;
                }
            }
        }

        private void ConfigbarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (bEnableEvents)
            {
                bEnableEvents = false;
                try
                {
                    // The configuration can only be edited while stopped, because the running
                    // steps read Config. After the dialog closes, everything is reloaded from the
                    // file.
                    if (!Processing)
                    {
                        // The dialog gets the same ds instance that this form holds.
                        using (var frm = new xIOC100010(){ ds = this.ds }) frm.ShowDialog();
                        // ds is rebuilt from the file, so only what the dialog saved to the file
                        // takes effect in Config and EmailConfig.
                        LoadConfig();
                    }
                    else
                    {
                        ShowCursorBalloonTip("Información", "Primero detenga el proceso", ToolTipIcon.Info, 2000);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(string.Format("ConfigbarButtonItem_ItemClick: {0}", ex.Message), "Información", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    bEnableEvents = true;
                }
            }
        }

        /// <summary>
        /// Dispatches each step response by its StepCustom text. Any other value is ignored.
        /// </summary>
        void Callback_GralCallBack(object sender, CLS_BackgroundResponse e)
        {
            switch (e.Response.StepCustom)
            {
                case "ERROR":
                    // Errors are only logged. The chain continues, because a later NEXTPROCESS
                    // still advances to the next step.
                    InvoiceOrganizerCore.BusinessLayer.Processes.CLS_GeneralFunctions.AppendToLogFile(e.Response.StrValue, "Error");
                    break;
                case "NEXTPROCESS":
                    // A stop requested while busy only takes effect here, once the running step
                    // reports NEXTPROCESS. No further step is started after that.
                    if (Callback.CancellationPending) StopProcess();
                    else
                    {
                        // Each step starts counting configurations from 1 again. A step can move
                        // the counter forward through CONFIGINDEX.
                        ConfigIndex = 1;
                        // Steps are chained by the name of the thread that just finished. Download
                        // leads to organize, then validate, then FTP send. Renaming an
                        // eProcessSteps member or a thread Name breaks the chain.
                        switch (Callback.ThreadToRun.Name)
                        {
                            case "DOWNLOAD":
                                Callback.RunMethod(new Thread(() => CLS_InvoiceOrganizer.Organize(Callback, Config)) { Name = eProcessSteps.ORGANIZE.ToString() });
                                break;
                            case "ORGANIZE":
                                Callback.RunMethod(new Thread(() => CLS_InvoiceValidator.Validate(Callback, Config)) { Name = eProcessSteps.VALIDATE.ToString() });
                                break;
                            case "VALIDATE":
                                Callback.RunMethod(new Thread(() => CLS_InvoiceFtpSender.SendFiles(Callback, Config)) { Name = eProcessSteps.FTPSEND.ToString() });
                                break;
                            case "FTPSEND":
                                InfosimpleLabelItem.Text = " ";
                                // With Busy cleared, the next tick, at most 10 seconds later,
                                // starts a new download cycle.
                                Busy = false;
                                break;
                        }
                    }
                    break;
                case "MESSAGE":
                    // -1 stands for unknown step and is kept if Enum.Parse throws.
                    int index = -1;
                    try
                    {
                        // The step name is parsed to its eProcessSteps value, which is used as the
                        // icon index in InfoIconsimageList. For example, VALIDATE gives 2, which
                        // is Validate.ico. If the parse fails, the index stays -1.
                        index = (int)Enum.Parse(typeof(eProcessSteps), Callback.ThreadToRun.Name);
                    }
                    catch { }

                    // A line gets no icon when the step is unknown or when its text starts with a
                    // space. The space marks an indented detail line.
                    if ((index < 0) || ((!string.IsNullOrWhiteSpace(e.Response.StrValue) && (e.Response.StrValue.First() == ' '))))
                    {
                        InfolistView.Items.Add(e.Response.StrValue);
                    }
                    else
                    {
                        InfolistView.Items.Add(e.Response.StrValue, index);
                    }
                    // Scrolls to the newest line so the log follows the progress.
                    InfolistView.EnsureVisible(InfolistView.Items.Count - 1);
                    break;
                case "CONFIGINDEX":
                    // The step's IntValue becomes the configuration number that the next PROGRESS
                    // response displays.
                    ConfigIndex = e.Response.IntValue;
                    break;
                case "PROGRESS":
                    // Config.Count is the total and ConfigIndex the current position. For example,
                    // 5 configurations with index 2 give "Configuración 2 de 5".
                    SetProgress(Config.Count, ConfigIndex, e.Response);
                    break;
            }
        }

        private void xIOP100010_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // The form cannot be closed while processing, so the user has to stop first.
                if (Processing)
                {
                    ShowCursorBalloonTip("Información", "Primero detenga el proceso", ToolTipIcon.Info, 2000);
                    // Cancelling the close keeps the form, and so the timer and any running step,
                    // alive.
                    e.Cancel = true;
                }
            }
            catch { }
        }

        /// <summary>
        /// Rebuilds ds, Config and EmailConfig from the configuration file. Config.Count becomes
        /// the total shown in the progress text.
        /// </summary>
        void LoadConfig()
         {
            LoadDatasetFromFile();

            // Config is taken from the freshly read ds, so it matches the file contents at this
            // moment.
            Config = Classes.CLS_GeneralFunctions.GetConfigs(ds);

            EmailConfig = Classes.CLS_GeneralFunctions.GetEmailConfig(ds);
        }

         /// <summary>
         /// Sets this.ds as a side effect and also returns it.
         /// </summary>
         dsConfiguration LoadDatasetFromFile()
        {
            // When the file is missing, an empty dataset is written first. The configuration
            // dialog then opens on it, so the read below always finds a file.
            if (!File.Exists(Properties.Resources.ConfigFileName))
            {
                var ds = new dsConfiguration();
                ds.WriteXml(Properties.Resources.ConfigFileName);
                // The dialog edits this local dataset. Whatever it writes to the file is what
                // ReadXml below picks up.
                using (var frm = new xIOC100010() { ds = ds }) frm.ShowDialog();
            }
            this.ds = new dsConfiguration();
            this.ds.ReadXml(Properties.Resources.ConfigFileName);
            return this.ds;
        }

        /// <summary>
        /// The ConfigIndex parameter hides the field of the same name. Callers pass the field's
        /// current value.
        /// </summary>
        void SetProgress(int ConfigCount, int ConfigIndex, CLS_BackgroundResponseInfo Response)
        {
            // The doubled braces keep {0} for the step text. For example, with ConfigIndex 2 and
            // ConfigCount 5 the format becomes "{0}... (Configuración 2 de 5)", which then yields
            // "Descargando... (Configuración 2 de 5)".
            var format = string.Format("{{0}}... (Configuración {0} de {1})", ConfigIndex, ConfigCount);

            // A thread name not listed here leaves both the label and the progress bar unchanged.
            switch (Callback.ThreadToRun.Name)
            {
                case "DOWNLOAD":
                    // A negative IntValue during download carries a status message and no
                    // percentage, so the progress bar is left unchanged.
                    if (Response.IntValue < 0) InfosimpleLabelItem.Text = string.Format(format, Response.MssgGral);
                    else
                    {
                        InfosimpleLabelItem.Text = string.Format(format, "Descargando");
                        IOprogressBarControl.EditValue = Response.IntValue;
                    }
                    break;
                case "ORGANIZE":
                    InfosimpleLabelItem.Text = string.Format(format, "Organizando");
                    IOprogressBarControl.EditValue = Response.IntValue;
                    break;
                case "VALIDATE":
                    InfosimpleLabelItem.Text = string.Format(format, "Validando");
                    IOprogressBarControl.EditValue = Response.IntValue;
                    break;
                case "FTPSEND":
                    InfosimpleLabelItem.Text = string.Format(format, "Enviando por FTP");
                    IOprogressBarControl.EditValue = Response.IntValue;
                    break;
            }
        }

        /// <summary>
        /// The offset is the form's Location with both signs flipped. A form at (200, 150) places
        /// the balloon at (-200, -150) relative to the form.
        /// </summary>
        void ShowCursorBalloonTip(string title, string text, ToolTipIcon icon, int duration)
        {
            ShowBalloonTip(title, text, icon, -Location.X, -Location.Y, duration);
        }

        void ShowBalloonTip(string title, string text, ToolTipIcon icon, int posx, int posy, int duration)
        {
            // Hiding first lets a new balloon replace one that is still showing.
            BalloonTip.Hide(this);
            BalloonTip.IsBalloon = true;
            BalloonTip.ToolTipTitle = title;
            BalloonTip.ToolTipIcon = icon;
            // The duration is in milliseconds. The 2000 used by callers hides the balloon after
            // two seconds.
            BalloonTip.Show(text, this, posx, posy, duration);
        }

        void HideCursorBalloonTip()
        {
            BalloonTip.Hide(this);
        }

        /// <summary>
        /// Same effect as the Start branch of the button handler.
        /// </summary>
        void StartProcess()
        {
            ProcessTimer.Interval = 1;
            ProcessTimer.Start();
            StartbarButtonItem.LargeImageIndex = 1;
            StartbarButtonItem.Caption = "Detener";
            Processing = true;
        }

        /// <summary>
        /// Resets the button, the label and the progress bar, and clears both Processing and Busy.
        /// This lets the next Start begin a fresh cycle.
        /// </summary>
        void StopProcess()
        {
            // After Stop, no tick runs until Start sets the interval back to 1 and restarts the
            // timer.
            ProcessTimer.Stop();
            StartbarButtonItem.LargeImageIndex = 0;
            StartbarButtonItem.Caption = "Iniciar";
            InfosimpleLabelItem.Text = "Proceso detenido";
            IOprogressBarControl.EditValue = 0;
            Processing = false;
            Busy = false;
            // Also hides the splash shown by a stop request made while busy. It is called whether
            // or not the splash is visible.
            splash.Hide();
        }

        /// <summary>
        /// Updates PreviousDate as a side effect, so it returns true only on the first call of each
        /// new date. For example, with PreviousDate set to yesterday the first call returns true,
        /// and later calls return false until midnight.
        /// </summary>
        bool IsDifferentDay()
        {
            if (DateTime.Now.Date != PreviousDate.Date)
            {
                PreviousDate = DateTime.Now.Date;
                return true;
            }

            return false;
        }

        void SendMail()
        {
            try
            {
                // With no email configuration, the pending flag stays set and every tick returns
                // here.
                if (EmailConfig == null) return;

                // When sending is disabled in the configuration, a pending mail is dropped instead
                // of being kept.
                if (!EmailConfig.SendStatusMail) SendStatusMail = false;

                // A ScheduledTime of DateTime.MinValue means no time is configured, so no mail is
                // sent.
                if (SendStatusMail && (EmailConfig.ScheduledTime != DateTime.MinValue))
                {
                    // The date part of ScheduledTime is ignored. For example, 08:30 on any stored
                    // date means from 08:30 each day.
                    var timeofday = EmailConfig.ScheduledTime.TimeOfDay;

                    // Only the time of day is compared. From the scheduled time onward, each
                    // 10-second tick makes one attempt until the mail goes out.
                    if (DateTime.Now.TimeOfDay >= timeofday)
                    {

                        // At most AttempsToSendStatusMail tries are made. After a success, or
                        // when the mail is given up for the day, the counter goes back to 0.
                        if (CurrentAttempToSendStatusMail < AttempsToSendStatusMail)
                        {
                            // The attempt is counted before sending, so a send that throws still
                            // uses one attempt. The catch below logs the error.
                            CurrentAttempToSendStatusMail++;
                            if (InvoiceOrganizerCore.BusinessLayer.Processes.CLS_GeneralFunctions.SendStatusMail(EmailConfig))
                            {
                                CurrentAttempToSendStatusMail = 0;
                                SendStatusMail = false;
                            }
                        }
                        else
                        {
                            // For example, three failed tries on successive ticks use up the limit
                            // of 3. The fourth tick drops the mail until the next day change sets
                            // the flag again.
                            CurrentAttempToSendStatusMail = 0;
                            SendStatusMail = false;
                        }
                        
                    }
                }
            }
            catch (Exception ex)
            {
                InvoiceOrganizerCore.BusinessLayer.Processes.CLS_GeneralFunctions.AppendToLogFile(string.Format("SendMail: {0}", ex.Message), "Error");
            }
        }

        /// <summary>
        /// These values are image indices into InfoIconsimageList, whose keys run from 0 to 3 in
        /// this same order. Keep the two in step.
        /// </summary>
        private enum eProcessSteps
        {
            DOWNLOAD = 0,
            ORGANIZE = 1,
            VALIDATE = 2,
            FTPSEND = 3
        }

        /// <summary>
        /// Holds the image list and the image collection created with it. Dispose releases them
        /// through this container.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraBars.BarButtonItem StartbarButtonItem;
        private DevExpress.XtraBars.BarButtonItem ConfigbarButtonItem;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage1;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup1;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private System.Windows.Forms.ListView InfolistView;
        private System.Windows.Forms.ColumnHeader InfocolumnHeader;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        /// <summary>
        /// Large ribbon images: play at index 0 and stop at index 1, chosen through
        /// StartbarButtonItem.LargeImageIndex.
        /// </summary>
        private DevExpress.Utils.ImageCollection LargeimageCollection;
        private DevExpress.XtraEditors.ProgressBarControl IOprogressBarControl;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.SimpleLabelItem InfosimpleLabelItem;
        /// <summary>
        /// SmallImageList of InfolistView. Items added with an eProcessSteps value get the icon at
        /// that index.
        /// </summary>
        private System.Windows.Forms.ImageList InfoIconsimageList;
        private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit repositoryItemPictureEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageEdit repositoryItemImageEdit1;

        /// <summary>
        /// Disposes the component container when disposing, then lets the base form release the
        /// rest.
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
        /// Builds the ribbon with the Start and Configuration buttons, plus a layout with the log
        /// list, status label and progress bar. It also attaches the Load, FormClosing,
        /// ClientSizeChanged and Move handlers. The constructor calls it after preparing
        /// OutlookObjects and before LoadConfig.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.Utils.SuperToolTip startSuperToolTip = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem startToolTipTitleItem = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem startToolTipItem = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.ToolTipTitleItem startToolTipFooterItem = new DevExpress.Utils.ToolTipTitleItem();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(xIOP100010));
            DevExpress.Utils.SuperToolTip configSuperToolTip = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem configToolTipTitleItem = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem configToolTipItem = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.ToolTipTitleItem configToolTipFooterItem = new DevExpress.Utils.ToolTipTitleItem();
            this.ribbonPage1 = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonPageGroup1 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.StartbarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.ConfigbarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.IOprogressBarControl = new DevExpress.XtraEditors.ProgressBarControl();
            this.InfolistView = new System.Windows.Forms.ListView();
            this.InfocolumnHeader = new System.Windows.Forms.ColumnHeader();
            this.InfoIconsimageList = new System.Windows.Forms.ImageList(this.components);
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.InfosimpleLabelItem = new DevExpress.XtraLayout.SimpleLabelItem();
            this.LargeimageCollection = new DevExpress.Utils.ImageCollection(this.components);
            this.repositoryItemImageEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemImageEdit();
            this.repositoryItemPictureEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
            ((System.ComponentModel.ISupportInitialize)(this.RibbonControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ClientPanel)).BeginInit();
            this.ClientPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GeneralSmallImageCollection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RepositoryItemProgressBar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.IOprogressBarControl.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.InfosimpleLabelItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LargeimageCollection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit1)).BeginInit();
            this.SuspendLayout();
            // 
            // RibbonControl
            // 
            this.RibbonControl.ExpandCollapseItem.Id = 0;
            this.RibbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.StartbarButtonItem,
            this.ConfigbarButtonItem});
            this.RibbonControl.LargeImages = this.LargeimageCollection;
            this.RibbonControl.MaxItemId = 13;
            this.RibbonControl.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.ribbonPage1});
            this.RibbonControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemImageEdit1,
            this.repositoryItemPictureEdit1});
            this.RibbonControl.Size = new System.Drawing.Size(778, 130);
            this.RibbonControl.Toolbar.ShowCustomizeItem = false;
            // 
            // ClientPanel
            // 
            this.ClientPanel.Controls.Add(this.layoutControl1);
            this.ClientPanel.Location = new System.Drawing.Point(0, 130);
            this.ClientPanel.Size = new System.Drawing.Size(778, 421);
            // 
            // GeneralSmallImageCollection
            // 
            this.GeneralSmallImageCollection.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("GeneralSmallImageCollection.ImageStream")));
            this.GeneralSmallImageCollection.Images.SetKeyName(0, "exit_24_hot.png");
            this.GeneralSmallImageCollection.Images.SetKeyName(1, "user_32.png");
            this.GeneralSmallImageCollection.Images.SetKeyName(2, "win_32_hot.png");
            this.GeneralSmallImageCollection.Images.SetKeyName(3, "Help.png");
            this.GeneralSmallImageCollection.Images.SetKeyName(4, "1412975925_Revert.png");
            // 
            // ribbonPage1
            // 
            this.ribbonPage1.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonPageGroup1});
            this.ribbonPage1.Name = "ribbonPage1";
            this.ribbonPage1.Text = "Opciones";
            // 
            // ribbonPageGroup1
            // 
            this.ribbonPageGroup1.ItemLinks.Add(this.StartbarButtonItem);
            this.ribbonPageGroup1.ItemLinks.Add(this.ConfigbarButtonItem);
            this.ribbonPageGroup1.Name = "ribbonPageGroup1";
            this.ribbonPageGroup1.Text = "General";
            // 
            // StartbarButtonItem
            // 
            this.StartbarButtonItem.Caption = "Iniciar";
            this.StartbarButtonItem.Id = 9;
            this.StartbarButtonItem.ImageOptions.LargeImageIndex = 0;
            this.StartbarButtonItem.Name = "StartbarButtonItem";
            startToolTipTitleItem.Text = "Iniciar/Detener proceso";
            startToolTipItem.LeftIndent = 6;
            startToolTipItem.Text = "Inicia/Detiene el proceso de descarga, organización, validación y envío por Ftp";
            startToolTipFooterItem.LeftIndent = 6;
            startToolTipFooterItem.Text = "RalleNia";
            startSuperToolTip.Items.Add(startToolTipTitleItem);
            startSuperToolTip.Items.Add(startToolTipItem);
            startSuperToolTip.Items.Add(startToolTipFooterItem);
            this.StartbarButtonItem.SuperTip = startSuperToolTip;
            this.StartbarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.StartbarButtonItem_ItemClick);
            // 
            // ConfigbarButtonItem
            // 
            this.ConfigbarButtonItem.Caption = "Configuración";
            this.ConfigbarButtonItem.Id = 10;
            this.ConfigbarButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("ConfigbarButtonItem.ImageOptions.Image")));
            this.ConfigbarButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("ConfigbarButtonItem.ImageOptions.LargeImage")));
            this.ConfigbarButtonItem.Name = "ConfigbarButtonItem";
            configToolTipTitleItem.Text = "Configuración general";
            configToolTipItem.LeftIndent = 6;
            configToolTipItem.Text = "Configuración general del proceso";
            configToolTipFooterItem.LeftIndent = 6;
            configToolTipFooterItem.Text = "RalleNia";
            configSuperToolTip.Items.Add(configToolTipTitleItem);
            configSuperToolTip.Items.Add(configToolTipItem);
            configSuperToolTip.Items.Add(configToolTipFooterItem);
            this.ConfigbarButtonItem.SuperTip = configSuperToolTip;
            this.ConfigbarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ConfigbarButtonItem_ItemClick);
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.IOprogressBarControl);
            this.layoutControl1.Controls.Add(this.InfolistView);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsView.UseDefaultDragAndDropRendering = false;
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControl1.Size = new System.Drawing.Size(778, 421);
            this.layoutControl1.TabIndex = 0;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // IOprogressBarControl
            // 
            this.IOprogressBarControl.EditValue = "0";
            this.IOprogressBarControl.Location = new System.Drawing.Point(12, 391);
            this.IOprogressBarControl.MenuManager = this.RibbonControl;
            this.IOprogressBarControl.Name = "IOprogressBarControl";
            this.IOprogressBarControl.Properties.Appearance.BackColor = System.Drawing.Color.White;
            this.IOprogressBarControl.Properties.ShowTitle = true;
            this.IOprogressBarControl.Size = new System.Drawing.Size(754, 18);
            this.IOprogressBarControl.StyleController = this.layoutControl1;
            this.IOprogressBarControl.TabIndex = 5;
            // 
            // InfolistView
            // 
            this.InfolistView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.InfocolumnHeader});
            this.InfolistView.Location = new System.Drawing.Point(12, 12);
            this.InfolistView.Name = "InfolistView";
            this.InfolistView.Size = new System.Drawing.Size(754, 358);
            this.InfolistView.SmallImageList = this.InfoIconsimageList;
            this.InfolistView.TabIndex = 4;
            this.InfolistView.UseCompatibleStateImageBehavior = false;
            this.InfolistView.View = System.Windows.Forms.View.Details;
            // 
            // InfocolumnHeader
            // 
            this.InfocolumnHeader.Text = "Información";
            this.InfocolumnHeader.Width = 747;
            // 
            // InfoIconsimageList
            // 
            this.InfoIconsimageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("InfoIconsimageList.ImageStream")));
            this.InfoIconsimageList.TransparentColor = System.Drawing.Color.Transparent;
            this.InfoIconsimageList.Images.SetKeyName(0, "AttachDownload.png");
            this.InfoIconsimageList.Images.SetKeyName(1, "Organize.ico");
            this.InfoIconsimageList.Images.SetKeyName(2, "Validate.ico");
            this.InfoIconsimageList.Images.SetKeyName(3, "Ftp.ico");
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItem2,
            this.InfosimpleLabelItem});
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Size = new System.Drawing.Size(778, 421);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.InfolistView;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(758, 362);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.IOprogressBarControl;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 379);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(758, 22);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // InfosimpleLabelItem
            // 
            this.InfosimpleLabelItem.AllowHotTrack = false;
            this.InfosimpleLabelItem.AppearanceItemCaption.Options.UseTextOptions = true;
            this.InfosimpleLabelItem.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.InfosimpleLabelItem.Location = new System.Drawing.Point(0, 362);
            this.InfosimpleLabelItem.Name = "InfosimpleLabelItem";
            this.InfosimpleLabelItem.Size = new System.Drawing.Size(758, 17);
            this.InfosimpleLabelItem.Text = "...";
            this.InfosimpleLabelItem.TextSize = new System.Drawing.Size(12, 13);
            // 
            // LargeimageCollection
            // 
            this.LargeimageCollection.ImageSize = new System.Drawing.Size(32, 32);
            this.LargeimageCollection.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("LargeimageCollection.ImageStream")));
            this.LargeimageCollection.Images.SetKeyName(0, "play_32x32.png");
            this.LargeimageCollection.Images.SetKeyName(1, "stop_32x32.png");
            // 
            // repositoryItemImageEdit1
            // 
            this.repositoryItemImageEdit1.AutoHeight = false;
            this.repositoryItemImageEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemImageEdit1.Name = "repositoryItemImageEdit1";
            // 
            // repositoryItemPictureEdit1
            // 
            this.repositoryItemPictureEdit1.Name = "repositoryItemPictureEdit1";
            // 
            // xIOP100010
            // 
            this.FechaCreacionFormulario = new System.DateTime(2019, 9, 18, 9, 49, 20, 0);
            this.ProgramadorAutor = "Ing. Juan Pérez Ruiz";
            this.DescripcionFormulario = "Proceso para monitorear MS Outlook, descarga los comprobantes adjuntos en los correos (XML, PDF) , los organiza y ejecuta el proceso de validación, igualmente es posible enviarlos por FTP después de validar los comprobantes";
            this.KeyPreview = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(778, 582);
            this.Name = "xIOP100010";
            this.Text = "Outlook";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.xIOP100010_FormClosing);
            this.Load += new System.EventHandler(this.xIOP100010_Load);
            this.ClientSizeChanged += new System.EventHandler(this.xIOP100010_ClientSizeChanged);
            this.Move += new System.EventHandler(this.xIOP100010_Move);
            ((System.ComponentModel.ISupportInitialize)(this.RibbonControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ClientPanel)).EndInit();
            this.ClientPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GeneralSmallImageCollection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RepositoryItemProgressBar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.IOprogressBarControl.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.InfosimpleLabelItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LargeimageCollection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
