// Stand-in for the maker's book framework (NASA.CONSOFT.CoreFoundation): a "book" is a header table
// in the system database, described by a template and registered in a master table (eBookMaestra).
// Only the members that this module calls; its own SQL takes values as parameters.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using Mono.Data.Sqlite;
using NASA.CONSOFT.CoreFoundation.Common.DataLayer;
using NASA.CONSOFT.CoreFoundation.eBook.EntityObjects;

namespace NASA.CONSOFT.CoreFoundation.eBook.EntityObjects
{
    public class CLS_BookInfo
    {
        public enum eStatus { Inactive = 0, Active = 1 }

        public string Name { get; set; }
        public string Description { get; set; }
        public eStatus Status { get; set; }
    }
}

namespace NASA.CONSOFT.CoreFoundation.eBOOK.BusinessLayer
{
    public class CLS_Template_Field_Collection : List<NASA.CONSOFT.CoreFoundation.eBook.BusinessLayer.CLS_Template_Fields> { }
}

namespace NASA.CONSOFT.CoreFoundation.eBook.BusinessLayer
{
    public class CLS_Template_Fields
    {
        public char SectionType { get; set; }
        public string FieldName { get; set; }
        /// <summary>TEXTO, FECHA, NUMERO o SINO.</summary>
        public string FieldType { get; set; }
        public string Description { get; set; }
        public int Coord_X { get; set; }
        public int Coord_Y { get; set; }
        public int Width { get; set; }
        public int TabIndex { get; set; }
        public int Length { get; set; }
    }

    public class CLS_Template
    {
        public string Description { get; set; }
        public string Version { get; set; }
        public NASA.CONSOFT.CoreFoundation.eBOOK.BusinessLayer.CLS_Template_Field_Collection Fields { get; set; }
    }

    public class CLS_BookStructure
    {
        public string AssemblyName { get; private set; }
        public CLS_BookInfo Book { get; private set; }
        public string Description { get; private set; }
        public CLS_Template Template { get; private set; }

        public CLS_BookStructure(string AssemblyName, CLS_BookInfo Book, string Description, CLS_Template Template)
        {
            this.AssemblyName = AssemblyName;
            this.Book = Book;
            this.Description = Description;
            this.Template = Template;
        }
    }

    /// <summary>
    /// Estructura de libros de un ensamblado: crea o completa la tabla de cada libro por default y
    /// la registra en la tabla maestra de la base de datos del sistema.
    /// </summary>
    public abstract class CLS_AssemblyStructure
    {
        /// <summary>
        /// Avance de la verificación: una fila por libro (Tabla, Estado).
        /// </summary>
        public DataTable ProgressTable { get; private set; }

        protected CLS_AssemblyStructure()
        {
            ProgressTable = new DataTable("Progress");
            ProgressTable.Columns.Add("Tabla", typeof(string));
            ProgressTable.Columns.Add("Estado", typeof(string));
        }

        public abstract string GetAssemblyDescription();
        public abstract System.Drawing.Image GetAssemblyIcon();
        public abstract string GetAssemblyName();
        public abstract string GetAssemblyUrl();
        public abstract List<CLS_BookStructure> GetDefaultBookStruct();

        /// <summary>
        /// Devuelve el número de libros verificados.
        /// </summary>
        public virtual int ExecuteAssemblyBookStructure()
        {
            try
            {
                int count = 0;
                string cs = NASA.PROCNASA.GLOBAL.CONFIG.SystemConnectionString;
                byte[] icon;
                using (var png = new System.IO.MemoryStream())
                {
                    GetAssemblyIcon().Save(png, System.Drawing.Imaging.ImageFormat.Png);
                    icon = png.ToArray();
                }
                using (var cn = CLS_MAESTRA.Open(cs))
                {
                    foreach (CLS_BookStructure book in GetDefaultBookStruct())
                    {
                        string table = "EB_" + book.Book.Name;
                        DataRow progress = ProgressTable.Rows.Add(table, "Verificando");

                        var existing = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                        using (var cmd = new SqliteCommand(string.Format("PRAGMA table_info([{0}])", table), cn))
                        using (var reader = cmd.ExecuteReader())
                            while (reader.Read()) existing.Add(reader["name"].ToString());

                        if (existing.Count == 0)
                        {
                            CLS_MAESTRA.Run(cn, string.Format("CREATE TABLE [{0}] (NUM_DOC INTEGER NOT NULL, FHA_ALTA DATETIME)", table));
                            existing.Add("NUM_DOC");
                            existing.Add("FHA_ALTA");
                        }
                        foreach (CLS_Template_Fields field in book.Template.Fields.Where(x => !existing.Contains(x.FieldName)))
                            CLS_MAESTRA.Run(cn, string.Format("ALTER TABLE [{0}] ADD COLUMN [{1}] {2}", table, field.FieldName, SqlType(field)));

                        CLS_MAESTRA.Run(cn, "INSERT OR REPLACE INTO eBookMaestra (BookName, AssemblyName, Description, HeaderTable, TemplateVersion, Status, AssemblyDescription, AssemblyIcon) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7)",
                            book.Book.Name, book.AssemblyName, book.Book.Description, table, book.Template.Version, (int)book.Book.Status, GetAssemblyDescription(), icon);

                        progress["Estado"] = "Correcto";
                        count++;
                    }
                }
                return count;
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("ExecuteAssemblyBookStructure: {0}", ex.Message));
            }
        }

        private static string SqlType(CLS_Template_Fields Field)
        {
            switch ((Field.FieldType ?? string.Empty).Trim().ToUpper())
            {
                case "FECHA": return "DATETIME";
                case "NUMERO": return "FLOAT";
                case "SINO": return "BIT";
                default: return string.Format("NVARCHAR({0}) COLLATE NOCASE", Field.Length > 0 ? Field.Length : 4000);
            }
        }
    }
}

namespace NASA.CONSOFT.CoreFoundation.Common.DataLayer
{
    /// <summary>
    /// Tabla maestra de libros.
    /// </summary>
    public class CLS_MAESTRA
    {
        public string ConnectionString { get; set; } = NASA.PROCNASA.GLOBAL.CONFIG.SystemConnectionString;

        /// <summary>
        /// Nombre de la tabla de cabecera del libro; vacío si el libro no está registrado.
        /// </summary>
        public string GetHeaderTableName(string BookName)
        {
            try
            {
                using (var cn = Open(ConnectionString))
                using (var cmd = new SqliteCommand("SELECT HeaderTable FROM eBookMaestra WHERE BookName = @p0", cn))
                {
                    cmd.Parameters.AddWithValue("@p0", BookName);
                    object result = cmd.ExecuteScalar();
                    return result == null || result == DBNull.Value ? string.Empty : result.ToString();
                }
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("GetHeaderTableName: {0}", ex.Message));
            }
        }

        internal static SqliteConnection Open(string ConnectionString)
        {
            var cn = new SqliteConnection(ConnectionString);
            cn.Open();
            Run(cn, "CREATE TABLE IF NOT EXISTS eBookMaestra (BookName NVARCHAR(100) PRIMARY KEY, AssemblyName NVARCHAR(200), Description NVARCHAR(500), HeaderTable NVARCHAR(100), TemplateVersion NVARCHAR(20), Status INTEGER, AssemblyDescription NVARCHAR(500), AssemblyIcon BLOB)");
            return cn;
        }

        internal static int Run(SqliteConnection Connection, string Sql, params object[] Values)
        {
            using (var cmd = new SqliteCommand(Sql, Connection))
            {
                for (int i = 0; i < Values.Length; i++)
                    cmd.Parameters.AddWithValue("@p" + i, Values[i] ?? DBNull.Value);
                return cmd.ExecuteNonQuery();
            }
        }
    }
}

namespace NASA.CONSOFT.CoreFoundation.eBOOK.DataLayer
{
    public static class ModEnums
    {
        public enum FieldType { FieldTypeText, FieldTypeDateTime, FieldTypeNumeric, FieldTypeBoolean }
    }

    /// <summary>
    /// Valor de un campo del libro, como texto en la cultura actual.
    /// </summary>
    public class CLS_FieldValues
    {
        public string FieldName { get; private set; }
        public string Value { get; private set; }
        public ModEnums.FieldType FieldType { get; private set; }

        public CLS_FieldValues(string FieldName, string Value, ModEnums.FieldType FieldType)
        {
            this.FieldName = FieldName;
            this.Value = Value;
            this.FieldType = FieldType;
        }

        internal object ToDbValue()
        {
            if (Value == null) return DBNull.Value;
            switch (FieldType)
            {
                case ModEnums.FieldType.FieldTypeDateTime: return DateTime.Parse(Value, CultureInfo.CurrentCulture);
                case ModEnums.FieldType.FieldTypeNumeric: return double.Parse(Value, CultureInfo.CurrentCulture);
                case ModEnums.FieldType.FieldTypeBoolean: return bool.Parse(Value) ? 1 : 0;
                default: return Value;
            }
        }
    }

    public static class Functions
    {
        /// <summary>
        /// Inserta un registro en la cabecera del libro con un NUM_DOC nuevo y FHA_ALTA actual; devuelve el NUM_DOC.
        /// El detalle (DetailValues) no se usa en los libros de este módulo.
        /// </summary>
        public static int InsertinBook(string BookName, List<CLS_FieldValues> HeaderValues, List<CLS_FieldValues> DetailValues, string ConnectionString)
        {
            try
            {
                string table = new CLS_MAESTRA { ConnectionString = ConnectionString }.GetHeaderTableName(BookName);
                using (var cn = CLS_MAESTRA.Open(ConnectionString))
                using (var tx = cn.BeginTransaction())
                {
                    int numDoc;
                    using (var cmd = new SqliteCommand(string.Format("SELECT IFNULL(MAX(ABS(NUM_DOC)), 0) + 1 FROM [{0}]", table), cn))
                        numDoc = Convert.ToInt32(cmd.ExecuteScalar());

                    var values = new List<object> { numDoc, DateTime.Now };
                    values.AddRange(HeaderValues.Select(x => x.ToDbValue()));
                    string sql = string.Format("INSERT INTO [{0}] (NUM_DOC, FHA_ALTA{1}) VALUES ({2})", table,
                        string.Concat(HeaderValues.Select(x => ", [" + x.FieldName + "]")),
                        string.Join(", ", values.Select((x, i) => "@p" + i)));
                    CLS_MAESTRA.Run(cn, sql, values.ToArray());
                    tx.Commit();
                    return numDoc;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("InsertinBook: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Actualiza la cabecera del registro NumDoc; devuelve el NUM_DOC, o 0 si no existe.
        /// </summary>
        public static int UpdateinBook(string BookName, List<CLS_FieldValues> HeaderValues, List<CLS_FieldValues> DetailValues, int NumDoc, string ConnectionString)
        {
            try
            {
                string table = new CLS_MAESTRA { ConnectionString = ConnectionString }.GetHeaderTableName(BookName);
                var values = HeaderValues.Select(x => x.ToDbValue()).ToList();
                values.Add(NumDoc);
                string sql = string.Format("UPDATE [{0}] SET {1} WHERE NUM_DOC = @p{2}", table,
                    string.Join(", ", HeaderValues.Select((x, i) => "[" + x.FieldName + "] = @p" + i)), HeaderValues.Count);
                using (var cn = CLS_MAESTRA.Open(ConnectionString))
                    return CLS_MAESTRA.Run(cn, sql, values.ToArray()) > 0 ? NumDoc : 0;
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("UpdateinBook: {0}", ex.Message));
            }
        }
    }
}
