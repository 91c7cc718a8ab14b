/*
 * Holds the caller's dsConfiguration, lets the user edit one account's e-mail and directory
 * settings in it, and saves the whole dataset to the configuration XML file. Load binds the
 * editors to the current rows of the Configuration and WinrarConfig tables and shows Configuration
 * in the grid. The browse buttons only change the text in an editor. Accept then commits any
 * pending edits, checks the required fields and writes the file, in that order. The companies,
 * FTPS and e-mail buttons open modal windows on the same dataset instance, and the shared
 * bEnableEvents flag keeps Load and Accept from overlapping.
 */
namespace CorreosOutLook
{
    using DevExpress.Utils.Win;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Linq;
    using System.Windows.Forms;

    /// <summary>
    /// Settings window for one account. It binds its editors to the first rows of the Configuration
    /// and WinrarConfig tables of the dataset it is given, and writes the whole dataset to the XML
    /// configuration file on Accept.
    /// </summary>
    public class xIOC100010 : XtraForm
    {
        /// <summary>
        /// Holds the caller's dataset. Every handler reads it through ds, and the child windows
        /// receive this same reference.
        /// </summary>
        private dsConfiguration m_ds;
        private IContainer components = null;
        private DevExpress.XtraLayout.LayoutControl GenerallayoutControl;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraEditors.ButtonEdit DefaultDirectorybuttonEdit;
        private DevExpress.XtraEditors.ButtonEdit InputDirectorybuttonEdit;
        private DevExpress.XtraLayout.LayoutControlItem InputDirectorylayoutControlItem;
        private DevExpress.XtraLayout.LayoutControlItem DefaultDirectorylayoutControlItem;
        private SimpleButton CancelsimpleButton;
        private SimpleButton AcceptsimpleButton;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        /// <summary>
        /// One dialog serves all four browse buttons. Its SelectedPath stays on the instance
        /// between shows, so each browse starts at the folder picked last.
        /// </summary>
        private FolderBrowserDialog folderBrowserDialog1;
        private ButtonEdit OutputDirectorybuttonEdit;
        private DevExpress.XtraLayout.LayoutControlItem OutputDirectorylayoutControlItem;
        private ButtonEdit DefaDirValidaNetbuttonEdit;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private BindingSource companiesBindingSource;
        private dsConfiguration dsConfiguration;
        private TextEdit textEditEmail;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        /// <summary>
        /// Starts true. Load and Accept both test and clear it, so while either one runs the other
        /// returns at once and does nothing.
        /// </summary>
        private bool bEnableEvents = true;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn3;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn4;
        private SimpleButton simpleButton1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView3;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private SimpleButton simpleButtonFTPS;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private ButtonEdit buttonEditWinrar;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit2;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn5;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn6;
        private SimpleButton EmailConfigSimpleButton;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem10;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn7;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit3;

        /// <summary>
        /// ds is still null after construction. The caller must assign it before showing the form,
        /// because Load reads it.
        /// </summary>
        public xIOC100010()
        {
            // Also hooks Load, so binding waits until the form is first shown, after the caller
            // has had the chance to set ds.
            InitializeComponent();
        }

        /// <summary>
        /// Must be set before the form is shown. Load only binds when it holds a dataset with
        /// Configuration and Companies tables.
        /// </summary>
        public dsConfiguration ds
        {
            get => m_ds;
            set => m_ds = value;
        }

        private void xIOC100010_Load(object sender, EventArgs e)
        {
            // bEnableEvents stops the handler from running again while it is already running. The
            // finally block resets it, so an exception cannot leave the form ignoring Load and
            // Accept.
            if (bEnableEvents)
            {
                bEnableEvents = false;
                Cursor = Cursors.WaitCursor;
                try
                {
                    // If this check fails, no bindings are added. EndCurrentEdit then finds no
                    // "Text" binding, and Accept fails inside its catch instead of saving.
                    if (ds != null && ds.Tables.Count > 0 && ds.Configuration != null && ds.Companies != null)
                    {
                        // Simple bindings need a current row to show and receive values. An empty
                        // table would leave the editors with nothing to edit, so one blank row is
                        // added first.
                        if (ds.Configuration.Rows.Count <= 0)
                            ds.Configuration.Rows.Add(ds.Configuration.NewRow());

                        if (ds.WinrarConfig.Rows.Count <= 0)
                            ds.WinrarConfig.Rows.Add(ds.WinrarConfig.NewRow());

                        // Each editor is bound to the current row of its table. That is the row
                        // added above when the table started empty.
                        InputDirectorybuttonEdit.DataBindings.Add("Text", ds.Configuration, "InputDirectory");
                        DefaultDirectorybuttonEdit.DataBindings.Add("Text", ds.Configuration, "DefaultDirectory");
                        OutputDirectorybuttonEdit.DataBindings.Add("Text", ds.Configuration, "OutputDirectory");
                        DefaDirValidaNetbuttonEdit.DataBindings.Add("Text", ds.Configuration, "DefaDirValidaNet");
                        textEditEmail.DataBindings.Add("Text", ds.Configuration, "Email");
                        // Only this editor is bound to WinrarConfig, so it uses a different
                        // binding manager from the five Configuration editors.
                        buttonEditWinrar.DataBindings.Add("Text", ds.WinrarConfig, "WinrarDirectory");

                        // The grid shows the same Configuration table that the editors above are
                        // bound to.
                        gridControl1.DataSource = ds.Configuration;
                    }
                }
                catch (Exception ex)
                {
                    // The form still opens. Bindings added before the failure stay in place, and
                    // the later ones are missing.
                    MessageBox.Show(string.Format("xIOC100010_Load: {0}", ex.Message));
                }
                finally
                {
                    bEnableEvents = true;
                    Cursor = Cursors.Default;
                }
            }
        }
        
        private void AcceptsimpleButton_Click(object sender, EventArgs e)
        {
            if (bEnableEvents)
            {
                bEnableEvents = false;
                Cursor = Cursors.WaitCursor;
                try
                {
                    // This must run before FormIsValid and WriteXml. Otherwise text still in an
                    // editor may not have reached its row, and the file would keep the old value.
                    EndCurrentEdit();
                    // On failure, FormIsValid has already shown its message and focused the field.
                    // Nothing is written, and the form stays open for correction.
                    if (FormIsValid())
                    {
                        // Writes every table in the dataset, including data changed in the FTPS,
                        // company and e-mail windows. A relative file name resolves against the
                        // current working directory.
                        ds.WriteXml(Properties.Resources.ConfigFileName);
                        // The window stays open after saving because Accept sets no DialogResult.
                        // Cancel, Escape (through CancelButton) or the title bar closes it, and
                        // none of these writes the file.
                        MessageBox.Show("Configuración guardada correctamente", "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(string.Format("AcceptsimpleButton_Click: {0}", ex.Message));
                }
                finally
                {
                    bEnableEvents = true;
                    Cursor = Cursors.Default;
                }
            }
        }

        /// <summary>
        /// This handler is shared by the input, default and output directory editors. The sender
        /// tells which editor receives the chosen path.
        /// </summary>
        private void InputDirectorybuttonEdit_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            // Cancelling the folder dialog leaves the editor text as it was.
            if (folderBrowserDialog1.ShowDialog() != DialogResult.OK) return;
            // sender is the ButtonEdit whose button was pressed, which lets one handler serve the
            // input, default and output editors.
            var btn = (ButtonEdit)sender;
            // The path only goes into the editor text here. It reaches the dataset when the
            // binding commits, for example in EndCurrentEdit.
            btn.Text = folderBrowserDialog1.SelectedPath;
        }

        private void EndCurrentEdit()
        {
            // Moving focus to the Accept button makes the editor being typed in lose focus and
            // commit its value before the binding managers end the edit.
            AcceptsimpleButton.Focus();
            // The five Configuration editors share one binding manager from the form's
            // BindingContext, so their calls end the same edit. Only the Winrar call reaches the
            // separate manager for WinrarConfig.
            InputDirectorybuttonEdit.DataBindings[nameof(InputDirectorybuttonEdit.Text)].BindingManagerBase.EndCurrentEdit();
            DefaultDirectorybuttonEdit.DataBindings[nameof(DefaultDirectorybuttonEdit.Text)].BindingManagerBase.EndCurrentEdit();
            OutputDirectorybuttonEdit.DataBindings[nameof(OutputDirectorybuttonEdit.Text)].BindingManagerBase.EndCurrentEdit();
            DefaDirValidaNetbuttonEdit.DataBindings[nameof(DefaDirValidaNetbuttonEdit.Text)].BindingManagerBase.EndCurrentEdit();
            textEditEmail.DataBindings[nameof(textEditEmail.Text)].BindingManagerBase.EndCurrentEdit();
            buttonEditWinrar.DataBindings[nameof(buttonEditWinrar.Text)].BindingManagerBase.EndCurrentEdit();
        }

        /// <summary>
        /// The checks run in order, and only the first missing field is reported and focused. Text
        /// made only of spaces counts as empty. The ValidaNet and Winrar directories are not
        /// required.
        /// </summary>
        private bool FormIsValid()
        {
            if(string.IsNullOrEmpty(textEditEmail.Text.Trim()))
            {
                MessageBox.Show("Debe especificar el Email que le pertenece esta configuración.");
                textEditEmail.Focus();
                return false;
            }

            // Example: Email is filled in and the Input directory holds only spaces. The
            // input-directory message shows, focus moves to that editor, and Default and Output
            // are not checked yet.
            if (string.IsNullOrEmpty(InputDirectorybuttonEdit.Text.Trim()))
            {
                MessageBox.Show("Debe especificar el directorio de entrada para el proceso.");
                InputDirectorybuttonEdit.Focus();
                return false;
            }

            if (string.IsNullOrEmpty(DefaultDirectorybuttonEdit.Text.Trim()))
            {
                MessageBox.Show("Debe especificar el directorio default.");
                DefaultDirectorybuttonEdit.Focus();
                return false;
            }

            if (string.IsNullOrEmpty(OutputDirectorybuttonEdit.Text.Trim()))
            {
                MessageBox.Show("Debe especificar el directorio salida.");
                OutputDirectorybuttonEdit.Focus();
                return false;
            }
            // Reached only when Email, Input, Default and Output are all non-blank. Trim only
            // drives the test; the bound rows keep the text as typed, including any surrounding
            // spaces.
            return true;
        }

        /// <summary>
        /// Same steps as the shared directory handler, but wired only to the ValidaNet editor.
        /// </summary>
        private void DefaDirValidaNetbuttonEdit_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            if (folderBrowserDialog1.ShowDialog() != DialogResult.OK) return;
            var btn = (ButtonEdit)sender;
            btn.Text = folderBrowserDialog1.SelectedPath;
        }

        private void gridView1_LostFocus(object sender, EventArgs e)
        {
            InputDirectorybuttonEdit.Focus();
        }

        /// <summary>
        /// The child window receives this same dataset instance, so its changes are part of what
        /// Accept here writes.
        /// </summary>
        private void simpleButton1_Click(object sender, EventArgs e)
        {
            // ShowDialog blocks until the child closes, and its result is not checked. The using
            // block disposes the child afterwards, while ds lives on with this form's caller.
            using (var form = new frmCompanies())
            {
                form.ds = ds;
                form.ShowDialog();
            }
        }

        private void simpleButtonFTPS_Click(object sender, EventArgs e)
        {
            // Same pattern as the companies window. Changes the FTPS window makes to ds stay in
            // memory and reach the file only through Accept here.
            using (var form = new frmFTPS())
            {
                form.ds = ds;
                form.ShowDialog();
            }
        }

        private void buttonEditWinrar_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            // The path goes to the Winrar editor, whose binding commits into WinrarConfig rather
            // than Configuration.
            if (folderBrowserDialog1.ShowDialog() != DialogResult.OK) return;
            var btn = (ButtonEdit)sender;
            btn.Text = folderBrowserDialog1.SelectedPath;
        }

        private void EmailConfigSimpleButton_Click(object sender, EventArgs e)
        {
            // Same modal pattern as the companies and FTPS windows, on the same dataset instance.
            using (var form = new frmEmailConfig())
            {
                form.ds = ds;
                form.ShowDialog();
            }
        }

        protected override void Dispose(bool disposing)
        {
            // components holds only what was registered with it, such as companiesBindingSource.
            // The base class disposes the controls through the Controls collection.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and wires the events. The Default and Output editors reuse the Input
        /// editor's browse handler. CancelButton maps Escape to the Cancel button. gridView1's
        /// columns bind by FieldName to Id, Email, ActivarFTP, IdFTP, EnviarXML, EnviarPDF and
        /// OmitirComPagFTP, with the last three shown as check boxes. Its new-item row at the top
        /// lets the user add Configuration rows directly in the grid. Load is attached near the
        /// end, so it fires only after all controls exist.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(xIOC100010));
            GenerallayoutControl = new DevExpress.XtraLayout.LayoutControl();
            EmailConfigSimpleButton = new SimpleButton();
            buttonEditWinrar = new ButtonEdit();
            simpleButtonFTPS = new SimpleButton();
            simpleButton1 = new SimpleButton();
            gridControl1 = new DevExpress.XtraGrid.GridControl();
            gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
            gridColumn3 = new DevExpress.XtraGrid.Columns.GridColumn();
            gridColumn4 = new DevExpress.XtraGrid.Columns.GridColumn();
            gridColumn5 = new DevExpress.XtraGrid.Columns.GridColumn();
            repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            gridColumn6 = new DevExpress.XtraGrid.Columns.GridColumn();
            repositoryItemCheckEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            gridView3 = new DevExpress.XtraGrid.Views.Grid.GridView();
            gridView4 = new DevExpress.XtraGrid.Views.Grid.GridView();
            textEditEmail = new TextEdit();
            DefaDirValidaNetbuttonEdit = new ButtonEdit();
            OutputDirectorybuttonEdit = new ButtonEdit();
            CancelsimpleButton = new SimpleButton();
            AcceptsimpleButton = new SimpleButton();
            DefaultDirectorybuttonEdit = new ButtonEdit();
            InputDirectorybuttonEdit = new ButtonEdit();
            layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            InputDirectorylayoutControlItem = new DevExpress.XtraLayout.LayoutControlItem();
            DefaultDirectorylayoutControlItem = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            OutputDirectorylayoutControlItem = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem10 = new DevExpress.XtraLayout.LayoutControlItem();
            companiesBindingSource = new BindingSource(components);
            this.dsConfiguration = new dsConfiguration();
            folderBrowserDialog1 = new FolderBrowserDialog();
            layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
            gridColumn7 = new DevExpress.XtraGrid.Columns.GridColumn();
            repositoryItemCheckEdit3 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            ((System.ComponentModel.ISupportInitialize)(GenerallayoutControl)).BeginInit();
            GenerallayoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(buttonEditWinrar.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(repositoryItemCheckEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(repositoryItemCheckEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(gridView3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(gridView4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(textEditEmail.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(DefaDirValidaNetbuttonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(OutputDirectorybuttonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(DefaultDirectorybuttonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(InputDirectorybuttonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(InputDirectorylayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(DefaultDirectorylayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(OutputDirectorylayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(companiesBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsConfiguration)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(repositoryItemCheckEdit3)).BeginInit();
            SuspendLayout();
            // 
            // GenerallayoutControl
            // 
            GenerallayoutControl.Controls.Add(EmailConfigSimpleButton);
            GenerallayoutControl.Controls.Add(buttonEditWinrar);
            GenerallayoutControl.Controls.Add(simpleButtonFTPS);
            GenerallayoutControl.Controls.Add(simpleButton1);
            GenerallayoutControl.Controls.Add(gridControl1);
            GenerallayoutControl.Controls.Add(textEditEmail);
            GenerallayoutControl.Controls.Add(DefaDirValidaNetbuttonEdit);
            GenerallayoutControl.Controls.Add(OutputDirectorybuttonEdit);
            GenerallayoutControl.Controls.Add(CancelsimpleButton);
            GenerallayoutControl.Controls.Add(AcceptsimpleButton);
            GenerallayoutControl.Controls.Add(DefaultDirectorybuttonEdit);
            GenerallayoutControl.Controls.Add(InputDirectorybuttonEdit);
            GenerallayoutControl.Dock = DockStyle.Fill;
            GenerallayoutControl.Location = new System.Drawing.Point(0, 0);
            GenerallayoutControl.Name = "GenerallayoutControl";
            GenerallayoutControl.Root = layoutControlGroup1;
            GenerallayoutControl.Size = new System.Drawing.Size(629, 427);
            GenerallayoutControl.TabIndex = 0;
            GenerallayoutControl.Text = "layoutControl1";
            // 
            // EmailConfigSimpleButton
            // 
            EmailConfigSimpleButton.Location = new System.Drawing.Point(12, 393);
            EmailConfigSimpleButton.Name = "EmailConfigSimpleButton";
            EmailConfigSimpleButton.Size = new System.Drawing.Size(140, 22);
            EmailConfigSimpleButton.StyleController = GenerallayoutControl;
            EmailConfigSimpleButton.TabIndex = 11;
            EmailConfigSimpleButton.Text = "Email config.";
            EmailConfigSimpleButton.Click += EmailConfigSimpleButton_Click;
            // 
            // buttonEditWinrar
            // 
            buttonEditWinrar.Location = new System.Drawing.Point(121, 132);
            buttonEditWinrar.Name = "buttonEditWinrar";
            buttonEditWinrar.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton() });
            buttonEditWinrar.Size = new System.Drawing.Size(496, 20);
            buttonEditWinrar.StyleController = GenerallayoutControl;
            buttonEditWinrar.TabIndex = 5;
            buttonEditWinrar.ButtonClick += buttonEditWinrar_ButtonClick;
            // 
            // simpleButtonFTPS
            // 
            simpleButtonFTPS.Location = new System.Drawing.Point(156, 393);
            simpleButtonFTPS.Name = "simpleButtonFTPS";
            simpleButtonFTPS.Size = new System.Drawing.Size(134, 22);
            simpleButtonFTPS.StyleController = GenerallayoutControl;
            simpleButtonFTPS.TabIndex = 7;
            simpleButtonFTPS.Text = "FTPS";
            simpleButtonFTPS.Click += simpleButtonFTPS_Click;
            // 
            // simpleButton1
            // 
            simpleButton1.Location = new System.Drawing.Point(294, 393);
            simpleButton1.Name = "simpleButton1";
            simpleButton1.Size = new System.Drawing.Size(103, 22);
            simpleButton1.StyleController = GenerallayoutControl;
            simpleButton1.TabIndex = 8;
            simpleButton1.Text = "Compañias";
            simpleButton1.Click += simpleButton1_Click;
            // 
            // gridControl1
            // 
            gridControl1.Location = new System.Drawing.Point(12, 156);
            gridControl1.MainView = gridView1;
            gridControl1.Name = "gridControl1";
            gridControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            repositoryItemCheckEdit1,
            repositoryItemCheckEdit2,
            repositoryItemCheckEdit3});
            gridControl1.Size = new System.Drawing.Size(605, 233);
            gridControl1.TabIndex = 6;
            gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            gridView1,
            gridView3,
            gridView4});
            // 
            // gridView1
            // 
            gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            gridColumn1,
            gridColumn2,
            gridColumn3,
            gridColumn4,
            gridColumn5,
            gridColumn6,
            gridColumn7});
            gridView1.CustomizationFormBounds = new System.Drawing.Rectangle(650, 174, 216, 183);
            gridView1.GridControl = gridControl1;
            gridView1.Name = "gridView1";
            gridView1.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Top;
            gridView1.OptionsView.ShowGroupPanel = false;
            // 
            // gridColumn1
            // 
            gridColumn1.FieldName = "Id";
            gridColumn1.Name = "gridColumn1";
            gridColumn1.Visible = true;
            gridColumn1.VisibleIndex = 0;
            gridColumn1.Width = 82;
            // 
            // gridColumn2
            // 
            gridColumn2.Caption = "Email";
            gridColumn2.FieldName = "Email";
            gridColumn2.Name = "gridColumn2";
            gridColumn2.Visible = true;
            gridColumn2.VisibleIndex = 1;
            gridColumn2.Width = 186;
            // 
            // gridColumn3
            // 
            gridColumn3.Caption = "ActivarFTP";
            gridColumn3.FieldName = "ActivarFTP";
            gridColumn3.Name = "gridColumn3";
            gridColumn3.Visible = true;
            gridColumn3.VisibleIndex = 2;
            // 
            // gridColumn4
            // 
            gridColumn4.Caption = "IdFTP";
            gridColumn4.FieldName = "IdFTP";
            gridColumn4.Name = "gridColumn4";
            gridColumn4.Visible = true;
            gridColumn4.VisibleIndex = 3;
            // 
            // gridColumn5
            // 
            gridColumn5.Caption = "Enviar XML";
            gridColumn5.ColumnEdit = repositoryItemCheckEdit1;
            gridColumn5.FieldName = "EnviarXML";
            gridColumn5.Name = "gridColumn5";
            gridColumn5.Visible = true;
            gridColumn5.VisibleIndex = 4;
            // 
            // repositoryItemCheckEdit1
            // 
            repositoryItemCheckEdit1.AutoHeight = false;
            repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            // 
            // gridColumn6
            // 
            gridColumn6.Caption = "Enviar PDF";
            gridColumn6.ColumnEdit = repositoryItemCheckEdit2;
            gridColumn6.FieldName = "EnviarPDF";
            gridColumn6.Name = "gridColumn6";
            gridColumn6.Visible = true;
            gridColumn6.VisibleIndex = 5;
            // 
            // repositoryItemCheckEdit2
            // 
            repositoryItemCheckEdit2.AutoHeight = false;
            repositoryItemCheckEdit2.Name = "repositoryItemCheckEdit2";
            // 
            // gridView3
            // 
            gridView3.GridControl = gridControl1;
            gridView3.Name = "gridView3";
            // 
            // gridView4
            // 
            gridView4.GridControl = gridControl1;
            gridView4.Name = "gridView4";
            gridView4.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Top;
            gridView4.OptionsView.ShowDetailButtons = false;
            gridView4.OptionsView.ShowGroupPanel = false;
            // 
            // textEditEmail
            // 
            textEditEmail.Location = new System.Drawing.Point(121, 12);
            textEditEmail.Name = "textEditEmail";
            textEditEmail.Size = new System.Drawing.Size(496, 20);
            textEditEmail.StyleController = GenerallayoutControl;
            textEditEmail.TabIndex = 0;
            // 
            // DefaDirValidaNetbuttonEdit
            // 
            DefaDirValidaNetbuttonEdit.Location = new System.Drawing.Point(121, 108);
            DefaDirValidaNetbuttonEdit.Name = "DefaDirValidaNetbuttonEdit";
            DefaDirValidaNetbuttonEdit.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton() });
            DefaDirValidaNetbuttonEdit.Size = new System.Drawing.Size(496, 20);
            DefaDirValidaNetbuttonEdit.StyleController = GenerallayoutControl;
            DefaDirValidaNetbuttonEdit.TabIndex = 4;
            DefaDirValidaNetbuttonEdit.ButtonClick += DefaDirValidaNetbuttonEdit_ButtonClick;
            // 
            // OutputDirectorybuttonEdit
            // 
            OutputDirectorybuttonEdit.Location = new System.Drawing.Point(121, 84);
            OutputDirectorybuttonEdit.Name = "OutputDirectorybuttonEdit";
            OutputDirectorybuttonEdit.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton() });
            OutputDirectorybuttonEdit.Size = new System.Drawing.Size(496, 20);
            OutputDirectorybuttonEdit.StyleController = GenerallayoutControl;
            OutputDirectorybuttonEdit.TabIndex = 3;
            OutputDirectorybuttonEdit.ButtonClick += InputDirectorybuttonEdit_ButtonClick;
            // 
            // CancelsimpleButton
            // 
            CancelsimpleButton.DialogResult = DialogResult.Cancel;
            CancelsimpleButton.Image = Properties.Resources.symbol_delete_12x12;
            CancelsimpleButton.Location = new System.Drawing.Point(513, 393);
            CancelsimpleButton.Name = "CancelsimpleButton";
            CancelsimpleButton.Size = new System.Drawing.Size(104, 22);
            CancelsimpleButton.StyleController = GenerallayoutControl;
            CancelsimpleButton.TabIndex = 10;
            CancelsimpleButton.Text = "Cancelar";
            // 
            // AcceptsimpleButton
            // 
            AcceptsimpleButton.Image = Properties.Resources.symbol_check;
            AcceptsimpleButton.Location = new System.Drawing.Point(401, 393);
            AcceptsimpleButton.Name = "AcceptsimpleButton";
            AcceptsimpleButton.Size = new System.Drawing.Size(108, 22);
            AcceptsimpleButton.StyleController = GenerallayoutControl;
            AcceptsimpleButton.TabIndex = 9;
            AcceptsimpleButton.Text = "Aceptar";
            AcceptsimpleButton.Click += AcceptsimpleButton_Click;
            // 
            // DefaultDirectorybuttonEdit
            // 
            DefaultDirectorybuttonEdit.Location = new System.Drawing.Point(121, 60);
            DefaultDirectorybuttonEdit.Name = "DefaultDirectorybuttonEdit";
            DefaultDirectorybuttonEdit.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton() });
            DefaultDirectorybuttonEdit.Size = new System.Drawing.Size(496, 20);
            DefaultDirectorybuttonEdit.StyleController = GenerallayoutControl;
            DefaultDirectorybuttonEdit.TabIndex = 2;
            DefaultDirectorybuttonEdit.ButtonClick += InputDirectorybuttonEdit_ButtonClick;
            // 
            // InputDirectorybuttonEdit
            // 
            InputDirectorybuttonEdit.Location = new System.Drawing.Point(121, 36);
            InputDirectorybuttonEdit.Name = "InputDirectorybuttonEdit";
            InputDirectorybuttonEdit.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton() });
            InputDirectorybuttonEdit.Size = new System.Drawing.Size(496, 20);
            InputDirectorybuttonEdit.StyleController = GenerallayoutControl;
            InputDirectorybuttonEdit.TabIndex = 1;
            InputDirectorybuttonEdit.ButtonClick += InputDirectorybuttonEdit_ButtonClick;
            // 
            // layoutControlGroup1
            // 
            layoutControlGroup1.CustomizationFormText = "layoutControlGroup1";
            layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            InputDirectorylayoutControlItem,
            DefaultDirectorylayoutControlItem,
            layoutControlItem1,
            layoutControlItem2,
            OutputDirectorylayoutControlItem,
            layoutControlItem3,
            layoutControlItem4,
            layoutControlItem7,
            layoutControlItem5,
            layoutControlItem6,
            layoutControlItem9,
            layoutControlItem10});
            layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            layoutControlGroup1.Name = "layoutControlGroup1";
            layoutControlGroup1.Size = new System.Drawing.Size(629, 427);
            layoutControlGroup1.Text = "layoutControlGroup1";
            layoutControlGroup1.TextVisible = false;
            // 
            // InputDirectorylayoutControlItem
            // 
            InputDirectorylayoutControlItem.Control = InputDirectorybuttonEdit;
            InputDirectorylayoutControlItem.CustomizationFormText = "Directorio de Entrada:";
            InputDirectorylayoutControlItem.Location = new System.Drawing.Point(0, 24);
            InputDirectorylayoutControlItem.Name = "InputDirectorylayoutControlItem";
            InputDirectorylayoutControlItem.Size = new System.Drawing.Size(609, 24);
            InputDirectorylayoutControlItem.Text = "Directorio de Entrada:";
            InputDirectorylayoutControlItem.TextSize = new System.Drawing.Size(106, 13);
            // 
            // DefaultDirectorylayoutControlItem
            // 
            DefaultDirectorylayoutControlItem.Control = DefaultDirectorybuttonEdit;
            DefaultDirectorylayoutControlItem.CustomizationFormText = "Directorio Default:";
            DefaultDirectorylayoutControlItem.Location = new System.Drawing.Point(0, 48);
            DefaultDirectorylayoutControlItem.Name = "DefaultDirectorylayoutControlItem";
            DefaultDirectorylayoutControlItem.Size = new System.Drawing.Size(609, 24);
            DefaultDirectorylayoutControlItem.Text = "Directorio Default:";
            DefaultDirectorylayoutControlItem.TextSize = new System.Drawing.Size(106, 13);
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.Control = AcceptsimpleButton;
            layoutControlItem1.CustomizationFormText = "layoutControlItem1";
            layoutControlItem1.Location = new System.Drawing.Point(389, 381);
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Size = new System.Drawing.Size(112, 26);
            layoutControlItem1.Text = "layoutControlItem1";
            layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem1.TextToControlDistance = 0;
            layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            layoutControlItem2.Control = CancelsimpleButton;
            layoutControlItem2.CustomizationFormText = "layoutControlItem2";
            layoutControlItem2.Location = new System.Drawing.Point(501, 381);
            layoutControlItem2.Name = "layoutControlItem2";
            layoutControlItem2.Size = new System.Drawing.Size(108, 26);
            layoutControlItem2.Text = "layoutControlItem2";
            layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem2.TextToControlDistance = 0;
            layoutControlItem2.TextVisible = false;
            // 
            // OutputDirectorylayoutControlItem
            // 
            OutputDirectorylayoutControlItem.Control = OutputDirectorybuttonEdit;
            OutputDirectorylayoutControlItem.CustomizationFormText = "Directorio de Salida:";
            OutputDirectorylayoutControlItem.Location = new System.Drawing.Point(0, 72);
            OutputDirectorylayoutControlItem.Name = "OutputDirectorylayoutControlItem";
            OutputDirectorylayoutControlItem.Size = new System.Drawing.Size(609, 24);
            OutputDirectorylayoutControlItem.Text = "Directorio de Salida:";
            OutputDirectorylayoutControlItem.TextSize = new System.Drawing.Size(106, 13);
            // 
            // layoutControlItem3
            // 
            layoutControlItem3.Control = DefaDirValidaNetbuttonEdit;
            layoutControlItem3.CustomizationFormText = "Dir Default ValidaNet";
            layoutControlItem3.Location = new System.Drawing.Point(0, 96);
            layoutControlItem3.Name = "layoutControlItem3";
            layoutControlItem3.Size = new System.Drawing.Size(609, 24);
            layoutControlItem3.Text = "Dir Default ValidaNet";
            layoutControlItem3.TextSize = new System.Drawing.Size(106, 13);
            // 
            // layoutControlItem4
            // 
            layoutControlItem4.Control = textEditEmail;
            layoutControlItem4.CustomizationFormText = "Email:";
            layoutControlItem4.Location = new System.Drawing.Point(0, 0);
            layoutControlItem4.Name = "layoutControlItem4";
            layoutControlItem4.Size = new System.Drawing.Size(609, 24);
            layoutControlItem4.Text = "Email:";
            layoutControlItem4.TextSize = new System.Drawing.Size(106, 13);
            // 
            // layoutControlItem7
            // 
            layoutControlItem7.Control = gridControl1;
            layoutControlItem7.CustomizationFormText = "layoutControlItem7";
            layoutControlItem7.Location = new System.Drawing.Point(0, 144);
            layoutControlItem7.Name = "layoutControlItem7";
            layoutControlItem7.Size = new System.Drawing.Size(609, 237);
            layoutControlItem7.Text = "layoutControlItem7";
            layoutControlItem7.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem7.TextToControlDistance = 0;
            layoutControlItem7.TextVisible = false;
            // 
            // layoutControlItem5
            // 
            layoutControlItem5.Control = simpleButton1;
            layoutControlItem5.CustomizationFormText = "Compañias";
            layoutControlItem5.Location = new System.Drawing.Point(282, 381);
            layoutControlItem5.Name = "layoutControlItem5";
            layoutControlItem5.Size = new System.Drawing.Size(107, 26);
            layoutControlItem5.Text = "Compañias";
            layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem5.TextToControlDistance = 0;
            layoutControlItem5.TextVisible = false;
            // 
            // layoutControlItem6
            // 
            layoutControlItem6.Control = simpleButtonFTPS;
            layoutControlItem6.CustomizationFormText = "layoutControlItem6";
            layoutControlItem6.Location = new System.Drawing.Point(144, 381);
            layoutControlItem6.Name = "layoutControlItem6";
            layoutControlItem6.Size = new System.Drawing.Size(138, 26);
            layoutControlItem6.Text = "layoutControlItem6";
            layoutControlItem6.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem6.TextToControlDistance = 0;
            layoutControlItem6.TextVisible = false;
            // 
            // layoutControlItem9
            // 
            layoutControlItem9.Control = buttonEditWinrar;
            layoutControlItem9.CustomizationFormText = "Directorio Winrar:";
            layoutControlItem9.Location = new System.Drawing.Point(0, 120);
            layoutControlItem9.Name = "layoutControlItem9";
            layoutControlItem9.Size = new System.Drawing.Size(609, 24);
            layoutControlItem9.Text = "Directorio Winrar:";
            layoutControlItem9.TextSize = new System.Drawing.Size(106, 13);
            // 
            // layoutControlItem10
            // 
            layoutControlItem10.Control = EmailConfigSimpleButton;
            layoutControlItem10.CustomizationFormText = "layoutControlItem10";
            layoutControlItem10.Location = new System.Drawing.Point(0, 381);
            layoutControlItem10.Name = "layoutControlItem10";
            layoutControlItem10.Size = new System.Drawing.Size(144, 26);
            layoutControlItem10.Text = "layoutControlItem10";
            layoutControlItem10.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem10.TextToControlDistance = 0;
            layoutControlItem10.TextVisible = false;
            // 
            // companiesBindingSource
            // 
            companiesBindingSource.DataMember = "Companies";
            companiesBindingSource.DataSource = this.dsConfiguration;
            // 
            // dsConfiguration
            // 
            this.dsConfiguration.DataSetName = "dsConfiguration";
            this.dsConfiguration.SchemaSerializationMode = SchemaSerializationMode.IncludeSchema;
            // 
            // folderBrowserDialog1
            // 
            folderBrowserDialog1.Description = "Seleccione un directorio";
            // 
            // layoutControlItem8
            // 
            layoutControlItem8.Control = DefaDirValidaNetbuttonEdit;
            layoutControlItem8.CustomizationFormText = "Dir Default ValidaNet";
            layoutControlItem8.Location = new System.Drawing.Point(0, 96);
            layoutControlItem8.Name = "layoutControlItem3";
            layoutControlItem8.Size = new System.Drawing.Size(609, 24);
            layoutControlItem8.Text = "Dir Default ValidaNet";
            layoutControlItem8.TextSize = new System.Drawing.Size(106, 13);
            layoutControlItem8.TextToControlDistance = 5;
            // 
            // gridColumn7
            // 
            gridColumn7.Caption = "Omitir Comp. Pag. FTP";
            gridColumn7.ColumnEdit = repositoryItemCheckEdit3;
            gridColumn7.FieldName = "OmitirComPagFTP";
            gridColumn7.Name = "gridColumn7";
            gridColumn7.Visible = true;
            gridColumn7.VisibleIndex = 6;
            // 
            // repositoryItemCheckEdit3
            // 
            repositoryItemCheckEdit3.AutoHeight = false;
            repositoryItemCheckEdit3.Name = "repositoryItemCheckEdit3";
            // 
            // xIOC100010
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = CancelsimpleButton;
            ClientSize = new System.Drawing.Size(629, 427);
            Controls.Add(GenerallayoutControl);
            Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "xIOC100010";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Configuración Organizador de Facturas";
            Load += xIOC100010_Load;
            ((System.ComponentModel.ISupportInitialize)(GenerallayoutControl)).EndInit();
            GenerallayoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(buttonEditWinrar.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(repositoryItemCheckEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(repositoryItemCheckEdit2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(gridView3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(gridView4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(textEditEmail.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(DefaDirValidaNetbuttonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(OutputDirectorybuttonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(DefaultDirectorybuttonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(InputDirectorybuttonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(InputDirectorylayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(DefaultDirectorylayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(OutputDirectorylayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(companiesBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsConfiguration)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(repositoryItemCheckEdit3)).EndInit();
            ResumeLayout(false);
        }
    }
}
