/*
 * Checks Active Directory connection details for an Exchange mail migration and returns a status
 * code string such as "NO_ERROR", "LOG_ON_FAILURE" or "MAILSTORE_NAME_NOT_FOUND" instead of
 * throwing. Each public check binds with the caller's credentials, looks through mail-enabled user
 * objects, and takes the first one whose homeMDB starts with "CN=" plus the requested mail store
 * name. That user's homeMDB, homeMTA and msExchHomeServerName values are copied into public fields
 * for later use. executeOnDomainQuery searches one container under the domain and falls back to a
 * search from the server root if that fails. Every failure is logged through a log4net logger
 * shared by all instances.
 */
using log4net;
using log4net.Config;
using System;
using System.IO;
using System.Collections;
using System.Text;
using System.DirectoryServices;

namespace PrinoVex.MailMigration
{
    /// <summary>
    /// Holds the Exchange paths found by the last successful check, so callers read the fields
    /// after a method returns "NO_ERROR".
    /// </summary>
    class CheckExchangeValidation
    {
        /// <summary>
        /// Exchange MDB Path
        /// </summary>
        public string m_strHomeMDBPath=null;
        /// <summary>
        /// Set together with m_strHomeMDBPath from the first matching user's homeMTA and
        /// msExchHomeServerName attributes. They stay null until a match is found, and they are
        /// never cleared later, so a failed call keeps the values from an earlier success.
        /// </summary>
        public string m_strHomeMTAPath=null;
        public string m_strExchHomeServerName=null;
        public static ILog m_objLogFile;

        /// <summary>
        /// Runs once per process, so every instance writes to the same logger.
        /// </summary>
        static CheckExchangeValidation()
        {
            m_objLogFile = LogManager.GetLogger("CheckExchangeValidation class");
        }
        
        /// <summary>
        /// Calls XmlConfigurator.Configure() each time an instance is created, which loads the
        /// log4net settings from the application configuration before any method logs.
        /// </summary>
        public CheckExchangeValidation()
        {
            m_strHomeMDBPath = null;
            m_strHomeMTAPath = null;
            m_strExchHomeServerName = null;
            XmlConfigurator.Configure();
        }

        /// <summary>
        /// Checks run in three stages: connect and search for users, confirm the domain path, then
        /// scan for the mail store. The first stage that fails returns its own code, and "NO_ERROR"
        /// means all three passed.
        /// </summary>
        public String connectToExchange(string p_strServerName, string p_strDomainName, string p_strMailStoreName,string p_strUsrName,string p_strPwd)
        {
            string strRetValue = null;
            string m_strLDAPConnString = null;
            string strDomainPath = null;
            bool flag = false;
            SearchResultCollection objResultCol = null;
            try
            {
                m_objLogFile.Error("   -> Start Connection");
                m_strLDAPConnString = System.Configuration.ConfigurationManager.AppSettings.Get("LDAPConnString");
                DirectoryEntry objEntry = null;
                // DirectoryEntry binds lazily, so a wrong server or bad credentials shows up at
                // FindAll below and lands in the first catch.
                if (m_strLDAPConnString == "" || m_strLDAPConnString == null)
                {
                     objEntry = new DirectoryEntry("LDAP://" + p_strServerName,p_strUsrName,p_strPwd, AuthenticationTypes.Secure);
                }
                else
                {
                    objEntry = new DirectoryEntry(m_strLDAPConnString, p_strUsrName, p_strPwd, AuthenticationTypes.Secure);
                }
                m_objLogFile.Error("   -> Connected to server successfully");

                DirectorySearcher objSearcher = new DirectorySearcher(objEntry);
                // Setting a page size makes the searcher request paged results, so more users come
                // back than a single unpaged reply would hold.
                objSearcher.PageSize = 1000;
                m_objLogFile.Error(" -> Get the Directory Searcher Instance");
                objSearcher.Filter = "(&(objectClass=user)(objectcategory=person))";
                m_objLogFile.Error(" -> Filter the Direcotry Searcher Obejct");
                objResultCol = objSearcher.FindAll();
                m_objLogFile.Error(" -> Get the Result Collection from the DirectorySearcher.FindAll()");         
                
            }
            catch (Exception excep)
            {
                // Failures are sorted by matching text in the exception message. Anything that
                // matches neither group becomes "UNABLE_TO_CONNECT".
                if (excep.Message.Contains("The server is not operational.") || excep.Message.Contains("Connect Error"))
                {
                    strRetValue = "SERVER_NAME_NOT_FOUND";
                }
                else if (excep.Message.Contains("Logon failure: unknown user name or bad password.") || excep.Message.Contains("Invalid Credentials") || excep.Message.Contains("Invalid DN Syntax"))
                {
                    strRetValue = "LOG_ON_FAILURE";
                }
                else
                {
                    strRetValue = "UNABLE_TO_CONNECT";
                }
                m_objLogFile.Error("CheckExchangeValidation class connectToExchange() [Check Server Name]: " + excep.Message + " Stack Strace : " + excep.StackTrace);
                return strRetValue;
            }

            //--------------------------------------------------
            // Check the Given Domain Name.....
            // 
            string strDomainName;
            DirectoryEntry objEntry_D;

            try
            {
                strDomainName = p_strDomainName.Replace(".com", "");
                strDomainPath = "LDAP://" + p_strDomainName + "/CN=Users,DC="+strDomainName+",DC=com";
                objEntry_D = new DirectoryEntry(strDomainPath, p_strUsrName, p_strPwd, AuthenticationTypes.Secure);
                // Forces the bind now, so a path that doesn't resolve throws here and returns
                // "DOMAIN_NAME_INVALID".
                objEntry_D.RefreshCache();
            }
            catch (Exception excep)
            {
                strRetValue = "DOMAIN_NAME_INVALID";
                m_objLogFile.Error("CheckExchangeValidation class connectToExchange() [Check Domain Name]: " + excep.Message +
                    excep.StackTrace);
                m_objLogFile.Error("DomainPath :: " + strDomainPath);
                return strRetValue;
            }

            try
            {
                string strUserName;
                string strMailName;
                string m_strExchangeDataBaseName;
                // Users without a mail attribute are skipped. The loop stops at the first match,
                // so any later users on the same store are never read.
                foreach (SearchResult result in objResultCol)
                {
                    DirectoryEntry userEntry = result.GetDirectoryEntry();
                    if (userEntry.Properties["mail"].Value != null)
                    {
                        strUserName = null;
                        strMailName = null;
                        m_strExchangeDataBaseName = null;
                        // Convert.ToString turns a missing attribute into an empty string rather
                        // than throwing. A user with no homeMDB splits to a single "" and simply
                        // fails the comparison.
                        strUserName = Convert.ToString(userEntry.Properties["cn"].Value);
                        strMailName = Convert.ToString(userEntry.Properties["mailNickname"].Value);
                        m_strExchangeDataBaseName = Convert.ToString(userEntry.Properties["homeMDB"].Value);

                        // homeMDB is a distinguished name such as "CN=Store1,CN=First Storage
                        // Group,...". Its first component "CN=Store1" is compared, ignoring case,
                        // with "CN=" + p_strMailStoreName.
                        if (m_strExchangeDataBaseName.Split(',')[0].Equals("CN=" + p_strMailStoreName, StringComparison.OrdinalIgnoreCase))
                        {
                            if (!flag)
                            {
                                flag = true;
                                m_strHomeMDBPath = m_strExchangeDataBaseName;
                                // Unlike the Convert.ToString calls above, a missing homeMTA or
                                // msExchHomeServerName throws here. The catch below then returns
                                // "UNABLE_TO_CONNECT".
                                m_strHomeMTAPath = userEntry.Properties["homeMTA"].Value.ToString();
                                m_strExchHomeServerName = userEntry.Properties["msExchHomeServerName"].Value.ToString();
                            }
                        }
                    }

                    if (flag)
                    {
                        break;
                    }
                }

                if (!flag)
                {
                    strRetValue = "MAILSTORE_NAME_NOT_FOUND";
                    return strRetValue;
                }
                else
                {
                    strRetValue = "NO_ERROR";
                    return strRetValue;
                }
            }
            catch (Exception excep)
            {
                // Errors here come from reading the result collection or the user entries. Only a
                // lost server connection gets its own code.
                if (excep.Message.Contains("The server is not operational."))
                {
                    strRetValue = "RESULT_COLL_FAILURE";
                }
                else
                {
                    strRetValue = "UNABLE_TO_CONNECT";
                }
                m_objLogFile.Error("CheckExchangeValidation class connectToExchange()[Check MailStore Name]: " + excep.Message + " Stack Strace : " + excep.StackTrace);
                return strRetValue;
            }
        }//connectToExchange

        /// <summary>
        /// Enumerates the direct children of one container under the domain, for example "CN=Users"
        /// under "DC=corp,DC=example,DC=com". Any failure outside the per-entry handling falls back
        /// to executeOnServerQuery, and that method's code is what the caller receives.
        /// </summary>
        public string executeOnDomainQuery(string p_strServerName, string p_strDomainName, string p_strMailStoreName,
            string p_strUsrName, string p_strPwd, string p_strSysMailboxPath)
        {
            string strRetValue=null;
            bool flag = false;
            
            try 
            {
                // The bare word "Users" is expanded to an RDN. Any other value must already be an
                // RDN path such as "OU=Staff" or "CN=Users,OU=Main".
                if(p_strSysMailboxPath == "Users") p_strSysMailboxPath = "CN=Users";

                DirectoryEntry obDirEntry=null;
                string strDCString = null;
                string strDomainDN=null;
						// For "corp.example.com", strDCString becomes "DC=corp,DC=example,DC=com".
						createDCString(p_strDomainName,out strDCString,out strDomainDN); 
				
                obDirEntry = new DirectoryEntry("LDAP://" + p_strDomainName + "/" + p_strSysMailboxPath + ","+ strDCString, p_strUsrName, p_strPwd, AuthenticationTypes.Secure);

                m_objLogFile.Debug(" ------- Get the User List Entry from the domain  ------");
                m_objLogFile.Debug(" strDomainName : " + p_strDomainName);
                string strUserName;
                string strMailName;
                string strMailStoreName;

                DirectoryEntry userEntry;
                // Binding failures during enumeration are outside the inner try, so they reach the
                // outer catch and trigger the server fallback.
                foreach (DirectoryEntry cDirEntry in obDirEntry.Children)
                {
                    // An error on one entry, such as a mail-enabled object with no cn or homeMDB,
                    // is logged and skipped so the scan continues with the next child.
                    try
                    {
                        userEntry = cDirEntry;
                        if (userEntry.Properties["mail"].Value != null)
                        {
                            strUserName = null;
                            strMailName = null;
                            strMailStoreName = null;
                            strUserName = userEntry.Properties["cn"].Value.ToString();
                            strMailName = userEntry.Properties["mailNickname"].Value.ToString();
                            strMailStoreName = userEntry.Properties["homeMDB"].Value.ToString();
                            string[] strStringVal = (strMailStoreName).Split(',');

                            if (strStringVal[0].Equals("CN=" + p_strMailStoreName, StringComparison.OrdinalIgnoreCase))
                            {
                                if (!flag)
                                {

                                    flag = true;
                                    m_strHomeMDBPath = strMailStoreName;
                                    m_strHomeMTAPath = userEntry.Properties["homeMTA"].Value.ToString();
                                    m_strExchHomeServerName = userEntry.Properties["msExchHomeServerName"].Value.ToString();
                                    // Leaves the foreach directly on the first match. The flag
                                    // check after it stops the loop the same way.
                                    break;
                                }
                            }
                        }
                        if (flag)
                        {
                            break;
                        }
                    }
                    catch (Exception excep)
                    {
                        // Reading the entry's name can itself throw. If it does, the original
                        // exception's stack trace is logged instead.
                        try
                        {
                            m_objLogFile.Error("User Name::" + cDirEntry.Name);
                        }
                        catch
                        {
                            m_objLogFile.Error("Error while accessing User mail property :: " + excep.StackTrace);
                        }
                        m_objLogFile.Error("CheckExchangeValidation class executeOnDominoQuery()(Inner Forloop): " + excep.Message);
                        m_objLogFile.Error("Stack Strace ::" + excep.StackTrace);
                    }
                    
                }
                if (!flag)
                {
                    strRetValue = "MAILSTORE_NAME_NOT_FOUND";
                    return strRetValue;
                }
                else
                {
                    strRetValue = "NO_ERROR";
                    return strRetValue;
                }
            }
            catch (Exception excep)
            {
                m_objLogFile.Error("CheckExchangeValidation class executeOnDomainQuery() : " + excep.Message);
                m_objLogFile.Error("Stack Strace ::" + excep.StackTrace);
                if (excep.Message.Contains("Logon failure: unknown user name or bad password."))
                {
                    strRetValue = "LOG_ON_FAILURE";
                }
                else if (excep.Message.Contains("The server is not operational."))
                {
                    strRetValue = "RESULT_COLL_FAILURE";
                }
                else
                {
                    strRetValue = "UNABLE_TO_CONNECT";
                }

                // Runs the same mail store check as a subtree search from the server root. This
                // finds users outside the single container that was just tried.
                strRetValue = executeOnServerQuery(p_strServerName, p_strDomainName, p_strMailStoreName,
                    p_strUsrName, p_strPwd, p_strSysMailboxPath);
                return strRetValue;
            }

        }//executeOnDomainQuery

        /// <summary>
        /// Searches the whole directory from the server root for user objects that are people.
        /// Matching follows the same first-match rules as the other checks, but errors on one user
        /// are logged and skipped rather than ending the search.
        /// </summary>
        private string executeOnServerQuery(string p_strServerName, string p_strDomainName, string p_strMailStoreName,
            string p_strUsrName, string p_strPwd, string p_strSysMailboxPath)
        {
            string strRetValue = null;
            bool flag = false;
            
            try
            {
                DirectoryEntry obDirEntry = new DirectoryEntry("LDAP://" + p_strServerName, p_strUsrName, p_strPwd, AuthenticationTypes.Secure);
                DirectorySearcher objSearcher = new DirectorySearcher(obDirEntry);
				objSearcher.Filter = "(&(objectClass=user)(objectcategory=person))";
                SearchResultCollection objResultCol = objSearcher.FindAll();
                string strUserName;
                string strMailName;
                string strMailStoreName;

                DirectoryEntry userEntry;

                foreach (SearchResult result in objResultCol)
                {
                    userEntry = result.GetDirectoryEntry();
                    // The per-user try covers attribute reads only. Errors from the bind or
                    // FindAll go to the outer catch and are mapped to a status code.
                    try
                    {
                        if (userEntry.Properties["mail"].Value != null)
                        {
                            strUserName = null;
                            strMailName = null;
                            strMailStoreName = null;
                            strUserName = userEntry.Properties["cn"].Value.ToString();
                            strMailName = userEntry.Properties["mailNickname"].Value.ToString();
                            strMailStoreName = userEntry.Properties["homeMDB"].Value.ToString();
                            string[] strStringVal = (strMailStoreName).Split(',');

                            if (strStringVal[0].Equals("CN=" + p_strMailStoreName, StringComparison.OrdinalIgnoreCase))
                            {
                                if (!flag)
                                {
                                    flag = true;
                                    m_strHomeMDBPath = strMailStoreName;
                                    m_strHomeMTAPath = userEntry.Properties["homeMTA"].Value.ToString();
                                    m_strExchHomeServerName = userEntry.Properties["msExchHomeServerName"].Value.ToString();
                                }
                            }

                        }
                    }
                    catch (Exception excep)
                    {
                        try
                        {
                            m_objLogFile.Error("executeOnServerQuery()[User Name]::" + userEntry.Name);
                        }
                        catch
                        {
                            m_objLogFile.Error("Error while accessing User mail property :: " + excep.StackTrace);
                        }
                        m_objLogFile.Error("CheckExchangeValidation class executeOnServerQuery()(Inner Forloop): " + excep.Message);
                        m_objLogFile.Error("Stack Strace ::" + excep.StackTrace);
                    }
                    // Stops scanning as soon as a matching user has filled the fields.
                    if (flag)
                    {
                        break;
                    }
                }
                if (!flag)
                {
                    strRetValue = "MAILSTORE_NAME_NOT_FOUND";
                    return strRetValue;
                }
                else
                {
                    strRetValue = "NO_ERROR";
                    return strRetValue;
                }
            }
            catch (Exception excep)
            {
                m_objLogFile.Error("CheckExchangeValidation class executeOnServerQuery() : " + excep.Message);
                m_objLogFile.Error("Stack Strace ::" + excep.StackTrace);
                // Uses the same message-text mapping as executeOnDomainQuery, with no further
                // fallback.
                if (excep.Message.Contains("Logon failure: unknown user name or bad password."))
                {
                    strRetValue = "LOG_ON_FAILURE";
                }
                else if (excep.Message.Contains("The server is not operational."))
                {
                    strRetValue = "RESULT_COLL_FAILURE";
                }
                else
                {
                    strRetValue = "UNABLE_TO_CONNECT";
                }
                return strRetValue;
            }
        }//executeOnServerQuery

        /// <summary>
        /// This function create the domain string in the LDAP syntax
        /// </summary>
        /// <param name="FullDomainName">Domain Name with out "LDAP://"</param>
        /// <param name="p_strDCString">Output LDAP converted string </param>
        /// <param name="p_strDomainDN">Output Domain String only ("p_strDCString" without res of the Domain suffix string)</param>
        private void createDCString(string FullDomainName, out string p_strDCString, out string p_strDomainDN)
        {
            // Both outputs start as null so they are assigned even when the catch runs. A null or
            // failing domain name leaves them null, and the method returns normally.
            p_strDCString = null;
            p_strDomainDN = null;
            StringBuilder sbDCString = new StringBuilder();
            try
            {
					// For "corp.example.com" the parts are "corp", "example" and "com". Replace
					// then removes every ".com", giving p_strDomainDN "corp.example".
					string[] strStringVal = (FullDomainName).Split('.');
					p_strDomainDN = FullDomainName.Replace("."+strStringVal[strStringVal.Length-1].ToString(),"");              

					// Every part gets "DC=" and a trailing comma, so "DC=corp,DC=example,DC=com,"
					// is built. The comma after the last part is trimmed off below.
					foreach (string s in strStringVal) {sbDCString.Append("DC="+s+","); }

					p_strDCString = sbDCString.ToString();
					p_strDCString = p_strDCString.TrimEnd(',');
            }
            catch (Exception excep)
            {
                m_objLogFile.Error("CheckExchangeValidation class createDCString() : " + excep.Message);
                m_objLogFile.Error("Stack Strace ::" + excep.StackTrace);
                m_objLogFile.Debug("p_strDCString : " + p_strDCString);
            }
        }

        // To get the Domain list
        private ArrayList GetDomainList(string p_strServerName)
        {
            // The entry is opened with no user name or password, so the search runs under the
            // current process identity.
            ArrayList objDomainlist = new ArrayList();
            try
            {
                DirectoryEntry direntry = new DirectoryEntry("LDAP://" + p_strServerName);
                DirectorySearcher objSearcher = new DirectorySearcher(direntry);

                // Each domain object found adds every value of its "name" attribute. For example,
                // "DC=corp,DC=example,DC=com" contributes "corp".
                objSearcher.Filter = "objectCategory=Domain";
                SearchResultCollection resultEnum = objSearcher.FindAll();

                ResultPropertyCollection properties;
                foreach (SearchResult sr in resultEnum)
                {
                    properties = sr.Properties;
                    foreach (object domainName in properties["name"])
                    {
                        objDomainlist.Add(domainName.ToString());
                    }
                }
            }
            catch (Exception excep)
            {
                // Errors are logged and swallowed. The caller gets whatever names were collected
                // before the failure, which may be an empty list.
                m_objLogFile.Error("CheckExchangeValidation class GetDomainList() : " + excep.Message);

            }
            return objDomainlist;

        }//GetDomainList
    }
}
