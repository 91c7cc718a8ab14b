/*
 * Declares Outlook's recipient COM interface: a read-only address, the AddressEntry behind it, and
 * the entry identifier. Through AddressEntry, callers can reach GetExchangeUser for Exchange
 * recipients.
 */
namespace Microsoft.Office.Interop.Outlook

{

using System.Runtime.InteropServices;



// DispatchInterface Recipient

[ComImport]

[Guid("00063045-0000-0000-C000-000000000046")]

[TypeIdentifier]

public interface Recipient

{

// Properties:

[DispId(12291)]

string Address

{

[DispId(12291)]

[return: MarshalAs(UnmanagedType.BStr)]

get;

}



[DispId(121)]

AddressEntry AddressEntry

{

[DispId(121)]

[return: MarshalAs(UnmanagedType.Interface)]

get;

[DispId(121)]

[param: In]

[param: MarshalAs(UnmanagedType.Interface)]

set;

}



[DispId(61470)]

string EntryID

{

[DispId(61470)]

[return: MarshalAs(UnmanagedType.BStr)]

get;

}

}

}
