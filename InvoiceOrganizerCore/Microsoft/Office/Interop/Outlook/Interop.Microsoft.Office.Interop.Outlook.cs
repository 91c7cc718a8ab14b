namespace Microsoft.Office.Interop.Outlook {
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// The OlAddressEntryUserType enumeration specifies values corresponding to the underlying message transport.
    /// </summary>
    [TypeIdentifierAttribute("00062fff-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Outlook.OlAddressEntryUserType")]
    public enum OlAddressEntryUserType {
        
        /// <summary>
        /// The AddressEntry object represents an Exchange mailbox in the same Exchange site.
        /// </summary>
        olExchangeUserAddressEntry = 0,
        
        /// <summary>
        /// The AddressEntry object represents a Microsoft Exchange distribution list in the same Exchange site.
        /// </summary>
        olExchangeDistributionListAddressEntry = 1,
        
        /// <summary>
        /// The AddressEntry object represents a public folder on a Microsoft Exchange server.
        /// </summary>
        olExchangePublicFolderAddressEntry = 2,
        
        /// <summary>
        /// The AddressEntry object represents one of several different types of recipients other than a client mailbox, distribution list, or public folder.
        /// </summary>
        olExchangeAgentAddressEntry = 3,
        
        /// <summary>
        /// The AddressEntry object represents an Exchange user at another Exchange organization.
        /// </summary>
        olExchangeOrganizationAddressEntry = 4,
        
        /// <summary>
        /// The AddressEntry object represents a remote mailbox at another Exchange site.
        /// </summary>
        olExchangeRemoteUserAddressEntry = 5,
        
        /// <summary>
        /// The AddressEntry object represents an Outlook Contact address entry.
        /// </summary>
        olOutlookContactAddressEntry = 10,
        
        /// <summary>
        /// The AddressEntry object represents an Outlook distribution list.
        /// </summary>
        olOutlookDistributionListAddressEntry = 11,
        
        /// <summary>
        /// The AddressEntry object represents an address entry in an LDAP server.
        /// </summary>
        olLdapAddressEntry = 20,
        
        /// <summary>
        /// The AddressEntry object represents an SMTP address entry.
        /// </summary>
        olSmtpAddressEntry = 30,
        
        /// <summary>
        /// The AddressEntry object represents an address entry from another address book.
        /// </summary>
        olOtherAddressEntry = 40,
    }
    
    /// <summary>
    /// The OlDefaultFolders enumeration specifies standard, local Microsoft Outlook folders within the default Microsoft Office Outlook data file.
    /// </summary>
    [TypeIdentifierAttribute("00062fff-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Outlook.OlDefaultFolders")]
    public enum OlDefaultFolders {
        
        /// <summary>
        /// Represents the Deleted Items folder. For Exchange accounts, this value represents the default delegate store Deleted Items folder.
        /// </summary>
        olFolderDeletedItems = 3,
        
        /// <summary>
        /// Represents the Outbox folder. For Exchange accounts, this value represents the default delegate store Outbox folder.
        /// </summary>
        olFolderOutbox = 4,
        
        /// <summary>
        /// Represents the Sent Mail folder. For Exchange accounts, this value represents the default delegate store Sent Mail folder.
        /// </summary>
        olFolderSentMail = 5,
        
        /// <summary>
        /// Represents the Inbox folder. For Exchange accounts, this value represents the default delegate store Inbox folder.
        /// </summary>
        olFolderInbox = 6,
        
        /// <summary>
        /// Represents the Calendar folder. For Exchange accounts, this value represents the default delegate store Calendar folder.
        /// </summary>
        olFolderCalendar = 9,
        
        /// <summary>
        /// Represents the Contacts folder. For Exchange accounts, this value represents the default delegate store Contacts folder.
        /// </summary>
        olFolderContacts = 10,
        
        /// <summary>
        /// Represents the Journal folder. For Exchange accounts, this value represents the default delegate store Journal folder.
        /// </summary>
        olFolderJournal = 11,
        
        /// <summary>
        /// Represents the Notes folder. For Exchange accounts, this value represents the default delegate store Notes folder.
        /// </summary>
        olFolderNotes = 12,
        
        /// <summary>
        /// Represents the Tasks folder. For Exchange accounts, this value represents the default delegate store Tasks folder.
        /// </summary>
        olFolderTasks = 13,
        
        /// <summary>
        /// Represents the Drafts folder. For Exchange accounts, this value represents the default delegate store Drafts folder.
        /// </summary>
        olFolderDrafts = 16,
        
        /// <summary>
        /// Microsoft Exchange public folder.
        /// </summary>
        olPublicFoldersAllPublicFolders = 18,
        
        /// <summary>
        /// Represents the Conflicts folder. Conflicts folders contain items that do not match the corresponding master on the server during synchronization.For example, if a user corrects a spelling error in the Subject field of a meeting request on a mobile device, and then meanwhile the organizer deletes the meeting, there will be a conflict when the client synchronizes with the server. The organizer's deletion will take priority and the deleted meeting will be stored in the Conflicts folder. Similarly, if the organizer changes a meeting in the time between when the attendee's device synchronized and the corrected item synchronized for the first time, there will also be a conflict. In this case, the last item to synchronize will win.As an alternative to resolving conflicts by reconciling data, Exchange ActiveSync provides a ConflictsSolve policy setting that allows the user to specify that either the most recent or the server's version of the item should win conflicts.
        /// </summary>
        olFolderConflicts = 19,
        
        /// <summary>
        /// Represents the Sync issues sub-folder within Outlook on a Microsoft Exchange account.
        /// </summary>
        olFolderSyncIssues = 20,
        
        /// <summary>
        /// Represents the Client failures sub-folder within the Outlook sync issues sub folder on a Microsoft Exchange account.
        /// </summary>
        olFolderLocalFailures = 21,
        
        /// <summary>
        /// Represents the Server failures sub-folder within the Outlook sync issues sub folder on a Microsoft Exchange account.
        /// </summary>
        olFolderServerFailures = 22,
        
        /// <summary>
        /// Represents the Junk Email sub-folder within Outlook on a Microsoft Exchange account.
        /// </summary>
        olFolderJunk = 23,
        
        /// <summary>
        /// The folder that stores RSS articles.
        /// </summary>
        olFolderRssFeeds = 25,
        
        /// <summary>
        /// The To Do folder in Microsoft Outlook. We recommend that you don't use the To Do Bar. Instead, you should adopt the To Do List as your primary means for users to manage tasks in the context of their daily work. 
        /// </summary>
        olFolderToDo = 28,
        
        /// <summary>
        /// Represents the Managed Email Folder folder on an Microsoft Exchange account. The parent folder of this folder is reserved for personal folder content that is ePolicy-managed.
        /// </summary>
        olFolderManagedEmail = 29,
        
        /// <summary>
        /// The Suggested Contacts folder. The parent folder of this folder is reserved for suggested contacts.
        /// </summary>
        olFolderSuggestedContacts = 30,
    }
    
    /// <summary>
    /// The OlInspectorClose enumeration specifies the action to be taken on a connected Inspector object when it is closed.
    /// </summary>
    [TypeIdentifierAttribute("00062fff-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Outlook.OlInspectorClose")]
    public enum OlInspectorClose {
        
        /// <summary>
        /// The connected Inspector should be saved without notifying the user. If the item is read-only, the Inspector will be closed without saving.
        /// </summary>
        olSave = 0,
        
        /// <summary>
        /// The connected Inspector should be closed without saving.
        /// </summary>
        olDiscard = 1,
        
        /// <summary>
        /// The connected Inspector should display the standard dialog to ask the user if they wish to save the object.
        /// </summary>
        olPromptForSave = 2,
    }
    
    /// <summary>
    /// An instance of the Attachment class represents an embedded file, a shortcut to a file, or an embedded Outlook item.
    /// </summary>
    [ComImportAttribute()]
    [GuidAttribute("00063007-0000-0000-C000-000000000046")]
    [TypeIdentifierAttribute()]
    public interface Attachment {
        
        /// <summary>
        /// Returns an Object representing the class that contains this object.
        /// </summary>
        [DispIdAttribute(113)]
        object Parent {
            // The runtime supplies this getter through COM interop; there is no managed body.
            // Parent comes back as a late-bound IDispatch object and must be cast by the caller.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            [DispIdAttribute(113)]
            get;
        }
        
        /// <summary>
        /// Returns a String representing the display name of the item.
        /// </summary>
        [DispIdAttribute(14084)]
        string FileName {
            // BStr marshaling converts the COM BSTR into a managed string on each read.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispIdAttribute(14084)]
            get;
        }
        
        /// <summary>
        /// Copies an attachment to the specified path.
        /// </summary>
        /// <param name="Path">String. A path to where you want the attachment to be saved.</param>
        [DispIdAttribute(104)]
        void SaveAsFile([InAttribute()] [MarshalAs(UnmanagedType.BStr)] string Path);
    }
    
    /// <summary>
    /// The MAPIFolder object is a construct based on the OLEDB CFolder object, that represents a collection of Messaging API (MAPI) objects. See the IMAPIFolder interface of the Microsoft Exchange Software Developer Kit (SDK) or MAPI.chm in the same folder as MAPI32.dll.
    /// </summary>
    [ComImportAttribute()]
    [GuidAttribute("00063006-0000-0000-C000-000000000046")]
    [TypeIdentifierAttribute()]
    public interface MAPIFolder {
        
        /// <summary>
        /// Returns an Object representing the collection of all folders contained by the specified folder. Read-only.
        /// </summary>
        [DispIdAttribute(8451)]
        Folders Folders {
            // The DispId values on these interop members must match Outlook's type library,
            // because calls are dispatched by these ids rather than by name.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispIdAttribute(8451)]
            get;
        }
        
        /// <summary>
        /// Returns an Object representing the collection of Outlook items contained by the MAPIFolder object.
        /// </summary>
        [DispIdAttribute(12544)]
        Items Items {
            // Each read returns a new COM wrapper for the folder's item collection.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispIdAttribute(12544)]
            get;
        }
        
        /// <summary>
        /// Returns or sets a String value representing the display name for the MAPIFolder object.
        /// </summary>
        [DispIdAttribute(12289)]
        string Name {
            // Name has both a getter and a setter under the same DispId 12289. Setting it renames
            // the folder in the store.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispIdAttribute(12289)]
            get;
            
            // The setter marshals the managed string back as a BSTR under the same DispId as the
            // getter.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispIdAttribute(12289)]
            set;
        }
    }
    
    /// <summary>
    /// The AddressEntry object represents an entry in the address book.
    /// </summary>
    [ComImportAttribute()]
    [GuidAttribute("0006304B-0000-0000-C000-000000000046")]
    [TypeIdentifierAttribute()]
    public interface AddressEntry {
        
        /// <summary>
        /// Returns or sets a String value specifying a string of characters used by the account's message transport application to identify a recipient.
        /// </summary>
        [DispIdAttribute(12291)]
        string Address {
            // Address is readable and writable under DispId 12291. What it holds depends on the
            // entry's transport type.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispIdAttribute(12291)]
            get;
            
            // Writing Address goes through the same DispId as reading it.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispIdAttribute(12291)]
            set;
        }
        
        /// <summary>
        /// Returns a string that identifies the way the messaging system has categorized the address entry. (Read-only)
        /// </summary>
        [DispIdAttribute(64242)]
        OlAddressEntryUserType AddressEntryUserType {
            // The value is cast directly to OlAddressEntryUserType. For that cast to work, the
            // enum members must keep the numeric values declared above, including the gaps such as
            // 10, 20, 30 and 40.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispIdAttribute(64242)]
            get;
        }
        
        /// <summary>
        /// Returns an ExchangeUser object that represents the Microsoft Exchange user object that corresponds to an AddressEntry object. Read-only.
        /// </summary>
        [DispIdAttribute(64241)]
        [return: MarshalAs(UnmanagedType.Interface)]
        ExchangeUser GetExchangeUser();
        
        /// <summary>
        /// Returns a PropertyAccessor object that you can use to work with message properties that aren't exposed directly through the Outlook object model. (Read-only)
        /// </summary>
        [DispIdAttribute(64253)]
        PropertyAccessor PropertyAccessor {
            // Property access through this accessor goes to MAPI properties by schema name. The
            // object is returned as a COM interface.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispIdAttribute(64253)]
            get;
        }
    }
    
    /// <summary>
    /// Represents a mail item.
    /// </summary>
    [ComImportAttribute()]
    [GuidAttribute("00063034-0000-0000-C000-000000000046")]
    [TypeIdentifierAttribute()]
    public interface _MailItem {
        
        /// <summary>
        /// Returns an Attachments collection that represents all the attachments for the specified item.
        /// </summary>
        [DispIdAttribute(63509)]
        Attachments Attachments {
            // The returned Attachments collection is a live COM object that is tied to this mail
            // item.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispIdAttribute(63509)]
            get;
        }
        
        /// <summary>
        /// Returns an Integer indicating the size (in bytes) of the item. Read-only.
        /// </summary>
        [DispIdAttribute(3592)]
        int Size {
            // Size is in bytes and is read-only. Int covers Outlook's 32-bit value.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispIdAttribute(3592)]
            get;
        }
        
        /// <summary>
        /// Returns or sets a String representing the subject of the item.
        /// </summary>
        [DispIdAttribute(55)]
        string Subject {
            // Subject can be read or written. Writing it changes the item only after it is saved.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispIdAttribute(55)]
            get;
            
            // The setter shares DispId 55 with the getter.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispIdAttribute(55)]
            set;
        }
        
        /// <summary>
        /// Returns or sets a Boolean value that indicates whether the item has been read or not.
        /// </summary>
        [DispIdAttribute(61468)]
        bool UnRead {
            // UnRead is a COM boolean, marshaled to bool by the runtime.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispIdAttribute(61468)]
            get;
            
            // Setting UnRead changes the read state seen in Outlook.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispIdAttribute(61468)]
            set;
        }
        
        /// <summary>
        /// Closes an Inspector.
        /// </summary>
        /// <remarks>Closing an Inspector that is in an invalid state, such as an item with no subject, will cause an error.</remarks>
        /// <param name="SaveMode">OlInspectorClose. Specifies how changes to an Outlook item are handled when the Inspector is closed.</param>
        [DispIdAttribute(61475)]
        void Close([InAttribute()] OlInspectorClose SaveMode);
        
        /// <summary>
        /// Moves an item to another folder and returns a reference to the target item in the destination folder.
        /// </summary>
        /// <param name="DestFldr"> MAPIFolder. The target folder to move an item to.</param>
        [DispIdAttribute(61492)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Move([InAttribute()] [MarshalAs(UnmanagedType.Interface)] MAPIFolder DestFldr);
        
        /// <summary>
        /// Saves the item. You can save items as Outlook item files or in a special text file (.txt).
        /// </summary>
        /// <param name="Path"> String. The path and file name you want the item to be saved in.</param>
        /// <param name="Type"> An Optional  argument.  A variable that specifies the save format of the Outlook item.</param>
        [DispIdAttribute(61521)]
        void SaveAs([InAttribute()] [MarshalAs(UnmanagedType.BStr)] string Path, [InAttribute()] [OptionalAttribute()] [MarshalAs(UnmanagedType.Struct)] object Type);
        
        /// <summary>
        /// Returns a DateTime value that represents the time a mail item was received. (Applies only to MailItem objects. Read-only)
        /// </summary>
        [DispIdAttribute(3590)]
        System.DateTime ReceivedTime {
            // ReceivedTime is converted from the COM date into System.DateTime.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispIdAttribute(3590)]
            get;
        }
        
        /// <summary>
        /// Returns a String that represents the display name for the sender of the item. Read-only.
        /// </summary>
        [DispIdAttribute(3098)]
        string SenderName {
            // SenderName is a display name, which is not necessarily an email address.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispIdAttribute(3098)]
            get;
        }
        
        /// <summary>
        /// Returns a DateTime value that indicates when an item was sent. (Applies only to MailItem and MeetingItem objects. For meetings, the time is when the meeting request was sent.) Read-only.
        /// </summary>
        [DispIdAttribute(57)]
        System.DateTime SentOn {
            // SentOn is read-only and is converted from the COM date.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispIdAttribute(57)]
            get;
        }
        
        /// <summary>
        /// Returns a String that represents the email address of the sender of the item. Read-only.
        /// </summary>
        [DispIdAttribute(3103)]
        string SenderEmailAddress {
            // For Exchange senders this can be an internal address rather than an SMTP address.
            // Check SenderEmailType before relying on it.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispIdAttribute(3103)]
            get;
        }
        
        /// <summary>
        /// Returns a String that represents the address type — for example, SMTP or EX (Microsoft Exchange address). Read-only.
        /// </summary>
        /// <remarks>The return values for Microsoft Exchange users on the same Exchange site are omitted. To determine the type of the user, first see if the SenderEmailAddress property contains an '@' sign. Then, get the AddressEntry object for the current user. If the AddressEntry object is of the type olExchangeUserAddressEntry, then the SenderEmailType property should also be “EX”, unless you are using a Microsoft Windows 95 or Windows 98 workstation.</remarks>
        [DispIdAttribute(3102)]
        string SenderEmailType {
            // Common values are SMTP and EX. The value decides how SenderEmailAddress should be
            // read.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispIdAttribute(3102)]
            get;
        }
        
        /// <summary>
        /// Returns or sets an AddressEntry object that represents the sender of the item. (Applies only to MailItem and MeetingItem objects)
        /// </summary>
        [DispIdAttribute(64635)]
        AddressEntry Sender {
            // Sender returns an AddressEntry COM interface, which gives access to the sender's
            // user type and Exchange user.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispIdAttribute(64635)]
            get;
            
            // The setter takes an AddressEntry under the same DispId 64635.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispIdAttribute(64635)]
            set;
        }
    }
    
    /// <summary>
    /// The Folders collection contains all the Folder objects in a specific container. A Folders collection contains Folder objects that represent all the folders one level below the containing folder.
    /// </summary>
    [ComImportAttribute()]
    [GuidAttribute("00063040-0000-0000-C000-000000000046")]
    [TypeIdentifierAttribute()]
    public interface _Folders : System.Collections.IEnumerable {
        
        /// <summary>
        /// This indexer is exposed to COM under the name Item with DispId 0, the default member.
        /// Index can be a 1-based position or a folder name.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerNameAttribute("Item")]
        [DispIdAttribute(0)]
        MAPIFolder this[[InAttribute()] [MarshalAs(UnmanagedType.Struct)] object Index] {
            // A lookup by name or position that does not exist raises a COM exception instead of
            // returning null.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispIdAttribute(0)]
            get;
        }
        
        /// <summary>
        /// Adds a new MAPIFolder of the specified type to a folder.
        /// </summary>
        /// <param name="Name">String. Specifies the name of the MAPIFolder to add.</param>
        /// <param name="Type">OlDefaultFolders. Specifies the type of folder to add. Can be one of the OlDefaultFolders constants.</param>
        /// <remarks>The folder type indicated by the Type parameter is used only to create the folder. Therefore, it is important to note that the folder type created does not define the folder type of a collection. Therefore, it is possible to add a folder of any folder type to any collection.</remarks>
        [DispIdAttribute(95)]
        [return: MarshalAs(UnmanagedType.Interface)]
        MAPIFolder Add([InAttribute()] [MarshalAs(UnmanagedType.BStr)] string Name, [InAttribute()] [OptionalAttribute()] [MarshalAs(UnmanagedType.Struct)] object Type);
    }
}
