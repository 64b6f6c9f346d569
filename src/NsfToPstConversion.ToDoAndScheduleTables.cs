using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
//For export Attachment.
using Domino;

//For Create Outlook Item i.e .Task, .Appointment.
using Redemption;
using System.Windows.Forms;
using System.Configuration;
using PrinoVex.PDFView;
using PrinoVex.MailMigration.FormatParse;
using PrinoVex.MailMigration.Shared;

namespace PrinoVex.MailMigration
{
    internal partial class NsfToPstConversion
    {
        #region Table Functions
        /// <summary>
        /// Replaces ContactTable with a new, empty table and defines its columns; no rows are added
        /// here. Only Parent_Id (int), Folder_Name (string), Anniversary and Birthday (DateTime)
        /// get explicit types, and every other column defaults to string. Any exception is logged
        /// and swallowed, so a failure partway through leaves ContactTable with only the columns
        /// added before the failing call.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void createContactTable()
        {
            try
            {
                // A fresh table is built on each call, so any rows held by the previous
                // ContactTable are dropped rather than appended to.
                ContactTable = new DataTable();
                // Column order here is the positional order that a Rows.Add(params object[]) call
                // would have to follow, so inserting a column shifts every later position.
                ContactTable.Columns.Add("Parent_Id", typeof(int));
                ContactTable.Columns.Add("Folder_Name", typeof(string));
                ContactTable.Columns.Add("ADMD");
                ContactTable.Columns.Add("AltFullName");
                ContactTable.Columns.Add("AltFullNameLanguage");
                ContactTable.Columns.Add("AltFullNameLanguageDisplay_1");
                ContactTable.Columns.Add("AltFullNameSort");
                // Typed DateTime, so a value stored here must be a DateTime or a string that
                // DataTable can convert; anything else throws when the row is set.
                ContactTable.Columns.Add("Anniversary", typeof(System.DateTime));
                ContactTable.Columns.Add("AreaCodeFromLoc");
                ContactTable.Columns.Add("Assistant");
                ContactTable.Columns.Add("Birthday", typeof(System.DateTime));
                ContactTable.Columns.Add("Blogsite");
                ContactTable.Columns.Add("Briefcase");
                ContactTable.Columns.Add("BusinessAddress");
                ContactTable.Columns.Add("C");
                ContactTable.Columns.Add("Categories");
                ContactTable.Columns.Add("CellPhoneNumber");
                ContactTable.Columns.Add("Certificate");
                ContactTable.Columns.Add("Children");
                ContactTable.Columns.Add("City");
                ContactTable.Columns.Add("Comment");
                ContactTable.Columns.Add("CompanyName");
                ContactTable.Columns.Add("Country");
                ContactTable.Columns.Add("Department");
                ContactTable.Columns.Add("DocumentAccess");
                ContactTable.Columns.Add("dspAltName");
                ContactTable.Columns.Add("dspAnniversary");
                ContactTable.Columns.Add("dspAssistant");
                ContactTable.Columns.Add("dspBirthday");
                ContactTable.Columns.Add("dspBlogsite");
                ContactTable.Columns.Add("dspCategories");
                ContactTable.Columns.Add("dspCertificate");
                ContactTable.Columns.Add("dspChildren");
                ContactTable.Columns.Add("dspCompany");
                ContactTable.Columns.Add("dspCustom1");
                ContactTable.Columns.Add("dspCustom2");
                ContactTable.Columns.Add("dspCustom3");
                ContactTable.Columns.Add("dspDefaultPhone10");
                ContactTable.Columns.Add("dspDefaultPhone2");
                ContactTable.Columns.Add("dspDefaultPhone3");
                ContactTable.Columns.Add("dspDefaultPhone4");
                ContactTable.Columns.Add("dspDefaultPhone5");
                ContactTable.Columns.Add("dspDefaultPhone6");
                ContactTable.Columns.Add("dspDefaultPhone7");
                ContactTable.Columns.Add("dspDefaultPhone8");
                ContactTable.Columns.Add("dspDefaultPhone9");
                ContactTable.Columns.Add("dspDepartment");
                ContactTable.Columns.Add("dspEmail1");
                ContactTable.Columns.Add("dspEmail2");
                ContactTable.Columns.Add("dspEmail3");
                ContactTable.Columns.Add("dspEmail4");
                ContactTable.Columns.Add("dspEmail5");
                ContactTable.Columns.Add("dspFullName");
                ContactTable.Columns.Add("dspFullNameAdv");
                ContactTable.Columns.Add("DisplyJobTitle");
                ContactTable.Columns.Add("dspLocation");
                ContactTable.Columns.Add("dspMailDomain");
                ContactTable.Columns.Add("dspManager");
                ContactTable.Columns.Add("dspNameDisplayPref");
                ContactTable.Columns.Add("dspOfficePhone");
                ContactTable.Columns.Add("dspPublicKey");
                ContactTable.Columns.Add("dspSametimeLogin");
                ContactTable.Columns.Add("dspShortName");
                ContactTable.Columns.Add("dspSpouse");
                ContactTable.Columns.Add("dspUserCert");
                ContactTable.Columns.Add("dspWebSite");
                ContactTable.Columns.Add("dspX509");
                ContactTable.Columns.Add("email_1");
                ContactTable.Columns.Add("email_5");
                ContactTable.Columns.Add("FirstName");
                ContactTable.Columns.Add("Form");
                ContactTable.Columns.Add("FullName");
                ContactTable.Columns.Add("FullNameInput");
                ContactTable.Columns.Add("HomeAddress");
                ContactTable.Columns.Add("HomeFaxPhoneNumber");
                ContactTable.Columns.Add("InternetAddress");
                ContactTable.Columns.Add("InternetAddress1");
                ContactTable.Columns.Add("JobTitle");
                ContactTable.Columns.Add("LastName");
                ContactTable.Columns.Add("Location");
                ContactTable.Columns.Add("Logo");
                ContactTable.Columns.Add("MailAddress");
                ContactTable.Columns.Add("MailDomain");
                ContactTable.Columns.Add("MailSystem");
                ContactTable.Columns.Add("Manager");
                ContactTable.Columns.Add("MiddleInitial");
                ContactTable.Columns.Add("miscPhone1");
                ContactTable.Columns.Add("miscPhone2");
                ContactTable.Columns.Add("miscPhone3");
                ContactTable.Columns.Add("NameDisplayPref");
                ContactTable.Columns.Add("NameHelperInput");
                ContactTable.Columns.Add("O");
                ContactTable.Columns.Add("OfficeCity");
                ContactTable.Columns.Add("OfficeCountry");
                ContactTable.Columns.Add("OfficeFAXPhoneNumber");
                ContactTable.Columns.Add("OfficePhoneNumber");
                ContactTable.Columns.Add("OfficeState");
                ContactTable.Columns.Add("OfficeStreetAddress");
                ContactTable.Columns.Add("OfficeZip");
                ContactTable.Columns.Add("OtherCity");
                ContactTable.Columns.Add("OtherCountry");
                ContactTable.Columns.Add("OtherState");
                ContactTable.Columns.Add("OtherStreetAddress");
                ContactTable.Columns.Add("OtherZip");
                ContactTable.Columns.Add("PersPager");
                ContactTable.Columns.Add("PhoneNumber");
                ContactTable.Columns.Add("PhoneNumber_10");
                ContactTable.Columns.Add("PhoneNumber_6");
                ContactTable.Columns.Add("PhoneNumber_8");
                ContactTable.Columns.Add("PhoneNumber_9");
                ContactTable.Columns.Add("Photo");
                ContactTable.Columns.Add("PhotoURL");
                ContactTable.Columns.Add("primaryAddress");
                ContactTable.Columns.Add("primaryPhoneNumber");
                ContactTable.Columns.Add("PrimaryPick");
                ContactTable.Columns.Add("PRMD");
                ContactTable.Columns.Add("PublicKey");
                ContactTable.Columns.Add("SametimeLogin");
                ContactTable.Columns.Add("SavedUpdate");
                ContactTable.Columns.Add("setField");
                ContactTable.Columns.Add("ShimmerFields");
                ContactTable.Columns.Add("ShortName");
                ContactTable.Columns.Add("Spouse");
                ContactTable.Columns.Add("State");
                ContactTable.Columns.Add("StreetAddress");
                ContactTable.Columns.Add("Suffix");
                ContactTable.Columns.Add("Title");
                ContactTable.Columns.Add("Type");
                ContactTable.Columns.Add("UnmappedData");
                ContactTable.Columns.Add("userCertificateDisplay");
                ContactTable.Columns.Add("Website");
                ContactTable.Columns.Add("X121");
                ContactTable.Columns.Add("X509Issuers");
                ContactTable.Columns.Add("Zip");
                ContactTable.Columns.Add("phone_1");
                ContactTable.Columns.Add("phone_2");
                ContactTable.Columns.Add("phone_3");
                ContactTable.Columns.Add("phone_4");
                ContactTable.Columns.Add("phone_5");
                ContactTable.Columns.Add("phone_6a");
                ContactTable.Columns.Add("phone_7");
                ContactTable.Columns.Add("phone_8");
                ContactTable.Columns.Add("phone_9");
                ContactTable.Columns.Add("phone_10");
                ContactTable.Columns.Add("Empty");
                ContactTable.Columns.Add("OfficePhoneNumber2");
                ContactTable.Columns.Add("HomePhoneNumber2");
                ContactTable.Columns.Add("dspPager");
                ContactTable.Columns.Add("ContactImage");

                ContactTable.Columns.Add("dspFax");
                ContactTable.Columns.Add("dspPhone");
                ContactTable.Columns.Add("dspCellPhone");
                ContactTable.Columns.Add("MiscLabel1");
                ContactTable.Columns.Add("MiscLabel2");
                ContactTable.Columns.Add("MiscLabel3");

                // Column names must stay unique within the table; adding a name that already
                // exists throws DuplicateNameException, which the catch below turns into a log
                // entry and an incomplete schema.
                ContactTable.Columns.Add("AttachmentString");
                ContactTable.Columns.Add("PhoneticName");
            }
            catch (Exception oException)
            {
                // Logs the failure and returns normally, so callers get no signal that the schema
                // is incomplete.
                m_objLogFile.Error("NsfToPstConversion class -> createContactTable() :  On " + oException.StackTrace + oException.Message);
            }
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void getToDoTable(string attachmentPath)
        {
            int i = 0;
            // Counts documents examined in pass one, whether or not the date filter keeps them, so
            // in the trial build the 16-document cap can leave fewer than 16 IDs when some are
            // filtered out.
            int SkipForTrail = 0;
            string sToDo = "ToDo";
            try
            {
                createToDoTable();

                int folderCount = 0;
                sToDo = "ToDo";
                sToDo = ConfigurationManager.AppSettings["Tasks"];
                if (sToDo == "" || sToDo == null)
                    sToDo = "ToDo";

                string folderName = sToDo;

                // The task folders are created on the next line even if this view turns out to be
                // null, so the destination folders exist even when there is nothing to export.
                _ToDoView = _serverDatabase.GetView("($ToDo)");

                //Creating Main Folder
                createTaskTypeFolders(folderCount, sToDo, folderName);

                if (_ToDoView == null)
                {
                    return;
                }
                // Holds the view cursor for pass one; this document is released once the next one
                // has been fetched.
                _DocToDo = _ToDoView.GetFirstDocument();

                int ToDoCount = 0;
                int i1 = 0;
                ArrayList docList = null;

                // Column 0 is the folder name and column 1 the total entry count of the view,
                // taken before any filtering. Column 2 is filled only after pass two, and the row
                // is added to FolderListDataTable only when the view has entries and pass two's
                // outer block completes.
                DataRow rw = FolderListDataTable.NewRow();
                rw[0] = folderName;
                rw[1] = _ToDoView.AllEntries.Count;

                // With zero entries, docList stays null and both passes are skipped, so no
                // FolderListDataTable row is written for this folder.
                if (_ToDoView.AllEntries.Count > 0)
                {
                    ToDoCount = _ToDoView.AllEntries.Count;
                    docList = new ArrayList();
                    try
                    {
                        while (i1 < ToDoCount)
                        {
                            // In the trial build the loop stops once SkipForTrail exceeds 15, that
                            // is after 16 documents have been examined (values 0 through 15 pass
                            // this check).
                            if (!PrinoVex.Gadgets.Util.IsFullVersion())
                            {
                                if (SkipForTrail > 15)
                                {
                                    break;
                                }
                            }

                            SkipForTrail++;
                            // When the to-do date filter is on, only documents whose StartDate
                            // falls in the configured range are kept; otherwise every document
                            // reached in the view is queued.
                            if (m_ExportFilter.ToDoDateFilter == true)
                            {
                                DateTime dtStartDate = DateTime.MinValue;
                                try
                                {
                                // GetItemValue returns the item as an array, and only its first
                                // element is read. A DBNull or empty value leaves dtStartDate at
                                // DateTime.MinValue. A value that is not a DateTime makes the cast
                                // throw, which the catch also turns into MinValue.
                                if (!((object[])_DocToDo.GetItemValue("StartDate"))[0].Equals(DBNull.Value))
                                {
                                    if (!string.IsNullOrEmpty(((object[])_DocToDo.GetItemValue("StartDate"))[0].ToString()))
                                        dtStartDate = (DateTime)((object[])_DocToDo.GetItemValue("StartDate"))[0];
                                    else if (((object[])_DocToDo.GetItemValue("StartDate"))[0].ToString() == null)
                                        dtStartDate = DateTime.MinValue;
                                    else
                                        dtStartDate = DateTime.MinValue;
                                }
                                }
                                catch (Exception exDate)
                                {
                                    dtStartDate = DateTime.MinValue;
                                    m_objLogFile.Error("[ToDo While Loop] StartDate ::" + exDate.Message);
                                }
                                // Both bounds are inclusive and compared by date only. For
                                // example, with From 2015-01-01 and To 2015-12-31, a StartDate of
                                // 2015-08-28 3:58 PM becomes 2015-08-28 and is kept. A missing
                                // StartDate (MinValue) is kept only when From's date is also
                                // MinValue's date.
                                if (dtStartDate.Date >= m_ExportFilter.ToDo_CreatedOn_From.Date && dtStartDate.Date <= m_ExportFilter.ToDo_CreatedOn_To.Date)
                                {
                                    docList.Add(_DocToDo.NoteID);
                                }
                            }
                            else
                            {
                                docList.Add(_DocToDo.NoteID);
                            }
                            // The current document is kept aside because GetNextDocument needs it
                            // as the position to advance from, so it can only be released after
                            // the next one is obtained.
                            NotesDocument doc_prev = _DocToDo;
                            _DocToDo = _ToDoView.GetNextDocument(_DocToDo);
                            if (_DocToDo == null)
                            {
                                break;
                            }
                            // Not reached on the last document, because the break above leaves
                            // doc_prev unreleased and _DocToDo null; i1 is also not incremented in
                            // that case.
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(doc_prev);
                            i1++;
                        }
                    }
                    catch (Exception oException)
                    {
                        m_objLogFile.Error("[ToDo While Loop] ::" + oException.Message);
                        m_objLogFile.Error("Stack Strace ::" + oException.StackTrace);
                    }
                    // After an exception in pass one, _DocToDo may still hold a document; it is
                    // released here so that pass two starts with an empty cursor.
                    if (_DocToDo != null)
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(_DocToDo);
                    }
                    _DocToDo = null;
                    try
                    {
                        // Pass two reopens documents by NoteID, so only one document is held at a
                        // time and the view cursor is no longer involved.
                        for (int x = 0; x < docList.Count; x++)
                        {
                            try
                            {
                                // The trial build processes docList entries 0 through 15 only,
                                // matching the 16-document cap of pass one.
                                if (!PrinoVex.Gadgets.Util.IsFullVersion())
                                {
                                    if (x > 15)
                                    {
                                        break;
                                    }
                                }

                                //Release the _DocToDo Start
                                _DocToDo = _serverDatabase.GetDocumentByID(docList[x].ToString());
                                // The PST size check runs before each item is added, using the
                                // same folder count, name and task folder type as the initial
                                // folder creation.
                                checkMergePSTFileSize(folderCount, sToDo, folderName, rdoDefaultFolders.olFolderTasks, false, 3);
                                addToDoTableData(_DocToDo, attachmentPath);
                                //Increment forlooop.
                                i++;
                                //Release the _DocToDo End
                                if (_DocToDo != null)
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(_DocToDo);
                                }
                                _DocToDo = null;
                            }
                            catch (Exception oException)
                            {
                                // A failure on one document is logged with its index in docList,
                                // and the loop moves on to the next ID; the document fetched for
                                // that index is released on a later iteration or in the cleanup at
                                // the end.
                                m_objLogFile.Error("View Name : ToDo ToDo Index -> " + x.ToString());
                                m_objLogFile.Error("NsfToPST Conversion -> getToDoTable[Inside ForLoop-GetToDoId]" + oException.Message);
                                m_objLogFile.Error("Stack Strace ::" + oException.StackTrace);
                            }
                        }
                        // Records how many items the destination folder holds after export, read
                        // from m_objDestFolder rather than counted here, so it can differ from the
                        // view count in column 1.
                        rw[2] = m_objDestFolder.Items.Count;
                        FolderListDataTable.Rows.Add(rw);
                    }
                    catch (Exception oException)
                    {
                        m_objLogFile.Error("[ToDo For Loop] ::" + oException.Message);
                        m_objLogFile.Error("Stack Strace ::" + oException.StackTrace);
                    }
                }
            }
            catch (Exception oException)
            {
                m_objLogFile.Error("NsfToPstConversion class -> GetToDoTable() : " + oException.Message);
                m_objLogFile.Error("Stack Strace :: " + oException.StackTrace);
            }
            // This cleanup runs after both the normal path and a logged exception, but not after
            // the early return when the view is null.
            if (_DocToDo != null)
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(_DocToDo);
            }
            _DocToDo = null;

            if (_ToDoView != null)
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(_ToDoView);
            }
            _ToDoView = null;
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AddBlankToDoTable(string FolderName)
        {
            // Values are matched to columns by position: the 60 values line up one-to-one with the
            // 60 columns defined in createToDoTable, so adding, removing or reordering a column
            // there needs the same change here. AppendStartTime has no type, so its
            // DateTime.MinValue is stored as text.
            ToDoTable.Rows.Add
                (
                   0,                 //Parent_Id         = 0  
                    FolderName,         //Folder_Name       = "Deleted Items",    
                    FolderName,         //Folder_Path       = "\Inbox",
                    "",                 //Alarms            = [Array],        
                    "",                 //AltChair          = "",        
                    DateTime.MinValue,  //AppendEndTime     = "[08/28/2015 12:00:00 AM]",        
                    DateTime.MinValue,  //AppendStartTime   = [08/28/2015 12:00:00 AM],        
                    "",                 //ApptUNID          = = "0DDB2ED2329433F2652579F4004A95CB",        
                    "",                 //BlindCopyTo       = "",        
                    "",                 //Body              = "",        
                    "",                 //bodyFormat        = [32],        
                    "",                 //Categories        = "",        
                    "",                 //Chair             = "",        
                    "",                 //ClientSupportsAltName = "IBM_LOTUS_NOTES",        
                    "",                 //CopyTo                = "",        
                    "",                 //DefaultMailSaveOptions= "",        
                    "",                 //dispDuplicateEntry    = "",        
                    "",                 //dispReadRepeatDateList= "",        
                    "",                 //dispRepeatAdjust      = "",        
                    "",                 //dispRepeatDateList    = [1_],        
                    "",                 //dispRepeatText        = "",        
                    "",                 //dspAlarmDays          = [1_],        
                    "",                 //dspGroupOwnership     = "",        
                    "",                 //dspGroupOwnership_1   = "",        
                    "",                 //DspHistory            = [Array],        
                    "",                 //dspOptions            = "",        
                    DateTime.MinValue,  //DueDate               = "[08/28/2015 12:00:00 AM]",        
                    "",                 //DueDate1              = [08/28/2015 12:00:00 AM],        
                    DateTime.MinValue,  //DueDateTime           = "[01/01/0001 12:00:00 AM]",        
                    "",                 //Encrypt               = "",        
                    DateTime.MinValue,  //EndDate               = "[08/28/2015 12:00:00 AM]",        
                    "",                 //EnterBlindCopyTo      = "",        
                    "",                 //EnterCopyTo           = "",        
                    "",                 //EnterSendTo           = "",        
                    "",                 //ExcludeFromView       = [],        
                    "",                 //form                  = "Task",        
                    "",                 //From                  = "",        
                    "",                 //Importance            = "1",        
                    "",                 //Importance_1          = "1",        
                    "",                 //InetBlindCopyTo       = "",        
                    "",                 //InetCopyTo            = "",        
                    "",                 //InetSendTo            = "",        
                    "",                 //LanguagePreference    = "en",        
                    "",                 //MailOptions           = "1",        
                    "",                 //NamePreference        = "",        
                    "",                 //SendTo                = "",        
                    0,                 //SequenceNum           = "0.000000",        
                    "",                 //Sign                  = "0",        
                    "",                 //SMTPKeepNotesItems    = "",        
                    DateTime.MinValue,  //StartDate             = "[08/28/2015 12:00:00 AM]",        
                    "",                 //StartDate1            = [08/28/2015 12:00:00 AM],        
                    DateTime.MinValue,  //STARTDATETIME         = "[01/01/0001 12:00:00 AM]",        
                    "",                 //Subject               = "",        
                    "",                 //TaskType              = [0],        
                    0,                 //_ViewIcon             = "0.000000",        
                    "True",           //Empty                 = "True",
                    "",                //Attachments           = [1992776629_listbgblueball.gif]},       
                    "",                //DisplayStatus         = "Not Started",       
                    DateTime.MinValue, //COMPLETEDDATETIME     = [08/28/2015 3:58:28 PM],       
                    0                  //DueState              = "0"  
                );
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void createToDoTable()
        {
            try
            {
                // Called at the start of getToDoTable, so each export run starts with no rows from
                // an earlier run.
                ToDoTable = new DataTable();
                ToDoTable.Columns.Add("Parent_Id", typeof(int));
                ToDoTable.Columns.Add("Folder_Name", typeof(string));
                ToDoTable.Columns.Add("Folder_Path", typeof(string));

                ToDoTable.Columns.Add("Alarms");
                ToDoTable.Columns.Add("AltChair");
                // Only some columns are typed: AppendEndTime, DueDate, DueDateTime, EndDate,
                // StartDate, STARTDATETIME and COMPLETEDDATETIME are DateTime. SequenceNum and
                // _ViewIcon are double, and Parent_Id and DueState are int. Untyped columns
                // default to string.
                ToDoTable.Columns.Add("AppendEndTime", typeof(System.DateTime));
                ToDoTable.Columns.Add("AppendStartTime");
                ToDoTable.Columns.Add("ApptUNID");
                ToDoTable.Columns.Add("BlindCopyTo");
                ToDoTable.Columns.Add("Body");
                ToDoTable.Columns.Add("bodyFormat");
                ToDoTable.Columns.Add("Categories");
                ToDoTable.Columns.Add("Chair");
                ToDoTable.Columns.Add("ClientSupportsAltName");
                ToDoTable.Columns.Add("CopyTo");
                ToDoTable.Columns.Add("DefaultMailSaveOptions");
                ToDoTable.Columns.Add("dispDuplicateEntry");
                ToDoTable.Columns.Add("dispReadRepeatDateList");
                ToDoTable.Columns.Add("dispRepeatAdjust");
                ToDoTable.Columns.Add("dispRepeatDateList");
                ToDoTable.Columns.Add("dispRepeatText");
                ToDoTable.Columns.Add("dspAlarmDays");
                ToDoTable.Columns.Add("dspGroupOwnership");
                ToDoTable.Columns.Add("dspGroupOwnership_1");
                ToDoTable.Columns.Add("DspHistory");
                ToDoTable.Columns.Add("dspOptions");
                ToDoTable.Columns.Add("DueDate", typeof(System.DateTime));
                ToDoTable.Columns.Add("DueDate1");
                ToDoTable.Columns.Add("DueDateTime", typeof(System.DateTime));
                ToDoTable.Columns.Add("Encrypt");
                ToDoTable.Columns.Add("EndDate", typeof(System.DateTime));
                ToDoTable.Columns.Add("EnterBlindCopyTo");
                ToDoTable.Columns.Add("EnterCopyTo");
                ToDoTable.Columns.Add("EnterSendTo");
                ToDoTable.Columns.Add("ExcludeFromView");
                ToDoTable.Columns.Add("form");
                ToDoTable.Columns.Add("From");
                ToDoTable.Columns.Add("Importance");
                ToDoTable.Columns.Add("Importance_1");
                ToDoTable.Columns.Add("InetBlindCopyTo");
                ToDoTable.Columns.Add("InetCopyTo");
                ToDoTable.Columns.Add("InetSendTo");
                ToDoTable.Columns.Add("LanguagePreference");
                ToDoTable.Columns.Add("MailOptions");
                ToDoTable.Columns.Add("NamePreference");
                ToDoTable.Columns.Add("SendTo");
                // Typed as double, so a row must supply a number here, as AddBlankToDoTable does
                // with 0.
                ToDoTable.Columns.Add("SequenceNum", typeof(double));
                ToDoTable.Columns.Add("Sign");
                ToDoTable.Columns.Add("SMTPKeepNotesItems");
                ToDoTable.Columns.Add("StartDate", typeof(System.DateTime));
                ToDoTable.Columns.Add("StartDate1");
                ToDoTable.Columns.Add("STARTDATETIME", typeof(System.DateTime));
                ToDoTable.Columns.Add("Subject");
                ToDoTable.Columns.Add("TaskType");
                ToDoTable.Columns.Add("_ViewIcon", typeof(double));
                ToDoTable.Columns.Add("Empty");
                ToDoTable.Columns.Add("Attachments");
                ToDoTable.Columns.Add("DisplayStatus");
                ToDoTable.Columns.Add("COMPLETEDDATETIME", typeof(System.DateTime));
                ToDoTable.Columns.Add("DueState", typeof(int));
            }
            catch (Exception oException)
            {
                m_objLogFile.Error("NsfToPstConversion class -> createToDoTable() :  On " + oException.StackTrace + oException.Message);
            }
        }
        #endregion Table Functions

        #region Calender
        /// <summary>
        /// Exports Notes calendar entries in the same two-pass way as getToDoTable. It walks the
        /// "Calendar" view collecting NoteIDs, filtered on STARTDATETIME when the calendar date
        /// filter is on, then reopens each ID and passes non-null documents to
        /// addScheduleCalenderData. It writes a FolderListDataTable row named "Calendar" whose two
        /// counts both come from m_iCalenderCnt. Unlike the to-do export, it creates no folders
        /// itself and has no per-document catch in pass two.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void getScheduleCalender()
        {
            try
            {
                // A null view ends the method at once, with no FolderListDataTable row and nothing
                // to release.
                _CalendarView = _serverDatabase.GetView("Calendar");

                int iCnt = 0, viewCnt = 0;
                if (_CalendarView == null)
                {
                    return;
                }

                // An empty view releases the view and returns without writing a
                // FolderListDataTable row, because the cleanup further down would otherwise be
                // skipped by this return.
                _DocCalendar = _CalendarView.GetFirstDocument();
                if (_DocCalendar == null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(_CalendarView);
                    _CalendarView = null;
                    return;
                }

                int CalendarCount = 0;
                int i1 = 0;
                ArrayList docList = null;

                // Column 1 and column 2 are filled only after pass two completes, so the row is
                // never added when pass two throws or when the view reports no entries.
                DataRow rw = FolderListDataTable.NewRow();
                rw[0] = "Calendar";

                if (_CalendarView.AllEntries.Count > 0)
                {
                    CalendarCount = _CalendarView.AllEntries.Count;
                    docList = new ArrayList();

                    try
                    {
                        while (i1 < CalendarCount)
                        {
                            // In the trial build pass one stops after viewCnt reaches 16 examined
                            // documents, counting those the date filter later rejects.
                            if (!PrinoVex.Gadgets.Util.IsFullVersion())
                            {
                                if (viewCnt > 15)
                                {
                                    break;
                                }
                            }
                            viewCnt++;
                            if (m_ExportFilter.CalendarDateFilter == true)
                            {
                                DateTime dtStartDate = DateTime.MinValue;
                                try
                                {
                                // Uses STARTDATETIME rather than the StartDate item used for
                                // to-dos. DBNull, empty or non-DateTime values end up as
                                // DateTime.MinValue, and conversion errors are logged.
                                if (!((object[])_DocCalendar.GetItemValue("STARTDATETIME"))[0].Equals(DBNull.Value))
                                {
                                    if (!string.IsNullOrEmpty(((object[])_DocCalendar.GetItemValue("STARTDATETIME"))[0].ToString()))
                                        dtStartDate = (DateTime)((object[])_DocCalendar.GetItemValue("STARTDATETIME"))[0];
                                    else
                                        dtStartDate = DateTime.MinValue;
                                }
                                }
                                catch (Exception exDate)
                                {
                                    dtStartDate = DateTime.MinValue;
                                    m_objLogFile.Error("[ScheduleCalender While Loop] STARTDATETIME ::" + exDate.Message);
                                }
                                // The range check is inclusive and date-only, against the calendar
                                // bounds in m_ExportFilter; an entry with no STARTDATETIME passes
                                // only if the From date equals MinValue's date.
                                if (dtStartDate.Date >= m_ExportFilter.Calendar_CreatedOn_From.Date && dtStartDate.Date <= m_ExportFilter.Calendar_CreatedOn_To.Date)
                                {
                                    docList.Add(_DocCalendar.NoteID);
                                }
                            }
                            else
                            {
                                docList.Add(_DocCalendar.NoteID);
                            }
                            // As in the to-do walk, the previous document is released only after
                            // GetNextDocument has used it, and the last one is left to the release
                            // just after the loop.
                            NotesDocument pre_doc = _DocCalendar;
                            _DocCalendar = _CalendarView.GetNextDocument(_DocCalendar);
                            if (_DocCalendar == null)
                            {
                                break;
                            }
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(pre_doc);
                            i1++;
                        }
                    }
                    catch (Exception oException)
                    {
                        m_objLogFile.Error("[ScheduleCalender While Loop] ::" + oException.Message);
                        m_objLogFile.Error("Stack Strace ::" + oException.StackTrace);
                    }

                    // Clears the pass-one cursor so pass two can reuse _DocCalendar for documents
                    // fetched by ID.
                    if (_DocCalendar != null)
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(_DocCalendar);
                    }
                    _DocCalendar = null;
                    try
                    {
                        // No try/catch wraps a single iteration, so an exception from one document
                        // ends pass two, skips the FolderListDataTable row, and leaves that
                        // document to the release after the catch.
                        for (int x = 0; x < docList.Count; x++)
                        {
                            if (!PrinoVex.Gadgets.Util.IsFullVersion())
                            {
                                if (x > 15)
                                {
                                    break;
                                }
                            }
                            //Release the _DocCalendar Start
                            _DocCalendar = _serverDatabase.GetDocumentByID(docList[x].ToString());
                            // A NoteID that no longer resolves to a document is skipped without
                            // counting it in iCnt.
                            if (_DocCalendar != null)
                            {
                                addScheduleCalenderData(_DocCalendar);
                                iCnt++;
                            }
                            //Release the _DocCalendar End
                            if (_DocCalendar != null)
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(_DocCalendar);
                            }
                            _DocCalendar = null;
                        }
                        // Both counts come from the m_iCalenderCnt field, which this method does
                        // not update; iCnt is not written to the row.
                        rw[1] = m_iCalenderCnt;
                        rw[2] = m_iCalenderCnt;
                        FolderListDataTable.Rows.Add(rw);
                    }
                    catch (Exception oException)
                    {
                        m_objLogFile.Error("[ScheduleCalender For Loop] ::" + oException.Message);
                        m_objLogFile.Error("Stack Strace ::" + oException.StackTrace);
                    }
                }
                // Releases any document left over from a failed pass two and then the view. This
                // cleanup sits inside the outer try, so an exception thrown earlier in the outer
                // block skips it.
                if (_DocCalendar != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(_DocCalendar);
                }
                _DocCalendar = null;

                if (_CalendarView != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(_CalendarView);
                }
                _CalendarView = null;

            }
            catch (Exception oException)
            {
                m_objLogFile.Error("NsfToPstConversion class -> getScheduleCalender() :  On " + oException.StackTrace + oException.Message);
            }
        }
        #endregion Calender
    }

}
