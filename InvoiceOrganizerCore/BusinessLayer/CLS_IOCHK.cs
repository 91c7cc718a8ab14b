/*
 * Describes one assembly to the eBook framework by overriding CLS_AssemblyStructure. Its name,
 * description and icon come from the project resources. Its default book structure is built from
 * the bitácora business object, keyed by that same resource name.
 */
using System.Collections.Generic;
using NASA.CONSOFT.CoreFoundation.eBook.BusinessLayer;

namespace InvoiceOrganizerCore.BusinessLayer
{
    public class CLS_IOCHK : CLS_AssemblyStructure
    {
        public override string GetAssemblyDescription()
        {
            return Properties.Resources.ProgramDescription;
        }

        public override System.Drawing.Image GetAssemblyIcon()
        {
            return Properties.Resources.ProgramIcon.ToBitmap();
        }

        public override string GetAssemblyName()
        {
            return Properties.Resources.ProgramName;
            
        }

        public override string GetAssemblyUrl()
        {
            // No URL is published for this assembly, so callers receive an empty string rather
            // than null.
            return string.Empty;
        }

        public override List<CLS_BookStructure> GetDefaultBookStruct()
        {
            List<CLS_BookStructure> DefaultBookStruct = new List<CLS_BookStructure>();
            
            //Estructura de Bitacora
            CLS_IOBitacora_BAL Bl = new CLS_IOBitacora_BAL();
            // The list holds exactly one structure, the bitácora one, requested under the name
            // from GetAssemblyName so the book and the assembly share that identifier.
            DefaultBookStruct.Add(Bl.GetBookStructure(GetAssemblyName()));

            return DefaultBookStruct;
        }

        public override int ExecuteAssemblyBookStructure()
        {
            // Adds no behaviour of its own; the base implementation's return value is passed
            // through unchanged.
            return base.ExecuteAssemblyBookStructure();
        }
    }
}
