/*
 * Edits the single EmailConfig row through plain editors rather than bindings: Load copies the row
 * into them, Accept parses them and writes the row back, and any close without OK rejects the
 * changes. Load accepts the table's state first, so a row it has to create is also undone by a
 * cancel. Only row 0 is read or written. The caller must set ds before the form loads.
 */
namespace CorreosOutLook
{
    using DevExpress.XtraEditors;
    using LORVAVEX.EVRERA.BusinessLayer;
    using System;
    using System.Globalization;
    using System.Windows.Forms;

    /// <summary>
    /// Datos del correo de estado diario: primera fila de la tabla EmailConfig (se crea si falta).
    /// La contraseña se muestra descifrada y se guarda cifrada, como la lee GetEmailConfig.
    /// </summary>
    public class frmEmailConfig : XtraForm
    {
        /// <summary>
        /// Blocks a second Accept while one is running; finally always resets it.
        /// </summary>
        private bool bEnableEvents = true;
        private DevExpress.XtraLayout.LayoutControl GenerallayoutControl;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private TextEdit ServertextEdit;
        private TextEdit PorttextEdit;
        private TextEdit SendertextEdit;
        private TextEdit PasswordtextEdit;
        private TextEdit ReceiverstextEdit;
        private TextEdit ScheduledTimetextEdit;
        private CheckEdit SendStatusMailcheckEdit;
        private SimpleButton AcceptsimpleButton;
        private SimpleButton CancelsimpleButton;

        public frmEmailConfig()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Se asigna antes de mostrar la ventana.
        /// </summary>
        public dsConfiguration ds { get; set; }

        #region Eventos

        private void frmEmailConfig_Load(object sender, EventArgs e)
        {
            try
            {
                // Punto de partida de Cancelar, que quita también la fila creada aquí.
                ds.EmailConfig.AcceptChanges();
                if (ds.EmailConfig.Rows.Count <= 0)
                    ds.EmailConfig.Rows.Add(ds.EmailConfig.NewRow());

                dsConfiguration.EmailConfigRow row = ds.EmailConfig[0];
                ServertextEdit.Text = row.IsServerNull() ? string.Empty : row.Server;
                // Each Is…Null check comes before the typed read, which would throw on DBNull.
                PorttextEdit.Text = row.IsPortNull() ? string.Empty : row.Port.ToString();
                SendertextEdit.Text = row.IsSenderNull() ? string.Empty : row.Sender;
                PasswordtextEdit.Text = CLS_Encryption.Decrypt(row.IsPasswordNull() ? string.Empty : row.Password);
                ReceiverstextEdit.Text = row.IsReceiversNull() ? string.Empty : row.Receivers;
                // Shows hour and minute in 24-hour form, e.g. 7:05 pm as "19:05".
                ScheduledTimetextEdit.Text = row.IsScheduledTimeNull() ? string.Empty : row.ScheduledTime.ToString("HH:mm");
                SendStatusMailcheckEdit.Checked = !row.IsSendStatusMailNull() && row.SendStatusMail;
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("frmEmailConfig_Load: {0}", ex.Message), "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Writes each editor into row 0; the time accepts "H:mm" or "H", so "7:05" gives 07:05 and
        /// "18" gives 18:00, on the current date since no date is parsed.
        /// </summary>
        private void AcceptsimpleButton_Click(object sender, EventArgs e)
        {
            if (bEnableEvents)
            {
                bEnableEvents = false;
                try
                {
                    // Load has already made sure this row exists.
                    dsConfiguration.EmailConfigRow row = ds.EmailConfig[0];
                    row["Server"] = ServertextEdit.Text.Trim();
                    // A non-numeric port makes int.Parse throw; the message is shown, DialogResult
                    // stays unset and the form stays open, and the Server value already written is
                    // undone by RejectChanges if the user then cancels.
                    row["Port"] = string.IsNullOrWhiteSpace(PorttextEdit.Text) ? (object)DBNull.Value : int.Parse(PorttextEdit.Text.Trim());
                    row["Sender"] = SendertextEdit.Text.Trim();
                    // Stored encrypted; Load decrypts it when the form opens again.
                    row["Password"] = CLS_Encryption.Encrypt(PasswordtextEdit.Text);
                    row["Receivers"] = ReceiverstextEdit.Text.Trim();
                    // Solo cuenta la hora del día; sin hora no se envía el correo.
                    row["ScheduledTime"] = string.IsNullOrWhiteSpace(ScheduledTimetextEdit.Text) ? (object)DBNull.Value
                        : DateTime.ParseExact(ScheduledTimetextEdit.Text.Trim(), new[] { "H:mm", "H" }, CultureInfo.InvariantCulture, DateTimeStyles.None);
                    // Writes the check state as a plain bool, so this column is never left null
                    // once Accept runs.
                    row["SendStatusMail"] = SendStatusMailcheckEdit.Checked;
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
        private void frmEmailConfig_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Reverts everything since Load's AcceptChanges, including a row Load created and
            // columns written by a failed Accept.
            if (DialogResult != DialogResult.OK)
                ds.EmailConfig.RejectChanges();
        }

        #endregion

        /// <summary>
        /// Renglón del diseño: título y editor, uno debajo de otro.
        /// </summary>
        private void AddItem(Control Editor, string Caption, int X, int Row, int Width)
        {
            GenerallayoutControl.Controls.Add(Editor);
            layoutControlGroup1.Items.Add(new DevExpress.XtraLayout.LayoutControlItem { Control = Editor, Text = Caption, Name = Editor.Name + "layoutControlItem", Location = new System.Drawing.Point(X, 24 * Row), Size = new System.Drawing.Size(Width, 24) });
        }

        /// <summary>
        /// Builds the editors and places one per row with AddItem; CancelButton makes Esc trigger
        /// Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            GenerallayoutControl = new DevExpress.XtraLayout.LayoutControl();
            layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            ServertextEdit = new TextEdit { Name = "ServertextEdit" };
            PorttextEdit = new TextEdit { Name = "PorttextEdit" };
            SendertextEdit = new TextEdit { Name = "SendertextEdit" };
            PasswordtextEdit = new TextEdit { Name = "PasswordtextEdit" };
            ReceiverstextEdit = new TextEdit { Name = "ReceiverstextEdit" };
            ScheduledTimetextEdit = new TextEdit { Name = "ScheduledTimetextEdit" };
            SendStatusMailcheckEdit = new CheckEdit { Name = "SendStatusMailcheckEdit" };
            AcceptsimpleButton = new SimpleButton();
            CancelsimpleButton = new SimpleButton();
            SuspendLayout();
            // 
            // GenerallayoutControl
            // 
            GenerallayoutControl.Dock = DockStyle.Fill;
            GenerallayoutControl.Name = "GenerallayoutControl";
            GenerallayoutControl.Root = layoutControlGroup1;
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
            layoutControlGroup1.Name = "layoutControlGroup1";
            layoutControlGroup1.TextVisible = false;
            AddItem(ServertextEdit, "Servidor SMTP:", 0, 0, 409);
            AddItem(PorttextEdit, "Puerto:", 0, 1, 409);
            AddItem(SendertextEdit, "Remitente:", 0, 2, 409);
            AddItem(PasswordtextEdit, "Contraseña:", 0, 3, 409);
            AddItem(ReceiverstextEdit, "Destinatarios (;):", 0, 4, 409);
            AddItem(ScheduledTimetextEdit, "Hora de envío (HH:mm):", 0, 5, 409);
            AddItem(SendStatusMailcheckEdit, "Enviar correo de estado:", 0, 6, 409);
            AddItem(AcceptsimpleButton, null, 189, 7, 112);
            AddItem(CancelsimpleButton, null, 301, 7, 108);
            // 
            // frmEmailConfig
            // 
            // Sin escalar: el alto de la ventana es justo el de sus renglones.
            CancelButton = CancelsimpleButton;
            ClientSize = new System.Drawing.Size(429, 212);
            Controls.Add(GenerallayoutControl);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmEmailConfig";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Configuración de correo";
            Load += frmEmailConfig_Load;
            FormClosed += frmEmailConfig_FormClosed;
            ResumeLayout(false);
        }
    }
}
