namespace InvoiceOrganizerCore.Properties
{
    /// <summary>
    /// Acceso a los recursos del ensamblado (Properties/Resources.resx).
    /// </summary>
    internal class Resources
    {
        private static System.Resources.ResourceManager resourceMan;

        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new System.Resources.ResourceManager("InvoiceOrganizerCore.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static string ProgramName => ResourceManager.GetString("ProgramName");

        internal static string ProgramDescription => ResourceManager.GetString("ProgramDescription");

        internal static System.Drawing.Icon ProgramIcon => (System.Drawing.Icon)ResourceManager.GetObject("ProgramIcon");
    }
}
