/*
 * Declares Outlook's folder collection interface. It can be enumerated or indexed by a variant,
 * such as a folder name, to get one folder, and Add creates a subfolder by name with an optional
 * folder type.
 */
namespace Microsoft.Office.Interop.Outlook

{

using System.Runtime.InteropServices;



// DispatchInterface _Folders

[ComImport]

[Guid("00063040-0000-0000-C000-000000000046")]

[TypeIdentifier]

public interface _Folders : System.Collections.IEnumerable

{

// Properties:

[DispId(0)]

MAPIFolder this[[In] [MarshalAs(UnmanagedType.Struct)] object Index]

{

[DispId(0)]

[return: MarshalAs(UnmanagedType.Interface)]

get;

}



// Methods:

[DispId(95)]

[return: MarshalAs(UnmanagedType.Interface)]

MAPIFolder Add([In] [MarshalAs(UnmanagedType.BStr)] string Name, [In][Optional][MarshalAs(UnmanagedType.Struct)] object Type);

}

}
