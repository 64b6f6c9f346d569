/*
 * Creates a mail-enabled Active Directory user for a mailbox name unless a matching user already
 * exists. createActiveDirUser copies the server, credential and Exchange settings from
 * ExchangeInfoClass into fields, then calls searchUser, and only when that returns false calls
 * createMailBoxUser. searchUser and createMailBoxUser read those fields, so they only work after
 * createActiveDirUser has filled them. createMailBoxUser builds the LDAP path with createDCString
 * and escapes the CN with escapeRdnValue. Every method logs its exceptions to the class log and
 * returns normally.
 */
using System;
using System.Collections.Generic;
using System.Text;

using System.DirectoryServices;
using log4net;
using System.Windows.Forms;

namespace PrinoVex.MailMigration
{
    class CreateMailbox
    {

        /// <summary>
        /// Connection, credential and Exchange-home settings. createActiveDirUser fills them on
        /// each call, and the private methods read them instead of taking parameters.
        /// </summary>
        private string m_strServerName;
        private string m_strDomainName;
        private string m_strUserName;
        private string m_strPassword;
        private string m_strMailStoreName;
        private string m_strHomeMDBPath;
        private string m_strHomeMTAPath;
        private string m_strExchHomeServerName;
        /// <summary>
        /// Result of the most recent searchUser call; createActiveDirUser uses it to decide whether
        /// to create the account.
        /// </summary>
        private bool m_bUserExist;
        public static ILog m_objLogFile = log4net.LogManager.GetLogger("CreateMailbox Class");  //Log File
        
        public CreateMailbox()
        {
            m_strServerName = null;
            m_strDomainName = null;
            m_strUserName = null;
            m_strPassword = null;
            m_strMailStoreName = null;
            m_strHomeMDBPath = null;
            m_strHomeMTAPath = null;
            m_strExchHomeServerName = null;
            m_bUserExist = false;
        }
        #region    /////////////////////  CreateActiveDirUser() ////////////////////////
        //--------------------------------------------------------------------------------
        // Method Name : createActiveDirUser() 
        // Argument    : 
        //                 p_objExchInfo    : Information Of Exchange ExchangeInfoClass
        //                 p_strMailboxName : New Mailbox Name String
        // Return Type : None.
        // Creation Date : 1 May 07
        // Description : This method is used to create the active directory user based upon
        //               p_strMailboxName
        //-------------------------------------------------------------------------------- 
        public void createActiveDirUser( ExchangeInfoClass p_objExchInfo, string p_strMailboxName)
        {
            try
            {
                string strMailBoxName = null;
                // These copies must come before searchUser, which binds with m_strServerName,
                // m_strUserName and m_strPassword.
                m_strDomainName = p_objExchInfo.m_strDomainName;
                m_strServerName = p_objExchInfo.m_strServerName;
                m_strMailStoreName = p_objExchInfo.m_strMailStoreName;
                m_strHomeMDBPath = p_objExchInfo.m_strHomeMDBPath;
                m_strHomeMTAPath = p_objExchInfo.m_strHomeMTAPath;
                m_strExchHomeServerName = p_objExchInfo.m_strExchHomeServerName;
                m_strUserName = p_objExchInfo.m_strUserName;
                m_strPassword = p_objExchInfo.m_strPassword;
               m_bUserExist = searchUser(p_strMailboxName);
                // searchUser also returns false when its query throws, so a failed search leads to
                // a creation attempt.
                if (m_bUserExist == false)
                {
                    // Relative container only; createMailBoxUser appends the DC components of the
                    // domain to it.
                    string  strOUPath = "CN=Users";
                    strMailBoxName = createMailBoxUser(p_strMailboxName, strOUPath);
                }
                else
                    strMailBoxName = p_strMailboxName ;

            }
            catch (Exception createActUserException)
            {
                m_objLogFile.Error(("CreateMailbox class -> createActiveDirUser() : " + createActUserException.Message));
            }

        }

        #endregion // CreateActiveDirUser() ////////////////////////////////////


        #region    /////////////////////  SearchUser() ////////////////////////
        //--------------------------------------------------------------------------------
        // Method Name : SearchUser() 
        // Argument    : p_strMailboxName - New Mailbox Name
        // Return Type : bool
        // Creation Date : 1 May 07
        // Description : This method is used to search the p_strMailboxName in the active directory
        //--------------------------------------------------------------------------------  
        private bool searchUser(string p_strMailboxName)
        {
            bool returnFlag = false;
            try
            {
                // Pumps pending Windows messages so the form stays responsive while the directory
                // query blocks.
                System.Windows.Forms.Application.DoEvents();
                // Binds to the root of the server named in m_strServerName with the stored account
                // and Secure authentication.
                DirectoryEntry directoryObject = new DirectoryEntry("LDAP://" + m_strServerName, m_strUserName, m_strPassword, AuthenticationTypes.Secure);
                DirectorySearcher mySearcher = new DirectorySearcher(directoryObject);
                // Setting a page size makes the searcher use paged results, so FindAll returns all
                // matches beyond the server's per-query size limit.
                mySearcher.PageSize = 1000;
                // Matches objects that are both of class user and category person, which leaves
                // out computer accounts.
                mySearcher.Filter = "(&(objectClass=user)(objectcategory=person))";

                SearchResultCollection myresults = mySearcher.FindAll();
                DirectoryEntry deResult = null;

                // Every result is scanned even after a match; the mailNickname comparison is an
                // exact, case-sensitive string equality.
                foreach (SearchResult searchResult in myresults)
                {
                    System.Windows.Forms.Application.DoEvents();
                    deResult = searchResult.GetDirectoryEntry();
                    // Entries that lack either a mail or a mailNickname value are skipped, so such
                    // an account never counts as existing.
                    if (deResult.Properties["mail"].Value != null && deResult.Properties["mailNickname"].Value != null)
                    {
                        if (deResult.Properties["mailNickname"].Value.ToString() == p_strMailboxName)
                            returnFlag = true;
                    }
                    System.Windows.Forms.Application.DoEvents();
                }
            }

            catch (Exception userNotFoundException)
            {
                m_objLogFile.Error("CreateMailbox class -> searchUser() : " + userNotFoundException.Message);
            }

            // False means either no match or an exception during the search.
            return returnFlag;
        }

        #endregion //  SearchUser ////////////////////////

               
        #region ///////////////////// createMailBoxUser() /////////////////////////
        //--------------------------------------------------------------------------------
        // Method Name : createMailBoxUser()
        // Argument    : 
        //                 p_strMailBoxName : New Mailbox Name String
        //                 p_strOUPath    : OU of the Active Directory 
        // Return Type : string
        // Creation Date : 1 May 07
        // Description : This method is used to create the active directory
        //               user based upon
        //               p_strMailboxName
        //-------------------------------------------------------------------------------- 
         private string createMailBoxUser(string p_strMailBoxName,string p_strOUPath )
        {
            string cnString = null;
            string strSAMAccountName = null;
            string strTemp = null;
            string strDCString = null;
            
            try
            {
                // The same name becomes the CN, sAMAccountName, mailNickname and the local part of
                // userPrincipalName.
                cnString = p_strMailBoxName;
                strSAMAccountName = p_strMailBoxName;
                strTemp = p_strMailBoxName;

                // Turns the bare container name "Users" into its RDN form; createActiveDirUser
                // already passes "CN=Users".
                if (p_strOUPath == "Users")
                    p_strOUPath = "CN=Users";

                string strDomainDN = null;
                // For a domain "a.b.c", strDCString becomes "DC=a,DC=b,DC=c".
                createDCString(m_strDomainName, out strDCString, out strDomainDN);

                DirectoryEntry objUserEntry = new DirectoryEntry("LDAP://" + (m_strDomainName + "/" + p_strOUPath + "," + strDCString), m_strUserName,m_strPassword, AuthenticationTypes.Secure);
                // Only the CN value is escaped here; the attribute values set below take the raw
                // name.
                DirectoryEntry newUser = objUserEntry.Children.Add(("cn=" + escapeRdnValue(strSAMAccountName)), "user");
                newUser.Properties["sAMAccountName"].Add(cnString);
                newUser.Properties["homeMTA"].Value =m_strHomeMTAPath;
                newUser.Properties["homeMDB"].Value = m_strHomeMDBPath;
                newUser.Properties["mailNickname"].Value = cnString;
                newUser.Properties["userPrincipalName"].Value = cnString + "@" + m_strDomainName;
                newUser.Properties["msExchHomeServerName"].Value = m_strExchHomeServerName;                
                // Writes the new object; userAccountControl is then set and committed as a second
                // change on the existing object.
                newUser.CommitChanges();

                //normal account, without password
                newUser.Properties["userAccountControl"].Value = 544;   
                 // The value 544 is 512 (normal account) plus 32 (password not required).
                 newUser.CommitChanges();
            }

            catch (Exception createActUserException)
            {
                m_objLogFile.Error("CreateMailbox class -> createMailBoxUser() : " + createActUserException.Message);
            }

            // cnString is set before any directory call, so the name is returned even when
            // creation failed.
            return cnString;
        }

        #endregion // createMailBoxUser ////////////////////

        /// <summary>
        /// Puts a backslash before the characters that are special in an LDAP RDN value, and before
        /// a leading '#' or space and a trailing space; for example "Smith, J" becomes "Smith\, J".
        /// A null input is returned unchanged.
        /// </summary>
        private static string escapeRdnValue(string p_strValue)
        {
            if (p_strValue == null)
                return p_strValue;
            StringBuilder sbEscaped = new StringBuilder();
            for (int i = 0; i < p_strValue.Length; i++)
            {
                char c = p_strValue[i];
                if (c == ',' || c == '+' || c == '"' || c == '\\' || c == '<' || c == '>' || c == ';' || c == '='
                    || (i == 0 && (c == '#' || c == ' ')) || (i == p_strValue.Length - 1 && c == ' '))
                    sbEscaped.Append('\\');
                sbEscaped.Append(c);
            }
            return sbEscaped.ToString();
        }
        //----------end of create Active directory

        #region   /// createDCString() ///
        //--------------------------------------------------------------------------------
        // Method Name : createDCString() 
        // Argument    : p_sDomainDN: 
        //                 p_sDCString :
        // Return Type : None.
        // Creation Date : 1 May 07
        // Description : This method Create DomainDN and DCString From FQDN
        //--------------------------------------------------------------------------------   
        private void createDCString(string FullDomainName, out string p_strDCString, out string p_strDomainDN)
        {
           
            p_strDCString = null;
            p_strDomainDN = null;
            StringBuilder strDCString = new StringBuilder();
            
            try
            {
                string str = FullDomainName;
                // A name without dots yields a single label, giving one DC component.
                string[] strarr = str.Split('.');

                // Drops the last label: "a.b.c" gives "a.b".
                p_strDomainDN = FullDomainName.Replace(("." + strarr[strarr.Length - 1].ToString()), "");

          
                foreach (string strAr in strarr)
                {
                    // Each label gets a trailing comma; the TrimEnd below removes the final one.
                    strDCString.Append ("DC=" + strAr + ",");
                }
                p_strDCString = strDCString.ToString();
                p_strDCString = p_strDCString.TrimEnd(',');
            }

            catch (Exception convertDCException)
            {
                m_objLogFile.Error("CheckExchangeValidation class createDCString() : " + convertDCException.Message);
                m_objLogFile.Error("Stack Strace ::"+ convertDCException.StackTrace);
                m_objLogFile.Debug("p_strDCString : " + p_strDCString);
                return;
            }
        }
        #endregion //////// createDCString /////////////

    }
}
