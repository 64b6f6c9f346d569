/*
 * Builds Outlook-style items through Redemption in the destination folder held in the shared field
 * m_objDestFolder: contacts and distribution lists from DataRow records, and journal entries from
 * plain values. createJournalTypeFolders sets m_objDestFolder, so it has to run before
 * createJournalItem, and the destination folder has to be set before any of the item builders run.
 * createDistributionItem resolves each member name by calling searchContact, which looks up
 * contacts by FullName in that same folder, so members only get addresses when matching contacts
 * were saved there first. Each builder catches and logs its own exceptions through m_objLogFile
 * instead of rethrowing, so a caller can keep going with the next record, and contacts and journal
 * entries bump m_iContactCnt or m_iJournalCnt only after a successful Save. COM wrappers that a
 * method keeps in locals are released in finally blocks whatever the outcome.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Redemption;
using log4net;
using System.IO;
using System.Data;
namespace PrinoVex.MailMigration
{
    partial class NsfToExchangeConversion
    {
        /// <summary>
        /// creating an contact item
        /// </summary>
        /// <param name="p_objDataRow"></param>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void createContactItem(DataRow p_objDataRow)
        {
            // Declared outside the try so the finally block can release the COM wrapper even when
            // a later step throws.
            RDOContactItem objContactItem = null;

            // The folder's item collection is held in a local so it can be released in the finally
            // block as well.
            RDOItems objColRDOItems    = null;

            // Only filled in when the row carries a non-empty attachment string.
            RDOAttachments objAttachments   = null;
            try
            {
                // m_objDestFolder must already point at the target folder; if it is null the
                // resulting exception lands in the outer catch and no contact is created.
                objColRDOItems = m_objDestFolder.Items;

                // Adds an item of the folder's default type and casts it. If the folder's default
                // type is not a contact, the cast throws InvalidCastException, which is logged
                // below, and nothing is saved.
                objContactItem = ((RDOContactItem)(objColRDOItems.Add(m_objDestFolder.DefaultItemType)));

                // Every row lookup uses the DataRow string indexer, which throws when the column
                // does not exist, so a missing column aborts the whole contact. A DBNull value
                // turns into an empty string through ToString.
                objContactItem.FirstName = p_objDataRow["FirstName"].ToString();

                objContactItem.MiddleName = p_objDataRow["MiddleInitial"].ToString();

                objContactItem.LastName = p_objDataRow["LastName"].ToString();

                // The free/busy address is always copied, even when it is empty.
                objContactItem.InternetFreeBusyAddress = p_objDataRow["InternetAddress"].ToString();

                if (p_objDataRow["MailAddress"].ToString() != "")
                {
                    objContactItem.Email1Address = p_objDataRow["MailAddress"].ToString();
                }
                else
                {
                    if (p_objDataRow["InternetAddress"].ToString() != "")
                    {
                        objContactItem.Email1Address = p_objDataRow["InternetAddress"].ToString();
                    }
                }

                // The row has three label/value slots, and each label decides which contact
                // property receives the value. The label is upper-cased before matching, so
                // "Home2Phone" with value "555-1234" sets Home2TelephoneNumber to "555-1234". The
                // slot is skipped entirely when its value is empty, whatever the label says.
                if (p_objDataRow["MiscPhone1"].ToString() != "")
                {
                    // ToUpper uses the current culture, so matching depends on the culture the
                    // migration runs under.
                    switch (p_objDataRow["MiscLabel1"].ToString().ToUpper())
                    {
                        case ("NICKNAME"):
                            objContactItem.NickName = p_objDataRow["MiscPhone1"].ToString();
                            break;
                        case ("WORK2EMAIL"):
                            objContactItem.Email2Address = p_objDataRow["MiscPhone1"].ToString();
                            break;
                        case ("WORK3EMAIL"):
                            objContactItem.Email3Address = p_objDataRow["MiscPhone1"].ToString();
                            break;
                        case ("HOMEEMAIL"):
                            // Labels with no dedicated contact property are stored as a named
                            // property through set_Fields, using the label text in its original
                            // casing as the property name.
                            objContactItem.set_Fields(p_objDataRow["MiscLabel1"].ToString(), p_objDataRow["MiscPhone1"].ToString());
                            break;
                        case ("SCHOOLEMAIL"):
                            objContactItem.set_Fields(p_objDataRow["MiscLabel1"].ToString(), p_objDataRow["MiscPhone1"].ToString());
                            break;
                        case ("OTHEREMAIL"):
                            objContactItem.set_Fields(p_objDataRow["MiscLabel1"].ToString(), p_objDataRow["MiscPhone1"].ToString());
                            break;
                        case ("WORK2PHONE"):
                            objContactItem.Business2TelephoneNumber = p_objDataRow["MiscPhone1"].ToString();
                            break;
                        case ("WORK3PHONE"):
                            objContactItem.set_Fields(p_objDataRow["MiscLabel1"].ToString(), p_objDataRow["MiscPhone1"].ToString());
                            break;
                        case ("HOME2PHONE"):
                            objContactItem.Home2TelephoneNumber = p_objDataRow["MiscPhone1"].ToString();
                            break;
                        case ("HOME3PHONE"):
                            objContactItem.set_Fields(p_objDataRow["MiscLabel1"].ToString(), p_objDataRow["MiscPhone1"].ToString());
                            break;
                        case ("WORKFAX2PHONE"):
                            objContactItem.BusinessFaxNumber = p_objDataRow["MiscPhone1"].ToString();
                            break;
                        case ("WORKFAX3PHONE"):
                            objContactItem.set_Fields(p_objDataRow["MiscLabel1"].ToString(), p_objDataRow["MiscPhone1"].ToString());
                            break;
                        case ("ASSISTANTPHONE"):
                            objContactItem.AssistantTelephoneNumber = p_objDataRow["MiscPhone1"].ToString();
                            break;
                        case ("ASSISTANT2PHONE"):
                            objContactItem.set_Fields(p_objDataRow["MiscLabel1"].ToString(), p_objDataRow["MiscPhone1"].ToString());
                            break;
                        case ("ASSISTANT3PHONE"):
                            objContactItem.set_Fields(p_objDataRow["MiscLabel1"].ToString(), p_objDataRow["MiscPhone1"].ToString());
                            break;
                        case ("OTHERPHONE"):
                            objContactItem.OtherTelephoneNumber = p_objDataRow["MiscPhone1"].ToString();
                            break;
                        case ("OTHERFAXPHONE"):
                            objContactItem.OtherFaxNumber = p_objDataRow["MiscPhone1"].ToString();
                            break;
                        case ("SCHOOLPHONE"):
                            objContactItem.set_Fields(p_objDataRow["MiscLabel1"].ToString(), p_objDataRow["MiscPhone1"].ToString());
                            break;
                        case ("ISDNPHONE"):
                            objContactItem.ISDNNumber = p_objDataRow["MiscPhone1"].ToString();
                            break;
                        case ("HOMEURL"):
                            objContactItem.PersonalHomePage = p_objDataRow["MiscPhone1"].ToString();
                            break;
                        case ("SCHOOLURL"):
                            objContactItem.set_Fields(p_objDataRow["MiscLabel1"].ToString(), p_objDataRow["MiscPhone1"].ToString());
                            break;
                        case ("OTHERURL"):
                            objContactItem.set_Fields(p_objDataRow["MiscLabel1"].ToString(), p_objDataRow["MiscPhone1"].ToString());
                            break;
                        // An unrecognised label is also stored through set_Fields. An empty label
                        // falls back to the fixed name "MiscPhone1" so the value is not lost.
                        default:
                            if (p_objDataRow["MiscLabel1"].ToString() == "")
                            {
                                objContactItem.set_Fields("MiscPhone1", p_objDataRow["MiscPhone1"].ToString());
                            }
                            else
                            {
                                objContactItem.set_Fields(p_objDataRow["MiscLabel1"].ToString(), p_objDataRow["MiscPhone1"].ToString());
                            }
                            break;
                    }
                }

                // Same mapping as the first slot. A later slot that maps to the same property
                // overwrites the value written by an earlier slot.
                if (p_objDataRow["MiscPhone2"].ToString() != "")
                {
                    // Matching again runs on the upper-cased label, and set_Fields below keeps the
                    // label's original casing.
                    switch (p_objDataRow["MiscLabel2"].ToString().ToUpper())
                    {
                        case ("NICKNAME"):
                            objContactItem.NickName = p_objDataRow["MiscPhone2"].ToString();
                            break;
                        case ("WORK2EMAIL"):
                            objContactItem.Email2Address = p_objDataRow["MiscPhone2"].ToString();
                            break;
                        case ("WORK3EMAIL"):
                            objContactItem.Email3Address = p_objDataRow["MiscPhone2"].ToString();
                            break;
                        case ("HOMEEMAIL"):
                            objContactItem.set_Fields(p_objDataRow["MiscLabel2"].ToString(), p_objDataRow["MiscPhone2"].ToString());
                            break;
                        case ("SCHOOLEMAIL"):
                            objContactItem.set_Fields(p_objDataRow["MiscLabel2"].ToString(), p_objDataRow["MiscPhone2"].ToString());
                            break;
                        case ("OTHEREMAIL"):
                            objContactItem.set_Fields(p_objDataRow["MiscLabel2"].ToString(), p_objDataRow["MiscPhone2"].ToString());
                            break;
                        case ("WORK2PHONE"):
                            objContactItem.Business2TelephoneNumber = p_objDataRow["MiscPhone2"].ToString();
                            break;
                        case ("WORK3PHONE"):
                            objContactItem.set_Fields(p_objDataRow["MiscLabel2"].ToString(), p_objDataRow["MiscPhone2"].ToString());
                            break;
                        case ("HOME2PHONE"):
                            objContactItem.Home2TelephoneNumber = p_objDataRow["MiscPhone2"].ToString();
                            break;
                        case ("HOME3PHONE"):
                            objContactItem.set_Fields(p_objDataRow["MiscLabel2"].ToString(), p_objDataRow["MiscPhone2"].ToString());
                            break;
                        case ("WORKFAX2PHONE"):
                            objContactItem.BusinessFaxNumber = p_objDataRow["MiscPhone2"].ToString();
                            break;
                        case ("WORKFAX3PHONE"):
                            objContactItem.set_Fields(p_objDataRow["MiscLabel2"].ToString(), p_objDataRow["MiscPhone2"].ToString());
                            break;
                        case ("ASSISTANTPHONE"):
                            objContactItem.AssistantTelephoneNumber = p_objDataRow["MiscPhone2"].ToString();
                            break;
                        case ("ASSISTANT2PHONE"):
                            objContactItem.set_Fields(p_objDataRow["MiscLabel2"].ToString(), p_objDataRow["MiscPhone2"].ToString());
                            break;
                        case ("ASSISTANT3PHONE"):
                            objContactItem.set_Fields(p_objDataRow["MiscLabel2"].ToString(), p_objDataRow["MiscPhone2"].ToString());
                            break;
                        case ("OTHERPHONE"):
                            objContactItem.OtherTelephoneNumber = p_objDataRow["MiscPhone2"].ToString();
                            break;
                        case ("OTHERFAXPHONE"):
                            objContactItem.OtherFaxNumber = p_objDataRow["MiscPhone2"].ToString();
                            break;
                        case ("SCHOOLPHONE"):
                            objContactItem.set_Fields(p_objDataRow["MiscLabel2"].ToString(), p_objDataRow["MiscPhone2"].ToString());
                            break;
                        case ("ISDNPHONE"):
                            objContactItem.ISDNNumber = p_objDataRow["MiscPhone2"].ToString();
                            break;
                        case ("HOMEURL"):
                            objContactItem.PersonalHomePage = p_objDataRow["MiscPhone2"].ToString();
                            break;
                        case ("SCHOOLURL"):
                            objContactItem.set_Fields(p_objDataRow["MiscLabel2"].ToString(), p_objDataRow["MiscPhone2"].ToString());
                            break;
                        case ("OTHERURL"):
                            objContactItem.set_Fields(p_objDataRow["MiscLabel2"].ToString(), p_objDataRow["MiscPhone2"].ToString());
                            break;
                        // An empty second label falls back to the fixed property name
                        // "MiscPhone2".
                        default:
                            if (p_objDataRow["MiscLabel2"].ToString() == "")
                            {
                                objContactItem.set_Fields("MiscPhone2", p_objDataRow["MiscPhone2"].ToString());
                            }
                            else
                            {
                                objContactItem.set_Fields(p_objDataRow["MiscLabel2"].ToString(), p_objDataRow["MiscPhone2"].ToString());
                            }
                            break;
                    }
                }

                // Third slot, handled like the first two. Its values win over both earlier slots
                // wherever they share a target property.
                if (p_objDataRow["MiscPhone3"].ToString() != "")
                {
                    switch (p_objDataRow["MiscLabel3"].ToString().ToUpper())
                    {
                        case ("NICKNAME"):
                            objContactItem.NickName = p_objDataRow["MiscPhone3"].ToString();
                            break;
                        case ("WORK2EMAIL"):
                            objContactItem.Email2Address = p_objDataRow["MiscPhone3"].ToString();
                            break;
                        case ("WORK3EMAIL"):
                            objContactItem.Email3Address = p_objDataRow["MiscPhone3"].ToString();
                            break;
                        case ("HOMEEMAIL"):
                            objContactItem.set_Fields(p_objDataRow["MiscLabel3"].ToString(), p_objDataRow["MiscPhone3"].ToString());
                            break;
                        case ("SCHOOLEMAIL"):
                            objContactItem.set_Fields(p_objDataRow["MiscLabel3"].ToString(), p_objDataRow["MiscPhone3"].ToString());
                            break;
                        case ("OTHEREMAIL"):
                            objContactItem.set_Fields(p_objDataRow["MiscLabel3"].ToString(), p_objDataRow["MiscPhone3"].ToString());
                            break;
                        case ("WORK2PHONE"):
                            objContactItem.Business2TelephoneNumber = p_objDataRow["MiscPhone3"].ToString();
                            break;
                        case ("WORK3PHONE"):
                            objContactItem.set_Fields(p_objDataRow["MiscLabel3"].ToString(), p_objDataRow["MiscPhone3"].ToString());
                            break;
                        case ("HOME2PHONE"):
                            objContactItem.Home2TelephoneNumber = p_objDataRow["MiscPhone3"].ToString();
                            break;
                        case ("HOME3PHONE"):
                            objContactItem.set_Fields(p_objDataRow["MiscLabel3"].ToString(), p_objDataRow["MiscPhone3"].ToString());
                            break;
                        case ("WORKFAX2PHONE"):
                            objContactItem.BusinessFaxNumber = p_objDataRow["MiscPhone3"].ToString();
                            break;
                        case ("WORKFAX3PHONE"):
                            objContactItem.set_Fields(p_objDataRow["MiscLabel3"].ToString(), p_objDataRow["MiscPhone3"].ToString());
                            break;
                        case ("ASSISTANTPHONE"):
                            objContactItem.AssistantTelephoneNumber = p_objDataRow["MiscPhone3"].ToString();
                            break;
                        case ("ASSISTANT2PHONE"):
                            objContactItem.set_Fields(p_objDataRow["MiscLabel3"].ToString(), p_objDataRow["MiscPhone3"].ToString());
                            break;
                        case ("ASSISTANT3PHONE"):
                            objContactItem.set_Fields(p_objDataRow["MiscLabel3"].ToString(), p_objDataRow["MiscPhone3"].ToString());
                            break;
                        case ("OTHERPHONE"):
                            objContactItem.OtherTelephoneNumber = p_objDataRow["MiscPhone3"].ToString();
                            break;
                        case ("OTHERFAXPHONE"):
                            objContactItem.OtherFaxNumber = p_objDataRow["MiscPhone3"].ToString();
                            break;
                        case ("SCHOOLPHONE"):
                            objContactItem.set_Fields(p_objDataRow["MiscLabel3"].ToString(), p_objDataRow["MiscPhone3"].ToString());
                            break;
                        case ("ISDNPHONE"):
                            objContactItem.ISDNNumber = p_objDataRow["MiscPhone3"].ToString();
                            break;
                        case ("HOMEURL"):
                            objContactItem.PersonalHomePage = p_objDataRow["MiscPhone3"].ToString();
                            break;
                        case ("SCHOOLURL"):
                            objContactItem.set_Fields(p_objDataRow["MiscLabel3"].ToString(), p_objDataRow["MiscPhone3"].ToString());
                            break;
                        case ("OTHERURL"):
                            objContactItem.set_Fields(p_objDataRow["MiscLabel3"].ToString(), p_objDataRow["MiscPhone3"].ToString());
                            break;
                        // An empty third label falls back to the fixed property name "MiscPhone3".
                        default:
                            if (p_objDataRow["MiscLabel3"].ToString() == "")
                            {
                                objContactItem.set_Fields("MiscPhone3", p_objDataRow["MiscPhone3"].ToString());
                            }
                            else
                            {
                                objContactItem.set_Fields(p_objDataRow["MiscLabel3"].ToString(), p_objDataRow["MiscPhone3"].ToString());
                            }
                            break;
                    }
                }

                // The cast requires a real DateTime in the column, and a DBNull value throws here.
                // DateTime.MinValue is treated as "no anniversary" and leaves the property unset.
                if (DateTime.MinValue != (DateTime)p_objDataRow["Anniversary"])
                {
                    objContactItem.Anniversary = (DateTime)p_objDataRow["Anniversary"];   //Date Format..
                }

                // Birthday is assigned without the MinValue check that Anniversary uses, so
                // whatever DateTime the row holds is written.
                objContactItem.Birthday = (DateTime)p_objDataRow["Birthday"];       //Birthday..

                objContactItem.Spouse = p_objDataRow["Spouse"].ToString();
                objContactItem.AssistantName = p_objDataRow["Assistant"].ToString();
                objContactItem.ManagerName = p_objDataRow["Manager"].ToString();

                objContactItem.Children = p_objDataRow["Children"].ToString();

                objContactItem.WebPage = p_objDataRow["WebSite"].ToString();

                objContactItem.Department = p_objDataRow["Department"].ToString();

                objContactItem.CompanyName = p_objDataRow["CompanyName"].ToString();  //Organisation Name..

                // This unconditional assignment runs after the misc slots, so a NICKNAME value
                // taken from a slot is replaced by AltFullName, even when AltFullName is empty.
                objContactItem.NickName = p_objDataRow["AltFullName"].ToString();  //NickName..

                objContactItem.Body = p_objDataRow["Comment"].ToString();    //Body..

                objContactItem.OfficeLocation = p_objDataRow["Location"].ToString();  //Location of Office..

                objContactItem.Categories = p_objDataRow["Categories"].ToString();    //Categories..

                // MailDomain, ShortName, Personal Pager and Phonetic Name have no dedicated
                // contact property, so they are kept as named properties under these fixed names.
                objContactItem.set_Fields("MailDomain", p_objDataRow["MailDomain"].ToString());

                objContactItem.set_Fields("ShortName", p_objDataRow["ShortName"].ToString());
                // The PersPager value is also used below as the last fallback for PagerNumber.
                objContactItem.set_Fields("Personal Pager", p_objDataRow["PersPager"].ToString());
                objContactItem.set_Fields("Phonetic Name", p_objDataRow["PhoneticName"].ToString());

                // The job title falls back to the DisplyJobTitle column when JobTitle is empty. If
                // both are empty, the property is set to an empty string.
                if (p_objDataRow["JobTitle"].ToString() != "")
                {
                    objContactItem.JobTitle = p_objDataRow["JobTitle"].ToString();
                }
                else
                {
                    objContactItem.JobTitle = p_objDataRow["DisplyJobTitle"].ToString();
                }

                // The mobile number falls back to the dspCellPhone column when CellPhoneNumber is
                // empty.
                if (p_objDataRow["CellPhoneNumber"].ToString() != "")
                {
                    objContactItem.MobileTelephoneNumber = p_objDataRow["CellPhoneNumber"].ToString();
                }
                else
                {
                    objContactItem.MobileTelephoneNumber = p_objDataRow["dspCellPhone"].ToString();
                }

                objContactItem.PrimaryTelephoneNumber = p_objDataRow["primaryPhoneNumber"].ToString();

                // The pager number tries dspPager, then PhoneNumber_6, and then PersPager in the
                // check further down, so the first non-empty value of the three wins.
                if (p_objDataRow["dspPager"].ToString() != "")
                {
                    objContactItem.PagerNumber = p_objDataRow["dspPager"].ToString();
                }
                else
                {
                    objContactItem.PagerNumber = p_objDataRow["PhoneNumber_6"].ToString();
                }

                // The business phone falls back to the dspPhone column when OfficePhoneNumber is
                // empty.
                if (p_objDataRow["OfficePhoneNumber"].ToString() != "")
                {
                    objContactItem.BusinessTelephoneNumber = p_objDataRow["OfficePhoneNumber"].ToString();
                }
                else
                {
                    objContactItem.BusinessTelephoneNumber = p_objDataRow["dspPhone"].ToString();
                }

                // This reads back the property that a WORK2PHONE slot may have set, so
                // OfficePhoneNumber2 is only used when no slot already supplied a second business
                // number.
                if (objContactItem.Business2TelephoneNumber == "")
                {
                    objContactItem.Business2TelephoneNumber = p_objDataRow["OfficePhoneNumber2"].ToString();
                }

                // This assignment always runs, so a WORKFAX2PHONE value from a misc slot is
                // replaced by OfficeFAXPhoneNumber or, when that is empty, by dspFax.
                if (p_objDataRow["OfficeFAXPhoneNumber"].ToString() != "")
                {
                    objContactItem.BusinessFaxNumber = p_objDataRow["OfficeFAXPhoneNumber"].ToString();
                }
                else
                {
                    objContactItem.BusinessFaxNumber = p_objDataRow["dspFax"].ToString();
                }

                // The business address parts are copied as-is, with empty strings for empty
                // columns.
                objContactItem.BusinessAddressCity = p_objDataRow["OfficeCity"].ToString();

                objContactItem.BusinessAddressCountry = p_objDataRow["OfficeCountry"].ToString();

                objContactItem.BusinessAddressPostalCode = p_objDataRow["OfficeZip"].ToString();

                objContactItem.BusinessAddressState = p_objDataRow["OfficeState"].ToString();

                objContactItem.BusinessAddressStreet = p_objDataRow["OfficeStreetAddress"].ToString();

                // The home phone comes straight from the PhoneNumber column, with no fallback.
                objContactItem.HomeTelephoneNumber = p_objDataRow["PhoneNumber"].ToString();

                // This runs after the misc slots, so a HOME2PHONE slot value takes precedence over
                // the HomePhoneNumber2 column.
                if (objContactItem.Home2TelephoneNumber == "")
                {
                    objContactItem.Home2TelephoneNumber = p_objDataRow["HomePhoneNumber2"].ToString();
                }

                // This is the last pager fallback, reached only when both dspPager and
                // PhoneNumber_6 were empty.
                if (objContactItem.PagerNumber == "")
                {
                    objContactItem.PagerNumber = p_objDataRow["PersPager"].ToString();
                }

                // The home fax, home address and other address are copied field by field, with no
                // fallbacks.
                objContactItem.HomeFaxNumber = p_objDataRow["HomeFaxPhoneNumber"].ToString();

                objContactItem.HomeAddressCity = p_objDataRow["City"].ToString();

                objContactItem.HomeAddressCountry = p_objDataRow["Country"].ToString();

                objContactItem.HomeAddressPostalCode = p_objDataRow["Zip"].ToString();

                objContactItem.HomeAddressState = p_objDataRow["State"].ToString();

                objContactItem.HomeAddressStreet = p_objDataRow["StreetAddress"].ToString();

                objContactItem.OtherAddressCity = p_objDataRow["OtherCity"].ToString();

                objContactItem.OtherAddressCountry = p_objDataRow["OtherCountry"].ToString();

                objContactItem.OtherAddressPostalCode = p_objDataRow["OtherZip"].ToString();

                objContactItem.OtherAddressState = p_objDataRow["OtherState"].ToString();

                objContactItem.OtherAddressStreet = p_objDataRow["OtherStreetAddress"].ToString();

                // The literal string "0" is treated as "no title" and leaves the property
                // untouched. Suffix below follows the same rule.
                if (p_objDataRow["Title"].ToString() != "0") //Title..
                {
                    objContactItem.Title = p_objDataRow["Title"].ToString();
                }
                if (p_objDataRow["Suffix"].ToString() != "0")
                {
                    objContactItem.Suffix = p_objDataRow["Suffix"].ToString();
                }

                // ContactImage holds a file path handed to AddPicture. A failure here aborts the
                // contact through the outer catch.
                if (p_objDataRow["ContactImage"].ToString() != "")
                {
                    objContactItem.AddPicture(p_objDataRow["ContactImage"].ToString());  //Contact Image..
                }

                // AttachmentString holds file paths separated by semicolons.
                string strAttachments = p_objDataRow["AttachmentString"].ToString();

                if (strAttachments != null && strAttachments != "")
                {
                    // Split keeps empty entries, so "a.doc;;b.pdf" yields three entries. The empty
                    // one is passed to Add like the others, and any failure from it is only
                    // logged.
                    string[] strAttachCol = strAttachments.Split(';');

                    objAttachments = objContactItem.Attachments;

                    // Each attachment has its own try, so one bad path is logged and the remaining
                    // attachments and the Save still go ahead.
                    for (int index = 0; index < strAttachCol.Length; index++)
                    {
                        try
                        {
                            // An entry whose text exactly equals the ContactImage path is skipped,
                            // so the picture added above is not attached a second time.
                            if (strAttachCol[index].ToString() != p_objDataRow["ContactImage"].ToString())
                            {
                                // The file is attached by value at the 1-based position index + 1,
                                // so the first path goes to position 1.
                                objAttachments.Add(strAttachCol[index].ToString(), (int)Redemption.rdoAttachmentType.olByValue, (index + 1), ""); //Attachments of Contact item..
                            }
                        }
                        catch (Exception exc) //Exception..
                        {
                            // The log records the contact's FullName and the failing path, so the
                            // skipped attachment can be traced afterwards.
                            m_objLogFile.Error(" createContactItem()[objAttachments.Add(Attachment Path)] :: " + exc.Message);

                            m_objLogFile.Error(" Full Name    :: " + objContactItem.FullName);
                            m_objLogFile.Error(" Attachment Name :: " + strAttachCol[index].ToString());
                        }
                    }
                }

                // Save runs only after every property and attachment is set. Nothing is persisted
                // if an earlier step threw.
                objContactItem.Save();

                // The contact counter only counts saved contacts, because any earlier exception
                // skips this line.
                m_iContactCnt++;
            }
            catch (Exception exc) //Exception..
            {
                // The NSF name is logged as a header so errors from different source files can be
                // told apart. The exception is swallowed, and the caller moves on to the next row.
                m_objLogFile.Error("-------------" + m_strNSFName + "---------------");
                m_objLogFile.Error("NsfToExchangeConversion class -> createContactItem() : " + exc.Message);
                m_objLogFile.Error("Stack Strace :: " + exc.StackTrace);
            }
            finally //finally..
            {
                // The item and collection wrappers are released whether the contact was saved or
                // not, and the locals are cleared afterwards.
                if (objContactItem != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(objContactItem);
                }
                objContactItem = null;

                if (objColRDOItems != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(objColRDOItems);
                }
                objColRDOItems = null;
            }
        }

        /// <summary>
        /// creating an distribution item
        /// </summary>
        /// <param name="p_objDataRow"></param>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void createDistributionItem(System.Data.DataRow p_objDataRow)
        {
            // Declared outside both try blocks so the outer finally can release it.
            RDODistListItem objDistListItem = null;

            try
            {
                // The inner try logs failures, and the outer try's finally releases the COM
                // object. The list item is created with the explicit message class IPM.DistList,
                // whatever the folder's default item type is.
                try
                {
                    //create distribution item..
                    objDistListItem = (RDODistListItem)m_objDestFolder.Items.Add("IPM.DistList");

                    // Comment, Categories and ListName columns become the body, categories and
                    // list name. A missing column aborts the list through the inner catch.
                    objDistListItem.Body = p_objDataRow["Comment"].ToString();

                    objDistListItem.Categories = p_objDataRow["Categories"].ToString();

                    objDistListItem.DLName = p_objDataRow["ListName"].ToString();

                    //adding memeber to distribution list item..
                    string strMember = p_objDataRow["Members"].ToString();

                    // Members holds display names separated by semicolons. An empty value saves a
                    // list with no members.
                    if (strMember != "")
                    {
                        // For example, "Ann Lee;Bob Roe" gives two names, and a trailing semicolon
                        // adds an empty third name that is still processed.
                        string[] strMemberName = getMemberList(strMember);

                        for (int iCnt = 0; iCnt < strMemberName.Length; iCnt++)
                        {
                            string strMemberAdd = null;

                            // The address is looked up by FullName among the contacts already in
                            // the destination folder. It comes back as "" when no contact matches,
                            // or null if the lookup itself failed.
                            searchContact(strMemberName[iCnt], out strMemberAdd);

                            // The member is added by name even when no address was found, with an
                            // empty or null address.
                            objDistListItem.AddMemberEx(strMemberName[iCnt], strMemberAdd, "");
                        }
                    }
                    // No counter is incremented for distribution lists, unlike contacts and
                    // journal items.
                    objDistListItem.Save();
                }
                catch (Exception ex)
                {
                    m_objLogFile.Error("-------------" + m_strNSFName + "---------------");
                    m_objLogFile.Error("NsfToExchangeConversion class -> createDistributionItem() : " + ex.Message);
                    m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
                }
            }
            finally
            {
                // The item wrapper is released whether the save succeeded or not.
                if (objDistListItem != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(objDistListItem);
                }
                objDistListItem = null;
            }
        }

        /// <summary>
        /// searching for contact from name
        /// </summary>
        /// <param name="MemberName"></param>
        /// <param name="EmailAddress"></param>

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void searchContact(string MemberName, out string EmailAddress)
        {
            // Assigned first so the out parameter has a defined value, null, even when the lookup
            // throws.
            EmailAddress = null;

            RDOContactItem objContactItem = null;

            RDOItems objColRDOItems    = null;

            try
            {
                // This searches the same shared destination folder that the contacts were written
                // to.
                objColRDOItems = m_objDestFolder.Items;

                // Single quotes in the name are doubled so they cannot end the filter string
                // early, and a null name becomes "". For example, O'Brien becomes [FullName] =
                // 'O''Brien'. A null result from Find means no match.
                objContactItem = ((RDOContactItem)(objColRDOItems.Find("[FullName] = '" + (MemberName ?? "").Replace("'", "''") + "'")));

                if (objContactItem != null)
                {
                    // Only the primary email address is returned. Email2 and Email3 are not
                    // consulted.
                    EmailAddress = objContactItem.Email1Address;
                }
                else
                {
                    // An empty string marks "no matching contact", which keeps it apart from the
                    // null left behind by a failed lookup.
                    EmailAddress = "";
                }
            }
            catch (Exception ex)
            {
                // After a logged failure EmailAddress stays null, and the caller still adds the
                // member.
                m_objLogFile.Error("NsfToExchangeConversion class -> searchContact() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// creating folders of an journal data type
        /// </summary>
        /// <param name="p_iParentId"></param>
        /// <param name="p_strFolderName"></param>
        /// <param name="p_strFolderPath"></param>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void createJournalTypeFolders(int p_iParentId, string p_strFolderName, string p_strFolderPath)
        {
            try
            {
                // The folder name is passed as given, with no trimming or validation.
                string strFolderName = p_strFolderName;

                // The result of createFolders becomes the shared destination folder that
                // createJournalItem writes into, requested with the journal default-folder type.
                m_objDestFolder = createFolders(m_objExchMailBox.IPMRootFolder, strFolderName, (int)Redemption.rdoDefaultFolders.olFolderJournal);

                // The fallbacks run only when createFolders returned no folder.
                if (m_objDestFolder == null)
                {
                    // A parent id of 0 means a top-level folder, added directly under the IPM root
                    // with the journal type.
                    if (p_iParentId == 0)
                    {
                        m_objDestFolder = m_objExchMailBox.IPMRootFolder.Folders.Add(strFolderName, (int)Redemption.rdoDefaultFolders.olFolderJournal);
                    }
                    else
                    {
                        // A positive parent id clears m_objParentFolder and retries createFolders
                        // with the full folder path instead of the bare name. A negative id takes
                        // neither branch, so m_objDestFolder stays null.
                        if (p_iParentId > 0)
                        {
                            string strParentFolderName = null;

                            m_objParentFolder = null;

                            strParentFolderName = p_strFolderPath;

                            m_objDestFolder = createFolders(m_objExchMailBox.IPMRootFolder, strParentFolderName, (int)Redemption.rdoDefaultFolders.olFolderJournal);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // After a logged failure m_objDestFolder may be null. A following
                // createJournalItem call then fails on it, and that failure is logged there.
                m_objLogFile.Error("NsfToExchangeConversion class -> createJournalTypeFolders() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// creating journal item
        /// </summary>
        /// <param name="p_strSubject"></param>
        /// <param name="p_strBody"></param>
        /// <param name="p_dtTimeCreated"></param>
        /// <param name="p_dtDiaryDate"></param>
        /// <param name="p_strCategories"></param>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void createJournalItem(string p_strSubject, string p_strBody, DateTime p_dtTimeCreated, DateTime p_dtDiaryDate, string p_strCategories)
        {
            // Declared outside the try so the finally can release it.
            RDOJournalItem objJournalItem = null;

            try
            {
                // The collection local is scoped inside the try and is not among the objects
                // released in the finally.
                RDOItems objColRDOItems = null;

                // m_objDestFolder must have been set by createJournalTypeFolders, and the new item
                // is cast to a journal item, so the folder's default type must be the journal
                // type.
                objColRDOItems = m_objDestFolder.Items;

                //create journal item..
                objJournalItem = ((RDOJournalItem)(objColRDOItems.Add(m_objDestFolder.DefaultItemType)));

                // Subject, body and categories are copied as given.
                objJournalItem.Subject = p_strSubject;

                objJournalItem.Body = p_strBody;

                // The journal start time is taken from the creation time argument.
                objJournalItem.Start = p_dtTimeCreated;

                objJournalItem.Categories = p_strCategories;

                // The item is saved once all of its properties are set.
                objJournalItem.Save();

                // The journal counter only counts saved items, because an exception before this
                // line skips it.
                m_iJournalCnt++;
            }
            catch (Exception ex)
            {
                // Failures are logged without the NSF header that the contact and list methods
                // write.
                m_objLogFile.Error("NsfToExchangeConversion class -> createJournalItem() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
            finally
            {
                // The journal item wrapper is released whether the save succeeded or not, and the
                // local is cleared afterwards.
                if (objJournalItem != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(objJournalItem);
                }
                objJournalItem = null;
            }
        }

        /// <summary>
        /// fetching the number of DL associated with a DL item
        /// </summary>
        /// <param name="p_strMembers">member list</param>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string[] getMemberList(string p_strMembers)
        {
            // This stays null when the split throws, which happens for a null input.
            string[] strMemberName = null;

            try
            {
                // Names are split on ';' without trimming, and empty entries are kept. For
                // example, "Ann; Bob;" gives "Ann", " Bob" and "".
                strMemberName = p_strMembers.Split(';');
            }
            catch (Exception exc)
            {
                // The error is logged and null is returned. createDistributionItem only calls this
                // with a non-empty string, so the split itself receives a non-null value there.
                m_objLogFile.Error("NsfToExchangeConversion class -> getMemberList() :  On " + exc.StackTrace + exc.Message);
            }
            // The caller reads Length on the result, so a null return would throw in the caller
            // and be logged there.
            return strMemberName;
        }

    }

}
