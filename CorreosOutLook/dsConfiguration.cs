/*
 * Defines the typed DataSet that holds the configuration file: six tables built in the
 * constructor, each from a generic base that creates its columns from name-and-type pairs and
 * hands out rows of its own row class. No relations are added between the tables; Companies and
 * Carpetas carry ConfigurationId and IdFTP as plain columns. Row classes read columns by casting
 * the DataRow indexer, and each nullable column has an Is…Null check that callers must make first,
 * since casting DBNull to the property type throws. The tables start empty and ReadXml fills them
 * from the file by table and column name.
 */
using System;
using System.Data;

namespace CorreosOutLook
{
    /// <summary>
    /// Conjunto de datos tipado del archivo de configuración (XML): configuraciones, compañías,
    /// sitios FTP y sus carpetas, correo de estado y directorio de Winrar.
    /// </summary>
    [System.ComponentModel.DesignerCategory("code")]
    public class dsConfiguration : DataSet
    {
        /// <summary>
        /// Each property is set once in the constructor and refers to the same object held in
        /// Tables.
        /// </summary>
        public ConfigurationDataTable Configuration { get; private set; }
        public CompaniesDataTable Companies { get; private set; }
        public FTPSDataTable FTPS { get; private set; }
        public CarpetasDataTable Carpetas { get; private set; }
        public EmailConfigDataTable EmailConfig { get; private set; }
        public WinrarConfigDataTable WinrarConfig { get; private set; }

        public dsConfiguration()
        {
            // WriteXml uses this name as the root element of the file.
            DataSetName = "dsConfiguration";
            // The assignment inside Add stores the table in its property and adds it to Tables in
            // one step.
            Tables.Add(Configuration = new ConfigurationDataTable());
            Tables.Add(Companies = new CompaniesDataTable());
            Tables.Add(FTPS = new FTPSDataTable());
            Tables.Add(Carpetas = new CarpetasDataTable());
            Tables.Add(EmailConfig = new EmailConfigDataTable());
            Tables.Add(WinrarConfig = new WinrarConfigDataTable());
        }

        #region Tablas

        /// <summary>
        /// Tabla tipada: crea sus columnas y filas del tipo TRow.
        /// </summary>
        public abstract class TypedTable<TRow> : TypedTableBase<TRow> where TRow : DataRow
        {
            /// <summary>
            /// Row factory for this table; the row constructors are internal and take the builder
            /// that DataTable supplies.
            /// </summary>
            private readonly Func<DataRowBuilder, TRow> m_NewRow;

            /// <summary>
            /// NamesAndTypes alternates column name and Type, so its length must be even:
            /// ("Server", typeof(string), "Port", typeof(int)) adds two columns, a string then an
            /// int.
            /// </summary>
            protected TypedTable(string Name, Func<DataRowBuilder, TRow> NewRow, params object[] NamesAndTypes)
            {
                TableName = Name;
                m_NewRow = NewRow;
                for (int i = 0; i < NamesAndTypes.Length; i += 2)
                    Columns.Add((string)NamesAndTypes[i], (Type)NamesAndTypes[i + 1]);
            }

            /// <summary>
            /// Returns the row at index cast to TRow; an index outside Rows throws.
            /// </summary>
            public TRow this[int index] => (TRow)Rows[index];

            /// <summary>
            /// DataTable calls this for every new row, including rows made by NewRow and by
            /// ReadXml, which is why the cast in the indexer holds.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => m_NewRow(builder);

            /// <summary>
            /// Tells DataTable which row class this table produces.
            /// </summary>
            protected override Type GetRowType() => typeof(TRow);
        }

        public class ConfigurationDataTable : TypedTable<ConfigurationRow>
        {
            public ConfigurationDataTable() : base("Configuration", b => new ConfigurationRow(b),
                "Id", typeof(int), "Email", typeof(string), "InputDirectory", typeof(string), "DefaultDirectory", typeof(string),
                "OutputDirectory", typeof(string), "DefaDirValidaNET", typeof(string), "DefaultProjectId", typeof(int),
                "ActivarFTP", typeof(bool), "IdFTP", typeof(string), "EnviarXML", typeof(bool), "EnviarPDF", typeof(bool),
                "OmitirComPagFTP", typeof(bool))
            {
                // New rows added in code get Ids 1, 2, 3 and so on, since AutoIncrementStep keeps
                // its default of 1.
                Columns["Id"].AutoIncrement = true;
                Columns["Id"].AutoIncrementSeed = 1;
            }
        }

        public class CompaniesDataTable : TypedTable<CompaniesRow>
        {
            public CompaniesDataTable() : base("Companies", b => new CompaniesRow(b),
                "ConfigurationId", typeof(int), "RFC", typeof(string), "EnviarFTP", typeof(bool), "ProjectId", typeof(int)) { }

            /// <summary>
            /// Looked up by name on each call, so it depends on the column name given in the
            /// constructor.
            /// </summary>
            public DataColumn ConfigurationIdColumn => Columns["ConfigurationId"];
        }

        public class FTPSDataTable : TypedTable<FTPSRow>
        {
            /// <summary>
            /// The table and one of its columns are both named FTPS; the row property FTPS reads
            /// the column.
            /// </summary>
            public FTPSDataTable() : base("FTPS", b => new FTPSRow(b),
                "IdFTP", typeof(string), "FTPPath", typeof(string), "UName", typeof(string), "PWD", typeof(string),
                "Puerto", typeof(int), "FTPS", typeof(bool), "CERTIFICADO", typeof(string)) { }

            /// <summary>
            /// Carpetas exposes a column with this same name, and Configuration has one too.
            /// </summary>
            public DataColumn IdFTPColumn => Columns["IdFTP"];
        }

        public class CarpetasDataTable : TypedTable<CarpetasRow>
        {
            public CarpetasDataTable() : base("Carpetas", b => new CarpetasRow(b),
                "IdFTP", typeof(string), "Identificador", typeof(string), "FolderName", typeof(string)) { }

            public DataColumn IdFTPColumn => Columns["IdFTP"];
        }

        public class EmailConfigDataTable : TypedTable<EmailConfigRow>
        {
            /// <summary>
            /// ScheduledTime is typed DateTime and Port int, so the editor must parse text before
            /// storing it.
            /// </summary>
            public EmailConfigDataTable() : base("EmailConfig", b => new EmailConfigRow(b),
                "Server", typeof(string), "Port", typeof(int), "Sender", typeof(string), "Password", typeof(string),
                "Receivers", typeof(string), "ScheduledTime", typeof(DateTime), "SendStatusMail", typeof(bool)) { }
        }

        public class WinrarConfigDataTable : TypedTable<WinrarConfigRow>
        {
            public WinrarConfigDataTable() : base("WinrarConfig", b => new WinrarConfigRow(b), "WinrarDirectory", typeof(string)) { }
        }

        #endregion

        #region Filas

        public class ConfigurationRow : DataRow
        {
            internal ConfigurationRow(DataRowBuilder rb) : base(rb) { }

            /// <summary>
            /// Id has no null check; AutoIncrement fills it for rows added in code.
            /// </summary>
            public int Id => (int)this["Id"];
            public string Email => (string)this["Email"];
            public string InputDirectory => (string)this["InputDirectory"];
            public string OutputDirectory => (string)this["OutputDirectory"];
            public string DefaDirValidaNET => (string)this["DefaDirValidaNET"];
            public int DefaultProjectId => (int)this["DefaultProjectId"];
            public bool ActivarFTP => (bool)this["ActivarFTP"];
            public string IdFTP => (string)this["IdFTP"];
            public bool EnviarXML => (bool)this["EnviarXML"];
            public bool EnviarPDF => (bool)this["EnviarPDF"];
            public bool OmitirComPagFTP => (bool)this["OmitirComPagFTP"];

            /// <summary>
            /// Each check must come before reading the matching property, since DBNull can't be
            /// cast to these types.
            /// </summary>
            public bool IsEmailNull() => IsNull("Email");
            public bool IsInputDirectoryNull() => IsNull("InputDirectory");
            public bool IsOutputDirectoryNull() => IsNull("OutputDirectory");
            public bool IsDefaDirValidaNETNull() => IsNull("DefaDirValidaNET");
            public bool IsDefaultProjectIdNull() => IsNull("DefaultProjectId");
            public bool IsActivarFTPNull() => IsNull("ActivarFTP");
            public bool IsIdFTPNull() => IsNull("IdFTP");
            public bool IsEnviarXMLNull() => IsNull("EnviarXML");
            public bool IsEnviarPDFNull() => IsNull("EnviarPDF");
            public bool IsOmitirComPagFTPNull() => IsNull("OmitirComPagFTP");
        }

        public class CompaniesRow : DataRow
        {
            internal CompaniesRow(DataRowBuilder rb) : base(rb) { }

            /// <summary>
            /// ConfigurationId has no typed accessor; it is reached through ConfigurationIdColumn
            /// or the DataRow indexer.
            /// </summary>
            public string RFC => (string)this["RFC"];
            public bool EnviarFTP => (bool)this["EnviarFTP"];
            public int ProjectId => (int)this["ProjectId"];

            public bool IsRFCNull() => IsNull("RFC");
            public bool IsEnviarFTPNull() => IsNull("EnviarFTP");
            public bool IsProjectIdNull() => IsNull("ProjectId");
        }

        public class FTPSRow : DataRow
        {
            internal FTPSRow(DataRowBuilder rb) : base(rb) { }

            public string FTPPath => (string)this["FTPPath"];
            public string UName => (string)this["UName"];
            public string PWD => (string)this["PWD"];
            public int Puerto => (int)this["Puerto"];
            public bool FTPS => (bool)this["FTPS"];
            public string CERTIFICADO => (string)this["CERTIFICADO"];

            public bool IsFTPPathNull() => IsNull("FTPPath");
            public bool IsUNameNull() => IsNull("UName");
            public bool IsPWDNull() => IsNull("PWD");
            public bool IsPuertoNull() => IsNull("Puerto");
            public bool IsFTPSNull() => IsNull("FTPS");
            public bool IsCERTIFICADONull() => IsNull("CERTIFICADO");
        }

        public class CarpetasRow : DataRow
        {
            internal CarpetasRow(DataRowBuilder rb) : base(rb) { }

            public string Identificador => (string)this["Identificador"];
            public string FolderName => (string)this["FolderName"];

            public bool IsIdentificadorNull() => IsNull("Identificador");
            public bool IsFolderNameNull() => IsNull("FolderName");
        }

        public class EmailConfigRow : DataRow
        {
            internal EmailConfigRow(DataRowBuilder rb) : base(rb) { }

            public string Server => (string)this["Server"];
            public int Port => (int)this["Port"];
            public string Sender => (string)this["Sender"];
            public string Password => (string)this["Password"];
            public string Receivers => (string)this["Receivers"];
            /// <summary>
            /// Holds a full DateTime; frmEmailConfig only shows and sets its hour and minute.
            /// </summary>
            public DateTime ScheduledTime => (DateTime)this["ScheduledTime"];
            public bool SendStatusMail => (bool)this["SendStatusMail"];

            public bool IsServerNull() => IsNull("Server");
            public bool IsPortNull() => IsNull("Port");
            public bool IsSenderNull() => IsNull("Sender");
            public bool IsPasswordNull() => IsNull("Password");
            public bool IsReceiversNull() => IsNull("Receivers");
            public bool IsScheduledTimeNull() => IsNull("ScheduledTime");
            public bool IsSendStatusMailNull() => IsNull("SendStatusMail");
        }

        /// <summary>
        /// Declares no accessors, so WinrarDirectory is reachable only through the base DataRow
        /// indexer.
        /// </summary>
        public class WinrarConfigRow : DataRow
        {
            internal WinrarConfigRow(DataRowBuilder rb) : base(rb) { }
        }

        #endregion
    }
}
