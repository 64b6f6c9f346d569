/*
 * Reads journal and contact documents from the Notes database in _serverDatabase and passes each
 * one to per-record routines, and can add a mostly empty row to ContactTable. Both readers follow
 * the same steps: pick a view, trying a second name if the first is missing; create the target
 * folders; walk the view once to collect note IDs; release the walk's handle; then reopen each
 * document by ID and process it. Failures in the walk, in one record, or in the whole method are
 * logged and do not propagate. At the end the shared view and document fields are released and set
 * to null.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Collections;
using PrinoVex;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Cryptography;

using Domino;
using System.Net.Mail;
 
namespace PrinoVex.MailMigration
{
    internal partial class NsfToExchangeConversion
    {
        /// <summary>
        /// Journal reader; only documents whose Form item is "JournalEntry" reach
        /// addJournalTableData.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void getJournalTable(NotesSession _lotusNotesServerSession)
        {
            int NoOfRecords = 0;
            try
            {
                int FolderTypeIndex = 0;
                string FolderNameString = "Journal";
                string MapiFolderType = FolderNameString;

                // Tries the "($Journal)" view first and falls back to "($All)" when it is missing.
                _JournalView = _serverDatabase.GetView("($Journal)");
                if (_JournalView == null)
                {
                    _JournalView = _serverDatabase.GetView("($All)");
                }

                //Create Journal type folders
                createJournalTypeFolders(FolderTypeIndex, FolderNameString, MapiFolderType);

                //Journal View
                if (_JournalView == null)
                    return;

                // The folders already exist by this point, even when no view was found or the view
                // turns out to be empty.
                _JournalDoc = _JournalView.GetFirstDocument();
                if (_JournalDoc == null)
                    return;

                int Count = 0;
                int i = 0;
                ArrayList Arr = null;

                // IDs are collected first and the documents reopened later, so the view walk
                // finishes before any record is processed.
                if (_JournalView.AllEntries.Count > 0)
                {
                    Count = _JournalView.AllEntries.Count;
                    Arr = new ArrayList();
                    try
                    {
                        // The walk is capped by AllEntries.Count and stops early when
                        // GetNextDocument returns null. For example, a count of 3 collects at most
                        // 3 IDs.
                        while (i < Count)
                        {
                            Arr.Add(_JournalDoc.NoteID);
                            // The current handle is kept so it can be released after
                            // GetNextDocument, which needs it as its argument, has returned the
                            // next one.
                            NotesDocument _DummyDoc = _JournalDoc;
                            _JournalDoc = _JournalView.GetNextDocument(_JournalDoc);

                            if (_JournalDoc == null)
                                break;
                            Marshal.ReleaseComObject(_DummyDoc);
                            i++;
                        }
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.Error("[Journal While Loop] ::" + ex.Message);
                        m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                    }

                    // If the loop ended by reaching the count, the last document fetched is still
                    // held here and is released before the documents are reopened by ID.
                    if (_JournalDoc != null)
                        Marshal.ReleaseComObject(_JournalDoc);
                    _JournalDoc = null;

                    for (int j = 0; j < Arr.Count; j++)
                    {
                        try
                        {
                            _JournalDoc = _serverDatabase.GetDocumentByID(Arr[j].ToString());

                            // Reads the first value of the Form item. An exception here, for
                            // example a missing item, is caught below and only that record is
                            // skipped.
                            Object[] ItemKeyValue = (object[])_JournalDoc.GetItemValue("Form");
                            string FormName = ItemKeyValue[0] as string;
                            if (FormName == "JournalEntry")
                            {
                                addJournalTableData(_JournalDoc);
                            }
                            // Counts every document opened, journal entry or not.
                            NoOfRecords++;

                            if (_JournalDoc != null)
                                Marshal.ReleaseComObject(_JournalDoc);
                            _JournalDoc = null;
                        }
                        catch (Exception ex)
                        {
                            m_objLogFile.Error("[Journal For Loop] ::" + ex.Message);
                            m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                            // A failing record is logged, its handle is released, and the loop
                            // goes on with the next ID.
                            if (_JournalDoc != null)
                                Marshal.ReleaseComObject(_JournalDoc);
                            _JournalDoc = null;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NsfToExchangeConversion class -> getJournalTable() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }

            // Runs after the try block completes or after a logged exception, and clears the
            // shared fields so later code sees no stale handles.
            if (_JournalDoc != null)
                Marshal.ReleaseComObject(_JournalDoc);
            _JournalDoc = null;
            if (_JournalView != null)
                Marshal.ReleaseComObject(_JournalView);
            _JournalView = null;
        }

        /// <summary>
        /// Contact reader; same pattern as getJournalTable, but every collected document is passed
        /// to addContactTableData without a Form check.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void getContactTable(NotesSession _lotusNotesServerSession)
        {
            int NoOfRecords = 0;
            // Called outside the try block, so an exception from createContactTable is not caught
            // here and reaches the caller.
            createContactTable();
            try
            {
                int FolderTypeIndex = 0;
                string FolderNameString = "Contacts";
                string MapiFolderType = FolderNameString;

                // Tries "($People)" first, then "($Contacts)".
                _ContactsView = _serverDatabase.GetView("($People)");
                if (_ContactsView == null)
                {
                    _ContactsView = _serverDatabase.GetView("($Contacts)");
                }
                //Create Contact type folders
                createContactTypeFolders(FolderTypeIndex, FolderNameString, MapiFolderType);

                //Contacts View
                if (_ContactsView == null)
                    return;

                _ContactsDoc = _ContactsView.GetFirstDocument();
                if (_ContactsDoc == null)
                    return;
                int Count = 0;
                int i = 0;
                ArrayList Arr = null;

                if (_ContactsView.AllEntries.Count > 0)
                {

                    Count = _ContactsView.AllEntries.Count;
                    Arr = new ArrayList();
                    try
                    {
                        // Same bounded walk as the journal loop: at most AllEntries.Count IDs,
                        // ending early on a null next document.
                        while (i < Count)
                        {
                            Arr.Add(_ContactsDoc.NoteID);
                            NotesDocument _DummyDoc = _ContactsDoc;
                            _ContactsDoc = _ContactsView.GetNextDocument(_ContactsDoc);

                            if (_ContactsDoc == null)
                                break;
                            Marshal.ReleaseComObject(_DummyDoc);
                            i++;
                        }

                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.Error("[Contacts While Loop] ::" + ex.Message);
                        m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                    }

                    // Releases the handle left over from the walk before the documents are
                    // reopened by ID.
                    if (_ContactsDoc != null)
                        Marshal.ReleaseComObject(_ContactsDoc);
                    _ContactsDoc = null;
                    for (int j = 0; j < Arr.Count; j++)
                    {

                        try
                        {
                            _ContactsDoc = _serverDatabase.GetDocumentByID(Arr[j].ToString());
                            // Any document in the view is processed, whatever its form.
                            addContactTableData(_ContactsDoc);
                            NoOfRecords++;
                            if (_ContactsDoc != null)
                                Marshal.ReleaseComObject(_ContactsDoc);
                            _ContactsDoc = null;
                        }
                        catch (Exception ex)
                        {
                            m_objLogFile.Error("[Contacts For Loop] ::" + ex.Message);
                            m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                            if (_ContactsDoc != null)
                                Marshal.ReleaseComObject(_ContactsDoc);
                            _ContactsDoc = null;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Writes the NSF name first so this failure can be traced to its source file in
                // the log.
                m_objLogFile.Error("-------------" + m_strNSFName + "---------------");
                m_objLogFile.Error("NsfToExchangeConversion class -> getContactTable() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }

            if (_ContactsDoc != null)
                Marshal.ReleaseComObject(_ContactsDoc);
            _ContactsDoc = null;
            if (_ContactsView != null)
                Marshal.ReleaseComObject(_ContactsView);
            _ContactsView = null;
        }

        /// <summary>
        /// Appends one placeholder row to ContactTable with only a few positions set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddBlankContactTable()
        {
            DataRowCollection DataRows = ContactTable.Rows;
            // Add fills columns by position, so every index used here must line up with
            // ContactTable's column order. Entries that are not set stay null.
            object[] RowValues = new object[167];
            RowValues[0] = 0;
            RowValues[1] = "Contact";
            RowValues[7] = System.DateTime.MinValue;
            RowValues[10] = System.DateTime.MinValue;
            // The last slot, index 166, holds the string "True" rather than a boolean.
            RowValues[166] = "True";
            DataRows.Add(RowValues);
        }
    }
}
