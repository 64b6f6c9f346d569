/*
 * Builds the in-memory DataTables that hold contact, to-do and calendar items from a Notes
 * database, and fills the to-do and calendar data from Domino views. Each view loader opens a view
 * on the shared _serverDatabase field and makes two passes. The first pass walks the view and
 * collects note IDs, releasing each passed COM document as it goes. The second pass fetches each
 * document again by ID, hands it to a per-document routine and releases it. The view and document
 * handles are class fields that a loader sets to null when it finishes, so two loaders must not
 * run at the same time on one instance. The table builders and loaders log failures through
 * m_objLogFile rather than rethrowing them.
 */
namespace PrinoVex.MailMigration
{
    using Domino;
    using System;
    using System.Collections;
    using System.Data;
    using System.Runtime.InteropServices;

    internal partial class NsfToExchangeConversion
    {
        #region FUNCTIONs

        #region CONTACT TABLE

        /// <summary>
        /// Points ContactTable at a new, empty DataTable with 179 columns and adds no rows.
        /// Parent_Id is an int, Anniversary and Birthday are DateTime, and every other column is a
        /// string. Any code that adds rows by position depends on this order, so a new column
        /// belongs at the end unless those callers change too. NoInlining keeps this method in its
        /// own stack frame, so the stack trace logged on failure names it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void createContactTable()
        {
            try
            {
                // A new table is created on every call, so rows held by the previous ContactTable
                // are not carried over.
                ContactTable = new DataTable();
                ContactTable.Columns.Add("Parent_Id", typeof(int));
                ContactTable.Columns.Add("Folder_Name", typeof(string));
                ContactTable.Columns.Add("ADMD", typeof(string));
                ContactTable.Columns.Add("AltFullName", typeof(string));
                ContactTable.Columns.Add("AltFullNameLanguage", typeof(string));
                ContactTable.Columns.Add("AltFullNameLanguageDisplay_1", typeof(string));
                ContactTable.Columns.Add("AltFullNameSort", typeof(string));
                // Because this column is typed DateTime, a value stored here must be a DateTime,
                // something the DataTable can convert to one, or null.
                ContactTable.Columns.Add("Anniversary", typeof(DateTime));
                ContactTable.Columns.Add("AreaCodeFromLoc", typeof(string));
                ContactTable.Columns.Add("Assistant", typeof(string));
                ContactTable.Columns.Add("Birthday", typeof(DateTime));
                ContactTable.Columns.Add("Blogsite", typeof(string));
                ContactTable.Columns.Add("Briefcase", typeof(string));
                ContactTable.Columns.Add("BusinessAddress", typeof(string));
                ContactTable.Columns.Add("C", typeof(string));
                ContactTable.Columns.Add("Categories", typeof(string));
                ContactTable.Columns.Add("CellPhoneNumber", typeof(string));
                ContactTable.Columns.Add("Certificate", typeof(string));
                ContactTable.Columns.Add("Children", typeof(string));
                ContactTable.Columns.Add("City", typeof(string));
                ContactTable.Columns.Add("Comment", typeof(string));
                ContactTable.Columns.Add("CompanyName", typeof(string));
                ContactTable.Columns.Add("Country", typeof(string));
                ContactTable.Columns.Add("Custom1", typeof(string));
                ContactTable.Columns.Add("Custom2", typeof(string));
                ContactTable.Columns.Add("Custom3", typeof(string));
                ContactTable.Columns.Add("DDA1", typeof(string));
                ContactTable.Columns.Add("DDA2", typeof(string));
                ContactTable.Columns.Add("DDA3", typeof(string));
                ContactTable.Columns.Add("DDA4", typeof(string));
                ContactTable.Columns.Add("DefaultELabelList", typeof(string));
                ContactTable.Columns.Add("Department", typeof(string));
                ContactTable.Columns.Add("DocumentAccess", typeof(string));
                // The dsp-prefixed columns are separate string columns next to their base columns.
                // For example, dspBirthday holds text even though Birthday is DateTime.
                ContactTable.Columns.Add("dspAltName", typeof(string));
                ContactTable.Columns.Add("dspAnniversary", typeof(string));
                ContactTable.Columns.Add("dspAssistant", typeof(string));
                ContactTable.Columns.Add("dspBirthday", typeof(string));
                ContactTable.Columns.Add("dspBlogsite", typeof(string));
                ContactTable.Columns.Add("dspCategories", typeof(string));
                ContactTable.Columns.Add("dspCertificate", typeof(string));
                ContactTable.Columns.Add("dspChildren", typeof(string));
                ContactTable.Columns.Add("dspCompany", typeof(string));
                ContactTable.Columns.Add("dspCustom1", typeof(string));
                ContactTable.Columns.Add("dspCustom2", typeof(string));
                ContactTable.Columns.Add("dspCustom3", typeof(string));
                ContactTable.Columns.Add("dspDefaultPhone10", typeof(string));
                ContactTable.Columns.Add("dspDefaultPhone2", typeof(string));
                ContactTable.Columns.Add("dspDefaultPhone3", typeof(string));
                ContactTable.Columns.Add("dspDefaultPhone4", typeof(string));
                ContactTable.Columns.Add("dspDefaultPhone5", typeof(string));
                ContactTable.Columns.Add("dspDefaultPhone6", typeof(string));
                ContactTable.Columns.Add("dspDefaultPhone7", typeof(string));
                ContactTable.Columns.Add("dspDefaultPhone8", typeof(string));
                ContactTable.Columns.Add("dspDefaultPhone9", typeof(string));
                ContactTable.Columns.Add("dspDepartment", typeof(string));
                ContactTable.Columns.Add("dspEmail1", typeof(string));
                ContactTable.Columns.Add("dspEmail2", typeof(string));
                ContactTable.Columns.Add("dspEmail3", typeof(string));
                ContactTable.Columns.Add("dspEmail4", typeof(string));
                ContactTable.Columns.Add("dspEmail5", typeof(string));
                ContactTable.Columns.Add("dspFullName", typeof(string));
                ContactTable.Columns.Add("dspFullNameAdv", typeof(string));
                // This column is spelled DisplyJobTitle and does not use the dsp prefix, so code
                // that reads it by name must use this exact spelling.
                ContactTable.Columns.Add("DisplyJobTitle", typeof(string));
                ContactTable.Columns.Add("dspLocation", typeof(string));
                ContactTable.Columns.Add("dspMailDomain", typeof(string));
                ContactTable.Columns.Add("dspManager", typeof(string));
                ContactTable.Columns.Add("dspNameDisplayPref", typeof(string));
                ContactTable.Columns.Add("dspOfficePhone", typeof(string));
                ContactTable.Columns.Add("dspPublicKey", typeof(string));
                ContactTable.Columns.Add("dspSametimeLogin", typeof(string));
                ContactTable.Columns.Add("dspShortName", typeof(string));
                ContactTable.Columns.Add("dspSpouse", typeof(string));
                ContactTable.Columns.Add("dspUserCert", typeof(string));
                ContactTable.Columns.Add("dspWebSite", typeof(string));
                ContactTable.Columns.Add("dspX509", typeof(string));
                ContactTable.Columns.Add("ELabel1", typeof(string));
                ContactTable.Columns.Add("ELabel2", typeof(string));
                ContactTable.Columns.Add("ELabel3", typeof(string));
                ContactTable.Columns.Add("ELabel4", typeof(string));
                // Elabel5 differs in case from ELabel1 to ELabel4. DataTable name lookup falls
                // back to a case-insensitive match when only one column fits, so either casing
                // finds it.
                ContactTable.Columns.Add("Elabel5", typeof(string));
                ContactTable.Columns.Add("email_1", typeof(string));
                ContactTable.Columns.Add("email_5", typeof(string));
                ContactTable.Columns.Add("FirstName", typeof(string));
                ContactTable.Columns.Add("Form", typeof(string));
                ContactTable.Columns.Add("FullName", typeof(string));
                ContactTable.Columns.Add("FullNameInput", typeof(string));
                ContactTable.Columns.Add("HomeAddress", typeof(string));
                ContactTable.Columns.Add("HomeFaxPhoneNumber", typeof(string));
                ContactTable.Columns.Add("InternetAddress", typeof(string));
                ContactTable.Columns.Add("InternetAddress1", typeof(string));
                ContactTable.Columns.Add("JobTitle", typeof(string));
                ContactTable.Columns.Add("LastName", typeof(string));
                ContactTable.Columns.Add("Location", typeof(string));
                ContactTable.Columns.Add("Logo", typeof(string));
                ContactTable.Columns.Add("MailAddress", typeof(string));
                ContactTable.Columns.Add("MailDomain", typeof(string));
                ContactTable.Columns.Add("MailSystem", typeof(string));
                ContactTable.Columns.Add("Manager", typeof(string));
                ContactTable.Columns.Add("MiddleInitial", typeof(string));
                ContactTable.Columns.Add("miscPhone1", typeof(string));
                ContactTable.Columns.Add("miscPhone2", typeof(string));
                ContactTable.Columns.Add("miscPhone3", typeof(string));
                ContactTable.Columns.Add("MS_email_1", typeof(string));
                ContactTable.Columns.Add("MS_email_5", typeof(string));
                ContactTable.Columns.Add("MS_miscphone1", typeof(string));
                ContactTable.Columns.Add("MS_miscphone2", typeof(string));
                ContactTable.Columns.Add("MS_miscphone3", typeof(string));
                ContactTable.Columns.Add("NameDisplayPref", typeof(string));
                ContactTable.Columns.Add("NameHelperInput", typeof(string));
                ContactTable.Columns.Add("O", typeof(string));
                ContactTable.Columns.Add("OfficeCity", typeof(string));
                ContactTable.Columns.Add("OfficeCountry", typeof(string));
                ContactTable.Columns.Add("OfficeFAXPhoneNumber", typeof(string));
                ContactTable.Columns.Add("OfficePhoneNumber", typeof(string));
                ContactTable.Columns.Add("OfficeState", typeof(string));
                ContactTable.Columns.Add("OfficeStreetAddress", typeof(string));
                ContactTable.Columns.Add("OfficeZip", typeof(string));
                ContactTable.Columns.Add("OtherCity", typeof(string));
                ContactTable.Columns.Add("OtherCountry", typeof(string));
                ContactTable.Columns.Add("OtherState", typeof(string));
                ContactTable.Columns.Add("OtherStreetAddress", typeof(string));
                ContactTable.Columns.Add("OtherZip", typeof(string));
                ContactTable.Columns.Add("OU1", typeof(string));
                ContactTable.Columns.Add("OU2", typeof(string));
                ContactTable.Columns.Add("OU3", typeof(string));
                ContactTable.Columns.Add("OU4", typeof(string));
                ContactTable.Columns.Add("PersPager", typeof(string));
                ContactTable.Columns.Add("PhoneNumber", typeof(string));
                ContactTable.Columns.Add("PhoneNumber_10", typeof(string));
                ContactTable.Columns.Add("PhoneNumber_6", typeof(string));
                ContactTable.Columns.Add("PhoneNumber_8", typeof(string));
                ContactTable.Columns.Add("PhoneNumber_9", typeof(string));
                ContactTable.Columns.Add("Photo", typeof(string));
                ContactTable.Columns.Add("PhotoURL", typeof(string));
                ContactTable.Columns.Add("primaryAddress", typeof(string));
                ContactTable.Columns.Add("primaryPhoneNumber", typeof(string));
                ContactTable.Columns.Add("PrimaryPick", typeof(string));
                ContactTable.Columns.Add("PRMD", typeof(string));
                ContactTable.Columns.Add("PublicKey", typeof(string));
                ContactTable.Columns.Add("SametimeLogin", typeof(string));
                ContactTable.Columns.Add("SavedUpdate", typeof(string));
                ContactTable.Columns.Add("setField", typeof(string));
                ContactTable.Columns.Add("ShimmerFields", typeof(string));
                ContactTable.Columns.Add("ShortName", typeof(string));
                ContactTable.Columns.Add("Spouse", typeof(string));
                ContactTable.Columns.Add("State", typeof(string));
                ContactTable.Columns.Add("StreetAddress", typeof(string));
                ContactTable.Columns.Add("Suffix", typeof(string));
                ContactTable.Columns.Add("Title", typeof(string));
                ContactTable.Columns.Add("Type", typeof(string));
                ContactTable.Columns.Add("UnmappedData", typeof(string));
                ContactTable.Columns.Add("userCertificateDisplay", typeof(string));
                ContactTable.Columns.Add("Website", typeof(string));
                ContactTable.Columns.Add("X121", typeof(string));
                ContactTable.Columns.Add("X509Issuers", typeof(string));
                ContactTable.Columns.Add("Zip", typeof(string));
                ContactTable.Columns.Add("phone_1", typeof(string));
                ContactTable.Columns.Add("phone_2", typeof(string));
                ContactTable.Columns.Add("phone_3", typeof(string));
                ContactTable.Columns.Add("phone_4", typeof(string));
                ContactTable.Columns.Add("phone_5", typeof(string));
                ContactTable.Columns.Add("phone_6a", typeof(string));
                ContactTable.Columns.Add("phone_7", typeof(string));
                ContactTable.Columns.Add("phone_8", typeof(string));
                ContactTable.Columns.Add("phone_9", typeof(string));
                ContactTable.Columns.Add("phone_10", typeof(string));
                // This is an ordinary string column whose name is literally Empty.
                ContactTable.Columns.Add("Empty", typeof(string));
                ContactTable.Columns.Add("OfficePhoneNumber2", typeof(string));
                ContactTable.Columns.Add("HomePhoneNumber2", typeof(string));
                ContactTable.Columns.Add("dspPager", typeof(string));
                ContactTable.Columns.Add("ContactImage", typeof(string));
                ContactTable.Columns.Add("dspFax", typeof(string));
                ContactTable.Columns.Add("dspPhone", typeof(string));
                ContactTable.Columns.Add("dspCellPhone", typeof(string));
                ContactTable.Columns.Add("MiscLabel1", typeof(string));
                ContactTable.Columns.Add("MiscLabel2", typeof(string));
                ContactTable.Columns.Add("MiscLabel3", typeof(string));
                ContactTable.Columns.Add("AttachmentString", typeof(string));
                // PhoneticName is the 179th and last column, so a positional row needs at most 179
                // values.
                ContactTable.Columns.Add("PhoneticName", typeof(string));
            }
            catch (Exception ex)
            {
                // Columns added before a failure stay in place, so after an error ContactTable
                // holds a partly built schema rather than null. The log line joins the stack trace
                // and the message with no separator.
                m_objLogFile.Error("NsfToExchangeConversion class -> createContactTable() :  On " + ex.StackTrace + ex.Message);
            }
        }
        #endregion

        #region TASK TABLE
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void getToDoTable(NotesSession _lotusNotesServerSession, string attachmentPath)
        {
            int intTotalToDoDoc = 0;
            try
            {
                createToDoTable();
                int parnetID = 0;
                string myFolderPath = "ToDo";
                string myTaskFolderName = myFolderPath;
                _ToDoView = _serverDatabase.GetView("($ToDo)");
                createTaskTypeFolders(parnetID, myFolderPath, myTaskFolderName);

                if (_ToDoView != null)
                {
                    // There is no null check on this first document. If it is null while
                    // AllEntries.Count is positive, the NoteID read below throws, the inner catch
                    // logs it, and no IDs are collected.
                    _DocToDo = _ToDoView.GetFirstDocument();
                    int ToDoDocCount = 0, ToDoDocCounter = 0;

                    ArrayList ToDoUNID = null;
                    if (_ToDoView.AllEntries.Count > 0)
                    {
                        ToDoDocCount = _ToDoView.AllEntries.Count;
                        ToDoUNID = new ArrayList();
                        try
                        {
                            // The first pass keeps only note IDs. Trace with 3 entries: doc1 is
                            // stored, the cursor moves to doc2, doc1 is released and the counter
                            // becomes 1. Then doc2 is stored, the cursor moves to doc3 and the
                            // counter becomes 2. Then doc3 is stored, GetNextDocument returns null
                            // and the loop breaks. The list ends with 3 IDs, and it never holds
                            // more than Count.
                            while (ToDoDocCounter < ToDoDocCount)
                            {
                                ToDoUNID.Add(_DocToDo.NoteID);
                                // The current document is set aside because GetNextDocument needs
                                // it as its argument, so it can be released only after the cursor
                                // has moved.
                                var tempObject = _DocToDo;
                                _DocToDo = _ToDoView.GetNextDocument(_DocToDo);
                                // Reaching the end of the view stops the walk even if Count
                                // reported more entries.
                                if (_DocToDo == null)
                                    break;
                                // Releasing each document once the cursor has passed it keeps one
                                // document handle alive during the walk instead of one per entry.
                                Marshal.ReleaseComObject(tempObject);
                                ToDoDocCounter++;
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failure partway through the walk is logged, and the IDs already
                            // collected are still processed by the second pass.
                            m_objLogFile.Error("[ToDo While Loop] ::" + ex.Message);
                            m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                        }
                        // Only the release depends on the null test. The field is set to null
                        // either way, so the second pass starts with an empty handle.
                        if (_DocToDo != null) Marshal.ReleaseComObject(_DocToDo); _DocToDo = null;
                        // The second pass reopens each document by its note ID, so only one
                        // document is held while addToDoTableData runs.
                        for (int ToDoIterator = 0; ToDoIterator < ToDoUNID.Count; ToDoIterator++)
                        {
                            try
                            {
                                // ArrayList stores its items as object, so ToString turns each one
                                // back into the ID string that GetDocumentByID takes.
                                _DocToDo = _serverDatabase.GetDocumentByID(ToDoUNID[ToDoIterator].ToString());
                                // No null check comes before this call. If the call throws, the
                                // catch below logs the exception and the loop moves on to the next
                                // ID.
                                addToDoTableData(_DocToDo, attachmentPath);
                                // This counts only documents whose addToDoTableData call returned
                                // without throwing.
                                intTotalToDoDoc += 1;
                                if (_DocToDo != null) Marshal.ReleaseComObject(_DocToDo); _DocToDo = null;
                            }
                            catch (Exception ex)
                            {
                                // A failing document is logged and released, and the loop
                                // continues, so one bad document does not stop the rest.
                                m_objLogFile.Error("[ToDo For Loop] ::" + ex.Message);
                                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                                if (_DocToDo != null) Marshal.ReleaseComObject(_DocToDo); _DocToDo = null;
                            }
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                // This catch handles failures outside the per-document handlers, such as GetView
                // throwing when _serverDatabase cannot be used.
                m_objLogFile.Error("NsfToExchangeConversion class -> GetToDoTable() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }

            // This cleanup sits after the catch, so it runs both on success and after a caught
            // failure, and it leaves both fields null.
            if (_DocToDo != null) Marshal.ReleaseComObject(_DocToDo); _DocToDo = null;
            if (_ToDoView != null) Marshal.ReleaseComObject(_ToDoView); _ToDoView = null;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AddBlankToDoTable(string FolderName)
        {
            // The array has 102 values for 105 columns, so DisplayStatus, COMPLETEDDATETIME and
            // DueState keep their column defaults. Index 46 is SequenceNum and index 99 is
            // _ViewIcon, the double columns, which is why they get 0d. Indexes 5, 26, 28, 30, 49
            // and 51 take MinValue for AppendEndTime, DueDate, DueDateTime, EndDate, StartDate and
            // STARTDATETIME. The "True" at index 100 lands in the column named Empty.
            ToDoTable.Rows.Add(new object[] {
                0, FolderName, FolderName, null, null, DateTime.MinValue, DateTime.MinValue,
                null, null, null, null, null, null, null, null, null, null,
                null, null, null, null, null, null, null, null, null,
                DateTime.MinValue, null, DateTime.MinValue, null, DateTime.MinValue,
                null, null, null, null, null, null, null, null, null, null,
                null, null, null, null, null,
                0d, null, null, DateTime.MinValue, null, DateTime.MinValue,
                null, null, null, null, null, null, null, null, null, null,
                null, null, null, null, null, null, null, null, null, null,
                null, null, null, null, null, null, null, null, null, null,
                null, null, null, null, null, null, null, null, null, null,
                null, null, null, null, null, null, null,
                0d, "True", null });
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void createToDoTable()
        {
            try
            {
                ToDoTable = new DataTable();
                ToDoTable.Columns.Add("Parent_Id", typeof(int));
                ToDoTable.Columns.Add("Folder_Name", typeof(string));
                ToDoTable.Columns.Add("Folder_Path", typeof(string));
                ToDoTable.Columns.Add("Alarms", typeof(string));
                ToDoTable.Columns.Add("AltChair", typeof(string));
                ToDoTable.Columns.Add("AppendEndTime", typeof(DateTime));
                // AppendStartTime is a string column even though AppendEndTime beside it is
                // DateTime.
                ToDoTable.Columns.Add("AppendStartTime", typeof(string));
                ToDoTable.Columns.Add("ApptUNID", typeof(string));
                ToDoTable.Columns.Add("BlindCopyTo", typeof(string));
                ToDoTable.Columns.Add("Body", typeof(string));
                ToDoTable.Columns.Add("bodyFormat", typeof(string));
                ToDoTable.Columns.Add("Categories", typeof(string));
                ToDoTable.Columns.Add("Chair", typeof(string));
                ToDoTable.Columns.Add("ClientSupportsAltName", typeof(string));
                ToDoTable.Columns.Add("CopyTo", typeof(string));
                ToDoTable.Columns.Add("DefaultMailSaveOptions", typeof(string));
                ToDoTable.Columns.Add("dispDuplicateEntry", typeof(string));
                ToDoTable.Columns.Add("dispReadRepeatDateList", typeof(string));
                ToDoTable.Columns.Add("dispRepeatAdjust", typeof(string));
                ToDoTable.Columns.Add("dispRepeatDateList", typeof(string));
                ToDoTable.Columns.Add("dispRepeatText", typeof(string));
                ToDoTable.Columns.Add("dspAlarmDays", typeof(string));
                ToDoTable.Columns.Add("dspGroupOwnership", typeof(string));
                ToDoTable.Columns.Add("dspGroupOwnership_1", typeof(string));
                ToDoTable.Columns.Add("DspHistory", typeof(string));
                ToDoTable.Columns.Add("dspOptions", typeof(string));
                ToDoTable.Columns.Add("DueDate", typeof(DateTime));
                // DueDate1 and StartDate1 are string columns, separate from the DateTime columns
                // DueDate and StartDate.
                ToDoTable.Columns.Add("DueDate1", typeof(string));
                ToDoTable.Columns.Add("DueDateTime", typeof(DateTime));
                ToDoTable.Columns.Add("Encrypt", typeof(string));
                ToDoTable.Columns.Add("EndDate", typeof(DateTime));
                ToDoTable.Columns.Add("EnterBlindCopyTo", typeof(string));
                ToDoTable.Columns.Add("EnterCopyTo", typeof(string));
                ToDoTable.Columns.Add("EnterSendTo", typeof(string));
                ToDoTable.Columns.Add("ExcludeFromView", typeof(string));
                // The columns form and From differ only in letter case, so code that reads them by
                // name must use the exact casing.
                ToDoTable.Columns.Add("form", typeof(string));
                ToDoTable.Columns.Add("From", typeof(string));
                ToDoTable.Columns.Add("Importance", typeof(string));
                ToDoTable.Columns.Add("Importance_1", typeof(string));
                ToDoTable.Columns.Add("InetBlindCopyTo", typeof(string));
                ToDoTable.Columns.Add("InetCopyTo", typeof(string));
                ToDoTable.Columns.Add("InetSendTo", typeof(string));
                ToDoTable.Columns.Add("LanguagePreference", typeof(string));
                ToDoTable.Columns.Add("MailOptions", typeof(string));
                ToDoTable.Columns.Add("NamePreference", typeof(string));
                ToDoTable.Columns.Add("SendTo", typeof(string));
                // SequenceNum is typed double, so positional rows must supply a double or null
                // here.
                ToDoTable.Columns.Add("SequenceNum", typeof(double));
                ToDoTable.Columns.Add("Sign", typeof(string));
                ToDoTable.Columns.Add("SMTPKeepNotesItems", typeof(string));
                ToDoTable.Columns.Add("StartDate", typeof(DateTime));
                ToDoTable.Columns.Add("StartDate1", typeof(string));
                ToDoTable.Columns.Add("STARTDATETIME", typeof(DateTime));
                ToDoTable.Columns.Add("Subject", typeof(string));
                ToDoTable.Columns.Add("TaskType", typeof(string));
                ToDoTable.Columns.Add("tmpActors", typeof(string));
                ToDoTable.Columns.Add("tmpAppliesTo", typeof(string));
                ToDoTable.Columns.Add("tmpAppliesTo_1", typeof(string));
                ToDoTable.Columns.Add("tmpDelegee", typeof(string));
                ToDoTable.Columns.Add("tmpDelegee_1", typeof(string));
                ToDoTable.Columns.Add("tmpDspState", typeof(string));
                ToDoTable.Columns.Add("tmpFYI", typeof(string));
                ToDoTable.Columns.Add("tmpInviteeName", typeof(string));
                ToDoTable.Columns.Add("tmpMoreText", typeof(string));
                ToDoTable.Columns.Add("tmpNoActionBar", typeof(string));
                ToDoTable.Columns.Add("tmpOEMClient", typeof(string));
                ToDoTable.Columns.Add("tmpOptional", typeof(string));
                ToDoTable.Columns.Add("tmpOwner", typeof(string));
                ToDoTable.Columns.Add("tmpOwnerHW", typeof(string));
                ToDoTable.Columns.Add("tmpReadCategories", typeof(string));
                ToDoTable.Columns.Add("tmpReadFYIAttendees", typeof(string));
                ToDoTable.Columns.Add("tmpReadOptionalAttendees", typeof(string));
                ToDoTable.Columns.Add("tmpReadRequiredAttendees", typeof(string));
                ToDoTable.Columns.Add("tmpRepeatAdjust", typeof(string));
                ToDoTable.Columns.Add("tmpRepeatDates", typeof(string));
                ToDoTable.Columns.Add("tmpRepeatExceptions", typeof(string));
                ToDoTable.Columns.Add("tmpRepeatHow", typeof(string));
                ToDoTable.Columns.Add("tmpRepeatInterval", typeof(string));
                ToDoTable.Columns.Add("tmpRepeatStart", typeof(string));
                ToDoTable.Columns.Add("tmpRepeatsText", typeof(string));
                ToDoTable.Columns.Add("tmpRepeatsText_1", typeof(string));
                ToDoTable.Columns.Add("tmpRepeatUnit", typeof(string));
                ToDoTable.Columns.Add("tmpRepeatUntil", typeof(string));
                ToDoTable.Columns.Add("tmpRepeatWeekends", typeof(string));
                ToDoTable.Columns.Add("tmpRepeatRequired", typeof(string));
                ToDoTable.Columns.Add("tmpRequired", typeof(string));
                ToDoTable.Columns.Add("tmpReschedRepeatDatesList", typeof(string));
                ToDoTable.Columns.Add("tmpRescheduleWhich_Items", typeof(string));
                ToDoTable.Columns.Add("tmpRID", typeof(string));
                ToDoTable.Columns.Add("tmpRIMDMP", typeof(string));
                ToDoTable.Columns.Add("tmpRIW", typeof(string));
                ToDoTable.Columns.Add("tmpRIY", typeof(string));
                ToDoTable.Columns.Add("tmpRW", typeof(string));
                ToDoTable.Columns.Add("tmpSubEncrypt", typeof(string));
                ToDoTable.Columns.Add("tmpSubSign", typeof(string));
                ToDoTable.Columns.Add("tmpTopicRead", typeof(string));
                ToDoTable.Columns.Add("tmpTopicRead_1", typeof(string));
                ToDoTable.Columns.Add("tmpWhichList", typeof(string));
                ToDoTable.Columns.Add("UpdateSeq", typeof(string));
                ToDoTable.Columns.Add("WebDateTimeInit", typeof(string));
                // _ViewIcon is the second double column, at index 99.
                ToDoTable.Columns.Add("_ViewIcon", typeof(double));
                ToDoTable.Columns.Add("Empty", typeof(string));
                ToDoTable.Columns.Add("Attachments", typeof(string));
                // DisplayStatus, COMPLETEDDATETIME and DueState are the three columns that
                // AddBlankToDoTable does not supply.
                ToDoTable.Columns.Add("DisplayStatus", typeof(string));
                ToDoTable.Columns.Add("COMPLETEDDATETIME", typeof(DateTime));
                ToDoTable.Columns.Add("DueState", typeof(int));
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NsfToExchangeConversion class -> createToDoTable() :  On " + ex.StackTrace + ex.Message);
            }
        }
        #endregion       

        #region CALENDER TABLE
        /// <summary>
        /// Walks the view named Calendar and passes each document to addScheduleCalenderData with
        /// no attachment path. Unlike getCalenderTable, it neither rebuilds a table nor creates
        /// folders. It uses the same two-pass scheme and the same _CalendarView and _DocCalendar
        /// fields as getCalenderTable.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void getScheduleCalender(NotesSession _lotusNotesServerSession)
        {
            try
            {
                // This reads the view named Calendar, not the ($Meetings) view, and it shares
                // _CalendarView with getCalenderTable, so the two must not overlap.
                _CalendarView = _serverDatabase.GetView("Calendar");
                int intTotalCalendarDoc = 0;
                if (_CalendarView != null)
                {
                    _DocCalendar = _CalendarView.GetFirstDocument();
                    // A null first document, meaning an empty view, skips the whole load without
                    // reading AllEntries.
                    if (_DocCalendar != null)
                    {
                        int ScheduleCalenderCount = 0, ScheduleCalenderDocCounter = 0;

                        ArrayList ScheduleCalenderUNID = null;
                        if (_CalendarView.AllEntries.Count > 0)
                        {
                            ScheduleCalenderCount = _CalendarView.AllEntries.Count;
                            ScheduleCalenderUNID = new ArrayList();
                            try
                            {
                                // The walk matches the to-do one: at most Count note IDs are
                                // collected, and each passed document is released once the cursor
                                // moves on.
                                while (ScheduleCalenderDocCounter < ScheduleCalenderCount)
                                {
                                    ScheduleCalenderUNID.Add(_DocCalendar.NoteID);
                                    var tempObject = _DocCalendar;
                                    _DocCalendar = _CalendarView.GetNextDocument(_DocCalendar);
                                    if (_DocCalendar == null)
                                        break;
                                    Marshal.ReleaseComObject(tempObject);
                                    ScheduleCalenderDocCounter++;
                                }
                            }
                            catch (Exception ex)
                            {
                                // Walk failures are logged, and the IDs gathered so far still go
                                // through the second pass.
                                m_objLogFile.Error("[ScheduleCalender While Loop] ::" + ex.Message);
                                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                            }
                            // The field is set to null whether or not there was a document to
                            // release.
                            if (_DocCalendar != null) Marshal.ReleaseComObject(_DocCalendar); _DocCalendar = null;
                            for (int ScheduleCalenderIterator = 0; ScheduleCalenderIterator < ScheduleCalenderUNID.Count; ScheduleCalenderIterator++)
                            {
                                try
                                {
                                    _DocCalendar = _serverDatabase.GetDocumentByID(ScheduleCalenderUNID[ScheduleCalenderIterator].ToString());
                                    // A note ID that no longer resolves to a document is skipped.
                                    // The continue jumps past the release, which would have
                                    // nothing to release in that case.
                                    if (_DocCalendar == null) continue;
                                    addScheduleCalenderData(_DocCalendar);
                                    intTotalCalendarDoc += 1;
                                    if (_DocCalendar != null) Marshal.ReleaseComObject(_DocCalendar); _DocCalendar = null;
                                }
                                catch (Exception ex)
                                {
                                    // A failing document is logged and released, and the loop goes
                                    // on to the next ID.
                                    m_objLogFile.Error("[ScheduleCalender For Loop] ::" + ex.Message);
                                    m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                                    if (_DocCalendar != null) Marshal.ReleaseComObject(_DocCalendar); _DocCalendar = null;
                                }
                            }
                        }
                    }
                }
                // This cleanup is inside the try, so it runs when no exception reaches the outer
                // catch.
                if (_DocCalendar != null) Marshal.ReleaseComObject(_DocCalendar); _DocCalendar = null;
                if (_CalendarView != null) Marshal.ReleaseComObject(_CalendarView); _CalendarView = null;
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NsfToExchangeConversion class -> getScheduleCalender() :  On " + ex.StackTrace + ex.Message);
            }
        }

        /// <summary>
        /// Rebuilds the calendar table and creates the Calendar folder entries. It then loads each
        /// document of the ($Meetings) view through addCalendarTableData, passing the attachment
        /// path. It follows the same collect-then-fetch scheme as getToDoTable, with null checks on
        /// the first document and on each fetched document.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void getCalenderTable(NotesSession _lotusNotesServerSession, string p_strAttachmentPath)
        {
            int intTotalCalendarDoc = 0;
            try
            {

                // The table is created first, so a missing view still leaves a fresh, empty table.
                createCalendarTable();
                #region Local Variables
                int parnetID = 0;
                string myFolderPath = "Calendar";
                string myTaskFolderName = myFolderPath;
                _CalendarView = _serverDatabase.GetView("($Meetings)");
                // Folders get root parent ID 0 and the name "Calendar", and they are created
                // before the view null check.
                createCalenderTypeFolders(parnetID, myFolderPath, myTaskFolderName);

                if (_CalendarView != null)
                {
                    _DocCalendar = _CalendarView.GetFirstDocument();
                    // An empty view yields a null first document, and the load is skipped.
                    if (_DocCalendar != null)
                    {
                        int CalendarDocCount = 0, CalendarDocCounter = 0;

                        ArrayList CalendarUNID = null;
                        if (_CalendarView.AllEntries.Count > 0)
                        {
                            CalendarDocCount = _CalendarView.AllEntries.Count;
                            CalendarUNID = new ArrayList();
                            try
                            {
                                // Trace with Count 2 when the view yields one document: doc1 is
                                // stored, GetNextDocument returns null and the loop breaks,
                                // leaving one ID.
                                while (CalendarDocCounter < CalendarDocCount)
                                {
                                    CalendarUNID.Add(_DocCalendar.NoteID);
                                    var tempObject = _DocCalendar;
                                    _DocCalendar = _CalendarView.GetNextDocument(_DocCalendar);
                                    if (_DocCalendar == null)
                                        break;
                                    Marshal.ReleaseComObject(tempObject);
                                    CalendarDocCounter++;
                                }
                            }
                            catch (Exception ex)
                            {
                                m_objLogFile.Error("[Calendar While Loop] ::" + ex.Message);
                                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                            }
                            // Only the release is conditional, and the field is set to null either
                            // way before the second pass.
                            if (_DocCalendar != null) Marshal.ReleaseComObject(_DocCalendar); _DocCalendar = null;
                            for (int CalendarIterator = 0; CalendarIterator < CalendarUNID.Count; CalendarIterator++)
                            {
                                try
                                {
                                    _DocCalendar = _serverDatabase.GetDocumentByID(CalendarUNID[CalendarIterator].ToString());
                                    // A stale ID that resolves to no document is neither passed to
                                    // addCalendarTableData nor counted.
                                    if (_DocCalendar != null)
                                    {
                                        addCalendarTableData(_DocCalendar, p_strAttachmentPath);
                                        intTotalCalendarDoc += 1;
                                    }
                                    if (_DocCalendar != null) Marshal.ReleaseComObject(_DocCalendar); _DocCalendar = null;
                                }
                                catch (Exception ex)
                                {
                                    // A failing document is logged and released, and the remaining
                                    // IDs are still processed.
                                    m_objLogFile.Error("[Calendar For Loop] ::" + ex.Message);
                                    m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                                    if (_DocCalendar != null) Marshal.ReleaseComObject(_DocCalendar); _DocCalendar = null;
                                }
                            }
                        }
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                // The NSF name banner is written first, so the log ties the failure to the file
                // held in m_strNSFName.
                m_objLogFile.Error("-------------" + m_strNSFName + "---------------");
                m_objLogFile.Error("NsfToExchangeConversion class -> GetCalendarTable() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
            // Placed after the catch, this cleanup runs on success and after a caught failure, and
            // it leaves both calendar fields null.
            if (_DocCalendar != null) Marshal.ReleaseComObject(_DocCalendar); _DocCalendar = null;
            if (_CalendarView != null) Marshal.ReleaseComObject(_CalendarView); _CalendarView = null;
        }
        #endregion        

        #endregion
    }
}
