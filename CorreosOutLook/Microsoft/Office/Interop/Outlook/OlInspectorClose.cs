/*
 * Mirrors Outlook's choices when closing an item window: save, discard, or ask the user.
 */
namespace Microsoft.Office.Interop.Outlook

{

using System.Runtime.InteropServices;



[TypeIdentifier("00062fff-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Outlook.OlInspectorClose")]

public enum OlInspectorClose

{

olSave = 0,



olDiscard = 1,



olPromptForSave = 2

}

}
