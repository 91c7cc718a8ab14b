// Stand-in for the maker's platform globals (NASA.PROCNASA.GLOBAL): the host program sets them
// when the user logs in; here the menu host (examples/MenuHost) sets them from its own .config.
namespace NASA.PROCNASA
{
    /// <summary>
    /// Valores globales que el programa anfitrión establece al iniciar sesión.
    /// </summary>
    public static class GLOBAL
    {
        public static class CONFIG
        {
            /// <summary>
            /// Cadena de conexión a la base de datos del sistema (SQLite: "Data Source=archivo").
            /// </summary>
            public static string SystemConnectionString { get; set; }
        }

        /// <summary>
        /// Usuario que inició sesión en el programa anfitrión.
        /// </summary>
        public static class gUsuario
        {
            public static string Login { get; set; }
            public static string Password { get; set; }
        }
    }
}
