/*
 * Converts rows of a DataTable describing contacts and distribution lists into Redemption RDO
 * items in a destination PST folder, and creates journal folders in that PST. Both item creators
 * write into the shared field m_objDestFolder, so the caller must point it at the target folder
 * first; createJournalTypeFolders is one method that sets it. createContactItem copies columns
 * onto an RDOContactItem, routing three labelled misc slots to standard or custom properties, then
 * attaches files and saves. createDistributionItem resolves each member through searchContact,
 * which finds contacts already saved in the same folder by full name, and both creators bump the
 * shared m_iContactCnt only after a successful save, logging failures instead of throwing.
 */
using System;
using System.IO;
using System.Data;

using PrinoVex.VBHandler;

namespace PrinoVex.MailMigration
{
    internal partial class NsfToPstConversion
    {
        #region Private Methods

        #region createContactItem()
        /// <summary>
        /// This Method creates contactItems
        /// </summary>
        /// <param name="p_objDataRow">Data Row</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void createContactItem(DataRow p_objDataRow)
        {
            // COM references are kept in locals declared outside the try so the finally block can
            // release them whether the item was saved or an exception was caught.
            Redemption.RDOContactItem objContact = null;
            Redemption.RDOItems objItems = null;
            Redemption.RDOAttachments objAttachments = null;

            try
            {
                // The folder must already be set in m_objDestFolder; if it is null this line
                // throws and the outer catch logs the row instead of creating anything.
                objItems = m_objDestFolder.Items;
                // The item is created with the folder's own default type and cast to
                // RDOContactItem, so a folder whose default item is not a contact makes the cast
                // throw and the row is logged as a failure.
                objContact = (Redemption.RDOContactItem)objItems.Add(m_objDestFolder.DefaultItemType);
                //Default 
                objContact.FirstName = p_objDataRow["FirstName"].ToString();
                objContact.MiddleName = p_objDataRow["MiddleInitial"].ToString();
                objContact.LastName = p_objDataRow["LastName"].ToString();
                // InternetAddress is used twice: here as the free/busy address, and below as the
                // fallback source for Email1Address.
                objContact.InternetFreeBusyAddress = p_objDataRow["InternetAddress"].ToString();

                #region Email Addresses
                // Email1Address comes from MailAddress when present, otherwise from
                // InternetAddress, always after passing through getFormattedID; when both columns
                // are empty Email1Address is left unset.
                string strEmail;
                strEmail = "";
                if (p_objDataRow["MailAddress"].ToString() != "")
                {
                    strEmail = getFormattedID(p_objDataRow["MailAddress"].ToString());
                    objContact.Email1Address = strEmail;
                }
                else if (p_objDataRow["InternetAddress"].ToString() != "")
                {
                    strEmail = getFormattedID(p_objDataRow["InternetAddress"].ToString());
                    objContact.Email1Address = strEmail;
                }
                #endregion
                #region Miscellaneous Phone and Misc. Labels all under various if conditions
                // Each of the three MiscPhoneN/MiscLabelN pairs is handled only when its value is
                // non-empty; the label decides where the value goes, either a built-in contact
                // property or a named field set through set_Fields.
                if (p_objDataRow["MiscPhone1"].ToString() != "")
                {
                        // The label is upper-cased only for matching, so "nickname" and "NickName"
                        // both hit the NICKNAME case, while set_Fields calls below use the label
                        // exactly as written in the row as the field name.
                        switch (p_objDataRow["MiscLabel1"].ToString().ToUpper())
                        {
                            case "NICKNAME":
                                objContact.NickName = p_objDataRow["MiscPhone1"].ToString();
                                break;
                            case "WORK2EMAIL":
                                objContact.Email2Address = p_objDataRow["MiscPhone1"].ToString();
                                break;
                            case "WORK3EMAIL":
                                objContact.Email3Address = p_objDataRow["MiscPhone1"].ToString();
                                break;
                            case "HOMEEMAIL":
                                // For labels without a matching built-in property, the value is
                                // stored under a field named by the row's label text, for example
                                // a label "HomeEmail" creates a field called "HomeEmail", not
                                // "HOMEEMAIL".
                                objContact.set_Fields(p_objDataRow["MiscLabel1"].ToString(), p_objDataRow["MiscPhone1"].ToString());
                                break;
                            case "SCHOOLEMAIL":
                                objContact.set_Fields(p_objDataRow["MiscLabel1"].ToString(), p_objDataRow["MiscPhone1"].ToString());
                                break;
                            case "OTHEREMAIL":
                                objContact.set_Fields(p_objDataRow["MiscLabel1"].ToString(), p_objDataRow["MiscPhone1"].ToString());
                                break;
                            case "WORK2PHONE":
                                objContact.Business2TelephoneNumber = p_objDataRow["MiscPhone1"].ToString();
                                break;
                            case "WORK3PHONE":
                                objContact.set_Fields(p_objDataRow["MiscLabel1"].ToString(), p_objDataRow["MiscPhone1"].ToString());
                                break;
                            case "HOME2PHONE":
                                objContact.Home2TelephoneNumber = p_objDataRow["MiscPhone1"].ToString();
                                break;
                            case "HOME3PHONE":
                                objContact.set_Fields(p_objDataRow["MiscLabel1"].ToString(), p_objDataRow["MiscPhone1"].ToString());
                                break;
                            case "WORKFAX2PHONE":
                                objContact.BusinessFaxNumber = p_objDataRow["MiscPhone1"].ToString();
                                break;
                            case "WORKFAX3PHONE":
                                objContact.set_Fields(p_objDataRow["MiscLabel1"].ToString(), p_objDataRow["MiscPhone1"].ToString());
                                break;
                            case "ASSISTANTPHONE":
                                objContact.AssistantTelephoneNumber = p_objDataRow["MiscPhone1"].ToString();
                                break;
                            case "ASSISTANT2PHONE":
                                objContact.set_Fields(p_objDataRow["MiscLabel1"].ToString(), p_objDataRow["MiscPhone1"].ToString());
                                break;
                            case "ASSISTANT3PHONE":
                                objContact.set_Fields(p_objDataRow["MiscLabel1"].ToString(), p_objDataRow["MiscPhone1"].ToString());
                                break;
                            case "OTHERPHONE":
                                objContact.OtherTelephoneNumber = p_objDataRow["MiscPhone1"].ToString();
                                break;
                            case "OTHERFAXPHONE":
                                objContact.OtherFaxNumber = p_objDataRow["MiscPhone1"].ToString();
                                break;
                            case "SCHOOLPHONE":
                                objContact.set_Fields(p_objDataRow["MiscLabel1"].ToString(), p_objDataRow["MiscPhone1"].ToString());
                                break;
                            case "ISDNPHONE":
                                objContact.ISDNNumber = p_objDataRow["MiscPhone1"].ToString();
                                break;
                            case "HOMEURL":
                                objContact.PersonalHomePage = p_objDataRow["MiscPhone1"].ToString();
                                break;
                            case "SCHOOLURL":
                                objContact.set_Fields(p_objDataRow["MiscLabel1"].ToString(), p_objDataRow["MiscPhone1"].ToString());
                                break;
                            case "OTHERURL":
                                objContact.set_Fields(p_objDataRow["MiscLabel1"].ToString(), p_objDataRow["MiscPhone1"].ToString());
                                break;
                            default:
                                // Unknown labels still keep their value: with an empty label the
                                // field is named after the slot ("MiscPhone1"), otherwise after
                                // the label text itself.
                                if (p_objDataRow["MiscLabel1"].ToString() == "")
                                {
                                    objContact.set_Fields("MiscPhone1", p_objDataRow["MiscPhone1"].ToString());
                                }
                                else
                                {
                                    objContact.set_Fields(p_objDataRow["MiscLabel1"].ToString(), p_objDataRow["MiscPhone1"].ToString());
                                }
                                break;
                        }
                }

                // Same mapping as slot 1; because slots run in order 1, 2, 3, a later slot with
                // the same label overwrites the property an earlier slot set, e.g. WORK2PHONE in
                // both slot 1 and slot 2 leaves slot 2's number.
                if (p_objDataRow["MiscPhone2"].ToString() != "")
                {
                        switch (p_objDataRow["MiscLabel2"].ToString().ToUpper())
                        {
                            case "NICKNAME":
                                objContact.NickName = p_objDataRow["MiscPhone2"].ToString();
                                break;
                            case "WORK2EMAIL":
                                objContact.Email2Address = p_objDataRow["MiscPhone2"].ToString();
                                break;
                            case "WORK3EMAIL":
                                objContact.Email3Address = p_objDataRow["MiscPhone2"].ToString();
                                break;
                            case "HOMEEMAIL":
                                objContact.set_Fields(p_objDataRow["MiscLabel2"].ToString(), p_objDataRow["MiscPhone2"].ToString());
                                break;
                            case "SCHOOLEMAIL":
                                objContact.set_Fields(p_objDataRow["MiscLabel2"].ToString(), p_objDataRow["MiscPhone2"].ToString());
                                break;
                            case "OTHEREMAIL":
                                objContact.set_Fields(p_objDataRow["MiscLabel2"].ToString(), p_objDataRow["MiscPhone2"].ToString());
                                break;
                            case "WORK2PHONE":
                                objContact.Business2TelephoneNumber = p_objDataRow["MiscPhone2"].ToString();
                                break;
                            case "WORK3PHONE":
                                objContact.set_Fields(p_objDataRow["MiscLabel2"].ToString(), p_objDataRow["MiscPhone2"].ToString());
                                break;
                            case "HOME2PHONE":
                                objContact.Home2TelephoneNumber = p_objDataRow["MiscPhone2"].ToString();
                                break;
                            case "HOME3PHONE":
                                objContact.set_Fields(p_objDataRow["MiscLabel2"].ToString(), p_objDataRow["MiscPhone2"].ToString());
                                break;
                            case "WORKFAX2PHONE":
                                objContact.BusinessFaxNumber = p_objDataRow["MiscPhone2"].ToString();
                                break;
                            case "WORKFAX3PHONE":
                                objContact.set_Fields(p_objDataRow["MiscLabel2"].ToString(), p_objDataRow["MiscPhone2"].ToString());
                                break;
                            case "ASSISTANTPHONE":
                                objContact.AssistantTelephoneNumber = p_objDataRow["MiscPhone2"].ToString();
                                break;
                            case "ASSISTANT2PHONE":
                                objContact.set_Fields(p_objDataRow["MiscLabel2"].ToString(), p_objDataRow["MiscPhone2"].ToString());
                                break;
                            case "ASSISTANT3PHONE":
                                objContact.set_Fields(p_objDataRow["MiscLabel2"].ToString(), p_objDataRow["MiscPhone2"].ToString());
                                break;
                            case "OTHERPHONE":
                                objContact.OtherTelephoneNumber = p_objDataRow["MiscPhone2"].ToString();
                                break;
                            case "OTHERFAXPHONE":
                                objContact.OtherFaxNumber = p_objDataRow["MiscPhone2"].ToString();
                                break;
                            case "SCHOOLPHONE":
                                objContact.set_Fields(p_objDataRow["MiscLabel2"].ToString(), p_objDataRow["MiscPhone2"].ToString());
                                break;
                            case "ISDNPHONE":
                                objContact.ISDNNumber = p_objDataRow["MiscPhone2"].ToString();
                                break;
                            case "HOMEURL":
                                objContact.PersonalHomePage = p_objDataRow["MiscPhone2"].ToString();
                                break;
                            case "SCHOOLURL":
                                objContact.set_Fields(p_objDataRow["MiscLabel2"].ToString(), p_objDataRow["MiscPhone2"].ToString());
                                break;
                            case "OTHERURL":
                                objContact.set_Fields(p_objDataRow["MiscLabel2"].ToString(), p_objDataRow["MiscPhone2"].ToString());
                                break;
                            default:
                                if (p_objDataRow["MiscLabel2"].ToString() == "")
                                {
                                    // Unlabelled values from slot 2 land in a field named
                                    // "MiscPhone2", so they never collide with slot 1's unlabelled
                                    // field.
                                    objContact.set_Fields("MiscPhone2", p_objDataRow["MiscPhone2"].ToString());
                                }
                                else
                                {
                                    objContact.set_Fields(p_objDataRow["MiscLabel2"].ToString(), p_objDataRow["MiscPhone2"].ToString());
                                }
                                break;
                        }
                }

                // Same mapping as slots 1 and 2, applied last, so its values take precedence over
                // the earlier slots for any shared label.
                if (p_objDataRow["MiscPhone3"].ToString() != "")
                {
                        switch (p_objDataRow["MiscLabel3"].ToString().ToUpper())
                        {
                            case "NICKNAME":
                                objContact.NickName = p_objDataRow["MiscPhone3"].ToString();
                                break;
                            case "WORK2EMAIL":
                                objContact.Email2Address = p_objDataRow["MiscPhone3"].ToString();
                                break;
                            case "WORK3EMAIL":
                                objContact.Email3Address = p_objDataRow["MiscPhone3"].ToString();
                                break;
                            case "HOMEEMAIL":
                                objContact.set_Fields(p_objDataRow["MiscLabel3"].ToString(), p_objDataRow["MiscPhone3"].ToString());
                                break;
                            case "SCHOOLEMAIL":
                                objContact.set_Fields(p_objDataRow["MiscLabel3"].ToString(), p_objDataRow["MiscPhone3"].ToString());
                                break;
                            case "OTHEREMAIL":
                                objContact.set_Fields(p_objDataRow["MiscLabel3"].ToString(), p_objDataRow["MiscPhone3"].ToString());
                                break;
                            case "WORK2PHONE":
                                objContact.Business2TelephoneNumber = p_objDataRow["MiscPhone3"].ToString();
                                break;
                            case "WORK3PHONE":
                                objContact.set_Fields(p_objDataRow["MiscLabel3"].ToString(), p_objDataRow["MiscPhone3"].ToString());
                                break;
                            case "HOME2PHONE":
                                objContact.Home2TelephoneNumber = p_objDataRow["MiscPhone3"].ToString();
                                break;
                            case "HOME3PHONE":
                                objContact.set_Fields(p_objDataRow["MiscLabel3"].ToString(), p_objDataRow["MiscPhone3"].ToString());
                                break;
                            case "WORKFAX2PHONE":
                                objContact.BusinessFaxNumber = p_objDataRow["MiscPhone3"].ToString();
                                break;
                            case "WORKFAX3PHONE":
                                objContact.set_Fields(p_objDataRow["MiscLabel3"].ToString(), p_objDataRow["MiscPhone3"].ToString());
                                break;
                            case "ASSISTANTPHONE":
                                objContact.AssistantTelephoneNumber = p_objDataRow["MiscPhone3"].ToString();
                                break;
                            case "ASSISTANT2PHONE":
                                objContact.set_Fields(p_objDataRow["MiscLabel3"].ToString(), p_objDataRow["MiscPhone3"].ToString());
                                break;
                            case "ASSISTANT3PHONE":
                                objContact.set_Fields(p_objDataRow["MiscLabel3"].ToString(), p_objDataRow["MiscPhone3"].ToString());
                                break;
                            case "OTHERPHONE":
                                objContact.OtherTelephoneNumber = p_objDataRow["MiscPhone3"].ToString();
                                break;
                            case "OTHERFAXPHONE":
                                objContact.OtherFaxNumber = p_objDataRow["MiscPhone3"].ToString();
                                break;
                            case "SCHOOLPHONE":
                                objContact.set_Fields(p_objDataRow["MiscLabel3"].ToString(), p_objDataRow["MiscPhone3"].ToString());
                                break;
                            case "ISDNPHONE":
                                objContact.ISDNNumber = p_objDataRow["MiscPhone3"].ToString();
                                break;
                            case "HOMEURL":
                                objContact.PersonalHomePage = p_objDataRow["MiscPhone3"].ToString();
                                break;
                            case "SCHOOLURL":
                                objContact.set_Fields(p_objDataRow["MiscLabel3"].ToString(), p_objDataRow["MiscPhone3"].ToString());
                                break;
                            case "OTHERURL":
                                objContact.set_Fields(p_objDataRow["MiscLabel3"].ToString(), p_objDataRow["MiscPhone3"].ToString());
                                break;
                            default:
                                if (p_objDataRow["MiscLabel3"].ToString() == "")
                                {
                                    // Unlabelled values from slot 3 land in a field named
                                    // "MiscPhone3".
                                    objContact.set_Fields("MiscPhone3", p_objDataRow["MiscPhone3"].ToString());
                                }
                                else
                                {
                                    objContact.set_Fields(p_objDataRow["MiscLabel3"].ToString(), p_objDataRow["MiscPhone3"].ToString());
                                }
                                break;
                        }
                }
                #endregion
                //All the others
                if (DateTime.MinValue != (DateTime)p_objDataRow["Anniversary"])
                {
                    objContact.Anniversary = (DateTime)p_objDataRow["Anniversary"];
                }
                if (DateTime.MinValue != (DateTime)p_objDataRow["Birthday"])
                {
                    objContact.Birthday = (DateTime)p_objDataRow["Birthday"];
                }
                objContact.Spouse = p_objDataRow["Spouse"].ToString();
                objContact.AssistantName = p_objDataRow["Assistant"].ToString();
                objContact.ManagerName = p_objDataRow["Manager"].ToString();
                objContact.Children = p_objDataRow["Children"].ToString();
                objContact.WebPage = p_objDataRow["WebSite"].ToString();
                objContact.Department = p_objDataRow["Department"].ToString();
                objContact.CompanyName = p_objDataRow["CompanyName"].ToString();
                // NickName is assigned unconditionally here, after the misc slot switches, so it
                // replaces any nickname stored by a NICKNAME label, even with an empty
                // AltFullName.
                objContact.NickName = p_objDataRow["AltFullName"].ToString();
                objContact.Body = p_objDataRow["Comment"].ToString();
                objContact.OfficeLocation = p_objDataRow["Location"].ToString();
                objContact.Categories = p_objDataRow["Categories"].ToString();
                // These four values have no built-in contact property and are kept as named fields
                // with fixed names.
                objContact.set_Fields("MailDomain", p_objDataRow["MailDomain"].ToString());
                objContact.set_Fields("ShortName", p_objDataRow["ShortName"].ToString());
                objContact.set_Fields("Personal Pager", p_objDataRow["PersPager"].ToString());
                objContact.set_Fields("Phonetic Name", p_objDataRow["PhoneticName"].ToString());

                // Each of these pairs prefers the first column and falls back to the second when
                // the first is empty; the fallback is assigned even if it is empty too.
                if (p_objDataRow["JobTitle"].ToString() != "")
                {
                    objContact.JobTitle = p_objDataRow["JobTitle"].ToString();
                }
                else
                {
                    objContact.JobTitle = p_objDataRow["DisplyJobTitle"].ToString();
                }
                if (p_objDataRow["CellPhoneNumber"].ToString() != "")
                {
                    objContact.MobileTelephoneNumber = p_objDataRow["CellPhoneNumber"].ToString();
                }
                else
                {
                    objContact.MobileTelephoneNumber = p_objDataRow["dspCellPhone"].ToString();
                }
                objContact.PrimaryTelephoneNumber = p_objDataRow["primaryPhoneNumber"].ToString();
                // Pager uses dspPager, then PhoneNumber_6, and further down PersPager only if both
                // left it empty.
                if (p_objDataRow["dspPager"].ToString() != "")
                {
                    objContact.PagerNumber = p_objDataRow["dspPager"].ToString();
                }
                else
                {
                    objContact.PagerNumber = p_objDataRow["PhoneNumber_6"].ToString();
                }

                if (p_objDataRow["OfficePhoneNumber"].ToString() != "")
                {
                    objContact.BusinessTelephoneNumber = p_objDataRow["OfficePhoneNumber"].ToString();
                }
                else
                {
                    objContact.BusinessTelephoneNumber = p_objDataRow["dspPhone"].ToString();
                }
                // Business2TelephoneNumber is filled from OfficePhoneNumber2 only when a
                // WORK2PHONE misc slot has not already set it, so this check must stay after the
                // misc switches.
                if (objContact.Business2TelephoneNumber == "")
                {
                    objContact.Business2TelephoneNumber = p_objDataRow["OfficePhoneNumber2"].ToString();
                }
                // Unlike the Business2 and Home2 numbers, the business fax is assigned without
                // checking what a WORKFAX2PHONE slot stored above.
                if (p_objDataRow["OfficeFAXPhoneNumber"].ToString() != "")
                {
                    objContact.BusinessFaxNumber = p_objDataRow["OfficeFAXPhoneNumber"].ToString();
                }
                else
                {
                    objContact.BusinessFaxNumber = p_objDataRow["dspFax"].ToString();
                }
                objContact.BusinessAddressCity = p_objDataRow["OfficeCity"].ToString();
                objContact.BusinessAddressCountry = p_objDataRow["OfficeCountry"].ToString();
                objContact.BusinessAddressPostalCode = p_objDataRow["OfficeZip"].ToString();
                objContact.BusinessAddressState = p_objDataRow["OfficeState"].ToString();
                objContact.BusinessAddressStreet = p_objDataRow["OfficeStreetAddress"].ToString();

                objContact.HomeTelephoneNumber = p_objDataRow["PhoneNumber"].ToString();
                // Home2TelephoneNumber works like Business2: a HOME2PHONE misc slot takes
                // precedence, HomePhoneNumber2 only fills an empty value.
                if (objContact.Home2TelephoneNumber == "")
                {
                    objContact.Home2TelephoneNumber = p_objDataRow["HomePhoneNumber2"].ToString();
                }
                // Last pager fallback, reached only when both dspPager and PhoneNumber_6 were
                // empty.
                if (objContact.PagerNumber == "")
                {
                    objContact.PagerNumber = p_objDataRow["PersPager"].ToString();
                }
                objContact.HomeFaxNumber = p_objDataRow["HomeFaxPhoneNumber"].ToString();
                objContact.HomeAddressCity = p_objDataRow["City"].ToString();
                objContact.HomeAddressCountry = p_objDataRow["Country"].ToString();
                objContact.HomeAddressPostalCode = p_objDataRow["Zip"].ToString();
                objContact.HomeAddressState = p_objDataRow["State"].ToString();
                objContact.HomeAddressStreet = p_objDataRow["StreetAddress"].ToString();

                objContact.OtherAddressCity = p_objDataRow["OtherCity"].ToString();
                objContact.OtherAddressCountry = p_objDataRow["OtherCountry"].ToString();
                objContact.OtherAddressPostalCode = p_objDataRow["OtherZip"].ToString();
                objContact.OtherAddressState = p_objDataRow["OtherState"].ToString();
                objContact.OtherAddressStreet = p_objDataRow["OtherStreetAddress"].ToString();
                // A Title or Suffix value of "0" is skipped and leaves the property unset; any
                // other string, including an empty one, is copied.
                if (p_objDataRow["Title"].ToString() != "0")
                {
                    objContact.Title = p_objDataRow["Title"].ToString();
                }
                if (p_objDataRow["Suffix"].ToString() != "0")
                {
                    objContact.Suffix = p_objDataRow["Suffix"].ToString();
                }
                // ContactImage holds a file path that AddPicture loads; the same path is excluded
                // from the attachment loop below so the picture is not attached a second time.
                if (p_objDataRow["ContactImage"].ToString() != "")
                {
                    objContact.AddPicture(p_objDataRow["ContactImage"].ToString());
                }

                #region Attachment
                string strAttachmentString;
                string[] strArrAttachments;
                // AttachmentString is a ';'-separated list of file paths, each attached by value
                // in list order.
                strAttachmentString = p_objDataRow["AttachmentString"].ToString();
                if (strAttachmentString != null && strAttachmentString != "")
                {
                    strArrAttachments = strAttachmentString.Split(';');
                    objAttachments = objContact.Attachments;
                    // Every split entry is tried, including empty entries produced by a doubled or
                    // trailing ';'.
                    for (int i = 0; i < strArrAttachments.Length; i++)
                    {
                        // Each attachment has its own try, so one failing path is logged with the
                        // contact's name and the loop continues with the next entry instead of
                        // dropping the contact.
                        try
                        {
                            if (strArrAttachments[i].ToString() != p_objDataRow["ContactImage"].ToString())
                            {
                                // The position passed is the 1-based index in the list, e.g. the
                                // third entry gets position 3, even when earlier entries were
                                // skipped or failed.
                                objAttachments.Add(strArrAttachments[i].ToString(), (int)Redemption.rdoAttachmentType.olByValue, i + 1, "");
                            }
                        }
                        catch (Exception e)
                        {
                            m_objLogFile.Error(" createContactItem()[objAttachments.Add(Attachment Path)] :: " + e.Message);
                            m_objLogFile.Error(" Full Name    :: " + objContact.FullName);
                            m_objLogFile.Error(" Attachment Name :: " + strArrAttachments[i].ToString());
                        }
                    }
                }
                #endregion
                // The counter and status update follow Save, so they are reached only when the
                // contact was actually saved.
                objContact.Save();
                m_iContactCnt = m_iContactCnt + 1;
                updateContactsStatus("1",MessageClass.strFileName);
            }
            catch (Exception e)
            {
                // On any failure the contact is not saved or counted; the row's FullName and
                // InternetAddress go to the migration log so the missing item can be identified.
                updateMigrationLogFile(m_strNsfFolderPath, p_objDataRow["FullName"].ToString(), p_objDataRow["InternetAddress"].ToString(), "", "createContactItem() : " + e.Message, "");

                m_objLogFile.Error("-------------" + m_strNSFName + "---------------");
                m_objLogFile.Error("NsfToPstConversion class -> createContactItem() : " + e.Message);
                m_objLogFile.Error("Stack Strace :: " + e.StackTrace);
            }
            finally
            {
                // Only the contact and the Items collection are released here; both are set to
                // null after release so the references are not reused.
                if (objContact != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(objContact);
                }
                objContact = null;
                if (objItems != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(objItems);
                }
                objItems = null;
            }
        }
        #endregion
        #region createDistributionItem()
        /// <summary>
        /// This Method creates Distribution List Item
        /// </summary>
        /// <param name="p_objDataRow">Data Row</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void createDistributionItem(DataRow p_objDataRow)
        {
            // Builds an IPM.DistList item in m_objDestFolder; member addresses are looked up among
            // contacts already in that folder, so contacts should be created before the lists that
            // reference them.
            Redemption.RDODistListItem objDLItem = null;
            try
            {
                objDLItem = (Redemption.RDODistListItem)m_objDestFolder.Items.Add("IPM.DistList");
                objDLItem.Body = p_objDataRow["Comment"].ToString();
                objDLItem.Categories = p_objDataRow["Categories"].ToString();
                // ListName becomes the list's display name and is also what the catch block logs
                // when creation fails.
                objDLItem.DLName = p_objDataRow["ListName"].ToString();
                string strMemberName;
                strMemberName = p_objDataRow["Members"].ToString();
                if (strMemberName != "" && strMemberName != null)
                {
                    string[] strArr;
                    // getMemberList turns the Members column into individual member strings, each
                    // resolved to a name and SMTP address in the loop below.
                    strArr = getMemberList(strMemberName);
                    for (int i = 0; i <= strArr.Length - 1; i++)
                    {
                        string strEmail = null;
                        // searchContact sets strEmail to the matching contact's Email1Address, to
                        // "" when no contact has that full name, and leaves it null if the lookup
                        // threw.
                        searchContact(strArr[i], out strEmail);
                        // When no saved contact matched and the member text itself contains '@',
                        // the address is taken from the member text instead.
                        if ((strEmail == "" || strEmail == null) && strArr[i].Contains("@"))
                        {
                            strEmail = strArr[i];
                            string[] strArrEmail;
                            // For text of the form Name <box@domain>, the address is whatever lies
                            // between the first '<' and the next '>', trimmed, and the display
                            // name is everything before the '<'.
                            if (strEmail.Contains("<"))
                            {
                                strArrEmail = strEmail.Split('<');
                                strEmail = strArrEmail[1].Split('>')[0].Trim();
                            }
                            else
                            {
                                // For a bare address, the display name is the part before the
                                // first '@' and the address is the whole text.
                                strArrEmail = strEmail.Split('@');
                            }
                            objDLItem.AddMemberEx(strArrEmail[0], strEmail, "SMTP");
                        }
                        else
                        {
                            // Members found by name, and members without '@', are added under
                            // their own text with whatever address the search returned, which is
                            // "" or null when nothing matched.
                            objDLItem.AddMemberEx(strArr[i], strEmail, "SMTP");
                        }
                    }
                }
                // As with contacts, the count and status update happen only after a successful
                // save; any exception skips them and the list is logged by name.
                objDLItem.Save();
                m_iContactCnt = m_iContactCnt + 1;
                updateContactsStatus("1",MessageClass.strFileName);
            }
            catch (Exception e)
            {
                updateMigrationLogFile(m_strNsfFolderPath, p_objDataRow["ListName"].ToString(), "", "", "createDistributionItem[While-Loop]() : " + e.Message, "");
                m_objLogFile.Error("-------------" + m_strNSFName + "---------------");
                m_objLogFile.Error("NsfToPstConversion class -> createDistributionItem() : " + e.Message);
                m_objLogFile.Error("Stack Strace :: " + e.StackTrace);
            }
            finally
            {
                if (objDLItem != null)
                {
                    // The Items collection fetched inline at creation is not held in a local, so
                    // only the list item itself is released here.
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(objDLItem);
                }
                objDLItem = null;
            }
        }
        #endregion
        #region searchContact()
        /// <summary>
        /// This Method will search the Contact in the destination Folder
        /// </summary>
        /// <param name="MemberName">Member Name</param>
        /// <param name="EmailAddress">Email Address</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void searchContact(string MemberName, out string EmailAddress)
        {
            // The out parameter is assigned first because C# requires it on every path; if Find
            // throws, the caller receives this null rather than "".
            EmailAddress = null;
            Redemption.RDOContactItem objContact = null;
            Redemption.RDOItems objItems = null;
            try
            {
                objItems = m_objDestFolder.Items;
                // Single quotes in the name are doubled so a name containing an apostrophe stays
                // inside the quoted filter value; a null name yields a filter comparing FullName
                // with an empty string.
                objContact = (Redemption.RDOContactItem)objItems.Find("[FullName] = '" + (MemberName == null ? null : MemberName.Replace("'", "''")) + "'");
                // Only the first match from Find is used, so with several contacts sharing a full
                // name the address comes from whichever one Find returns.
                if (objContact != null)
                {
                    EmailAddress = objContact.Email1Address;
                }
                else
                {
                    EmailAddress = "";
                }
            }
            catch (Exception e)
            {
                m_objLogFile.Error("NsfToPstConversion class -> searchContact() : " + e.Message);
                m_objLogFile.Error("Stack Strace :: " + e.StackTrace);
            }
        }
        #endregion
        #region createJournalTypeFolders()

        /// <summary>
        /// Sets m_objDestFolder to a journal folder, first through createFolders with the plain
        /// folder name and, when that returns null, either by adding the folder directly under the
        /// root (parent id 0) or by calling createFolders again with the full path (parent id above
        /// 0). A negative parent id with no folder found leaves m_objDestFolder null. Exceptions
        /// are logged and not rethrown, so callers must check m_objDestFolder themselves.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void createJournalTypeFolders(int p_iParentId, string p_strFolderName, string p_strFolderPath)
        {
            try
            {
                string strFolderName;
                strFolderName = p_strFolderName;
                // The result of createFolders overwrites the shared m_objDestFolder immediately,
                // so the previous destination is lost even if the lookup returns null.
                m_objDestFolder = createFolders(m_objDestPstStore.IPMRootFolder, strFolderName, MAPIFolderType.olFolderJournal);
                if (m_objDestFolder == null)
                {
                    if (p_iParentId == 0)
                    {
                        // A top-level folder is added straight under the PST's IPM root with the
                        // journal folder type.
                        m_objDestFolder = m_objDestPstStore.IPMRootFolder.Folders.Add(strFolderName, MAPIFolderType.olFolderJournal);
                    }
                    else if (p_iParentId > 0)
                    {
                        string strPath;
                        // m_objParentFolder is cleared before the path-based createFolders call,
                        // which shares that field.
                        m_objParentFolder = null;
                        strPath = p_strFolderPath;
                        m_objDestFolder = createFolders(m_objDestPstStore.IPMRootFolder, strPath, MAPIFolderType.olFolderJournal);
                    }
                }
                // This debug line runs on every path that does not throw, including when no folder
                // was obtained.
                m_objLogFile.Debug("Create Journal Type Folder Path::" + p_strFolderName + " Path ::" + p_strFolderPath);
            }
            catch (Exception e)
            {
                m_objLogFile.Error("NsfToPstConversion class -> createJournalTypeFolders() : " + e.Message);
                m_objLogFile.Error("Stack Strace :: " + e.StackTrace);
            }
        }
        #endregion
        #endregion Private Methods
    }
}
