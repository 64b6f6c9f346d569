/*
 * Defines the DataTable layouts for contacts, to-do items and calendar entries read from a Domino
 * mail database, and fills the to-do and calendar tables. getToDoTable and getCalenderTable first
 * rebuild their table's columns. Each then opens a fixed view on the shared _serverDatabase and
 * either passes the view and its first document to an insert routine, or adds one placeholder row
 * when the view or its first document is missing. Placeholder rows are filled by position, so
 * their value lists must stay in step with the column order the create methods set. Errors are
 * logged to m_objLogFile instead of thrown: createContactTable and createToDoTable swallow them,
 * and the get methods return null.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Domino;
using log4net;
using log4net.Config;

namespace PrinoVex.MailMigration
{
    partial class BulkNSFClass
    {
        /// <summary>
        /// Builds the empty ContactTable schema: 167 columns, with Parent_Id as an int, Anniversary
        /// and Birthday as DateTime, and every other column as a string. No rows are added here.
        /// NoInlining keeps this method as its own stack frame, so the stack trace written by the
        /// catch block names it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void createContactTable()
        {
            // If an exception is raised partway through, it is logged and swallowed. ContactTable
            // is then left with only the columns added before the failure, and callers get no
            // signal that this happened.
            try
            {
                // objContactsTable is replaced with a new DataTable that has no columns. Only
                // ContactTable gets a schema in this method.
                objContactsTable = new DataTable();
                // A new instance is created on every call, so any rows or columns held by an
                // earlier ContactTable are dropped rather than added to.
                ContactTable = new DataTable();
                // The two leading columns, Parent_Id and Folder_Name, come before the item-named
                // columns. Any code that fills this table by position must supply them first.
                ContactTable.Columns.Add("Parent_Id", typeof(int));
                // Unlike the to-do and calendar tables, the contact table has no Folder_Path
                // column, so a positional row for contacts is one value shorter at the front.
                ContactTable.Columns.Add("Folder_Name", typeof(string));
                ContactTable.Columns.Add("ADMD", typeof(string));
                ContactTable.Columns.Add("AltFullName", typeof(string));
                ContactTable.Columns.Add("AltFullNameLanguage", typeof(string));
                ContactTable.Columns.Add("AltFullNameLanguageDisplay_1", typeof(string));
                ContactTable.Columns.Add("AltFullNameSort", typeof(string));
                // Anniversary and Birthday are the only typed date columns. The display
                // counterparts dspAnniversary and dspBirthday further down are plain strings.
                ContactTable.Columns.Add("Anniversary", typeof(DateTime));
                ContactTable.Columns.Add("AreaCodeFromLoc", typeof(string));
                ContactTable.Columns.Add("Assistant", typeof(string));
                ContactTable.Columns.Add("Birthday", typeof(DateTime));
                ContactTable.Columns.Add("Blogsite", typeof(string));
                ContactTable.Columns.Add("Briefcase", typeof(string));
                ContactTable.Columns.Add("BusinessAddress", typeof(string));
                ContactTable.Columns.Add("C", typeof(string));
                ContactTable.Columns.Add("Categories", typeof(string));
                ContactTable.Columns.Add("CellPhoneName", typeof(string));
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
                ContactTable.Columns.Add("dspJobTitle", typeof(string));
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
                // Empty is the final column of the contact schema. In the to-do blank row, the
                // column of the same name carries the text "True".
                ContactTable.Columns.Add("Empty", typeof(string));
            }
            catch (Exception ex)
            {
                // The log text joins the stack trace directly to the message with no separator,
                // and it names the class as NSFClass rather than BulkNSFClass.
                m_objLogFile.Error("NSFClass class : createContactTable :  On " + ex.StackTrace + ex.Message);
            }
        }

        /// <summary>
        /// Function to get ToDo table in DataTable format.
        /// </summary>
        /// <param name="_lotusNotesServerSession">Lotus Notes Server Session</param>
        /// <returns>Data Table containing ToDo mail items</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private DataTable getToDoTable(NotesSession _lotusNotesServerSession, string attachmentPath)
        {
            // Any exception, including one from the insert routine, leads to a null return rather
            // than a partly filled table.
            try
            {
                createToDoTable();
                string FolderName = "ToDo";
                // The view is looked up on the shared _serverDatabase field, not through the
                // session parameter. Parentheses around a Domino view name mark it as a hidden
                // view.
                _ToDoView = _serverDatabase.GetView("($ToDo)");
                // Two separate cases lead to the same placeholder row: the view cannot be found,
                // or the view exists but has no documents. Either way the caller still gets a
                // table with exactly one row.
                if (_ToDoView == null)
                    AddBlankToDoTable(FolderName);
                else
                {
                    // Only the first document is fetched here. It is passed to insertTodoData
                    // together with the view and the attachment path.
                    _DocToDo = _ToDoView.GetFirstDocument();
                    if (_DocToDo == null)
                        AddBlankToDoTable(FolderName);
                    else
                        insertTodoData(_ToDoView, _DocToDo, attachmentPath);
                }
                // Clearing the shared view and document fields after the insert means no later
                // call in this class picks up a view or document left over from this pass.
                _DocToDo = null;
                _ToDoView = null;
                return ToDoTable;
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NSFClass class : GetToDoTable :  On " + ex.StackTrace + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Function to create blank table for ToDo items.
        /// </summary>
        /// <param name="FolderName">Name of the Folder</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddBlankToDoTable(string FolderName)
        {
            // DataRowCollection.Add with a value list assigns the values by column position, so
            // this list must match createToDoTable's columns one for one. It has 102 values for
            // 102 columns. Tracing a few: index 0 gets 0 (Parent_Id), indexes 1 and 2 get
            // FolderName (Folder_Name, Folder_Path), index 26 gets DateTime.MinValue (DueDate),
            // index 46 gets 0.0 (SequenceNum), index 99 gets 0.0 (_ViewIcon), and index 100 gets
            // "True" (Empty). Date columns receive DateTime.MinValue rather than null. Adding,
            // removing or reordering a column means editing this list at the same position.
            ToDoTable.Rows.Add(0, FolderName, FolderName, null, null, DateTime.MinValue, DateTime.MinValue, null, null, null,
                null, null, null, null, null, null, null, null, null, null,
                null, null, null, null, null, null, DateTime.MinValue, null, DateTime.MinValue, null,
                DateTime.MinValue, null, null, null, null, null, null, null, null, null,
                null, null, null, null, null, null, 0.0, null, null, DateTime.MinValue,
                null, DateTime.MinValue, null, null, null, null, null, null, null, null,
                null, null, null, null, null, null, null, null, null, null,
                null, null, null, null, null, null, null, null, null, null,
                null, null, null, null, null, null, null, null, null, null,
                null, null, null, null, null, null, null, null, null, 0.0,
                "True", null);
        }

        /// <summary>
        /// Function to create structure of ToDo Data Table
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void createToDoTable()
        {
            try
            {
                objToDoTable = new DataTable();

                // A fresh table is built on each call, which discards the rows of any previous
                // to-do pass.
                ToDoTable = new DataTable();
                // Parent_Id, Folder_Name and Folder_Path form the fixed three-column prefix, at
                // indexes 0 to 2. The blank row relies on this prefix.
                ToDoTable.Columns.Add("Parent_Id", typeof(int));
                ToDoTable.Columns.Add("Folder_Name", typeof(string));
                ToDoTable.Columns.Add("Folder_Path", typeof(string));

                // From here on, most column names follow Domino item names. Their order defines
                // the positions that AddBlankToDoTable fills.
                ToDoTable.Columns.Add("Alarms", typeof(string));
                ToDoTable.Columns.Add("AltChair", typeof(string));
                // AppendEndTime is typed DateTime, but AppendStartTime on the next line is a
                // string. The blank row still passes DateTime.MinValue to both, at indexes 5 and
                // 6.
                ToDoTable.Columns.Add("AppendEndTime", typeof(DateTime));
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
                // DueDate (index 26) and DueDateTime (index 28) are DateTime columns, with the
                // string column DueDate1 between them. The blank row depends on that alternation.
                ToDoTable.Columns.Add("DueDate", typeof(DateTime));
                ToDoTable.Columns.Add("DueDate1", typeof(string));
                ToDoTable.Columns.Add("DueDateTime", typeof(DateTime));
                
                ToDoTable.Columns.Add("Encrypt", typeof(string));
                // EndDate sits at index 30. It is the fourth DateTime slot that AddBlankToDoTable
                // fills with DateTime.MinValue.
                ToDoTable.Columns.Add("EndDate", typeof(DateTime));
                ToDoTable.Columns.Add("EnterBlindCopyTo", typeof(string));
                ToDoTable.Columns.Add("EnterCopyTo", typeof(string));
                ToDoTable.Columns.Add("EnterSendTo", typeof(string));
                ToDoTable.Columns.Add("ExcludeFromView", typeof(string));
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
                // SequenceNum is one of only two double columns. It sits at index 46, and the
                // blank row puts 0.0 there.
                ToDoTable.Columns.Add("SequenceNum", typeof(double));
                ToDoTable.Columns.Add("Sign", typeof(string));
                ToDoTable.Columns.Add("SMTPKeepNotesItems", typeof(string));

                // StartDate (index 49) and STARTDATETIME (index 51) are DateTime columns, with the
                // string column StartDate1 between them. This matches the DateTime.MinValue values
                // at those blank-row positions.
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

                // _ViewIcon is the other double column, at index 99. The blank row gives it 0.0,
                // just before the "True" value.
                ToDoTable.Columns.Add("_ViewIcon", typeof(double));
                // Empty, at index 100, is the column that receives the string "True" in the
                // placeholder row. No other to-do column gets a literal text value there.
                ToDoTable.Columns.Add("Empty", typeof(string));

                // Attachments is the last column, at index 101, and it is null in the blank row.
                // getToDoTable passes the attachment path to insertTodoData, not to this method.
                ToDoTable.Columns.Add("Attachments", typeof(string));
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NSFClass class : createToDoTable :  On " + ex.StackTrace + ex.Message);
            }
        }

        /// <summary>
        /// Function to get Calendar table in DataTable format.
        /// </summary>
        /// <param name="_lotusNotesServerSession">Lotus Notes Server Session</param>
        /// <returns>Data Table containing Calendar mail items</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private DataTable getCalenderTable(NotesSession _lotusNotesServerSession, string attachmentPath)
        {
            // The error handling matches getToDoTable: any exception is logged and the method
            // returns null instead of CalendarTable.
            try
            {
                // Rebuilds CalendarTable so the result holds only this call's rows.
                // AddBlankCalendarTable depends on the column order this call sets up.
                createCalendarTable();
                // "Calendar" fills both the folder name and folder path slots of the placeholder
                // row.
                string FolderName = "Calendar";
                // Reads the hidden ($Calendar) view from the shared _serverDatabase field. The
                // session argument plays no part in the lookup.
                _CalendarView = _serverDatabase.GetView("($Calendar)");
                // A missing view and an empty view are treated the same way. Each produces a
                // one-row placeholder table instead of an empty one.
                if (_CalendarView == null)
                    AddBlankCalendarTable(FolderName);
                else
                {
                    // Only the first document is fetched. It is handed to insertCalendarData along
                    // with the view and attachmentPath.
                    _DocCalendar = _CalendarView.GetFirstDocument();
                    // A null first document means the view has no entries, which leads to the
                    // placeholder branch.
                    if (_DocCalendar == null)
                        AddBlankCalendarTable(FolderName);
                    else
                        insertCalendarData(_CalendarView, _DocCalendar, attachmentPath);
                }
                // The calendar view and document fields are reset after use, mirroring the to-do
                // path, so later calls never see this pass's objects.
                _DocCalendar = null;
                _CalendarView = null;
                // Returns the CalendarTable field itself, so the caller and this class share one
                // instance.
                return CalendarTable;
            }
            catch (Exception ex)
            {
                // The log entry uses the name GetCalendarTable, and like the other catch blocks it
                // puts the stack trace before the message.
                m_objLogFile.Error("NSFClass class : GetCalendarTable :  On " + ex.StackTrace + ex.Message);
                // A null return here stands for any failure, whether it happened while building
                // the schema, reading the view or inserting rows.
                return null;
            }
        }

        /// <summary>
        /// Function to create blank table for Calendar items.
        /// </summary>
        /// <param name="FolderName">Name of the folder</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddBlankCalendarTable(string FolderName)
        {
            // Values are matched to CalendarTable columns by position, so this list must follow
            // the createCalendarTable column order exactly. It holds 162 values. Tracing them:
            // index 0 is 0, indexes 1 and 2 are FolderName, DateTime.MinValue appears at indexes
            // 31, 32, 64, 65, 66, 138, 154 and 156, index 149 is the number 0, index 160 is
            // "True", and index 161 is null. Any change to the calendar columns needs the matching
            // change here.
            CalendarTable.Rows.Add(0, FolderName, FolderName, null, null, null, null, null, null, null,
                null, null, null, null, null, null, null, null, null, null,
                null, null, null, null, null, null, null, null, null, null,
                null, DateTime.MinValue, DateTime.MinValue, null, null, null, null, null, null, null,
                null, null, null, null, null, null, null, null, null, null,
                null, null, null, null, null, null, null, null, null, null,
                null, null, null, null, DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, null, null, null,
                null, null, null, null, null, null, null, null, null, null,
                null, null, null, null, null, null, null, null, null, null,
                null, null, null, null, null, null, null, null, null, null,
                null, null, null, null, null, null, null, null, null, null,
                null, null, null, null, null, null, null, null, null, null,
                null, null, null, null, null, null, null, null, null, null,
                null, null, null, null, null, null, null, null, DateTime.MinValue, null,
                null, null, null, null, null, null, null, null, null, 0,
                null, null, null, null, DateTime.MinValue, null, DateTime.MinValue, null, null, null,
                null, null, null, null, null, null, null, null, null, null,
                "True", null);
        }
    }
}
