/*
 * Mirrors Outlook's message importance levels, from low at 0 to high at 2.
 */
namespace Microsoft.Office.Interop.Outlook

{

using System.Runtime.InteropServices;



[TypeIdentifier("00062fff-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Outlook.OlImportance")]

public enum OlImportance

{

olImportanceLow = 0,



olImportanceNormal = 1,



olImportanceHigh = 2

}

}
