// Stand-in de las interfaces de Outlook que el proyecto usa y no declara (solo los miembros llamados).
// Application lleva [ComImport][CoClass]: "new Application()" crea el almacén de correo de OutlookStore.cs.
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Outlook
{
    /// <summary>
    /// Unlike the Outlook interop, whose coclass starts Outlook through COM, this CoClass names a
    /// plain .NET class, so no Outlook process runs.
    /// </summary>
    [ComImport, Guid("5F3E7A41-2C8D-4B1E-9A6F-0D4C8B2E7A11"), CoClass(typeof(CLS_OutlookStore))]
    public interface Application
    {
        NameSpace GetNamespace(String Type);
    }

    public interface NameSpace
    {
        NameSpace Session { get; }
        Accounts Accounts { get; }
        Object OpenSharedItem(String Path);
    }

    public interface Accounts : IEnumerable { }

    public interface Account
    {
        String SmtpAddress { get; }
        Store DeliveryStore { get; }
    }

    public interface Store
    {
        MAPIFolder GetDefaultFolder(OlDefaultFolders FolderType);
    }

    public interface Folders : _Folders { }

    public interface Folder : MAPIFolder { }

    public interface Items : IEnumerable
    {
        Int32 Count { get; }
        Items Restrict(String Filter);
    }

    public interface MailItem : _MailItem { }

    public interface MeetingItem
    {
        Boolean UnRead { get; set; }
        String SenderName { get; }
        Object Move(MAPIFolder DestFldr);
    }

    public interface Attachments : IEnumerable { }

    public interface ExchangeUser
    {
        String PrimarySmtpAddress { get; }
    }

    public interface PropertyAccessor
    {
        Object GetProperty(String SchemaName);
    }
}
