/*
 * Converts one Domino contact document into a row of the ContactTable field and passes that row on
 * to createContactItem. addContactTableData reads each item by name through GetItemValue, mostly
 * keeping only the first value as a string. Two date items, the multi-valued Categories item and
 * the second values of two phone items get special handling. It then fetches the document's
 * attachments, adds one row in the column order of the table, hands the row to createContactItem
 * and removes it again, so the table acts as a one-row staging area. Failures are logged with
 * m_strNSFName and swallowed, and the COM document is released on every path.
 */
namespace PrinoVex.MailMigration
{
    using System;
    using System.Collections;
    using System.Data;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using Domino;

    internal partial class NsfToExchangeConversion {

        /// <summary>
        /// NoInlining keeps this method as its own stack frame, so the stack trace written in the
        /// catch block names it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void addContactTableData(NotesDocument contactsDoc)
        {
            // Every exception raised inside is caught below and logged, not rethrown, so the
            // caller sees no exception even when this contact could not be converted.
            try
            {
                #region Procedure
                // GetItemValue gives the item's values as a COM array, cast here to object[].
                // Index 0 is the first value, and the as-cast leaves null whenever that value is
                // not a string, such as a number or a date. The plain text items below all follow
                // this pattern.
                string ADMD = ((object[])contactsDoc.GetItemValue("ADMD"))[0] as string;
                string AltFullName = ((object[])contactsDoc.GetItemValue("AltFullName"))[0] as string;
                string AltFullNameLanguage = ((object[])contactsDoc.GetItemValue("AltFullNameLanguage"))[0] as string;
                string AltFullNameLanguageDisplay_1 = ((object[])contactsDoc.GetItemValue("AltFullNameLanguageDisplay_1"))[0] as string;
                string AltFullNameSort = ((object[])contactsDoc.GetItemValue("AltFullNameSort"))[0] as string;
                // MinValue is what ends up in the row when the item holds DBNull or a value whose
                // text form is empty.
                DateTime Anniversary = DateTime.MinValue;
                // A DBNull first value skips conversion entirely and leaves MinValue in place.
                if (!((object[])contactsDoc.GetItemValue("Anniversary"))[0].Equals(System.DBNull.Value))
                {
                    // Testing the text form first keeps Convert.ToDateTime away from an empty
                    // string, which it cannot parse.
                    if (!string.IsNullOrEmpty(((object[])contactsDoc.GetItemValue("Anniversary"))[0].ToString()))
                    {
                        // Convert.ToDateTime returns a DateTime value unchanged and parses a
                        // string using the current culture, so a date stored as text is read by
                        // the machine's regional settings.
                        Anniversary = Convert.ToDateTime(((object[])contactsDoc.GetItemValue("Anniversary"))[0]);
                    }
                    else
                    {
                        Anniversary = DateTime.MinValue;
                    }
                }
                string AreaCodeFromLoc = ((object[])contactsDoc.GetItemValue("AreaCodeFromLoc"))[0] as string;
                string Assistant = ((object[])contactsDoc.GetItemValue("Assistant"))[0] as string;
                // Birthday follows the same rules as Anniversary: DBNull or empty text gives
                // MinValue, and anything else goes through Convert.ToDateTime.
                DateTime Birthday = DateTime.MinValue;
                if (!((object[])contactsDoc.GetItemValue("Birthday"))[0].Equals(System.DBNull.Value))
                {
                    if (!string.IsNullOrEmpty(((object[])contactsDoc.GetItemValue("Birthday"))[0].ToString()))
                    {
                        Birthday = Convert.ToDateTime(((object[])contactsDoc.GetItemValue("Birthday"))[0]);
                    }
                    else
                    {
                        Birthday = DateTime.MinValue;
                    }
                }
                string Blogsite = ((object[])contactsDoc.GetItemValue("Blogsite"))[0] as string;
                string Briefcase = ((object[])contactsDoc.GetItemValue("Briefcase"))[0] as string;
                string BusinessAddress = ((object[])contactsDoc.GetItemValue("BusinessAddress"))[0] as string;
                string C = ((object[])contactsDoc.GetItemValue("C"))[0] as string;
                // Category receives the comma-joined list of all category values. Categories holds
                // only the first value and acts as the gate for the join.
                string Category = null;
                string Categories = null;
                string strCategory = null;
                int ArrayCount;
                // If the first value is null or has empty text, Category is set to an empty
                // string, so the row carries "" rather than null.
                if (((object[])contactsDoc.GetItemValue("Categories"))[0] != null)
                {
                    if (((object[])contactsDoc.GetItemValue("Categories"))[0].ToString().Length > 0)
                    {
                        Categories = ((object[])contactsDoc.GetItemValue("Categories"))[0] as string;
                        if (Categories != null)
                        {
                            // Walks every value of the multi-valued item, skipping null or empty
                            // entries and appending a comma after each kept one. For the values
                            // Work, "" and VIP this builds "Work,VIP,".
                            for (ArrayCount = 0; ArrayCount < ((object[])contactsDoc.GetItemValue("Categories")).Length; ArrayCount++)
                            {
                                strCategory = ((object[])contactsDoc.GetItemValue("Categories"))[ArrayCount] as string;
                                if (strCategory != null && strCategory != "")
                                {
                                    // Appending onto the initial null works because C# string
                                    // concatenation treats null as empty.
                                    Category += strCategory + ",";
                                }
                            }
                            // Drops the one trailing comma, turning "Work,VIP," into "Work,VIP".
                            // If no entry was kept, Category is still null here and becomes "".
                            if (Category != null && Category != "")
                                Category = Category.Remove(Category.Length - 1);
                            else
                                Category = "";
                        }
                        else
                        {
                            // Reached only when the first value is not a string, in which case the
                            // same as-cast gives Category null.
                            Category = ((object[])contactsDoc.GetItemValue("Categories"))[0] as string;
                        }
                    }
                    else
                        Category = "";
                }
                else
                    Category = "";
                string CellPhoneNumber = ((object[])contactsDoc.GetItemValue("CellPhoneNumber"))[0] as string;
                string dspCellPhone = ((object[])contactsDoc.GetItemValue("dspCellPhone"))[0] as string;
                string Certificate = ((object[])contactsDoc.GetItemValue("Certificate"))[0] as string;
                string Children = ((object[])contactsDoc.GetItemValue("Children"))[0] as string;
                string City = ((object[])contactsDoc.GetItemValue("City"))[0] as string;
                string Comment = ((object[])contactsDoc.GetItemValue("Comment"))[0] as string;
                string CompanyName = ((object[])contactsDoc.GetItemValue("CompanyName"))[0] as string;
                string Country = ((object[])contactsDoc.GetItemValue("Country"))[0] as string;
                string Custom1 = ((object[])contactsDoc.GetItemValue("Custom1"))[0] as string;
                string Custom2 = ((object[])contactsDoc.GetItemValue("Custom2"))[0] as string;
                string Custom3 = ((object[])contactsDoc.GetItemValue("Custom3"))[0] as string;
                string DDA1 = ((object[])contactsDoc.GetItemValue("DDA1"))[0] as string;
                string DDA2 = ((object[])contactsDoc.GetItemValue("DDA2"))[0] as string;
                string DDA3 = ((object[])contactsDoc.GetItemValue("DDA3"))[0] as string;
                string DDA4 = ((object[])contactsDoc.GetItemValue("DDA4"))[0] as string;
                string DefaultELabelList = ((object[])contactsDoc.GetItemValue("DefaultELabelList"))[0] as string;
                string Department = ((object[])contactsDoc.GetItemValue("Department"))[0] as string;
                string DocumentAccess = ((object[])contactsDoc.GetItemValue("DocumentAccess"))[0] as string;
                string dspAltName = ((object[])contactsDoc.GetItemValue("dspAltName"))[0] as string;
                string dspAnniversary = ((object[])contactsDoc.GetItemValue("dspAnniversary"))[0] as string;
                string dspAssistant = ((object[])contactsDoc.GetItemValue("dspAssistant"))[0] as string;
                string dspBirthday = ((object[])contactsDoc.GetItemValue("dspBirthday"))[0] as string;
                string dspBlogsite = ((object[])contactsDoc.GetItemValue("dspBlogsite"))[0] as string;
                // Only the first value of dspCategories is kept, unlike Categories above, whose
                // values are all joined.
                string dspCategories = ((object[])contactsDoc.GetItemValue("dspCategories"))[0] as string;
                string dspCertificate = ((object[])contactsDoc.GetItemValue("dspCertificate"))[0] as string;
                string dspChildren = ((object[])contactsDoc.GetItemValue("dspChildren"))[0] as string;
                string dspCompany = ((object[])contactsDoc.GetItemValue("dspCompany"))[0] as string;
                string dspCustom1 = ((object[])contactsDoc.GetItemValue("dspCustom1"))[0] as string;
                string dspCustom2 = ((object[])contactsDoc.GetItemValue("dspCustom2"))[0] as string;
                string dspCustom3 = ((object[])contactsDoc.GetItemValue("dspCustom3"))[0] as string;
                string dspDefaultPhone10 = ((object[])contactsDoc.GetItemValue("dspDefaultPhone10"))[0] as string;
                string dspDefaultPhone2 = ((object[])contactsDoc.GetItemValue("dspDefaultPhone2"))[0] as string;
                string dspDefaultPhone3 = ((object[])contactsDoc.GetItemValue("dspDefaultPhone3"))[0] as string;
                string dspDefaultPhone4 = ((object[])contactsDoc.GetItemValue("dspDefaultPhone4"))[0] as string;
                string dspDefaultPhone5 = ((object[])contactsDoc.GetItemValue("dspDefaultPhone5"))[0] as string;
                string dspDefaultPhone6 = ((object[])contactsDoc.GetItemValue("dspDefaultPhone6"))[0] as string;
                string dspDefaultPhone7 = ((object[])contactsDoc.GetItemValue("dspDefaultPhone7"))[0] as string;
                string dspDefaultPhone8 = ((object[])contactsDoc.GetItemValue("dspDefaultPhone8"))[0] as string;
                string dspDefaultPhone9 = ((object[])contactsDoc.GetItemValue("dspDefaultPhone9"))[0] as string;
                string dspDepartment = ((object[])contactsDoc.GetItemValue("dspDepartment"))[0] as string;
                string dspEmail1 = ((object[])contactsDoc.GetItemValue("dspEmail1"))[0] as string;
                string dspEmail2 = ((object[])contactsDoc.GetItemValue("dspEmail2"))[0] as string;
                string dspEmail3 = ((object[])contactsDoc.GetItemValue("dspEmail3"))[0] as string;
                string dspEmail4 = ((object[])contactsDoc.GetItemValue("dspEmail4"))[0] as string;
                string dspEmail5 = ((object[])contactsDoc.GetItemValue("dspEmail5"))[0] as string;
                string dspFullName = ((object[])contactsDoc.GetItemValue("dspFullName"))[0] as string;
                string dspFullNameAdv = ((object[])contactsDoc.GetItemValue("dspFullNameAdv"))[0] as string;
                string DisplyJobTitle = ((object[])contactsDoc.GetItemValue("DisplyJobTitle"))[0] as string;
                string dspLocation = ((object[])contactsDoc.GetItemValue("dspLocation"))[0] as string;
                string dspMailDomain = ((object[])contactsDoc.GetItemValue("dspMailDomain"))[0] as string;
                string dspManager = ((object[])contactsDoc.GetItemValue("dspManager"))[0] as string;
                string dspNameDisplayPref = ((object[])contactsDoc.GetItemValue("dspNameDisplayPref"))[0] as string;
                string dspOfficePhone = ((object[])contactsDoc.GetItemValue("dspOfficePhone"))[0] as string;
                string dspPublicKey = ((object[])contactsDoc.GetItemValue("dspPublicKey"))[0] as string;
                string dspSametimeLogin = ((object[])contactsDoc.GetItemValue("dspSametimeLogin"))[0] as string;
                string dspShortName = ((object[])contactsDoc.GetItemValue("dspShortName"))[0] as string;
                string dspSpouse = ((object[])contactsDoc.GetItemValue("dspSpouse"))[0] as string;
                string dspUserCert = ((object[])contactsDoc.GetItemValue("dspUserCert"))[0] as string;
                string dspWebSite = ((object[])contactsDoc.GetItemValue("dspWebSite"))[0] as string;
                string dspX509 = ((object[])contactsDoc.GetItemValue("dspX509"))[0] as string;
                string dspPager = ((object[])contactsDoc.GetItemValue("dspPager"))[0] as string;
                string ELabel1 = ((object[])contactsDoc.GetItemValue("ELabel1"))[0] as string;
                string ELabel2 = ((object[])contactsDoc.GetItemValue("ELabel2"))[0] as string;
                string ELabel3 = ((object[])contactsDoc.GetItemValue("ELabel3"))[0] as string;
                string ELabel4 = ((object[])contactsDoc.GetItemValue("ELabel4"))[0] as string;
                string ELabel5 = ((object[])contactsDoc.GetItemValue("Elabel5"))[0] as string;
                string email_1 = ((object[])contactsDoc.GetItemValue("email_1"))[0] as string;
                string email_5 = ((object[])contactsDoc.GetItemValue("email_5"))[0] as string;
                // FirstName and LastName are read together but sit apart in the row: FirstName
                // follows email_5 and LastName follows JobTitle, matching the column order.
                string FirstName = ((object[])contactsDoc.GetItemValue("FirstName"))[0] as string;
                string LastName = ((object[])contactsDoc.GetItemValue("LastName"))[0] as string;
                string Form = ((object[])contactsDoc.GetItemValue("Form"))[0] as string;
                string FullName = ((object[])contactsDoc.GetItemValue("FullName"))[0] as string;
                string FullNameInput = ((object[])contactsDoc.GetItemValue("FullNameInput"))[0] as string;
                string HomeAddress = ((object[])contactsDoc.GetItemValue("HomeAddress"))[0] as string;
                string HomeFaxPhoneNumber = ((object[])contactsDoc.GetItemValue("HomeFaxPhoneNumber"))[0] as string;
                string InternetAddress = ((object[])contactsDoc.GetItemValue("InternetAddress"))[0] as string;
                string InternetAddress1 = ((object[])contactsDoc.GetItemValue("InternetAddress1"))[0] as string;
                string JobTitle = ((object[])contactsDoc.GetItemValue("JobTitle"))[0] as string;
                string Location = ((object[])contactsDoc.GetItemValue("Location"))[0] as string;
                string Logo = ((object[])contactsDoc.GetItemValue("Logo"))[0] as string;
                string MailAddress = ((object[])contactsDoc.GetItemValue("MailAddress"))[0] as string;
                string miscPhone1 = ((object[])contactsDoc.GetItemValue("miscPhone1"))[0] as string;
                string miscPhone2 = ((object[])contactsDoc.GetItemValue("miscPhone2"))[0] as string;
                string miscPhone3 = ((object[])contactsDoc.GetItemValue("miscPhone3"))[0] as string;
                string MailDomain = ((object[])contactsDoc.GetItemValue("MailDomain"))[0] as string;
                string MailSystem = ((object[])contactsDoc.GetItemValue("MailSystem"))[0] as string;
                string Manager = ((object[])contactsDoc.GetItemValue("Manager"))[0] as string;
                string MiddleInitial = ((object[])contactsDoc.GetItemValue("MiddleInitial"))[0] as string;
                string MS_email_1 = ((object[])contactsDoc.GetItemValue("MS_email_1"))[0] as string;
                string MS_email_5 = ((object[])contactsDoc.GetItemValue("MS_email_5"))[0] as string;
                string MS_miscphone1 = ((object[])contactsDoc.GetItemValue("MS_miscphone1"))[0] as string;
                string MS_miscphone2 = ((object[])contactsDoc.GetItemValue("MS_miscphone2"))[0] as string;
                string MS_miscphone3 = ((object[])contactsDoc.GetItemValue("MS_miscphone3"))[0] as string;
                string NameDisplayPref = ((object[])contactsDoc.GetItemValue("NameDisplayPref"))[0] as string;
                string NameHelperInput = ((object[])contactsDoc.GetItemValue("NameHelperInput"))[0] as string;
                string O = ((object[])contactsDoc.GetItemValue("O"))[0] as string;
                string OfficeCity = ((object[])contactsDoc.GetItemValue("OfficeCity"))[0] as string;
                string OfficeCountry = ((object[])contactsDoc.GetItemValue("OfficeCountry"))[0] as string;
                string OfficeFAXPhoneNumber = ((object[])contactsDoc.GetItemValue("OfficeFAXPhoneNumber"))[0] as string;
                string dspFax = ((object[])contactsDoc.GetItemValue("dspFax"))[0] as string;
                // Only the first value of OfficePhoneNumber goes here. Its second value, if any,
                // is read into Phone2 below.
                string OfficePhoneNumber = ((object[])contactsDoc.GetItemValue("OfficePhoneNumber"))[0] as string;
                string dspPhone = ((object[])contactsDoc.GetItemValue("dspPhone"))[0] as string;
                // Phone2 stays "" when the item has a single value, so the row then gets "" rather
                // than null.
                string Phone2 = "";
                // The length check keeps a single-valued item from raising
                // IndexOutOfRangeException at index 1.
                if (((object[])contactsDoc.GetItemValue("OfficePhoneNumber")).Length > 1)
                {
                    // The as-cast still yields null if the second value is not a string.
                    Phone2 = ((object[])contactsDoc.GetItemValue("OfficePhoneNumber"))[1] as string;
                }
                string OfficeState = ((object[])contactsDoc.GetItemValue("OfficeState"))[0] as string;
                string OfficeStreetAddress = ((object[])contactsDoc.GetItemValue("OfficeStreetAddress"))[0] as string;
                string OfficeZip = ((object[])contactsDoc.GetItemValue("OfficeZip"))[0] as string;
                string OtherCity = ((object[])contactsDoc.GetItemValue("OtherCity"))[0] as string;
                string OtherCountry = ((object[])contactsDoc.GetItemValue("OtherCountry"))[0] as string;
                string OtherState = ((object[])contactsDoc.GetItemValue("OtherState"))[0] as string;
                string OtherStreetAddress = ((object[])contactsDoc.GetItemValue("OtherStreetAddress"))[0] as string;
                string OtherZip = ((object[])contactsDoc.GetItemValue("OtherZip"))[0] as string;
                string OU1 = ((object[])contactsDoc.GetItemValue("OU1"))[0] as string;
                string OU2 = ((object[])contactsDoc.GetItemValue("OU2"))[0] as string;
                string OU3 = ((object[])contactsDoc.GetItemValue("OU3"))[0] as string;
                string OU4 = ((object[])contactsDoc.GetItemValue("OU4"))[0] as string;
                string PersPager = ((object[])contactsDoc.GetItemValue("PersPager"))[0] as string;
                string phone_1 = ((object[])contactsDoc.GetItemValue("phone_1"))[0] as string;
                string phone_2 = ((object[])contactsDoc.GetItemValue("phone_2"))[0] as string;
                string phone_3 = ((object[])contactsDoc.GetItemValue("phone_3"))[0] as string;
                string phone_4 = ((object[])contactsDoc.GetItemValue("phone_4"))[0] as string;
                string phone_5 = ((object[])contactsDoc.GetItemValue("phone_5"))[0] as string;
                string phone_6a = ((object[])contactsDoc.GetItemValue("phone_6a"))[0] as string;
                string phone_7 = ((object[])contactsDoc.GetItemValue("phone_7"))[0] as string;
                string phone_8 = ((object[])contactsDoc.GetItemValue("phone_8"))[0] as string;
                string phone_9 = ((object[])contactsDoc.GetItemValue("phone_9"))[0] as string;
                string phone_10 = ((object[])contactsDoc.GetItemValue("phone_10"))[0] as string;
                string PhoneNumber = ((object[])contactsDoc.GetItemValue("PhoneNumber"))[0] as string;
                // Phone1 mirrors Phone2 for the PhoneNumber item: its second value, or "" when
                // there is only one. In the row, Phone2 comes before Phone1.
                string Phone1 = "";
                if (((object[])contactsDoc.GetItemValue("PhoneNumber")).Length > 1)
                {
                    Phone1 = ((object[])contactsDoc.GetItemValue("PhoneNumber"))[1] as string;
                }
                // The numbered PhoneNumber items keep only their first value, like the plain text
                // items above.
                string PhoneNumber_10 = ((object[])contactsDoc.GetItemValue("PhoneNumber_10"))[0] as string;
                string PhoneNumber_6 = ((object[])contactsDoc.GetItemValue("PhoneNumber_6"))[0] as string;
                string PhoneNumber_8 = ((object[])contactsDoc.GetItemValue("PhoneNumber_8"))[0] as string;
                string PhoneNumber_9 = ((object[])contactsDoc.GetItemValue("PhoneNumber_9"))[0] as string;
                string Photo = ((object[])contactsDoc.GetItemValue("Photo"))[0] as string;
                string PhotoURL = ((object[])contactsDoc.GetItemValue("PhotoURL"))[0] as string;
                string primaryAddress = ((object[])contactsDoc.GetItemValue("primaryAddress"))[0] as string;
                string primaryPhoneNumber = ((object[])contactsDoc.GetItemValue("primaryPhoneNumber"))[0] as string;
                string PrimaryPick = ((object[])contactsDoc.GetItemValue("PrimaryPick"))[0] as string;
                string PRMD = ((object[])contactsDoc.GetItemValue("PRMD"))[0] as string;
                string PublicKey = ((object[])contactsDoc.GetItemValue("PublicKey"))[0] as string;
                string SametimeLogin = ((object[])contactsDoc.GetItemValue("SametimeLogin"))[0] as string;
                string SavedUpdate = ((object[])contactsDoc.GetItemValue("SavedUpdate"))[0] as string;
                string setField = ((object[])contactsDoc.GetItemValue("setField"))[0] as string;
                string ShimmerFields = ((object[])contactsDoc.GetItemValue("ShimmerFields"))[0] as string;
                string ShortName = ((object[])contactsDoc.GetItemValue("ShortName"))[0] as string;
                string Spouse = ((object[])contactsDoc.GetItemValue("Spouse"))[0] as string;
                string State = ((object[])contactsDoc.GetItemValue("State"))[0] as string;
                string StreetAddress = ((object[])contactsDoc.GetItemValue("StreetAddress"))[0] as string;
                string Suffix = ((object[])contactsDoc.GetItemValue("Suffix"))[0] as string;
                string Title = ((object[])contactsDoc.GetItemValue("Title"))[0] as string;
                string Type = ((object[])contactsDoc.GetItemValue("Type"))[0] as string;
                string UnmappedData = ((object[])contactsDoc.GetItemValue("UnmappedData"))[0] as string;
                string userCertificateDisplay = ((object[])contactsDoc.GetItemValue("userCertificateDisplay"))[0] as string;
                string Website = ((object[])contactsDoc.GetItemValue("Website"))[0] as string;
                string X121 = ((object[])contactsDoc.GetItemValue("X121"))[0] as string;
                string X509Issuers = ((object[])contactsDoc.GetItemValue("X509Issuers"))[0] as string;
                string Zip = ((object[])contactsDoc.GetItemValue("Zip"))[0] as string;
                // getAttachment receives the document, null and the folder in m_strAttachmentPath.
                // Its result is treated below as a ';'-separated string.
                string attachment = getAttachment(contactsDoc, null, m_strAttachmentPath);
                string attachmentPath = string.Empty;
                string[] arrAttachments;
                // A null or empty result leaves attachmentPath as string.Empty.
                if (attachment != "" && attachment != null)
                {
                    // String.Split always returns at least one element, so for any non-empty text
                    // the first entry is taken. For "x;y", attachmentPath becomes "x", while the
                    // whole string "x;y" is also stored in its own column.
                    arrAttachments = attachment.Split(';');
                    if (arrAttachments.Length > 0)
                        attachmentPath = arrAttachments[0];
                }
                string MiscLabel1 = ((object[])contactsDoc.GetItemValue("MiscLabel1"))[0] as string;
                string MiscLabel2 = ((object[])contactsDoc.GetItemValue("MiscLabel2"))[0] as string;
                string MiscLabel3 = ((object[])contactsDoc.GetItemValue("MiscLabel3"))[0] as string;
                // strUname is a second read of AltFullNameSort and fills the last column of the
                // row.
                string strUname = ((object[])contactsDoc.GetItemValue("AltFullNameSort"))[0] as string;
                // Rows.Add assigns values by position, so this argument order must match the
                // ContactTable column order exactly. The row starts with 0 and the text "Contact",
                // places the literal "False" after phone_10, and ends with the attachment values
                // and strUname. Rows.Add throws if more values than columns are given or if a
                // value cannot be stored in its column's type. Any such exception lands in the
                // catch block, and no row is added.
                ContactTable.Rows.Add(0, "Contact", ADMD, AltFullName, AltFullNameLanguage, AltFullNameLanguageDisplay_1, AltFullNameSort, Anniversary, AreaCodeFromLoc, Assistant, Birthday, Blogsite,
                    Briefcase, BusinessAddress, C, Category, CellPhoneNumber, Certificate, Children, City, Comment, CompanyName, Country, Custom1, Custom2, Custom3,
                    DDA1, DDA2, DDA3, DDA4, DefaultELabelList, Department, DocumentAccess, dspAltName, dspAnniversary, dspAssistant, dspBirthday, dspBlogsite,
                    dspCategories, dspCertificate, dspChildren, dspCompany, dspCustom1, dspCustom2, dspCustom3, dspDefaultPhone10, dspDefaultPhone2,
                    dspDefaultPhone3, dspDefaultPhone4, dspDefaultPhone5, dspDefaultPhone6, dspDefaultPhone7, dspDefaultPhone8, dspDefaultPhone9,
                    dspDepartment, dspEmail1, dspEmail2, dspEmail3, dspEmail4, dspEmail5, dspFullName, dspFullNameAdv, DisplyJobTitle, dspLocation,
                    dspMailDomain, dspManager, dspNameDisplayPref, dspOfficePhone, dspPublicKey, dspSametimeLogin, dspShortName, dspSpouse, dspUserCert,
                    dspWebSite, dspX509, ELabel1, ELabel2, ELabel3, ELabel4, ELabel5, email_1, email_5, FirstName, Form, FullName, FullNameInput, HomeAddress, 
                    HomeFaxPhoneNumber, InternetAddress, InternetAddress1, JobTitle, LastName, Location, Logo, MailAddress, MailDomain, MailSystem, Manager, 
                    MiddleInitial, miscPhone1, miscPhone2, miscPhone3, MS_email_1, MS_email_5, MS_miscphone1, MS_miscphone2, MS_miscphone3, NameDisplayPref, 
                    NameHelperInput, O, OfficeCity, OfficeCountry, OfficeFAXPhoneNumber, OfficePhoneNumber, OfficeState, OfficeStreetAddress, OfficeZip, OtherCity,
                    OtherCountry, OtherState, OtherStreetAddress, OtherZip, OU1, OU2, OU3, OU4, PersPager, PhoneNumber, PhoneNumber_10, PhoneNumber_6, PhoneNumber_8, PhoneNumber_9,
                    Photo, PhotoURL, primaryAddress, primaryPhoneNumber, PrimaryPick, PRMD, PublicKey, SametimeLogin, SavedUpdate, setField, ShimmerFields, ShortName,
                    Spouse, State, StreetAddress, Suffix, Title, Type, UnmappedData, userCertificateDisplay, Website, X121, X509Issuers, Zip, phone_1, phone_2, phone_3,
                    phone_4, phone_5, phone_6a, phone_7, phone_8, phone_9, phone_10, "False", Phone2, Phone1, dspPager, attachmentPath, dspFax, dspPhone, dspCellPhone,
                    MiscLabel1, MiscLabel2, MiscLabel3, attachment, strUname);

                // Index 0 is the row just added only if the table was empty before this call.
                // Removing the row after createContactItem keeps it that way for the next contact.
                DataRow dr1 = ContactTable.Rows[0];
                if (dr1 != null)
                {
                    // createContactItem gets the row while it is still in the table. The removal
                    // below runs only if this call returns without throwing.
                    createContactItem(dr1);
                    // Removing the row leaves the table empty again, which the Rows[0] lookup on
                    // the next call depends on.
                    ContactTable.Rows.Remove(dr1);
                }
                #endregion
            }
            catch (Exception excE)
            {
                // The separator line carries m_strNSFName, so the error entries that follow name
                // the NSF being converted.
                m_objLogFile.Error("-------------" + m_strNSFName + "---------------");
                m_objLogFile.Error("NsfToExchangeConversion class -> addContactTableData() : " + excE.Message);
                // The stack trace shows which GetItemValue read, cast or conversion threw, which
                // the message alone often does not.
                m_objLogFile.Error("Stack Strace ::" + excE.StackTrace);
            }
            finally
            {
                // Runs after success and failure alike, so the COM reference passed in is released
                // even when reading an item threw.
                if (contactsDoc != null)
                {
                    // ReleaseComObject lowers the runtime callable wrapper's reference count. The
                    // caller must not use its contactsDoc reference after this method returns,
                    // because the wrapper may no longer be tied to the underlying COM object.
                    Marshal.ReleaseComObject(contactsDoc);
                }
                // Clears only this method's copy of the parameter. The caller's variable still
                // refers to the released wrapper.
                contactsDoc = null;
            }
        }

    }
}
