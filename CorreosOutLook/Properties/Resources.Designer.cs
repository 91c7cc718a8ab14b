namespace CorreosOutLook.Properties
{
    /// <summary>
    /// Acceso a los recursos del módulo (Properties/Resources.resx).
    /// </summary>
    internal class Resources
    {
        private static System.Resources.ResourceManager resourceMan;

        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new System.Resources.ResourceManager("CorreosOutLook.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        /// <summary>
        /// Archivo de configuración, relativo al directorio de trabajo.
        /// </summary>
        internal static string ConfigFileName => ResourceManager.GetString("ConfigFileName");

        internal static System.Drawing.Bitmap symbol_check => (System.Drawing.Bitmap)ResourceManager.GetObject("symbol_check");

        internal static System.Drawing.Bitmap symbol_delete_12x12 => (System.Drawing.Bitmap)ResourceManager.GetObject("symbol_delete_12x12");
    }
}
