/*
 * Declares Outlook's folder COM interface with its subfolders, its items and its name, so callers
 * can walk a folder tree and reach each folder's contents.
 */
namespace Microsoft.Office.Interop.Outlook

{

using System.Runtime.InteropServices;



// DispatchInterface MAPIFolder

[ComImport]

[Guid("00063006-0000-0000-C000-000000000046")]

[TypeIdentifier]

public interface MAPIFolder

{

// Properties:

[DispId(8451)]

Folders Folders

{

[DispId(8451)]

[return: MarshalAs(UnmanagedType.Interface)]

get;

}



[DispId(12544)]

Items Items

{

[DispId(12544)]

[return: MarshalAs(UnmanagedType.Interface)]

get;

}



[DispId(12289)]

string Name

{

[DispId(12289)]

[return: MarshalAs(UnmanagedType.BStr)]

get;

[DispId(12289)]

[param: In]

[param: MarshalAs(UnmanagedType.BStr)]

set;

}

}

}
