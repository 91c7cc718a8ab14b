/*
 * Declares Outlook's COM interface for an address entry: its address and type strings, plus
 * GetExchangeUser to reach the Exchange user behind it. Members are bound by DispId.
 */
namespace Microsoft.Office.Interop.Outlook

{

using System.Runtime.InteropServices;



// DispatchInterface AddressEntry

[ComImport]

[Guid("0006304B-0000-0000-C000-000000000046")]

[TypeIdentifier]

public interface AddressEntry

{

// Properties:

[DispId(12291)]

string Address

{

[DispId(12291)]

[return: MarshalAs(UnmanagedType.BStr)]

get;

[DispId(12291)]

[param: In]

[param: MarshalAs(UnmanagedType.BStr)]

set;

}



[DispId(12290)]

string Type

{

[DispId(12290)]

[return: MarshalAs(UnmanagedType.BStr)]

get;

[DispId(12290)]

[param: In]

[param: MarshalAs(UnmanagedType.BStr)]

set;

}



// Methods:

[DispId(64241)]

[return: MarshalAs(UnmanagedType.Interface)]

ExchangeUser GetExchangeUser();

}

}
