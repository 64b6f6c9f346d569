/*
 * Moves mail out of a Lotus Notes database into the destination mail store through Redemption,
 * working through the views ($Inbox), ($Sent), ($Drafts), ($Trash) and ($JunkMail) in that fixed
 * order. For each view it creates the destination folder with createMailTypeFolders, walks the
 * view once to collect NoteIDs (optionally filtered by a date range), then reopens each document
 * by ID and hands it to m_objNSFUtil.AddMailTableData, counting successes in m_iMailCnt and
 * reporting them through updateMailsStatus. For each converted folder, a row holding its name, the
 * view's entry count and the destination folder's item count goes into FolderListDataTable. View
 * and document COM handles live in shared fields and are released with Marshal.ReleaseComObject as
 * the walk moves on and again at the end. A separate helper adds a placeholder row for a folder to
 * MailTable.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Collections;
using System.Diagnostics;
using System.Data;
using System.Resources;
using PrinoVex.Gadgets;
using Redemption;
using PrinoVex.MailMigration;
using Domino;
using PrinoVexInternalLib;
using System.Configuration;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using NSFPropertyReader;
using log4net;



namespace PrinoVex.MailMigration
{
    partial class NsfToPstConversion
    {        

        #region MethodDefinition

        // Copies the mails of the Inbox, Sent, Drafts, Trash and Junk views into the destination folder and records the counts of every folder.
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void getMailTable(string attachmentPath)
        {
            // parentID is never changed, so every section creates its folder and runs its size
            // check with the same parent ID 0.
            int parentID = 0;
            string strLotusFolderName = null;
            string strExternalFolderName = null;
            // iCurrentID counts the documents visited in the current view walk and drives the
            // limit check when Util.IsFullVersion() returns false; the Inbox walk relies on this
            // initial 0, and every later section resets it to 0 before its own walk.
            int iCurrentID = 0;
            try
            {
                #region Inbox
                try
                {
                    // When GetView yields null the whole Inbox section is skipped, including
                    // folder creation and the FolderListDataTable row.
                    _InboxView = _serverDatabase.GetView("($Inbox)");
                    // The folder name comes from the appSettings key "Inbox"; a missing key gives
                    // null and an empty value gives "", and both fall back to the literal default.
                    // The same string serves as both the Lotus and the external folder name.
                    strLotusFolderName = System.Configuration.ConfigurationManager.AppSettings["Inbox"];
                    if (strLotusFolderName == "" || strLotusFolderName == null)
                        strLotusFolderName = "Inbox";
                    strExternalFolderName = strLotusFolderName;
                    if (_InboxView != null)
                    {
                        // The row is built here but only added after the conversion pass; if the
                        // view has no first document or AllEntries.Count is 0, the row is dropped
                        // even though the folder was already created.
                        DataRow drow = FolderListDataTable.NewRow();
                        drow[0] = strExternalFolderName;
                        // The folder is created before the view is checked for documents, so an
                        // empty Inbox view still yields an empty destination folder.
                        createMailTypeFolders(parentID, strLotusFolderName, strExternalFolderName);

                        // The first document serves as both the emptiness test and the starting
                        // point of the walk below.
                        _DocInbox = _InboxView.GetFirstDocument();
                        if (_DocInbox != null)
                        {
                            // m_strNsfFolderPath is a shared field passed to AddMailTableData as
                            // the source folder label; each section overwrites it before
                            // converting, so it must be set before that section's calls.
                            m_strNsfFolderPath = "Inbox";

                            #region For Loop
                            // iCnt counts steps of the walk, iTotalMailsFetched starts as the
                            // view's entry count and bounds it, and iNotNull counts ID lookups
                            // that came back null.
                            int iCnt = 0;
                            int iTotalMailsFetched = 0;
                            int iNotNull = 0;
                            ArrayList strArrayOfIds = null;
                            DateTime tempDate;
                            // Column 1 records the view's full entry count before any date filter
                            // or limit is applied, so it can exceed the column 2 count written
                            // after conversion.
                            drow[1] = _InboxView.AllEntries.Count;
                            if (_InboxView.AllEntries.Count > 0)
                            {
                                iTotalMailsFetched = _InboxView.AllEntries.Count;
                                strArrayOfIds = new ArrayList();
                                m_objLogFile.Debug("[Inbox] AllEntries Cnt : " + _InboxView.AllEntries.Count);
                                try
                                {
                                    // This first pass only records NoteIDs. It stops at whichever
                                    // comes first: iCnt reaching the entry count, GetNextDocument
                                    // returning null, or the limit check below.
                                    while (iCnt < iTotalMailsFetched)
                                    {
                                        // When Util.IsFullVersion() is false the check runs before
                                        // the increment: iCurrentID values 0 through 15 pass, and
                                        // at 16 the loop breaks, so at most 16 IDs are collected
                                        // per view.
                                        if (!Util.IsFullVersion())
                                        {
                                            if ((iCurrentID) > 15)
                                            {
                                                break;
                                            }
                                        }

                                        iCurrentID = iCurrentID + 1;                                
                                        // With the date filter on, tempDate starts at
                                        // DateTime.MinValue and keeps that value whenever the
                                        // document has no usable delivery date.
                                        if (m_ExportFilter.EmailDateFilter == true)
                                        {
                                            tempDate = DateTime.MinValue;
                                            // GetItemValue returns an array whose first element is
                                            // tested first for DBNull and then for an empty string
                                            // form, and only then cast to DateTime; a value of
                                            // another type makes the cast throw, which ends the
                                            // walk through the catch below.
                                            if (!((object[])_DocInbox.GetItemValue("DeliveredDate"))[0].Equals(System.DBNull.Value))
                                            {
                                                if (!String.IsNullOrEmpty(((object[])_DocInbox.GetItemValue("DeliveredDate"))[0].ToString()))
                                                {
                                                    tempDate = (DateTime)((object[])_DocInbox.GetItemValue("DeliveredDate"))[0];
                                                }
                                                else
                                                {
                                                    tempDate = DateTime.MinValue;
                                                }
                                            }
                                            // Both bounds are inclusive and compared by .Date
                                            // only, so the time of day is ignored: a mail
                                            // delivered late on the To day still passes. A
                                            // document left at MinValue passes only when the From
                                            // bound's date is DateTime.MinValue's date.
                                            if (tempDate.Date >= m_ExportFilter.Email_ReceivedOn_From.Date && tempDate.Date <= m_ExportFilter.Email_ReceivedOn_To.Date)
                                            {
                                                strArrayOfIds.Add(_DocInbox.NoteID);
                                            }
                                        }
                                        else
                                        {
                                            // Without the date filter every visited document's
                                            // NoteID is kept, up to the limit.
                                            strArrayOfIds.Add(_DocInbox.NoteID);
                                        }

                                        // GetNextDocument needs the current document as its
                                        // anchor, so the old handle is kept in _NotesDocTemp and
                                        // released only after the next one has been fetched.
                                        NotesDocument _NotesDocTemp = _DocInbox;
                                        _DocInbox = _InboxView.GetNextDocument(_DocInbox);
                                        // At the end of the view the loop breaks here, before the
                                        // release and before iCnt is incremented.
                                        if (_DocInbox == null)
                                            break;
                                        Marshal.ReleaseComObject(_NotesDocTemp);
                                        iCnt++;
                                    }
                                }
                                catch (Exception e)
                                {
                                    // An exception ends the walk but not the section: the IDs
                                    // gathered before the failure are still converted by the
                                    // second pass.
                                    m_objLogFile.Error("[Inbox While Loop] ::" + e.Message);
                                    m_objLogFile.Error("Stack Strace ::" + e.StackTrace);
                                }
                                m_objLogFile.Debug("[Inbox] strArrayOfIds Cnt : " + strArrayOfIds.Count);

                                // When the walk ended by count or by the limit, _DocInbox still
                                // holds the document it stopped on; releasing and nulling it here
                                // frees the field for the documents reopened by ID.
                                if (_DocInbox != null)
                                    Marshal.ReleaseComObject(_DocInbox);
                                _DocInbox = null;
                                try
                                {
                                    // The second pass reopens each collected ID directly from the
                                    // database, so conversion does not rely on the view's
                                    // navigation state.
                                    for (int i = 0; i < strArrayOfIds.Count; i++)
                                    {
                                        try
                                        {
                                            // The same limit applies to the index: i from 0 to 15
                                            // is processed and i = 16 stops, which matches the at
                                            // most 16 IDs the walk collects.
                                            if (!Util.IsFullVersion())
                                                if (i > 15)
                                                {
                                                    break;
                                                }
                                            // strArrayOfIds holds the NoteID values as objects;
                                            // ToString gives the string form that GetDocumentByID
                                            // is called with.
                                            _DocInbox = _serverDatabase.GetDocumentByID(strArrayOfIds[i].ToString());
                                            // The size check runs before every mail is added, with
                                            // the section's folder name passed for both name
                                            // arguments and rdoDefaultFolders.olFolderInbox as the
                                            // folder type.
                                            checkMergePSTFileSize(parentID, strLotusFolderName, strLotusFolderName, rdoDefaultFolders.olFolderInbox, false, 0);
                                            // AddMailTableData returns true for a mail it reports
                                            // as added; only then are m_iMailCnt incremented and
                                            // updateMailsStatus("1", m_strNSFName) called, and
                                            // false leaves both untouched.
                                            if (m_objNSFUtil.AddMailTableData(attachmentPath, _DocInbox, strLotusFolderName, strExternalFolderName, m_lotesNotesSession, null, m_strNSFName, m_objDestFolder, false, m_inlineImages, m_objCsvWriter, m_strNsfFolderPath, m_strEnableMigrationLog, m_inetHeader, m_notesReader))
                                            {
                                                m_iMailCnt++;
                                                updateMailsStatus("1", m_strNSFName);
                                            }
                                            iTotalMailsFetched++;
                                            if (_DocInbox == null)
                                                iNotNull++;
                                            // Each reopened document is released right after use,
                                            // so at most one reopened handle is held at a time.
                                            if (_DocInbox != null)
                                                Marshal.ReleaseComObject(_DocInbox);
                                            _DocInbox = null;
                                        }
                                        catch (Exception e)
                                        {
                                            // A failure on one document is logged with its index
                                            // in strArrayOfIds and the loop moves on to the next
                                            // ID.
                                            m_objLogFile.Error("View Name : Inbox Mail Index -> " + i);
                                            m_objLogFile.Error("NsfToPST Conversion -> getMailTable[Inside ForLoop-GetDocId]" + e.Message);
                                            m_objLogFile.Error("Stack Strace ::" + e.StackTrace);
                                        }
                                    }

                                    // Column 2 reads m_objDestFolder.Items.Count after the pass,
                                    // which is the number of items present in that folder at that
                                    // moment, not just those added here.
                                    drow[2] = m_objDestFolder.Items.Count;
                                    FolderListDataTable.Rows.Add(drow);
                                }
                                catch (Exception e)
                                {
                                    // When this catch runs, the Inbox row is never added to
                                    // FolderListDataTable.
                                    m_objLogFile.Error("[Inbox For Loop] ::" + e.Message);
                                    m_objLogFile.Error("Stack Strace ::" + e.StackTrace);
                                }
                            }
                            #endregion
                        }
                    }
                }
                catch (Exception e)
                {
                    // Each section has its own catch, so a failure in the Inbox section does not
                    // keep the later sections from running.
                    m_objLogFile.Error("[Get Inbox Folder] ::" + e.Message);
                    m_objLogFile.Error("Stack Strace       ::" + e.StackTrace);
                }

                #endregion

                #region Sent
                try
                {
                    // The Sent section runs only when m_ExportFilter.Email_SentItems is false;
                    // when it is true, no Sent folder is created, no row is added and no mail is
                    // converted.
                    if (m_ExportFilter.Email_SentItems == false)
                    {
                        _SentView = _serverDatabase.GetView("($Sent)");
                        // Uses the appSettings key "Sent Items", with the same null-or-empty
                        // fallback to the literal name.
                        strLotusFolderName = System.Configuration.ConfigurationManager.AppSettings["Sent Items"];
                        if (strLotusFolderName == "" || strLotusFolderName == null)
                            strLotusFolderName = "Sent Items";
                        strExternalFolderName = strLotusFolderName;
                        if (_SentView != null)
                        {
                            DataRow drow = FolderListDataTable.NewRow();
                            drow[0] = strExternalFolderName;
                            createMailTypeFolders(parentID, strLotusFolderName, strExternalFolderName);

                            _DocSent = _SentView.GetFirstDocument();
                            if (_DocSent != null)
                            {
                                // The label passed as the source path is the fixed "SendItems",
                                // which differs from the configured folder name.
                                m_strNsfFolderPath = "SendItems";

                                #region For Loop
                                int iCnt = 0;
                                int iTotalMailsFetched = 0;
                                int iNotNull = 0;
                                // Reset so the limit counts Sent documents from zero instead of
                                // continuing from the Inbox walk's count.
                                iCurrentID = 0;
                                ArrayList strArrayOfIds = null;
                                DateTime tempDate;
                                drow[1] = _SentView.AllEntries.Count;
                                if (_SentView.AllEntries.Count > 0)
                                {
                                    iTotalMailsFetched = _SentView.AllEntries.Count;
                                    strArrayOfIds = new ArrayList();
                                    try
                                    {
                                        while (iCnt < iTotalMailsFetched)
                                        {
                                            if (!Util.IsFullVersion())
                                            {
                                                if ((iCurrentID) > 15)
                                                {
                                                    break;
                                                }
                                            }

                                            iCurrentID = iCurrentID + 1;

                                            // Sent mail is dated by PostedDate first, checked for
                                            // DBNull and an empty string before the cast, like the
                                            // Inbox.
                                            if (m_ExportFilter.EmailDateFilter == true)
                                            {
                                                tempDate = DateTime.MinValue;
                                                if (!((object[])_DocSent.GetItemValue("PostedDate"))[0].Equals(System.DBNull.Value))
                                                {
                                                    if (!String.IsNullOrEmpty(((object[])_DocSent.GetItemValue("PostedDate"))[0].ToString()))
                                                    {
                                                        tempDate = (DateTime)((object[])_DocSent.GetItemValue("PostedDate"))[0];
                                                    }
                                                    else
                                                    {
                                                        tempDate = DateTime.MinValue;
                                                    }
                                                }
                                                // DeliveredDate is used only when PostedDate left
                                                // tempDate at MinValue, for example when PostedDate
                                                // is DBNull or empty but DeliveredDate holds a
                                                // value.
                                                if (tempDate == DateTime.MinValue)
                                                {
                                                    if (!((object[])_DocSent.GetItemValue("DeliveredDate"))[0].Equals(System.DBNull.Value))
                                                    {
                                                        if (!String.IsNullOrEmpty(((object[])_DocSent.GetItemValue("DeliveredDate"))[0].ToString()))
                                                        {
                                                            tempDate = (DateTime)((object[])_DocSent.GetItemValue("DeliveredDate"))[0];
                                                        }
                                                        else
                                                        {
                                                            tempDate = DateTime.MinValue;
                                                        }
                                                    }
                                                }
                                                // Same inclusive, date-only comparison as the Inbox,
                                                // applied to whichever of the two dates was found.
                                                if (tempDate.Date >= m_ExportFilter.Email_ReceivedOn_From.Date && tempDate.Date <= m_ExportFilter.Email_ReceivedOn_To.Date)
                                                {
                                                    strArrayOfIds.Add(_DocSent.NoteID);
                                                }
                                            }
                                            else
                                            {
                                                strArrayOfIds.Add(_DocSent.NoteID);
                                            }

                                            NotesDocument _NotesDocTemp = _DocSent;
                                            _DocSent = _SentView.GetNextDocument(_DocSent);
                                            if (_DocSent == null)
                                                break;
                                            Marshal.ReleaseComObject(_NotesDocTemp);
                                            // iCnt advances only after a successful fetch and
                                            // release, so the bound on the entry count counts
                                            // completed steps.
                                            iCnt++;
                                        }
                                    }
                                    catch (Exception e)
                                    {
                                        m_objLogFile.Error("[Sent While Loop] ::" + e.Message);
                                        m_objLogFile.Error("Stack Strace ::" + e.StackTrace);
                                    }

                                    // Releases the document the walk stopped on, if any, before
                                    // the fields are reused for the reopened documents.
                                    if (_DocSent != null)
                                        Marshal.ReleaseComObject(_DocSent);
                                    _DocSent = null;
                                    try
                                    {
                                        // Second pass over the collected IDs, limited to indexes 0
                                        // through 15 when Util.IsFullVersion() is false.
                                        for (int i = 0; i < strArrayOfIds.Count; i++)
                                        {
                                            try
                                            {
                                                if (!Util.IsFullVersion())
                                                    if (i > 15)
                                                    {
                                                        break;
                                                    }
                                                _DocSent = _serverDatabase.GetDocumentByID(strArrayOfIds[i].ToString());
                                                // Here a null lookup is counted and skipped, so
                                                // neither the size check nor AddMailTableData runs
                                                // for that ID.
                                                if (_DocSent == null)
                                                    iNotNull++;
                                                if (_DocSent != null)
                                                {
                                                    // The size check gets the same arguments pattern as
                                                    // in the Inbox section, including
                                                    // rdoDefaultFolders.olFolderInbox.
                                                    checkMergePSTFileSize(parentID, strLotusFolderName, strLotusFolderName, rdoDefaultFolders.olFolderInbox, false, 0);
                                                    if (m_objNSFUtil.AddMailTableData(attachmentPath, _DocSent, strLotusFolderName, strExternalFolderName, m_lotesNotesSession, null, m_strNSFName, m_objDestFolder, false, m_inlineImages, m_objCsvWriter, m_strNsfFolderPath, m_strEnableMigrationLog, m_inetHeader, m_notesReader))
                                                    {
                                                        m_iMailCnt++;
                                                        updateMailsStatus("1", m_strNSFName);
                                                    }
                                                }                                            
                                                iTotalMailsFetched++;
                                                if (_DocSent != null)
                                                    Marshal.ReleaseComObject(_DocSent);
                                                _DocSent = null;
                                            }
                                            catch (Exception e)
                                            {
                                                // Logs the failing index and continues, so one bad
                                                // Sent document does not stop the rest.
                                                m_objLogFile.Error("View Name : Sent Mail Index -> " + i);
                                                m_objLogFile.Error("NsfToPST Conversion -> getMailTable[Inside ForLoop-GetDocId]" + e.Message);
                                                m_objLogFile.Error("Stack Strace ::" + e.StackTrace);
                                            }
                                        }

                                        // Item count of m_objDestFolder after the Sent pass goes
                                        // into column 2 before the row is stored.
                                        drow[2] = m_objDestFolder.Items.Count;
                                        FolderListDataTable.Rows.Add(drow);
                                    }
                                    catch (Exception e)
                                    {
                                        m_objLogFile.Error("[Sent For Loop] ::" + e.Message);
                                        m_objLogFile.Error("Stack Strace ::" + e.StackTrace);
                                    }
                                }
                                #endregion
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // Failures of the Sent section stop here, and the Drafts section still runs.
                    m_objLogFile.Error("[Get Sent Folder] ::" + e.Message);
                    m_objLogFile.Error("Stack Strace ::" + e.StackTrace);
                }
                #endregion

                #region Drafts
                try
                {
                    // Drafts has no filter flag, so this section runs whenever the view exists.
                    _DraftsView = _serverDatabase.GetView("($Drafts)");
                    // Uses the appSettings key "Drafts", with the literal as fallback for a
                    // missing or empty value.
                    strLotusFolderName = System.Configuration.ConfigurationManager.AppSettings["Drafts"];
                    if (strLotusFolderName == "" || strLotusFolderName == null)
                        strLotusFolderName = "Drafts";
                    strExternalFolderName = strLotusFolderName;
                    if (_DraftsView != null)
                    {
                        DataRow drow = FolderListDataTable.NewRow();
                        drow[0] = strExternalFolderName;
                        createMailTypeFolders(parentID, strLotusFolderName, strExternalFolderName);

                        _DocDrafts = _DraftsView.GetFirstDocument();
                        if (_DocDrafts != null)
                        {
                            // Unlike the other sections, the label is the configured folder name
                            // itself, so changing the "Drafts" setting changes the label passed to
                            // AddMailTableData as well.
                            m_strNsfFolderPath = strLotusFolderName;

                            #region For Loop
                            int iCnt = 0;
                            int iTotalMailsFetched = 0;
                            // Reset so the limit counts Drafts documents from zero.
                            iCurrentID = 0;
                            ArrayList strArrayOfIds = null;
                            DateTime tempDate;
                            // Column 1 gets the Drafts view's full entry count, set before
                            // filtering.
                            drow[1] = _DraftsView.AllEntries.Count;

                            if (_DraftsView.AllEntries.Count > 0)
                            {
                                iTotalMailsFetched = _DraftsView.AllEntries.Count;
                                strArrayOfIds = new ArrayList();
                                try
                                {
                                    while (iCnt < iTotalMailsFetched)
                                    {
                                        if (!Util.IsFullVersion())
                                        {
                                            if ((iCurrentID) > 15)
                                            {
                                                break;
                                            }
                                        }

                                        iCurrentID = iCurrentID + 1;

                                        // The Drafts date filter uses DeliveredDate only, without
                                        // the PostedDate step of the Sent section.
                                        if (m_ExportFilter.EmailDateFilter == true)
                                        {
                                            tempDate = DateTime.MinValue;
                                            if (!((object[])_DocDrafts.GetItemValue("DeliveredDate"))[0].Equals(System.DBNull.Value))
                                            {
                                                if (!String.IsNullOrEmpty(((object[])_DocDrafts.GetItemValue("DeliveredDate"))[0].ToString()))
                                                {
                                                    tempDate = (DateTime)((object[])_DocDrafts.GetItemValue("DeliveredDate"))[0];
                                                }
                                                else
                                                {
                                                    tempDate = DateTime.MinValue;
                                                }
                                            }
                                            // Inclusive, date-only range check; a document without
                                            // a usable DeliveredDate passes only when the From
                                            // bound's date is MinValue's date.
                                            if (tempDate.Date >= m_ExportFilter.Email_ReceivedOn_From.Date && tempDate.Date <= m_ExportFilter.Email_ReceivedOn_To.Date)
                                            {
                                                strArrayOfIds.Add(_DocDrafts.NoteID);
                                            }
                                        }
                                        else 
                                        {
                                            strArrayOfIds.Add(_DocDrafts.NoteID);
                                        }
                                        // Keeps the current handle so it can be released only
                                        // after GetNextDocument has used it as the anchor.
                                        NotesDocument _NotesDocTemp = _DocDrafts;
                                        _DocDrafts = _DraftsView.GetNextDocument(_DocDrafts);
                                        if (_DocDrafts == null)
                                            break;
                                        Marshal.ReleaseComObject(_NotesDocTemp);
                                        iCnt++;
                                    }
                                }
                                catch (Exception e)
                                {
                                    // A walk failure keeps the IDs collected so far for
                                    // conversion.
                                    m_objLogFile.Error("[Drafts While Loop] ::" + e.Message);
                                    m_objLogFile.Error("Stack Strace ::" + e.StackTrace);
                                }

                                // Releases the document the walk stopped on before the second pass
                                // reuses _DocDrafts.
                                if (_DocDrafts != null)
                                    Marshal.ReleaseComObject(_DocDrafts);
                                _DocDrafts = null;
                                try
                                {
                                    // Reopens each collected Drafts ID and converts it, limited to
                                    // 16 entries when Util.IsFullVersion() is false.
                                    for (int i = 0; i < strArrayOfIds.Count; i++)
                                    {
                                        try
                                        {
                                            if (!Util.IsFullVersion())
                                                if (i > 15)
                                                {
                                                    break;
                                                }
                                            _DocDrafts = _serverDatabase.GetDocumentByID(strArrayOfIds[i].ToString());
                                            // A null lookup is skipped without a size check or a
                                            // conversion call.
                                            if (_DocDrafts != null)
                                            {
                                                checkMergePSTFileSize(parentID, strLotusFolderName, strLotusFolderName, rdoDefaultFolders.olFolderInbox, false, 0);
                                                // A true result counts the mail and reports status;
                                                // false changes no counter.
                                                if (m_objNSFUtil.AddMailTableData(attachmentPath, _DocDrafts, strLotusFolderName, strExternalFolderName, m_lotesNotesSession, null, m_strNSFName, m_objDestFolder, false, m_inlineImages, m_objCsvWriter, m_strNsfFolderPath, m_strEnableMigrationLog, m_inetHeader, m_notesReader))
                                                {
                                                    m_iMailCnt++;
                                                    updateMailsStatus("1", m_strNSFName);
                                                }
                                            }
                                            iTotalMailsFetched++;
                                            if (_DocDrafts != null)
                                                Marshal.ReleaseComObject(_DocDrafts);
                                            _DocDrafts = null;
                                        }
                                        catch (Exception e)
                                        {
                                            m_objLogFile.Error("View Name : Drafts Mail Index -> " + i);
                                            m_objLogFile.Error("NsfToPST Conversion -> getMailTable[Inside ForLoop-GetDocId]" + e.Message);
                                            m_objLogFile.Error("Stack Strace ::" + e.StackTrace);
                                        }
                                    }

                                    // Column 2 is taken from m_objDestFolder after the Drafts
                                    // pass.
                                    drow[2] = m_objDestFolder.Items.Count;
                                    FolderListDataTable.Rows.Add(drow);
                                }
                                catch (Exception e)
                                {
                                    m_objLogFile.Error("[Drafts For Loop] ::" + e.Message);
                                    m_objLogFile.Error("Stack Strace ::" + e.StackTrace);
                                }
                            }
                            #endregion
                        }
                    }
                }
                catch (Exception e)
                {
                    // Failures of the Drafts section are logged, and the Trash section still runs.
                    m_objLogFile.Error("[Get Draft Folder] ::" + e.Message);
                    m_objLogFile.Error("Stack Strace ::" + e.StackTrace);
                }
                #endregion

                #region Trash
                try
                {
                    // The Trash section runs only when m_ExportFilter.Email_DeletedItems is false;
                    // when it is true, the section is skipped entirely.
                    if (m_ExportFilter.Email_DeletedItems == false)
                    {
                        _TrashView = _serverDatabase.GetView("($Trash)");
                        // Uses the appSettings key "Deleted Items", while the label set below is
                        // the fixed "Trash".
                        strLotusFolderName = System.Configuration.ConfigurationManager.AppSettings["Deleted Items"];
                        if (strLotusFolderName == "" || strLotusFolderName == null)
                            strLotusFolderName = "Deleted Items";
                        strExternalFolderName = strLotusFolderName;
                        if (_TrashView != null)
                        {
                            DataRow drow = FolderListDataTable.NewRow();
                            drow[0] = strExternalFolderName;
                            createMailTypeFolders(parentID, strLotusFolderName, strExternalFolderName);

                            _DocTrash = _TrashView.GetFirstDocument();
                            if (_DocTrash != null)
                            {
                                m_strNsfFolderPath = "Trash";

                                #region For Loop
                                int iCnt = 0;
                                int iTotalMailsFetched = 0;
                                // Reset so the limit counts Trash documents from zero.
                                iCurrentID = 0;
                                ArrayList strArrayOfIds = null;
                                DateTime tempDate;
                                // Column 1 gets the Trash view's full entry count, before
                                // filtering.
                                drow[1] = _TrashView.AllEntries.Count;

                                if (_TrashView.AllEntries.Count > 0)
                                {
                                    iTotalMailsFetched = _TrashView.AllEntries.Count;
                                    strArrayOfIds = new ArrayList();
                                    try
                                    {
                                        while (iCnt < iTotalMailsFetched)
                                        {
                                            if (!Util.IsFullVersion())
                                            {
                                                if ((iCurrentID) > 15)
                                                {
                                                    break;
                                                }
                                            }

                                            iCurrentID = iCurrentID + 1;

                                            // The Trash date filter uses DeliveredDate only.
                                            if (m_ExportFilter.EmailDateFilter == true)
                                            {
                                                tempDate = DateTime.MinValue;
                                                if (!((object[])_DocTrash.GetItemValue("DeliveredDate"))[0].Equals(System.DBNull.Value))
                                                {
                                                    if (!String.IsNullOrEmpty(((object[])_DocTrash.GetItemValue("DeliveredDate"))[0].ToString()))
                                                    {
                                                        tempDate = (DateTime)((object[])_DocTrash.GetItemValue("DeliveredDate"))[0];
                                                    }
                                                    else
                                                    {
                                                        tempDate = DateTime.MinValue;
                                                    }
                                                }
                                                // Same inclusive, date-only range check as the other
                                                // views.
                                                if (tempDate.Date >= m_ExportFilter.Email_ReceivedOn_From.Date && tempDate.Date <= m_ExportFilter.Email_ReceivedOn_To.Date)
                                                {
                                                    strArrayOfIds.Add(_DocTrash.NoteID);
                                                }
                                            }
                                            else
                                            {
                                                strArrayOfIds.Add(_DocTrash.NoteID);
                                            }
                                            // The previous handle is released only after
                                            // GetNextDocument has returned its successor.
                                            NotesDocument _NotesDocTemp = _DocTrash;
                                            _DocTrash = _TrashView.GetNextDocument(_DocTrash);
                                            if (_DocTrash == null)
                                                break;
                                            Marshal.ReleaseComObject(_NotesDocTemp);
                                            iCnt++;
                                        }
                                    }
                                    catch (Exception e)
                                    {
                                        // A walk failure ends collection; the IDs already found
                                        // are still converted.
                                        m_objLogFile.Error("[Trash While Loop] ::" + e.Message);
                                        m_objLogFile.Error("Stack Strace ::" + e.StackTrace);
                                    }

                                    if (_DocTrash != null)
                                        Marshal.ReleaseComObject(_DocTrash);
                                    _DocTrash = null;
                                    try
                                    {
                                        // Reopens each collected Trash ID, limited to indexes 0
                                        // through 15 when Util.IsFullVersion() is false.
                                        for (int i = 0; i < strArrayOfIds.Count; i++)
                                        {
                                            try
                                            {
                                                if (!Util.IsFullVersion())
                                                    if (i > 15)
                                                    {
                                                        break;
                                                    }
                                                _DocTrash = _serverDatabase.GetDocumentByID(strArrayOfIds[i].ToString());
                                                // A null lookup is skipped without a size check or a
                                                // conversion call.
                                                if (_DocTrash != null)
                                                {
                                                    checkMergePSTFileSize(parentID, strLotusFolderName, strLotusFolderName, rdoDefaultFolders.olFolderInbox, false, 0);
                                                    // Only a true result increments m_iMailCnt and
                                                    // reports status.
                                                    if (m_objNSFUtil.AddMailTableData(attachmentPath, _DocTrash, strLotusFolderName, strExternalFolderName, m_lotesNotesSession, null, m_strNSFName, m_objDestFolder, false, m_inlineImages, m_objCsvWriter, m_strNsfFolderPath, m_strEnableMigrationLog, m_inetHeader, m_notesReader))
                                                    {
                                                        m_iMailCnt++;
                                                        updateMailsStatus("1", m_strNSFName);
                                                    }
                                                }
                                                iTotalMailsFetched++;
                                                if (_DocTrash != null)
                                                    Marshal.ReleaseComObject(_DocTrash);
                                                _DocTrash = null;
                                            }
                                            catch (Exception e)
                                            {
                                                // Logs the failing index and continues with the next
                                                // Trash ID.
                                                m_objLogFile.Error("View Name : Trash Mail Index -> " + i);
                                                m_objLogFile.Error("NsfToPST Conversion -> getMailTable[Inside ForLoop-GetDocId]" + e.Message);
                                                m_objLogFile.Error("Stack Strace ::" + e.StackTrace);
                                            }
                                        }

                                        // Column 2 is taken from m_objDestFolder after the Trash
                                        // pass.
                                        drow[2] = m_objDestFolder.Items.Count;
                                        FolderListDataTable.Rows.Add(drow);
                                    }
                                    catch (Exception e)
                                    {
                                        m_objLogFile.Error("[Trash For Loop] ::" + e.Message);
                                        m_objLogFile.Error("Stack Strace ::" + e.StackTrace);
                                    }
                                }
                                #endregion
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // Failures of the Trash section are logged, and the Junk section still runs.
                    m_objLogFile.Error("[Get Trash Folder] ::" + e.Message);
                    m_objLogFile.Error("Stack Strace ::" + e.StackTrace);
                }
                #endregion

                #region Junk
                try
                {
                    // Junk has no filter flag, so this section runs whenever the view exists.
                    _JunkMailsView = _serverDatabase.GetView("($JunkMail)");
                    strLotusFolderName = "Junk E-mail";
                    // The setting read here replaces the literal just assigned, and the literal
                    // comes back only through the null-or-empty fallback.
                    strLotusFolderName = System.Configuration.ConfigurationManager.AppSettings["Junk E-mail"];
                    if (strLotusFolderName == "" || strLotusFolderName == null)
                        strLotusFolderName = "Junk E-mail";
                    strExternalFolderName = strLotusFolderName;
                    if (_JunkMailsView != null)
                    {
                        DataRow drow = FolderListDataTable.NewRow();
                        drow[0] = strExternalFolderName;
                        createMailTypeFolders(parentID, strLotusFolderName, strExternalFolderName);

                        _DocJunk = _JunkMailsView.GetFirstDocument();
                        if (_DocJunk != null)
                        {
                            // The label passed as the source path is the fixed "Junk Mails".
                            m_strNsfFolderPath = "Junk Mails";

                            #region For Loop
                            int iCnt = 0;
                            int iTotalMailsFetched = 0;
                            // Reset so the limit counts Junk documents from zero.
                            iCurrentID = 0;
                            ArrayList strArrayOfIds = null;
                            DateTime tempDate;
                            // Column 1 gets the Junk view's full entry count, before filtering.
                            drow[1] = _JunkMailsView.AllEntries.Count;

                            if (_JunkMailsView.AllEntries.Count > 0)
                            {
                                iTotalMailsFetched = _JunkMailsView.AllEntries.Count;
                                strArrayOfIds = new ArrayList();                        
                                try
                                {
                                    while (iCnt < iTotalMailsFetched)
                                    {
                                        if (!Util.IsFullVersion())
                                        {
                                            if ((iCurrentID) > 15)
                                            {
                                                break;
                                            }
                                        }

                                        iCurrentID = iCurrentID + 1;

                                        // The Junk date filter uses DeliveredDate only, with the
                                        // same DBNull and empty-string checks before the cast.
                                        if (m_ExportFilter.EmailDateFilter == true)
                                        {
                                            tempDate = DateTime.MinValue;
                                            if (!((object[])_DocJunk.GetItemValue("DeliveredDate"))[0].Equals(System.DBNull.Value))
                                            {
                                                if (!String.IsNullOrEmpty(((object[])_DocJunk.GetItemValue("DeliveredDate"))[0].ToString()))
                                                {
                                                    tempDate = (DateTime)((object[])_DocJunk.GetItemValue("DeliveredDate"))[0];
                                                }
                                                else
                                                {
                                                    tempDate = DateTime.MinValue;
                                                }
                                            }
                                            // Inclusive, date-only range check on the delivery
                                            // date.
                                            if (tempDate.Date >= m_ExportFilter.Email_ReceivedOn_From.Date && tempDate.Date <= m_ExportFilter.Email_ReceivedOn_To.Date)
                                            {
                                                strArrayOfIds.Add(_DocJunk.NoteID);
                                            }
                                        }
                                        else
                                        {
                                            strArrayOfIds.Add(_DocJunk.NoteID);
                                        }

                                        // Holds the current handle until GetNextDocument has used
                                        // it, then releases it.
                                        NotesDocument _NotesDocTemp = _DocJunk;
                                        _DocJunk = _JunkMailsView.GetNextDocument(_DocJunk);
                                        if (_DocJunk == null)
                                            break;
                                        Marshal.ReleaseComObject(_NotesDocTemp);
                                        iCnt++;
                                    }
                                }
                                catch (Exception e)
                                {
                                    // A walk failure ends collection; the IDs already found are
                                    // still converted.
                                    m_objLogFile.Error("[Junk While Loop] ::" + e.Message);
                                    m_objLogFile.Error("Stack Strace ::" + e.StackTrace);
                                }

                                // Releases the document the walk stopped on before the second pass
                                // reuses _DocJunk.
                                if (_DocJunk != null)
                                    Marshal.ReleaseComObject(_DocJunk);
                                _DocJunk = null;
                                try
                                {
                                    // Reopens each collected Junk ID, limited to 16 entries when
                                    // Util.IsFullVersion() is false.
                                    for (int i = 0; i < strArrayOfIds.Count; i++)
                                    {
                                        try
                                        {
                                            if (!Util.IsFullVersion())
                                                if (i > 15)
                                                {
                                                    break;
                                                }
                                            _DocJunk = _serverDatabase.GetDocumentByID(strArrayOfIds[i].ToString());
                                            // A null lookup is skipped without a size check or a
                                            // conversion call.
                                            if (_DocJunk != null)
                                            {
                                                checkMergePSTFileSize(parentID, strLotusFolderName, strLotusFolderName, rdoDefaultFolders.olFolderInbox, false, 0);
                                                // Only a true result counts the mail and reports
                                                // status.
                                                if (m_objNSFUtil.AddMailTableData(attachmentPath, _DocJunk, strLotusFolderName, strExternalFolderName, m_lotesNotesSession, null, m_strNSFName, m_objDestFolder, false, m_inlineImages, m_objCsvWriter, m_strNsfFolderPath, m_strEnableMigrationLog, m_inetHeader, m_notesReader))
                                                {
                                                    m_iMailCnt++;
                                                    updateMailsStatus("1", m_strNSFName);
                                                }
                                            }
                                            iTotalMailsFetched++;
                                            if (_DocJunk != null)
                                                Marshal.ReleaseComObject(_DocJunk);
                                            _DocJunk = null;
                                        }
                                        catch (Exception e)
                                        {
                                            // Logs the failing index and continues with the next
                                            // Junk ID.
                                            m_objLogFile.Error("View Name : JunkMails Mail Index -> " + i);
                                            m_objLogFile.Error("NsfToPST Conversion -> getMailTable[Inside ForLoop-GetDocId]" + e.Message);
                                            m_objLogFile.Error("Stack Strace ::" + e.StackTrace);
                                        }
                                    }

                                    drow[2] = m_objDestFolder.Items.Count;
                                    // Column 2 is the item count of m_objDestFolder after the Junk
                                    // pass.
                                    FolderListDataTable.Rows.Add(drow);
                                }
                                catch (Exception e)
                                {
                                    m_objLogFile.Error("[Junk For Loop] ::" + e.Message);
                                    m_objLogFile.Error("Stack Strace ::" + e.StackTrace);
                                }
                            }
                            #endregion
                        }
                    }
                }
                catch (Exception e)
                {
                    // Failures of the Junk section are logged, and the cleanup below still runs.
                    m_objLogFile.Error("[Get Junk Folder] ::" + e.Message);
                    m_objLogFile.Error("Stack Strace ::" + e.StackTrace);
                }
                #endregion

                // Releases any document handles still held in the shared fields, for example after
                // an exception interrupted a second pass, then nulls them so no later code sees a
                // released handle.
                if (_DocInbox != null)
                    Marshal.ReleaseComObject(_DocInbox);
                if (_DocSent != null)
                    Marshal.ReleaseComObject(_DocSent);
                if (_DocDrafts != null)
                    Marshal.ReleaseComObject(_DocDrafts);
                if (_DocTrash != null)
                    Marshal.ReleaseComObject(_DocTrash);
                if (_DocJunk != null)
                    Marshal.ReleaseComObject(_DocJunk);
                _DocInbox = null;
                _DocSent = null;
                _DocDrafts = null;
                _DocTrash = null;
                _DocJunk = null;

                // Views are released only here, after all five sections, so each view handle stays
                // alive until the method ends.
                if (_InboxView != null)
                    Marshal.ReleaseComObject(_InboxView);
                if (_SentView != null)
                    Marshal.ReleaseComObject(_SentView);
                if (_DraftsView != null)
                    Marshal.ReleaseComObject(_DraftsView);
                if (_TrashView != null)
                    Marshal.ReleaseComObject(_TrashView);
                if (_JunkMailsView != null)
                    Marshal.ReleaseComObject(_JunkMailsView);
                _InboxView = null;
                _SentView = null;
                _DraftsView = null;
                _TrashView = null;
                _JunkMailsView = null;
            }
            catch (Exception e)
            {
                // Only failures outside the per-section catches, such as one during this cleanup,
                // reach this handler.
                m_objLogFile.Error("NsfToPstConversion class -> getMailTable() : " + e.Message);
                m_objLogFile.Error(" Stack Strace : " + e.StackTrace);
            }
        }
       
        /// <summary>
        /// Adds one row to MailTable for a folder, filling only the folder identity and fixed
        /// default values and leaving every other field null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void addIntoBlankMailTable(int parentID, string FolderName, string FolderPath)
        {
            // Rows.Add throws when given more values than MailTable has columns, so this array
            // length of 57 must match MailTable's schema.
            object[] rowValues = new object[57];
            rowValues[0] = parentID;
            rowValues[1] = FolderName;
            rowValues[2] = FolderPath;
            // Column 7 gets DateTime.MinValue as its placeholder date.
            rowValues[7] = DateTime.MinValue;
            // Column 30 gets the string "True", unlike the bool false values written to columns 41
            // through 52.
            rowValues[30] = "True";
            // Indexes 41 through 52 inclusive are 12 columns, all set to false.
            for (int i = 41; i <= 52; i++)
                rowValues[i] = false;
            // Columns 53 to 55 start at 0 and column 56 at false.
            rowValues[53] = 0;
            rowValues[54] = 0;
            rowValues[55] = 0;
            rowValues[56] = false;
            MailTable.Rows.Add(rowValues);
        }
        #endregion
    }
}
