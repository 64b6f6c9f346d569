/*
 * Reads one Domino contact document item by item through COM interop and flattens its fields into
 * one positional row of the shared ContactTable. Along the way it normalizes a few fields: two
 * dates, a comma-joined category list, two phone type labels, two fallback e-mail fields and the
 * first image attachment name. The row is then handed to createContactItem and removed from the
 * table, so the table is empty again before the next contact arrives. Any exception skips the rest
 * of that contact and is written both to the migration log file and to m_objLogFile. The finally
 * block releases the COM document whether the contact succeeded or not.
 */
using System;
using System.Data;
using System.Runtime.CompilerServices;
using Domino;
namespace PrinoVex.MailMigration
{
    partial class NsfToPstConversion
    {
        #region Contact
        /// <summary>
        /// The JIT never inlines this method into its callers. The method takes ownership of
        /// contactsDoc: its finally block releases the COM wrapper, so the caller should not touch
        /// the same NotesDocument afterwards.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void addContactTableData(NotesDocument contactsDoc)
        {
            // Declared outside the try so the catch block can log the contact's name and address.
            // They stay null if the failure happens before their assignments further down.
            string contactEmail = null;
            string strFullName = null;
            try
            {
                // Every item is read the same way: GetItemValue's result is treated as an array of
                // item values and only element 0 is taken. The `as string` cast yields null rather
                // than throwing when that element is not a string, for example a number or a date.
                // Calling GetValue(0) on an array with no elements throws, which sends the whole
                // contact to the catch block.
                string strADMD = (((Array)contactsDoc.GetItemValue("ADMD"))).GetValue(0) as string;
                string strAltFullName = (((Array)contactsDoc.GetItemValue("AltFullName"))).GetValue(0) as string;
                string strAltFullNameLanguage = (((Array)contactsDoc.GetItemValue("AltFullNameLanguage"))).GetValue(0) as string;
                string strAltFullNameLanguageDisplay_1 = (((Array)contactsDoc.GetItemValue("AltFullNameLanguageDisplay_1"))).GetValue(0) as string;
                string strAltFullNameSort = (((Array)contactsDoc.GetItemValue("AltFullNameSort"))).GetValue(0) as string;

                // MinValue marks a missing date. It stays in place when the first value is DBNull
                // and is passed on to the row as is.
                DateTime datAnniversary = DateTime.MinValue;
                // The element is dereferenced here, so a null first value would throw
                // NullReferenceException and skip this contact through the catch block.
                if (!((Array)contactsDoc.GetItemValue("Anniversary")).GetValue(0).Equals(DBNull.Value))
                {
                    // A value whose text is empty also leaves MinValue, so both DBNull and "" end
                    // up as the same marker.
                    if (!string.IsNullOrEmpty(((Array)contactsDoc.GetItemValue("Anniversary")).GetValue(0).ToString()))
                    {
                        // A DateTime element is returned unchanged. A string element is parsed
                        // using the current culture, and text that cannot be parsed throws
                        // FormatException, which drops the whole contact into the catch block.
                        datAnniversary = Convert.ToDateTime((((Array)contactsDoc.GetItemValue("Anniversary"))).GetValue(0));
                    }
                    else
                    {
                        datAnniversary = DateTime.MinValue;
                    }
                }
                string strAreaCodeFromLoc = (((Array)contactsDoc.GetItemValue("AreaCodeFromLoc"))).GetValue(0) as string;
                string strAssistant = (((Array)contactsDoc.GetItemValue("Assistant"))).GetValue(0) as string;
                // Same DBNull, empty-text and conversion rules as the anniversary date above.
                DateTime datBirthday = DateTime.MinValue;
                if (!((Array)contactsDoc.GetItemValue("Birthday")).GetValue(0).Equals(DBNull.Value))
                {
                    if (!string.IsNullOrEmpty(((Array)contactsDoc.GetItemValue("Birthday")).GetValue(0).ToString()))
                    {
                        datBirthday = Convert.ToDateTime((((Array)contactsDoc.GetItemValue("Birthday"))).GetValue(0));
                    }
                    else
                    {
                        datBirthday = DateTime.MinValue;
                    }
                }
                string strBlogsite = (((Array)contactsDoc.GetItemValue("Blogsite"))).GetValue(0) as string;
                string strBriefcase = (((Array)contactsDoc.GetItemValue("Briefcase"))).GetValue(0) as string;
                string strBusinessAddress = (((Array)contactsDoc.GetItemValue("BusinessAddress"))).GetValue(0) as string;
                string strC = (((Array)contactsDoc.GetItemValue("C"))).GetValue(0) as string;
                // Working variables for flattening the multi-valued Categories item into one
                // comma-separated string.
                string strCategories = null;
                string CategoryValue = null;
                string Categoryname = null;
                int iLen;
                // Only a null first element takes the outer else. A DBNull first element prints as
                // "", so it fails the length test on the next line and also yields "".
                if (((Array)contactsDoc.GetItemValue("Categories")).GetValue(0) != null)
                {
                    if (((Array)contactsDoc.GetItemValue("Categories")).GetValue(0).ToString().Length > 0)
                    {
                        CategoryValue = (((Array)contactsDoc.GetItemValue("Categories"))).GetValue(0) as string;
                        // The type of the first element alone decides the path: a string means
                        // every element is joined, while any other type goes to the else branch.
                        if (CategoryValue != null)
                        {
                            iLen = 0;
                            // The loop fetches the item again through COM on each pass and covers
                            // every element, including index 0 that was read above.
                            while (iLen < ((Array)contactsDoc.GetItemValue("Categories")).Length)
                            {
                                Categoryname = (((Array)contactsDoc.GetItemValue("Categories"))).GetValue(iLen) as string;
                                if (Categoryname != null && Categoryname != "")
                                {
                                    // Non-string and empty elements are skipped. For example,
                                    // ["Work", "", "Friends"] builds "Work,Friends," here.
                                    strCategories = strCategories + Categoryname + ",";
                                }
                                iLen++;
                            }
                            if (strCategories != null && strCategories != "")
                            {
                                // Drops the trailing comma, so the example above becomes
                                // "Work,Friends".
                                strCategories = strCategories.Remove(strCategories.Length - 1);
                            }
                            else
                            {
                                // Reached when every element was empty or not a string.
                                strCategories = "";
                            }
                        }
                        else
                        {
                            // This repeats the same `as string` cast that already gave null, so a
                            // non-string first value leaves strCategories null.
                            strCategories = (((Array)contactsDoc.GetItemValue("Categories"))).GetValue(0) as string;
                        }
                    }
                    else
                    {
                        strCategories = "";
                    }
                }
                else
                {
                    strCategories = "";
                }
                string strCellPhoneNumber = (((Array)contactsDoc.GetItemValue("CellPhoneNumber"))).GetValue(0) as string;
                string strdspCellPhone = (((Array)contactsDoc.GetItemValue("dspCellPhone"))).GetValue(0) as string;
                string strCertificate = (((Array)contactsDoc.GetItemValue("Certificate"))).GetValue(0) as string;
                string strChildren = (((Array)contactsDoc.GetItemValue("Children"))).GetValue(0) as string;
                string strCity = (((Array)contactsDoc.GetItemValue("City"))).GetValue(0) as string;
                string strComment = (((Array)contactsDoc.GetItemValue("Comment"))).GetValue(0) as string;
                string strCompanyName = (((Array)contactsDoc.GetItemValue("CompanyName"))).GetValue(0) as string;
                string strCountry = (((Array)contactsDoc.GetItemValue("Country"))).GetValue(0) as string;
                string strDepartment = (((Array)contactsDoc.GetItemValue("Department"))).GetValue(0) as string;
                string strDocumentAccess = (((Array)contactsDoc.GetItemValue("DocumentAccess"))).GetValue(0) as string;
                string strdspAltName = (((Array)contactsDoc.GetItemValue("dspAltName"))).GetValue(0) as string;
                string strdspAnniversary = (((Array)contactsDoc.GetItemValue("dspAnniversary"))).GetValue(0) as string;
                string strdspAssistant = (((Array)contactsDoc.GetItemValue("dspAssistant"))).GetValue(0) as string;
                string strdspBirthday = (((Array)contactsDoc.GetItemValue("dspBirthday"))).GetValue(0) as string;
                string strdspBlogsite = (((Array)contactsDoc.GetItemValue("dspBlogsite"))).GetValue(0) as string;
                string strdspCategories = (((Array)contactsDoc.GetItemValue("dspCategories"))).GetValue(0) as string;
                string strdspCertificate = (((Array)contactsDoc.GetItemValue("dspCertificate"))).GetValue(0) as string;
                string strdspChildren = (((Array)contactsDoc.GetItemValue("dspChildren"))).GetValue(0) as string;
                string strdspCompany = (((Array)contactsDoc.GetItemValue("dspCompany"))).GetValue(0) as string;
                string strdspCustom1 = (((Array)contactsDoc.GetItemValue("dspCustom1"))).GetValue(0) as string;
                string strdspCustom2 = (((Array)contactsDoc.GetItemValue("dspCustom2"))).GetValue(0) as string;
                string strdspCustom3 = (((Array)contactsDoc.GetItemValue("dspCustom3"))).GetValue(0) as string;
                string strdspDefaultPhone10 = (((Array)contactsDoc.GetItemValue("dspDefaultPhone10"))).GetValue(0) as string;
                string strdspDefaultPhone2 = (((Array)contactsDoc.GetItemValue("dspDefaultPhone2"))).GetValue(0) as string;
                string strdspDefaultPhone3 = (((Array)contactsDoc.GetItemValue("dspDefaultPhone3"))).GetValue(0) as string;
                string strdspDefaultPhone4 = (((Array)contactsDoc.GetItemValue("dspDefaultPhone4"))).GetValue(0) as string;
                string strdspDefaultPhone5 = (((Array)contactsDoc.GetItemValue("dspDefaultPhone5"))).GetValue(0) as string;
                string strdspDefaultPhone6 = (((Array)contactsDoc.GetItemValue("dspDefaultPhone6"))).GetValue(0) as string;
                string strdspDefaultPhone7 = (((Array)contactsDoc.GetItemValue("dspDefaultPhone7"))).GetValue(0) as string;
                string strdspDefaultPhone8 = (((Array)contactsDoc.GetItemValue("dspDefaultPhone8"))).GetValue(0) as string;
                string strdspDefaultPhone9 = (((Array)contactsDoc.GetItemValue("dspDefaultPhone9"))).GetValue(0) as string;
                string strdspDepartment = (((Array)contactsDoc.GetItemValue("dspDepartment"))).GetValue(0) as string;
                // dspEmail4 and dspEmail5 start as "" but are overwritten below with `as string`
                // results. They can therefore be null, and the checks further down treat null and
                // "" alike.
                string strdspEmail4 = "";
                string strdspEmail5 = "";
                string strdspEmail1 = (((Array)contactsDoc.GetItemValue("dspEmail1"))).GetValue(0) as string;
                string strdspEmail2 = (((Array)contactsDoc.GetItemValue("dspEmail2"))).GetValue(0) as string;
                string strdspEmail3 = (((Array)contactsDoc.GetItemValue("dspEmail3"))).GetValue(0) as string;
                strdspEmail4 = (((Array)contactsDoc.GetItemValue("dspEmail4"))).GetValue(0) as string;
                strdspEmail5 = (((Array)contactsDoc.GetItemValue("dspEmail5"))).GetValue(0) as string;
                string strdspFullName = (((Array)contactsDoc.GetItemValue("dspFullName"))).GetValue(0) as string;
                string strdspFullNameAdv = (((Array)contactsDoc.GetItemValue("dspFullNameAdv"))).GetValue(0) as string;
                string strdspJobTitle = (((Array)contactsDoc.GetItemValue("DisplyJobTitle"))).GetValue(0) as string;
                string strdspLocation = (((Array)contactsDoc.GetItemValue("dspLocation"))).GetValue(0) as string;
                string strdspMailDomain = (((Array)contactsDoc.GetItemValue("dspMailDomain"))).GetValue(0) as string;
                string strdspManager = (((Array)contactsDoc.GetItemValue("dspManager"))).GetValue(0) as string;
                string strdspNameDisplayPref = (((Array)contactsDoc.GetItemValue("dspNameDisplayPref"))).GetValue(0) as string;
                string strdspOfficePhone = (((Array)contactsDoc.GetItemValue("dspOfficePhone"))).GetValue(0) as string;
                string strdspPublicKey = (((Array)contactsDoc.GetItemValue("dspPublicKey"))).GetValue(0) as string;
                string strdspSametimeLogin = (((Array)contactsDoc.GetItemValue("dspSametimeLogin"))).GetValue(0) as string;
                string strdspShortName = (((Array)contactsDoc.GetItemValue("dspShortName"))).GetValue(0) as string;
                string strdspSpouse = (((Array)contactsDoc.GetItemValue("dspSpouse"))).GetValue(0) as string;
                string strdspUserCert = (((Array)contactsDoc.GetItemValue("dspUserCert"))).GetValue(0) as string;
                string strdspWebSite = (((Array)contactsDoc.GetItemValue("dspWebSite"))).GetValue(0) as string;
                string strdspX509 = (((Array)contactsDoc.GetItemValue("dspX509"))).GetValue(0) as string;
                string strdspPager = (((Array)contactsDoc.GetItemValue("dspPager"))).GetValue(0) as string;
                string stremail_1 = (((Array)contactsDoc.GetItemValue("email_1"))).GetValue(0) as string;
                string stremail_5 = (((Array)contactsDoc.GetItemValue("email_5"))).GetValue(0) as string;
                string strFirstName = (((Array)contactsDoc.GetItemValue("FirstName"))).GetValue(0) as string;
                string strLastName = (((Array)contactsDoc.GetItemValue("LastName"))).GetValue(0) as string;

                string strForm = (((Array)contactsDoc.GetItemValue("Form"))).GetValue(0) as string;
                // Assigned to the outer variable so the catch block can log the name once this
                // line has run.
                strFullName = (((Array)contactsDoc.GetItemValue("FullName"))).GetValue(0) as string;
                if (strdspEmail4 == "" || strdspEmail4 == null)
                {
                    // The fallback for an empty dspEmail4 comes from dspMisc2 through ToString.
                    // Unlike the `as string` reads, this turns any value type into text, and a
                    // null element would throw here.
                    strdspEmail4 = (((Array)contactsDoc.GetItemValue("dspMisc2"))).GetValue(0).ToString();
                }
                if (strdspEmail5 == "" || strdspEmail5 == null)
                {
                    // The same fallback for dspEmail5, taken from dspMisc3.
                    strdspEmail5 = (((Array)contactsDoc.GetItemValue("dspMisc3"))).GetValue(0).ToString();
                }
                string strFullNameinput = (((Array)contactsDoc.GetItemValue("FullNameInput"))).GetValue(0) as string;
                string strHomeAddress = (((Array)contactsDoc.GetItemValue("HomeAddress"))).GetValue(0) as string;
                string strHomeFaxPhoneNumber = (((Array)contactsDoc.GetItemValue("HomeFaxPhoneNumber"))).GetValue(0) as string;
                // Stored in the outer contactEmail for use by the catch block. It is written to
                // the row in the InternetAddress position.
                contactEmail = (((Array)contactsDoc.GetItemValue("InternetAddress"))).GetValue(0) as string;
                string strInternetAddress1 = (((Array)contactsDoc.GetItemValue("InternetAddress1"))).GetValue(0) as string;
                string strJobTitle = (((Array)contactsDoc.GetItemValue("JobTitle"))).GetValue(0) as string;
                string strLocation = (((Array)contactsDoc.GetItemValue("Location"))).GetValue(0) as string;
                string strLogo = (((Array)contactsDoc.GetItemValue("Logo"))).GetValue(0) as string;
                string strMailAddress = (((Array)contactsDoc.GetItemValue("MailAddress"))).GetValue(0) as string;
                string strMiscPhone1 = (((Array)contactsDoc.GetItemValue("miscPhone1"))).GetValue(0) as string;
                string strMiscPhone2 = (((Array)contactsDoc.GetItemValue("miscPhone2"))).GetValue(0) as string;
                string strMiscPhone3 = (((Array)contactsDoc.GetItemValue("miscPhone3"))).GetValue(0) as string;
                string strMailDomain = (((Array)contactsDoc.GetItemValue("MailDomain"))).GetValue(0) as string;
                string strMailSystem = (((Array)contactsDoc.GetItemValue("MailSystem"))).GetValue(0) as string;
                string strManager = (((Array)contactsDoc.GetItemValue("Manager"))).GetValue(0) as string;
                string strMiddleInitial = (((Array)contactsDoc.GetItemValue("MiddleInitial"))).GetValue(0) as string;
                string strNameDisplayPref = (((Array)contactsDoc.GetItemValue("NameDisplayPref"))).GetValue(0) as string;
                string strNameHelperInput = (((Array)contactsDoc.GetItemValue("NameHelperInput"))).GetValue(0) as string;
                string strO = (((Array)contactsDoc.GetItemValue("O"))).GetValue(0) as string;
                string strOfficeCity = (((Array)contactsDoc.GetItemValue("OfficeCity"))).GetValue(0) as string;
                string strOfficeCountry = (((Array)contactsDoc.GetItemValue("OfficeCountry"))).GetValue(0) as string;
                string strOfficeFAXPhoneNumber = (((Array)contactsDoc.GetItemValue("OfficeFAXPhoneNumber"))).GetValue(0) as string;
                string strdspFax = (((Array)contactsDoc.GetItemValue("dspFax"))).GetValue(0) as string;
                string strOfficePhoneNumber = (((Array)contactsDoc.GetItemValue("OfficePhoneNumber"))).GetValue(0) as string;
                string strdspPhone = (((Array)contactsDoc.GetItemValue("dspPhone"))).GetValue(0) as string;
                string strOfficePhoneType = "";
                // When OfficePhoneNumber has more than one value, element 1 is kept as a separate
                // type string. For example, a two-value item gives its second value here, while a
                // single-value item leaves "".
                if (((Array)contactsDoc.GetItemValue("OfficePhoneNumber")).Length > 1)
                {
                    strOfficePhoneType = (((Array)contactsDoc.GetItemValue("OfficePhoneNumber"))).GetValue(1) as string;
                }

                string strOfficeState = (((Array)contactsDoc.GetItemValue("OfficeState"))).GetValue(0) as string;
                string strOfficeStreetAddress = (((Array)contactsDoc.GetItemValue("OfficeStreetAddress"))).GetValue(0) as string;
                string strOfficeZip = (((Array)contactsDoc.GetItemValue("OfficeZip"))).GetValue(0) as string;
                string strOtherCity = (((Array)contactsDoc.GetItemValue("OtherCity"))).GetValue(0) as string;
                string strOtherCountry = (((Array)contactsDoc.GetItemValue("OtherCountry"))).GetValue(0) as string;
                string strOtherState = (((Array)contactsDoc.GetItemValue("OtherState"))).GetValue(0) as string;
                string strOtherStreetAddress = (((Array)contactsDoc.GetItemValue("OtherStreetAddress"))).GetValue(0) as string;
                string strOtherZip = (((Array)contactsDoc.GetItemValue("OtherZip"))).GetValue(0) as string;
                string strPersPager = (((Array)contactsDoc.GetItemValue("PersPager"))).GetValue(0) as string;

                string strPhone_1 = (((Array)contactsDoc.GetItemValue("phone_1"))).GetValue(0) as string;
                string strPhone_2 = (((Array)contactsDoc.GetItemValue("phone_2"))).GetValue(0) as string;
                string strPhone_3 = (((Array)contactsDoc.GetItemValue("phone_3"))).GetValue(0) as string;
                string strPhone_4 = (((Array)contactsDoc.GetItemValue("phone_4"))).GetValue(0) as string;
                string strPhone_5 = (((Array)contactsDoc.GetItemValue("phone_5"))).GetValue(0) as string;
                string strPhone_6a = (((Array)contactsDoc.GetItemValue("phone_6a"))).GetValue(0) as string;
                string strPhone_7 = (((Array)contactsDoc.GetItemValue("phone_7"))).GetValue(0) as string;
                string strPhone_8 = (((Array)contactsDoc.GetItemValue("phone_8"))).GetValue(0) as string;
                string strPhone_9 = (((Array)contactsDoc.GetItemValue("phone_9"))).GetValue(0) as string;
                string strPhone_10 = (((Array)contactsDoc.GetItemValue("phone_10"))).GetValue(0) as string;
                string strPhoneNumber = (((Array)contactsDoc.GetItemValue("PhoneNumber"))).GetValue(0) as string;
                string strPhoneNumberType = "";
                // The same second-value rule as for OfficePhoneNumber, applied to PhoneNumber.
                if (((Array)contactsDoc.GetItemValue("PhoneNumber")).Length > 1)
                {
                    strPhoneNumberType = (((Array)contactsDoc.GetItemValue("PhoneNumber"))).GetValue(1) as string;
                }

                // The PhoneNumber_N items are read separately from the phone_N items below, and
                // each set goes to its own columns.
                string strPhone_10_1 = (((Array)contactsDoc.GetItemValue("PhoneNumber_10"))).GetValue(0) as string;
                string strPhone_6_1 = (((Array)contactsDoc.GetItemValue("PhoneNumber_6"))).GetValue(0) as string;
                string strPhone_8_1 = (((Array)contactsDoc.GetItemValue("PhoneNumber_8"))).GetValue(0) as string;
                string strPhone_9_1 = (((Array)contactsDoc.GetItemValue("PhoneNumber_9"))).GetValue(0) as string;

                string strPhoto = (((Array)contactsDoc.GetItemValue("Photo"))).GetValue(0) as string;
                string strPhotoURL = (((Array)contactsDoc.GetItemValue("PhotoURL"))).GetValue(0) as string;
                string strprimaryAddress = (((Array)contactsDoc.GetItemValue("primaryAddress"))).GetValue(0) as string;
                string strprimaryPhoneNumber = (((Array)contactsDoc.GetItemValue("primaryPhoneNumber"))).GetValue(0) as string;
                string strPrimaryPick = (((Array)contactsDoc.GetItemValue("PrimaryPick"))).GetValue(0) as string;
                string strPRMD = (((Array)contactsDoc.GetItemValue("PRMD"))).GetValue(0) as string;
                string strPublicKey = (((Array)contactsDoc.GetItemValue("PublicKey"))).GetValue(0) as string;
                string strSametimeLogin = (((Array)contactsDoc.GetItemValue("SametimeLogin"))).GetValue(0) as string;
                string strSavedUpdate = (((Array)contactsDoc.GetItemValue("SavedUpdate"))).GetValue(0) as string;
                string strsetField = (((Array)contactsDoc.GetItemValue("setField"))).GetValue(0) as string;
                string strShimmerFields = (((Array)contactsDoc.GetItemValue("ShimmerFields"))).GetValue(0) as string;
                string strShortName = (((Array)contactsDoc.GetItemValue("ShortName"))).GetValue(0) as string;
                string strSpouse = (((Array)contactsDoc.GetItemValue("Spouse"))).GetValue(0) as string;
                string strState = (((Array)contactsDoc.GetItemValue("State"))).GetValue(0) as string;
                string strStreetAddress = (((Array)contactsDoc.GetItemValue("StreetAddress"))).GetValue(0) as string;
                string strSuffix = (((Array)contactsDoc.GetItemValue("Suffix"))).GetValue(0) as string;
                string strTitle = (((Array)contactsDoc.GetItemValue("Title"))).GetValue(0) as string;
                string strType = (((Array)contactsDoc.GetItemValue("Type"))).GetValue(0) as string;
                string strUnmappedData = (((Array)contactsDoc.GetItemValue("UnmappedData"))).GetValue(0) as string;
                string strUserCertificateDisplay = (((Array)contactsDoc.GetItemValue("userCertificateDisplay"))).GetValue(0) as string;
                string strWebSite = (((Array)contactsDoc.GetItemValue("Website"))).GetValue(0) as string;
                string strX121 = (((Array)contactsDoc.GetItemValue("X121"))).GetValue(0) as string;
                string strX509Issuers = (((Array)contactsDoc.GetItemValue("X509Issuers"))).GetValue(0) as string;
                string strZip = (((Array)contactsDoc.GetItemValue("Zip"))).GetValue(0) as string;
                // getAttachment returns a string that may contain several names separated by
                // semicolons. The untouched full string is also written to the row, next to the
                // filtered first name.
                string sImageFilename = getAttachment(contactsDoc, null, m_strAttachmentPath);
                string strImgFileName = string.Empty;

                if (sImageFilename != "" && sImageFilename != null)
                {
                    // Splitting a non-empty string always yields at least one element, so
                    // arrImgName[0] exists whenever this branch runs.
                    string[] arrImgName = sImageFilename.Split(new char[] { ';' });
                    if (arrImgName.Length > 0)
                        strImgFileName = arrImgName[0];
                    string strImgLower = strImgFileName.ToLowerInvariant();
                    // Lower-casing makes the test case-insensitive, and the extension may appear
                    // anywhere in the name. Tracing "Photo.JPG;notes.txt" keeps "Photo.JPG" in its
                    // original case. Tracing "notes.txt;photo.jpg" yields "", because only the
                    // first entry is ever checked.
                    if (strImgLower.Contains(".png") || strImgLower.Contains(".ico") || strImgLower.Contains(".bmp") || strImgLower.Contains(".gif") || strImgLower.Contains(".jpeg") || strImgLower.Contains(".jpg") || strImgLower.Contains(".tif") || strImgLower.Contains(".tiff"))
                    {
                        strImgFileName = arrImgName[0];
                    }
                    else
                    {
                        // A first attachment with none of the listed extensions leaves no image
                        // name in the row.
                        strImgFileName = "";
                    }
                }

                string strMiscLabel1 = (((Array)(contactsDoc.GetItemValue("MiscLabel1")))).GetValue(0) as string;
                string strMiscLabel2 = (((Array)(contactsDoc.GetItemValue("MiscLabel2")))).GetValue(0) as string;
                string strMiscLabel3 = (((Array)(contactsDoc.GetItemValue("MiscLabel3")))).GetValue(0) as string;
                // strLastname, with a lowercase n, comes from AltFullNameSort and is separate from
                // strLastName, which is read from LastName. Both go into the row.
                string strLastname = (((Array)contactsDoc.GetItemValue("AltFullNameSort"))).GetValue(0) as string;

                // Values are matched to ContactTable's columns by position, so any item added or
                // removed here must match the table's column order exactly. An array longer than
                // the column count makes Rows.Add throw ArgumentException. The leading 0 and
                // "Contact" and the literal "False" are constants written for every contact.
                ContactTable.Rows.Add(0, "Contact", strADMD, strAltFullName, strAltFullNameLanguage, strAltFullNameLanguageDisplay_1, strAltFullNameSort,
                   datAnniversary, strAreaCodeFromLoc, strAssistant, datBirthday, strBlogsite, strBriefcase, strBusinessAddress, strC,
                   strCategories, strCellPhoneNumber, strCertificate, strChildren, strCity, strComment, strCompanyName, strCountry,
                   strDepartment, strDocumentAccess, strdspAltName, strdspAnniversary, strdspAssistant, strdspBirthday, strdspBlogsite,
                  strdspCategories, strdspCertificate, strdspChildren, strdspCompany, strdspCustom1, strdspCustom2, strdspCustom3,
                  strdspDefaultPhone10, strdspDefaultPhone2, strdspDefaultPhone3, strdspDefaultPhone4, strdspDefaultPhone5, strdspDefaultPhone6,
                  strdspDefaultPhone7, strdspDefaultPhone8, strdspDefaultPhone9, strdspDepartment, strdspEmail1, strdspEmail2,
                   strdspEmail3, strdspEmail4, strdspEmail5, strdspFullName, strdspFullNameAdv, strdspJobTitle,
                  strdspLocation, strdspMailDomain, strdspManager, strdspNameDisplayPref, strdspOfficePhone, strdspPublicKey,
                  strdspSametimeLogin, strdspShortName, strdspSpouse, strdspUserCert, strdspWebSite, strdspX509, stremail_1,
                  stremail_5, strFirstName, strForm, strFullName, strFullNameinput, strHomeAddress, strHomeFaxPhoneNumber,
                  contactEmail, strInternetAddress1, strJobTitle, strLastName, strLocation, strLogo,
                  strMailAddress, strMailDomain, strMailSystem, strManager, strMiddleInitial, strMiscPhone1,
                  strMiscPhone2, strMiscPhone3, strNameDisplayPref, strNameHelperInput, strO, strOfficeCity,
                     strOfficeCountry, strOfficeFAXPhoneNumber, strOfficePhoneNumber, strOfficeState, strOfficeStreetAddress, strOfficeZip,
                    strOtherCity, strOtherCountry, strOtherState, strOtherStreetAddress, strOtherZip, strPersPager,
                    strPhoneNumber, strPhone_10_1, strPhone_6_1, strPhone_8_1, strPhone_9_1, strPhoto,
                   strPhotoURL, strprimaryAddress, strprimaryPhoneNumber, strPrimaryPick, strPRMD, strPublicKey,
                    strSametimeLogin, strSavedUpdate, strsetField, strShimmerFields, strShortName, strSpouse,
                   strState, strStreetAddress, strSuffix, strTitle, strType, strUnmappedData,
                   strUserCertificateDisplay, strWebSite, strX121, strX509Issuers, strZip, strPhone_1, strPhone_2,
                   strPhone_3, strPhone_4, strPhone_5, strPhone_6a, strPhone_7, strPhone_8, strPhone_9, strPhone_10,
                   "False", strOfficePhoneType, strPhoneNumberType,
                   strdspPager, strImgFileName, strdspFax, strdspPhone,
                    strdspCellPhone, strMiscLabel1, strMiscLabel2, strMiscLabel3, sImageFilename, strLastname);
               
                #region
                // This assumes the row just added sits at index 0. That only holds when the table
                // was empty on entry, which the removal below arranges after each successful
                // contact.
                DataRow row = ContactTable.Rows[0];
                if (row != null)
                {
                    // createContactItem consumes the row before it leaves the table. If it throws,
                    // the removal on the next line is skipped and the row remains in ContactTable.
                    createContactItem(row);
                    ContactTable.Rows.Remove(row);
                }
                #endregion
            }
            catch (Exception ex)
            {
                // Writes a per-contact failure entry keyed by the document's NoteID. The name and
                // address columns are null if the exception came before FullName or
                // InternetAddress was read.
                updateMigrationLogFile(m_strNsfFolderPath, strFullName, contactEmail, "", "addContactTableData() : " + ex.Message, contactsDoc.NoteID.ToString());

                // The NSF name header separates this contact's error lines in the log from those
                // of other NSF files.
                m_objLogFile.Error("-------------" + m_strNSFName + "---------------");
                m_objLogFile.Error("NsfToPstConversion class -> addContactTableData() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);

            }
            finally
            {
                // Runs on both success and failure. It decrements the runtime wrapper's reference
                // count, and once the count reaches zero, any further call through the same
                // wrapper throws InvalidComObjectException.
                if (contactsDoc != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(contactsDoc);
                }
                // Clearing the parameter only affects this method's local copy. The caller's
                // variable still refers to the released wrapper.
                contactsDoc = null;
            }
        }
        #endregion
    }
}
