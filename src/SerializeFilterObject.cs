/*
 * Holds the settings that filter a mail migration and saves them through .NET custom
 * serialization. These settings are the chosen item kinds, the date ranges, the excluded folders,
 * the destination, the Domino server details and a file counter. GetObjectData writes each field
 * under a fixed key, and the serialization constructor reads the same keys back, so a key renamed
 * on one side only breaks reading. The Domino password passes through StatePassword.protect on the
 * way out and StatePassword.unprotect on the way in. Failures on either path are logged and
 * swallowed rather than rethrown.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
 
namespace PrinoVex.MailMigration
{
    /// <summary>
    /// A formatter needs the Serializable attribute as well as ISerializable to accept this type;
    /// it then calls GetObjectData to write and the constructor taking SerializationInfo to read.
    /// </summary>
    [Serializable()]
    class SerializeFilterObject: ISerializable
    {
        /// <summary>
        /// This static logger is shared by every instance and used by both serialization paths.
        /// </summary>
        public static log4net.ILog m_objLogFile =log4net.LogManager .GetLogger ("SerializeFilterObject");


        public bool b_isDemoVer;
        public bool b_RemoveEncryption;

        public string strMigrationOptionSel;
        public string strDestinationPath;
        public int i_FileCounter;
        
        public bool b_MailSelected;
        public bool b_ContactSelected;
        public bool b_CalendarSelected;
        public bool b_ToDoSelected;
        public bool b_JournalSelected;
        
        public bool b_Email_DeletedItems;
        public bool b_Email_SentItems;

        /// <summary>
        /// A DateTime field that is never set stays DateTime.MinValue and is written and read back
        /// as that value.
        /// </summary>
        public DateTime dt_Email_ReceivedOn_From;
        public DateTime dt_Email_ReceivedOn_To;

        public DateTime dt_Calendar_CreatedOn_From;
        public DateTime dt_Calendar_CreatedOn_To;
        public DateTime dt_ToDo_CreatedOn_From;
        public DateTime dt_ToDo_CreatedOn_To;


        public bool b_EmailDateFilter;
        public bool b_CalendarDateFilter;
        public bool b_ToDoDateFilter;
        public bool b_ExcludeFolders;
        /// <summary>
        /// Null is a legal value here: SerializationInfo stores a null string and the cast when
        /// reading gives null back.
        /// </summary>
        public string str_ExcludeFolders;
        public string strDominoServerName;
        /// <summary>
        /// The password is held as plain text in memory; only its serialized form is run through
        /// StatePassword.protect.
        /// </summary>
        public string strDominoPassword;

        /// <summary>
        /// Only objects made with new run this constructor, so only they configure log4net from the
        /// application's XML configuration; objects rebuilt by deserialization skip it.
        /// </summary>
        public SerializeFilterObject()
        {
            str_ExcludeFolders = null;
            log4net.Config.XmlConfigurator.Configure();    
        }
        /// <summary>
        /// Every field is written under a string key, and each key must match the one read by the
        /// constructor below it, including "b_ExcludeFolders", whose style differs from the other
        /// keys.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext cntxt)
        {
            // If one AddValue throws, the values after it are never added. Reading that stream
            // later then fails at the first missing key.
            try
            {
                info.AddValue("IsDemoVersion", this.b_isDemoVer);
                info.AddValue("MigrationOptionSelected", this.strMigrationOptionSel);
                info.AddValue("DestinationPath", this.strDestinationPath);

                info.AddValue("MailSelected", this.b_MailSelected);
                info.AddValue("ContactSelected", this.b_ContactSelected);
                info.AddValue("CalendarSelected", this.b_CalendarSelected);
                info.AddValue("ToDoSelected", this.b_ToDoSelected);
                info.AddValue("JournalSelected", this.b_JournalSelected);
                
                info.AddValue("Email_DeletedItems", this.b_Email_DeletedItems);
                info.AddValue("Email_SentItems", this.b_Email_SentItems);
                
                info.AddValue("Email_ReceivedOn_From", this.dt_Email_ReceivedOn_From);
                info.AddValue("Email_ReceivedOn_To", this.dt_Email_ReceivedOn_To);

                info.AddValue("Calendar_CreatedOn_From", this.dt_Calendar_CreatedOn_From);
                info.AddValue("Calendar_CreatedOn_To", this.dt_Calendar_CreatedOn_To);
                info.AddValue("ToDo_CreatedOn_From", this.dt_ToDo_CreatedOn_From);
                info.AddValue("ToDo_CreatedOn_To", this.dt_ToDo_CreatedOn_To);

                info.AddValue("EmailDateFilter", this.b_EmailDateFilter);
                info.AddValue("CalendarDateFilter", this.b_CalendarDateFilter);
                info.AddValue("ToDoDateFilter", this.b_ToDoDateFilter);
                info.AddValue("b_ExcludeFolders", this.b_ExcludeFolders);
                info.AddValue("ExcludeFolders", this.str_ExcludeFolders );
                
                info.AddValue("RemoveEncryption", this.b_RemoveEncryption);
                
                info.AddValue("DominoServerName", this.strDominoServerName);
                // The password is stored only in protected form, so readers must call
                // StatePassword.unprotect, as the constructor does.
                info.AddValue("DominoPassword", StatePassword.protect(this.strDominoPassword));

                info.AddValue("FileCounter", this.i_FileCounter);                
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("SerializeBulkMigrationClass -> GetObjectData() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
        }
        /// <summary>
        /// The formatter looks up each value by name, so the order of these reads need not match
        /// the order of the writes.
        /// </summary>
        public SerializeFilterObject(SerializationInfo info, StreamingContext cntxt)
        {
            // A missing key or a failed cast ends the reads at that point. Every field after it
            // keeps its default: false, null, DateTime.MinValue or 0.
            try
            {
                b_isDemoVer = (bool)info.GetValue("IsDemoVersion", typeof(bool));
                strMigrationOptionSel = (string)info.GetValue("MigrationOptionSelected", typeof(string));
                strDestinationPath = (string)info.GetValue("DestinationPath", typeof(string));

                b_MailSelected = (bool)info.GetValue("MailSelected", typeof(bool));
                b_ContactSelected = (bool)info.GetValue("ContactSelected", typeof(bool));
                b_CalendarSelected = (bool)info.GetValue("CalendarSelected", typeof(bool));
                b_ToDoSelected = (bool)info.GetValue("ToDoSelected", typeof(bool));
                b_JournalSelected = (bool)info.GetValue("JournalSelected", typeof(bool));
                
                b_Email_DeletedItems = (bool)info.GetValue("Email_DeletedItems", typeof(bool));
                b_Email_SentItems = (bool)info.GetValue("Email_SentItems", typeof(bool));
                
                dt_Email_ReceivedOn_From = (DateTime)info.GetValue("Email_ReceivedOn_From", typeof(DateTime));
                dt_Email_ReceivedOn_To = (DateTime)info.GetValue("Email_ReceivedOn_To", typeof(DateTime));

                dt_Calendar_CreatedOn_From = (DateTime)info.GetValue("Calendar_CreatedOn_From", typeof(DateTime));
                dt_Calendar_CreatedOn_To = (DateTime)info.GetValue("Calendar_CreatedOn_To", typeof(DateTime));
                dt_ToDo_CreatedOn_From = (DateTime)info.GetValue("ToDo_CreatedOn_From", typeof(DateTime));
                dt_ToDo_CreatedOn_To = (DateTime)info.GetValue("ToDo_CreatedOn_To", typeof(DateTime));

                b_EmailDateFilter = (bool)info.GetValue("EmailDateFilter", typeof(bool));
                b_CalendarDateFilter = (bool)info.GetValue("CalendarDateFilter", typeof(bool));
                b_ToDoDateFilter = (bool)info.GetValue("ToDoDateFilter", typeof(bool));
                b_ExcludeFolders = (bool)info.GetValue("b_ExcludeFolders", typeof(bool));
                str_ExcludeFolders = (string)info.GetValue("ExcludeFolders", typeof(string));
              
                b_RemoveEncryption = (bool)info.GetValue("RemoveEncryption", typeof(bool));

                strDominoServerName = (string)info.GetValue("DominoServerName", typeof(string));
                // The value read here is the one protected by GetObjectData; unprotecting it
                // restores the plain password into the field.
                strDominoPassword = StatePassword.unprotect((string)info.GetValue("DominoPassword", typeof(string)));

                // This is the last value read, so any earlier failure leaves the counter at 0.
                i_FileCounter = (int)info.GetValue("FileCounter", typeof(int));                
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("SerializeFilterObject -> SerializeFilterObject() [Deserialization]: " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
        }
    }
}
