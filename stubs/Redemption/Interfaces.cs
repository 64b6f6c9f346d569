// Stand-in for the Redemption library (a COM library over Outlook's MAPI); this is NOT the real product.
// Written from its callers in src/. This file: the interfaces that src/ casts to (MailImportForm does so for
// every call), with the members called through them. The RDO* classes implement them.
using System.Collections;

namespace Redemption
{
    public interface IRDOSession
    {
        void Logon(object ProfileName = null, object Password = null, object ShowDialog = null, object NewSession = null, object ParentWindowHandle = null, object NoMail = null);
        RDOPstStore LogonPstStore(string Path, object Format = null, object DisplayName = null, object Password = null, object Encryption = null);
        RDOStores Stores { get; }
    }

    public interface iRDOStores
    {
        RDOPstStore AddPSTStore(string Path, object Format = null, object DisplayName = null);
    }

    public interface IRDOPstStore
    {
        string Name { get; }
        RDOFolder IPMRootFolder { get; }
    }

    public interface IRDOFolder
    {
        string Name { get; }
        int DefaultItemType { get; }
        RDOFolders Folders { get; }
        RDOItems Items { get; }
    }

    public interface IRDOFolder2 : IRDOFolder
    {
        string FolderPath { get; }
    }

    public interface IRDOFolders : IEnumerable
    {
        int Count { get; }
        RDOFolder this[object Index] { get; }
        RDOFolder Add(string Name, object Type = null);
    }

    public interface IRDOItems
    {
        RDOMail Add(object Type = null);
    }

    public interface IRDOMail
    {
        string Subject { get; set; }
        string Body { get; set; }
        string To { get; set; }
        string CC { get; set; }
        RDOAttachments Attachments { get; }
        void Import(string Path, object Type);
        void Save();
    }

    public interface IRDOAttachments : IEnumerable
    {
        RDOAttachment Add(object Source, object Type = null, object Position = null, object DisplayName = null);
    }
}
