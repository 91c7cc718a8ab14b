/*
 * Declares Outlook's attachment COM interface with only the file name and SaveAsFile, which writes
 * the attachment to the given path.
 */
namespace Microsoft.Office.Interop.Outlook

{

using System.Runtime.InteropServices;



// DispatchInterface Attachment

[ComImport]

[Guid("00063007-0000-0000-C000-000000000046")]

[TypeIdentifier]

public interface Attachment

{

// Properties:

[DispId(14084)]

string FileName

{

[DispId(14084)]

[return: MarshalAs(UnmanagedType.BStr)]

get;

}



// Methods:

[DispId(104)]

void SaveAsFile([In] [MarshalAs(UnmanagedType.BStr)] string Path);

}

}
