/*
 * Declares the OLE structured storage interfaces from ole32 so that managed code can open an .MSG
 * compound file and walk its storages and streams. IStorage hands out child storages and streams
 * by name, and EnumElements returns an IEnumSTATSTG whose Next fills STATSTG records for the
 * elements. Both are IUnknown-based COM interfaces identified by their standard IIDs.
 */
using System;
using System.Runtime.InteropServices;
using FILETIME = System.Runtime.InteropServices.ComTypes.FILETIME;
using IStream = System.Runtime.InteropServices.ComTypes.IStream;
using STATSTG = System.Runtime.InteropServices.ComTypes.STATSTG;

namespace PrinoVex.MailMigration
{
    /// <summary>
    /// Access modes of the OLE structured storage (ole32).
    /// </summary>
    [Flags]
    public enum STGM : int
    {
        /// <summary>
        /// Denies other opens of the element. OLE requires this share mode when opening a stream or
        /// a child storage.
        /// </summary>
        SHARE_EXCLUSIVE = 0x00000010
    }

    /// <summary>
    /// The OLE IStorage interface that MailImportForm.readMSG() reads an .MSG file through.
    /// </summary>
    [ComImport, Guid("0000000b-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IStorage
    {
        /// <summary>
        /// With InterfaceIsIUnknown, the declaration order is the vtable layout, so reordering or
        /// removing a method makes calls reach the wrong native slot.
        /// </summary>
        void CreateStream([MarshalAs(UnmanagedType.LPWStr)] string pwcsName, uint grfMode, uint reserved1, uint reserved2, out IStream ppstm);
        /// <summary>
        /// reserved1 and reserved2 must be zero, and grfMode needs STGM.SHARE_EXCLUSIVE.
        /// </summary>
        void OpenStream([MarshalAs(UnmanagedType.LPWStr)] string pwcsName, IntPtr reserved1, uint grfMode, uint reserved2, out IStream ppstm);
        void CreateStorage([MarshalAs(UnmanagedType.LPWStr)] string pwcsName, uint grfMode, uint reserved1, uint reserved2, out IStorage ppstg);
        void OpenStorage([MarshalAs(UnmanagedType.LPWStr)] string pwcsName, IStorage pstgPriority, uint grfMode, IntPtr snbExclude, uint reserved, out IStorage ppstg);
        void CopyTo(uint ciidExclude, Guid[] rgiidExclude, IntPtr snbExclude, IStorage pstgDest);
        void MoveElementTo([MarshalAs(UnmanagedType.LPWStr)] string pwcsName, IStorage pstgDest, [MarshalAs(UnmanagedType.LPWStr)] string pwcsNewName, uint grfFlags);
        void Commit(uint grfCommitFlags);
        void Revert();
        void EnumElements(uint reserved1, IntPtr reserved2, uint reserved3, out IEnumSTATSTG ppenum);
        void DestroyElement([MarshalAs(UnmanagedType.LPWStr)] string pwcsName);
        void RenameElement([MarshalAs(UnmanagedType.LPWStr)] string pwcsOldName, [MarshalAs(UnmanagedType.LPWStr)] string pwcsNewName);
        void SetElementTimes([MarshalAs(UnmanagedType.LPWStr)] string pwcsName, FILETIME pctime, FILETIME patime, FILETIME pmtime);
        void SetClass(ref Guid clsid);
        void SetStateBits(uint grfStateBits, uint grfMask);
        void Stat(out STATSTG pstatstg, uint grfStatFlag);
    }

    /// <summary>
    /// The OLE IEnumSTATSTG interface: the elements of an IStorage.
    /// </summary>
    [ComImport, Guid("0000000d-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEnumSTATSTG
    {
        /// <summary>
        /// PreserveSig returns the HRESULT, so the caller can tell S_OK (0, all celt fetched) from
        /// S_FALSE (1, fewer fetched, end of elements).
        /// </summary>
        [PreserveSig]
        uint Next(uint celt, [MarshalAs(UnmanagedType.LPArray), Out] STATSTG[] rgelt, out uint pceltFetched);
        void Skip(uint celt);
        void Reset();
        [return: MarshalAs(UnmanagedType.Interface)]
        IEnumSTATSTG Clone();
    }
}
