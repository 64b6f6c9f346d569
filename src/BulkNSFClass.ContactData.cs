/*
 * Copies one Domino contact document into a new row of the class's ContactTable.
 * addContactTableData reads each named item of contactsDoc and keeps the first value of most items
 * as a string, which is null when that value is not a string. Anniversary and Birthday become
 * DateTime values, and Categories is joined from all of its values. The values go to
 * ContactTable.Rows.Add by position, between a leading 0 and "Contact" and a trailing "False", so
 * their order must follow the table's column order. Any exception while reading or adding is
 * logged and swallowed, so one bad document is skipped without stopping the caller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using PrinoVex.MailMigration.Converter;
using PrinoVex.MailMigration.MSPST;
using log4net;
using log4net.Config;
using System.ComponentModel.Design;
using System.Timers;
using System.Diagnostics;
using System.Resources;
using System.Net.Mail;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using PDFView;

namespace PrinoVex.MailMigration
{
    internal partial class BulkNSFClass
    {
        /// <summary>
        /// NoInlining keeps this method as its own frame at run time, so it shows up by name in
        /// stack traces such as the one written to the log in the catch block.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void addContactTableData(Domino.NotesView contacts, ref Domino.NotesDocument contactsDoc)
        {
            // The whole read-and-add sequence sits in one try block. A failure on any single item,
            // such as a bad cast, an empty value array or an unparsable date, skips the entire
            // contact. No row is added when the failure happens while the fields are being read,
            // because Rows.Add is the last step.
            try
            {
                // Each string field is read the same way. GetItemValue's result is cast to
                // object[] and its first element is taken with "as string", which yields null
                // instead of throwing when that element is a number or a date. The cast or the [0]
                // index throws if the result is not an object array or is empty, and control then
                // jumps to the catch block.
                string strADMD = ((object[])contactsDoc.GetItemValue("ADMD"))[0] as string;
                string strAltFullName = ((object[])contactsDoc.GetItemValue("AltFullName"))[0] as string;
                string strAltFullNameLanguage = ((object[])contactsDoc.GetItemValue("AltFullNameLanguage"))[0] as string;
                string strAltFullNameLanguageDisplay1 = ((object[])contactsDoc.GetItemValue("AltFullNameLanguageDisplay_1"))[0] as string;
                string strAltFullNameSort = ((object[])contactsDoc.GetItemValue("AltFullNameSort"))[0] as string;
                // Dates start at DateTime.MinValue. They stay there when the first value is DBNull
                // or prints as empty text, so the row always gets a DateTime rather than a null
                // for these columns.
                DateTime dtAnniversary = DateTime.MinValue;
                // Equals is called on the first value itself. A null first element would raise
                // NullReferenceException here and send the whole contact to the catch block.
                if (!(((object[])contactsDoc.GetItemValue("Anniversary"))[0].Equals(System.DBNull.Value)))
                {
                    // The item is fetched again for each test. GetItemValue is called up to three
                    // times for Anniversary, and each call returns the same item's values.
                    if (!string.IsNullOrEmpty(((object[])contactsDoc.GetItemValue("Anniversary"))[0].ToString()))
                    {
                        // Convert.ToDateTime passes a DateTime value through unchanged and parses
                        // a string with the current culture. Text that does not parse throws
                        // FormatException, which drops the whole contact rather than only this
                        // date.
                        dtAnniversary = Convert.ToDateTime(((object[])contactsDoc.GetItemValue("Anniversary"))[0]);
                    }
                    else
                    {
                        // An empty value and a DBNull value both end up as DateTime.MinValue, so
                        // the table cannot tell them apart.
                        dtAnniversary = DateTime.MinValue;

                    }
                }
                string strAreaCodeFromLoc = ((object[])contactsDoc.GetItemValue("AreaCodeFromLoc"))[0] as string;
                string strAssistant = ((object[])contactsDoc.GetItemValue("Assistant"))[0] as string;
                // Birthday follows the same rules as Anniversary. It starts at MinValue, stays
                // there for DBNull or empty text, and is otherwise converted with
                // Convert.ToDateTime, so unparsable text skips the contact.
                DateTime dtBirthday = DateTime.MinValue;
                // A null first element throws here as well, before the emptiness test is reached.
                if (!(((object[])contactsDoc.GetItemValue("Birthday"))[0].Equals(System.DBNull.Value)))
                {
                    if (!string.IsNullOrEmpty(((object[])contactsDoc.GetItemValue("Birthday"))[0].ToString()))
                    {
                        dtBirthday = Convert.ToDateTime(((object[])contactsDoc.GetItemValue("Birthday"))[0]);
                    }
                    else
                    {
                        dtBirthday = DateTime.MinValue;

                    }
                }
                // From here the reads go back to the plain first-value string pattern used above.
                string strBlogsite = ((object[])contactsDoc.GetItemValue("Blogsite"))[0] as string;
                string strBriefcase = ((object[])contactsDoc.GetItemValue("Briefcase"))[0] as string;
                string strBusinessAddress = ((object[])contactsDoc.GetItemValue("BusinessAddress"))[0] as string;
                string strC = ((object[])contactsDoc.GetItemValue("C"))[0] as string;
                // strCategories collects the joined result. strCategories_dummy holds the item's
                // first value, and strCategories_dummy_node holds each value during the loop.
                string strCategories = null;
                string strCategories_dummy = null;
                string strCategories_dummy_node = null;
                // The first value's printed length decides whether Categories is read at all. A
                // DBNull first value prints as empty text and goes to the else branch. A null
                // first value throws, and the contact is skipped.
                if (((object[])contactsDoc.GetItemValue("Categories"))[0].ToString().Length > 0)
                {
                    // The first value is tested as a string only to choose a branch. The loop
                    // below still walks every value, including this first one.
                    strCategories_dummy = ((object[])contactsDoc.GetItemValue("Categories"))[0] as string;
                    // A null here means the first value printed as non-empty text but is not a
                    // string, for example a number.
                    if (strCategories_dummy != null)
                    {
                        // The bound and each element are read by fetching the item again on every
                        // pass. The loop covers every value of a multi-valued Categories item in
                        // stored order.
                        for (int i = 0; i < ((object[])contactsDoc.GetItemValue("Categories")).Length; i++)
                        {

                            // Values that are not strings become null here and are skipped by the
                            // test below, so they do not appear in the joined text.
                            strCategories_dummy_node = ((object[])contactsDoc.GetItemValue("Categories"))[i] as string;
                            // Empty strings are skipped too, so blank entries never produce
                            // doubled commas.
                            if (strCategories_dummy_node != null && strCategories_dummy_node != "")
                            {
                                // Each kept value is appended with a trailing comma. For example,
                                // values "Work", "" and "Family" build "Work,Family," across three
                                // passes, with the empty entry adding nothing.
                                strCategories = strCategories + strCategories_dummy_node + ",";
                            }


                        }
                        // Because the first value is a non-empty string on this path, at least one
                        // value has been appended by this point.
                        if (strCategories != null && strCategories != "")
                        {
                            // Remove drops the last character, which is the trailing comma.
                            // "Work,Family," becomes "Work,Family", and a single value "Work" ends
                            // as "Work".
                            strCategories = strCategories.Remove(strCategories.Length - 1);
                        }
                        else
                        {
                            strCategories = "";
                        }
                    }
                    else
                    {
                        // This branch is reached when the first value prints as non-empty text but
                        // is not a string. It repeats the same "as string" read, so strCategories
                        // ends up null for such items.
                        strCategories = ((object[])contactsDoc.GetItemValue("Categories"))[0] as string;
                    }
                }
                else
                {
                    // An empty first value stores Categories as an empty string, not null, unlike
                    // the other string fields, which stay null for non-string values.
                    strCategories = "";
                }
                // The remaining items are read one by one with the same first-value pattern. For
                // multi-valued items, only their first value is kept.
                string strCellPhoneName = ((object[])contactsDoc.GetItemValue("CellPhoneName"))[0] as string;
                string strCertificate = ((object[])contactsDoc.GetItemValue("Certificate"))[0] as string;
                string strChildren = ((object[])contactsDoc.GetItemValue("Children"))[0] as string;
                string strCity = ((object[])contactsDoc.GetItemValue("City"))[0] as string;
                string strComment = ((object[])contactsDoc.GetItemValue("Comment"))[0] as string;
                string strCompanyName = ((object[])contactsDoc.GetItemValue("CompanyName"))[0] as string;
                string strCountry = ((object[])contactsDoc.GetItemValue("Country"))[0] as string;
                string strCustom1 = ((object[])contactsDoc.GetItemValue("Custom1"))[0] as string;
                string strCustom2 = ((object[])contactsDoc.GetItemValue("Custom2"))[0] as string;
                string strCustom3 = ((object[])contactsDoc.GetItemValue("Custom3"))[0] as string;
                string strDDA1 = ((object[])contactsDoc.GetItemValue("DDA1"))[0] as string;
                string strDDA2 = ((object[])contactsDoc.GetItemValue("DDA2"))[0] as string;
                string strDDA3 = ((object[])contactsDoc.GetItemValue("DDA3"))[0] as string;
                string strDDA4 = ((object[])contactsDoc.GetItemValue("DDA4"))[0] as string;
                string strDefaultELabelList = ((object[])contactsDoc.GetItemValue("DefaultELabelList"))[0] as string;
                string strDepartment = ((object[])contactsDoc.GetItemValue("Department"))[0] as string;
                string strDocumentAccess = ((object[])contactsDoc.GetItemValue("DocumentAccess"))[0] as string;
                // The dsp-prefixed items are read as ordinary first-value strings, with no date or
                // list handling. For example, dspAnniversary and dspBirthday stay as text,
                // separate from the DateTime fields above.
                string strdspAltName = ((object[])contactsDoc.GetItemValue("dspAltName"))[0] as string;
                string strdspAnniversary = ((object[])contactsDoc.GetItemValue("dspAnniversary"))[0] as string;
                string strdspAssistant = ((object[])contactsDoc.GetItemValue("dspAssistant"))[0] as string;
                string strdspBirthday = ((object[])contactsDoc.GetItemValue("dspBirthday"))[0] as string;
                string strdspBlogsite = ((object[])contactsDoc.GetItemValue("dspBlogsite"))[0] as string;
                string strdspCategories = ((object[])contactsDoc.GetItemValue("dspCategories"))[0] as string;
                string strdspCertificate = ((object[])contactsDoc.GetItemValue("dspCertificate"))[0] as string;
                string strdspChildren = ((object[])contactsDoc.GetItemValue("dspChildren"))[0] as string;
                string strdspCompany = ((object[])contactsDoc.GetItemValue("dspCompany"))[0] as string;
                string strdspCustom1 = ((object[])contactsDoc.GetItemValue("dspCustom1"))[0] as string;
                string strdspCustom2 = ((object[])contactsDoc.GetItemValue("dspCustom2"))[0] as string;
                string strdspCustom3 = ((object[])contactsDoc.GetItemValue("dspCustom3"))[0] as string;
                // The dspDefaultPhone items are read from 10 down to 9 in the order written here.
                // Rows.Add passes them in this same order, so the column order must match it.
                string strdspDefaultPhone10 = ((object[])contactsDoc.GetItemValue("dspDefaultPhone10"))[0] as string;
                string strdspDefaultPhone2 = ((object[])contactsDoc.GetItemValue("dspDefaultPhone2"))[0] as string;
                string strdspDefaultPhone3 = ((object[])contactsDoc.GetItemValue("dspDefaultPhone3"))[0] as string;
                string strdspDefaultPhone4 = ((object[])contactsDoc.GetItemValue("dspDefaultPhone4"))[0] as string;
                string strdspDefaultPhone5 = ((object[])contactsDoc.GetItemValue("dspDefaultPhone5"))[0] as string;
                string strdspDefaultPhone6 = ((object[])contactsDoc.GetItemValue("dspDefaultPhone6"))[0] as string;
                string strdspDefaultPhone7 = ((object[])contactsDoc.GetItemValue("dspDefaultPhone7"))[0] as string;
                string strdspDefaultPhone8 = ((object[])contactsDoc.GetItemValue("dspDefaultPhone8"))[0] as string;
                string strdspDefaultPhone9 = ((object[])contactsDoc.GetItemValue("dspDefaultPhone9"))[0] as string;
                string strdspDepartment = ((object[])contactsDoc.GetItemValue("dspDepartment"))[0] as string;
                string strdspEmail1 = ((object[])contactsDoc.GetItemValue("dspEmail1"))[0] as string;
                string strdspEmail2 = ((object[])contactsDoc.GetItemValue("dspEmail2"))[0] as string;
                string strdspEmail3 = ((object[])contactsDoc.GetItemValue("dspEmail3"))[0] as string;
                string strdspEmail4 = ((object[])contactsDoc.GetItemValue("dspEmail4"))[0] as string;
                string strdspEmail5 = ((object[])contactsDoc.GetItemValue("dspEmail5"))[0] as string;
                string strdspFullName = ((object[])contactsDoc.GetItemValue("dspFullName"))[0] as string;
                string strdspFullNameAdv = ((object[])contactsDoc.GetItemValue("dspFullNameAdv"))[0] as string;
                string strdspJobTitle = ((object[])contactsDoc.GetItemValue("dspJobTitle"))[0] as string;
                string strdspLocation = ((object[])contactsDoc.GetItemValue("dspLocation"))[0] as string;
                string strdspMailDomain = ((object[])contactsDoc.GetItemValue("dspMailDomain"))[0] as string;
                string strdspManager = ((object[])contactsDoc.GetItemValue("dspManager"))[0] as string;
                string strdspNameDisplayPref = ((object[])contactsDoc.GetItemValue("dspNameDisplayPref"))[0] as string;
                string strdspOfficePhone = ((object[])contactsDoc.GetItemValue("dspOfficePhone"))[0] as string;
                string strdspPublicKey = ((object[])contactsDoc.GetItemValue("dspPublicKey"))[0] as string;
                string strdspSametimeLogin = ((object[])contactsDoc.GetItemValue("dspSametimeLogin"))[0] as string;
                string strdspShortName = ((object[])contactsDoc.GetItemValue("dspShortName"))[0] as string;
                string strdspSpouse = ((object[])contactsDoc.GetItemValue("dspSpouse"))[0] as string;
                string strdspUserCert = ((object[])contactsDoc.GetItemValue("dspUserCert"))[0] as string;
                string strdspWebSite = ((object[])contactsDoc.GetItemValue("dspWebSite"))[0] as string;
                string strdspX509 = ((object[])contactsDoc.GetItemValue("dspX509"))[0] as string;
                string strELabel1 = ((object[])contactsDoc.GetItemValue("ELabel1"))[0] as string;
                string strELabel2 = ((object[])contactsDoc.GetItemValue("ELabel2"))[0] as string;
                string strELabel3 = ((object[])contactsDoc.GetItemValue("ELabel3"))[0] as string;
                string strELabel4 = ((object[])contactsDoc.GetItemValue("ELabel4"))[0] as string;
                // The item name string here is written as "Elabel5" and is used exactly as it
                // stands.
                string strELabel5 = ((object[])contactsDoc.GetItemValue("Elabel5"))[0] as string;
                // Only email_1 and email_5 and their MS_ counterparts are read among the numbered
                // email items. Each keeps its own column position in the row.
                string strEMail1 = ((object[])contactsDoc.GetItemValue("email_1"))[0] as string;
                string strEMail5 = ((object[])contactsDoc.GetItemValue("email_5"))[0] as string;
                string strFirstName = ((object[])contactsDoc.GetItemValue("FirstName"))[0] as string;
                string strForm = ((object[])contactsDoc.GetItemValue("Form"))[0] as string;
                string strFullName = ((object[])contactsDoc.GetItemValue("FullName"))[0] as string;
                string strFullNameInput = ((object[])contactsDoc.GetItemValue("FullNameInput"))[0] as string;
                string strHomeAddress = ((object[])contactsDoc.GetItemValue("HomeAddress"))[0] as string;
                string strHomeFaxPhoneNumber = ((object[])contactsDoc.GetItemValue("HomeFaxPhoneNumber"))[0] as string;
                string strInternetAddress = ((object[])contactsDoc.GetItemValue("InternetAddress"))[0] as string;
                string strInternetAddress1 = ((object[])contactsDoc.GetItemValue("InternetAddress1"))[0] as string;
                string strJobTitle = ((object[])contactsDoc.GetItemValue("JobTitle"))[0] as string;
                string strLastName = ((object[])contactsDoc.GetItemValue("LastName"))[0] as string;
                string strLocation = ((object[])contactsDoc.GetItemValue("Location"))[0] as string;
                string strLogo = ((object[])contactsDoc.GetItemValue("Logo"))[0] as string;
                string strMailAddress = ((object[])contactsDoc.GetItemValue("MailAddress"))[0] as string;
                string strMailDomain = ((object[])contactsDoc.GetItemValue("MailDomain"))[0] as string;
                string strMailSystem = ((object[])contactsDoc.GetItemValue("MailSystem"))[0] as string;
                string strManager = ((object[])contactsDoc.GetItemValue("Manager"))[0] as string;
                string strMiddleInitial = ((object[])contactsDoc.GetItemValue("MiddleInitial"))[0] as string;
                string strmiscPhone1 = ((object[])contactsDoc.GetItemValue("miscPhone1"))[0] as string;
                string strmiscPhone2 = ((object[])contactsDoc.GetItemValue("miscPhone2"))[0] as string;
                string strmiscPhone3 = ((object[])contactsDoc.GetItemValue("miscPhone3"))[0] as string;
                string strMS_email1 = ((object[])contactsDoc.GetItemValue("MS_email_1"))[0] as string;
                string strMS_email5 = ((object[])contactsDoc.GetItemValue("MS_email_5"))[0] as string;
                string strMS_miscphone1 = ((object[])contactsDoc.GetItemValue("MS_miscphone1"))[0] as string;
                string strMS_miscphone2 = ((object[])contactsDoc.GetItemValue("MS_miscphone2"))[0] as string;
                string strMS_miscphone3 = ((object[])contactsDoc.GetItemValue("MS_miscphone3"))[0] as string;
                string strNameDisplayPref = ((object[])contactsDoc.GetItemValue("NameDisplayPref"))[0] as string;
                string strNameHelperInput = ((object[])contactsDoc.GetItemValue("NameHelperInput"))[0] as string;
                string strO = ((object[])contactsDoc.GetItemValue("O"))[0] as string;
                string strOfficeCity = ((object[])contactsDoc.GetItemValue("OfficeCity"))[0] as string;
                string strOfficeCountry = ((object[])contactsDoc.GetItemValue("OfficeCountry"))[0] as string;
                string strOfficeFAXPhoneNumber = ((object[])contactsDoc.GetItemValue("OfficeFAXPhoneNumber"))[0] as string;
                string strOfficePhoneNumber = ((object[])contactsDoc.GetItemValue("OfficePhoneNumber"))[0] as string;
                string strOfficeState = ((object[])contactsDoc.GetItemValue("OfficeState"))[0] as string;
                string strOfficeStreetAddress = ((object[])contactsDoc.GetItemValue("OfficeStreetAddress"))[0] as string;
                string strOfficeZip = ((object[])contactsDoc.GetItemValue("OfficeZip"))[0] as string;
                string strOtherCity = ((object[])contactsDoc.GetItemValue("OtherCity"))[0] as string;
                string strOtherCountry = ((object[])contactsDoc.GetItemValue("OtherCountry"))[0] as string;
                string strOtherState = ((object[])contactsDoc.GetItemValue("OtherState"))[0] as string;
                string strOtherStreetAddress = ((object[])contactsDoc.GetItemValue("OtherStreetAddress"))[0] as string;
                string strOtherZip = ((object[])contactsDoc.GetItemValue("OtherZip"))[0] as string;
                string strOU1 = ((object[])contactsDoc.GetItemValue("OU1"))[0] as string;
                string strOU2 = ((object[])contactsDoc.GetItemValue("OU2"))[0] as string;
                string strOU3 = ((object[])contactsDoc.GetItemValue("OU3"))[0] as string;
                string strOU4 = ((object[])contactsDoc.GetItemValue("OU4"))[0] as string;
                string strPersPager = ((object[])contactsDoc.GetItemValue("PersPager"))[0] as string;
                // The phone_1 to phone_10 items are read here. In Rows.Add, however, they are
                // passed last, after strZip. Reading order does not matter; only the argument
                // order in Rows.Add sets the columns they land in.
                string strphone1 = ((object[])contactsDoc.GetItemValue("phone_1"))[0] as string;
                string strphone2 = ((object[])contactsDoc.GetItemValue("phone_2"))[0] as string;
                string strphone3 = ((object[])contactsDoc.GetItemValue("phone_3"))[0] as string;
                string strphone4 = ((object[])contactsDoc.GetItemValue("phone_4"))[0] as string;
                string strphone5 = ((object[])contactsDoc.GetItemValue("phone_5"))[0] as string;
                // The item name here is "phone_6a". Its local is passed in the phone_6 slot of the
                // trailing phone group.
                string strphone6a = ((object[])contactsDoc.GetItemValue("phone_6a"))[0] as string;
                string strphone7 = ((object[])contactsDoc.GetItemValue("phone_7"))[0] as string;
                string strphone8 = ((object[])contactsDoc.GetItemValue("phone_8"))[0] as string;
                string strphone9 = ((object[])contactsDoc.GetItemValue("phone_9"))[0] as string;
                string strphone10 = ((object[])contactsDoc.GetItemValue("phone_10"))[0] as string;
                // The PhoneNumber group reads the base item plus suffixes _10, _6, _8 and _9, in
                // that order. They are passed to Rows.Add in the same order.
                string strPhoneNumber = ((object[])contactsDoc.GetItemValue("PhoneNumber"))[0] as string;
                string strPhoneNumber_10 = ((object[])contactsDoc.GetItemValue("PhoneNumber_10"))[0] as string;
                string strPhoneNumber_6 = ((object[])contactsDoc.GetItemValue("PhoneNumber_6"))[0] as string;
                string strPhoneNumber_8 = ((object[])contactsDoc.GetItemValue("PhoneNumber_8"))[0] as string;
                string strPhoneNumber_9 = ((object[])contactsDoc.GetItemValue("PhoneNumber_9"))[0] as string;
                // Photo and Logo are read with the same "as string" cast, so a first value that is
                // not text is stored as null.
                string strPhoto = ((object[])contactsDoc.GetItemValue("Photo"))[0] as string;
                string strPhotoURL = ((object[])contactsDoc.GetItemValue("PhotoURL"))[0] as string;
                string strprimaryAddress = ((object[])contactsDoc.GetItemValue("primaryAddress"))[0] as string;
                string strprimaryPhoneNumber = ((object[])contactsDoc.GetItemValue("primaryPhoneNumber"))[0] as string;
                string strPrimaryPick = ((object[])contactsDoc.GetItemValue("PrimaryPick"))[0] as string;
                string strPRMD = ((object[])contactsDoc.GetItemValue("PRMD"))[0] as string;
                string strPublicKey = ((object[])contactsDoc.GetItemValue("PublicKey"))[0] as string;
                string strSametimeLogin = ((object[])contactsDoc.GetItemValue("SametimeLogin"))[0] as string;
                string strSavedUpdate = ((object[])contactsDoc.GetItemValue("SavedUpdate"))[0] as string;
                string strsetField = ((object[])contactsDoc.GetItemValue("setField"))[0] as string;
                string strShimmerFields = ((object[])contactsDoc.GetItemValue("ShimmerFields"))[0] as string;
                string strShortName = ((object[])contactsDoc.GetItemValue("ShortName"))[0] as string;
                string strSpouse = ((object[])contactsDoc.GetItemValue("Spouse"))[0] as string;
                string strState = ((object[])contactsDoc.GetItemValue("State"))[0] as string;
                string strStreetAddress = ((object[])contactsDoc.GetItemValue("StreetAddress"))[0] as string;
                string strSuffix = ((object[])contactsDoc.GetItemValue("Suffix"))[0] as string;
                string strTitle = ((object[])contactsDoc.GetItemValue("Title"))[0] as string;
                string strType = ((object[])contactsDoc.GetItemValue("Type"))[0] as string;
                string strUnmappedData = ((object[])contactsDoc.GetItemValue("UnmappedData"))[0] as string;
                string strUserCertificateDisplay = ((object[])contactsDoc.GetItemValue("userCertificateDisplay"))[0] as string;
                string strWebsite = ((object[])contactsDoc.GetItemValue("Website"))[0] as string;
                string strX121 = ((object[])contactsDoc.GetItemValue("X121"))[0] as string;
                string strX509Issuers = ((object[])contactsDoc.GetItemValue("X509Issuers"))[0] as string;
                // This is the last item read. A failure in any read before this point means
                // Rows.Add below is never reached.
                string strZip = ((object[])contactsDoc.GetItemValue("Zip"))[0] as string;

                // Rows is the live collection of the shared ContactTable, so adding to it changes
                // the table that other members of this class read.
                DataRowCollection dRowCont = ContactTable.Rows;

                // Rows.Add takes the values as a params array and fills the new row's columns
                // strictly by position. More values than columns, or a value the column type
                // cannot accept, throws, and control goes to the catch block. The leading 0 and
                // "Contact" are the same for every row. The trailing "False" is passed as a string
                // literal, not a bool.
                dRowCont.Add(
                    0,
                    "Contact",
                    strADMD,
                    strAltFullName,
                    strAltFullNameLanguage,
                    strAltFullNameLanguageDisplay1,
                    strAltFullNameSort,
                    dtAnniversary,
                    strAreaCodeFromLoc,
                    strAssistant,
                    dtBirthday,
                    strBlogsite,
                    strBriefcase,
                    strBusinessAddress,
                    strC,
                    strCategories,
                    strCellPhoneName,
                    strCertificate,
                    strChildren,
                    strCity,
                    strComment,
                    strCompanyName,
                    strCountry,
                    strCustom1,
                    strCustom2,
                    strCustom3,
                    strDDA1,
                    strDDA2,
                    strDDA3,
                    strDDA4,
                    strDefaultELabelList,
                    strDepartment,
                    strDocumentAccess,
                    strdspAltName,
                    strdspAnniversary,
                    strdspAssistant,
                    strdspBirthday,
                    strdspBlogsite,
                    strdspCategories,
                    strdspCertificate,
                    strdspChildren,
                    strdspCompany,
                    strdspCustom1,
                    strdspCustom2,
                    strdspCustom3,
                    strdspDefaultPhone10,
                    strdspDefaultPhone2,
                    strdspDefaultPhone3,
                    strdspDefaultPhone4,
                    strdspDefaultPhone5,
                    strdspDefaultPhone6,
                    strdspDefaultPhone7,
                    strdspDefaultPhone8,
                    strdspDefaultPhone9,
                    strdspDepartment,
                    strdspEmail1,
                    strdspEmail2,
                    strdspEmail3,
                    strdspEmail4,
                    strdspEmail5,
                    strdspFullName,
                    strdspFullNameAdv,
                    strdspJobTitle,
                    strdspLocation,
                    strdspMailDomain,
                    strdspManager,
                    strdspNameDisplayPref,
                    strdspOfficePhone,
                    strdspPublicKey,
                    strdspSametimeLogin,
                    strdspShortName,
                    strdspSpouse,
                    strdspUserCert,
                    strdspWebSite,
                    strdspX509,
                    strELabel1,
                    strELabel2,
                    strELabel3,
                    strELabel4,
                    strELabel5,
                    strEMail1,
                    strEMail5,
                    strFirstName,
                    strForm,
                    strFullName,
                    strFullNameInput,
                    strHomeAddress,
                    strHomeFaxPhoneNumber,
                    strInternetAddress,
                    strInternetAddress1,
                    strJobTitle,
                    strLastName,
                    strLocation,
                    strLogo,
                    strMailAddress,
                    strMailDomain,
                    strMailSystem,
                    strManager,
                    strMiddleInitial,
                    strmiscPhone1,
                    strmiscPhone2,
                    strmiscPhone3,
                    strMS_email1,
                    strMS_email5,
                    strMS_miscphone1,
                    strMS_miscphone2,
                    strMS_miscphone3,
                    strNameDisplayPref,
                    strNameHelperInput,
                    strO,
                    strOfficeCity,
                    strOfficeCountry,
                    strOfficeFAXPhoneNumber,
                    strOfficePhoneNumber,
                    strOfficeState,
                    strOfficeStreetAddress,
                    strOfficeZip,
                    strOtherCity,
                    strOtherCountry,
                    strOtherState,
                    strOtherStreetAddress,
                    strOtherZip,
                    strOU1,
                    strOU2,
                    strOU3,
                    strOU4,
                    strPersPager,
                    strPhoneNumber,
                    strPhoneNumber_10,
                    strPhoneNumber_6,
                    strPhoneNumber_8,
                    strPhoneNumber_9,
                    strPhoto,
                    strPhotoURL,
                    strprimaryAddress,
                    strprimaryPhoneNumber,
                    strPrimaryPick,
                    strPRMD,
                    strPublicKey,
                    strSametimeLogin,
                    strSavedUpdate,
                    strsetField,
                    strShimmerFields,
                    strShortName,
                    strSpouse,
                    strState,
                    strStreetAddress,
                    strSuffix,
                    strTitle,
                    strType,
                    strUnmappedData,
                    strUserCertificateDisplay,
                    strWebsite,
                    strX121,
                    strX509Issuers,
                    strZip,
                    strphone1,
                    strphone2,
                    strphone3,
                    strphone4,
                    strphone5,
                    strphone6a,
                    strphone7,
                    strphone8,
                    strphone9,
                    strphone10,
                    "False"
                    );
            }
            catch (Exception excep)
            {
                // The stack trace and message are joined with no separator, and the exception is
                // not rethrown. The caller gets no signal that this contact was skipped, and only
                // this log line records it.
                m_objLogFile.Error("NSFClass class : addContactTableData :  On " + excep.StackTrace + excep.Message);
            }

        }
    }
}
