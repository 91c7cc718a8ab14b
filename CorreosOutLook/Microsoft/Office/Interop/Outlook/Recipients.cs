/*
 * Declares Outlook's recipient collection interface. It can be enumerated with foreach and reports
 * its Count, and its default member is named Item.
 */
namespace Microsoft.Office.Interop.Outlook

{

using System.Reflection;

using System.Runtime.InteropServices;



// DispatchInterface Recipients

[ComImport]

[Guid("0006303B-0000-0000-C000-000000000046")]

[TypeIdentifier]

[DefaultMember("Item")]

public interface Recipients : System.Collections.IEnumerable

{

// Properties:

[DispId(80)]

int Count

{

[DispId(80)]

get;

}

}

}
