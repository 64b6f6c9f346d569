namespace PrinoVex.ExportNotes.Properties
{
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute(), global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0"), global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("PrinoVex.ExportNotes.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static System.Drawing.Bitmap back
        {
            get
            {
                object obj = ResourceManager.GetObject("back", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap back3
        {
            get
            {
                object obj = ResourceManager.GetObject("back3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap bk
        {
            get
            {
                object obj = ResourceManager.GetObject("bk", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Calendar_32
        {
            get
            {
                object obj = ResourceManager.GetObject("Calendar-32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Complete
        {
            get
            {
                object obj = ResourceManager.GetObject("Complete", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Contacts_32
        {
            get
            {
                object obj = ResourceManager.GetObject("Contacts-32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Copy_of_home
        {
            get
            {
                object obj = ResourceManager.GetObject("Copy of home", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap DuplicateEmails
        {
            get
            {
                object obj = ResourceManager.GetObject("DuplicateEmails", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Email_32
        {
            get
            {
                object obj = ResourceManager.GetObject("Email-32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Exit
        {
            get
            {
                object obj = ResourceManager.GetObject("Exit", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Export_Notes_8_0_Header
        {
            get
            {
                object obj = ResourceManager.GetObject("Export-Notes-8.0-Header", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Export_Notes_8_0_Header11
        {
            get
            {
                object obj = ResourceManager.GetObject("Export-Notes-8.0-Header11", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap export_outlook1
        {
            get
            {
                object obj = ResourceManager.GetObject("export-outlook1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Export1
        {
            get
            {
                object obj = ResourceManager.GetObject("Export1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ExportNotes_Splash
        {
            get
            {
                object obj = ResourceManager.GetObject("ExportNotes_Splash", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Header
        {
            get
            {
                object obj = ResourceManager.GetObject("Header", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap helpp
        {
            get
            {
                object obj = ResourceManager.GetObject("helpp", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Home_32
        {
            get
            {
                object obj = ResourceManager.GetObject("Home-32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap home1
        {
            get
            {
                object obj = ResourceManager.GetObject("home1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Journal1
        {
            get
            {
                object obj = ResourceManager.GetObject("Journal1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap journal2
        {
            get
            {
                object obj = ResourceManager.GetObject("journal2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Journals
        {
            get
            {
                object obj = ResourceManager.GetObject("Journals", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap m_about
        {
            get
            {
                object obj = ResourceManager.GetObject("m_about", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap m_activate
        {
            get
            {
                object obj = ResourceManager.GetObject("m_activate", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap m_check_log_file
        {
            get
            {
                object obj = ResourceManager.GetObject("m_check-log-file", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap m_exit
        {
            get
            {
                object obj = ResourceManager.GetObject("m_exit", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap m_export_pst
        {
            get
            {
                object obj = ResourceManager.GetObject("m_export-pst", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap m_help
        {
            get
            {
                object obj = ResourceManager.GetObject("m_help", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap m_help_content
        {
            get
            {
                object obj = ResourceManager.GetObject("m_help-content", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap m_home
        {
            get
            {
                object obj = ResourceManager.GetObject("m_home", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap m_home1
        {
            get
            {
                object obj = ResourceManager.GetObject("m_home1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap m_pre_requisite
        {
            get
            {
                object obj = ResourceManager.GetObject("m_pre-requisite", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap m_registered_component
        {
            get
            {
                object obj = ResourceManager.GetObject("m_registered-component", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap m_suport_F_online
        {
            get
            {
                object obj = ResourceManager.GetObject("m_suport-F-online", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap mail_32x32
        {
            get
            {
                object obj = ResourceManager.GetObject("mail-32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap pending
        {
            get
            {
                object obj = ResourceManager.GetObject("pending", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Person
        {
            get
            {
                object obj = ResourceManager.GetObject("Person", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Processing_bar
        {
            get
            {
                object obj = ResourceManager.GetObject("Processing_bar", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap SketchbookPlain_32
        {
            get
            {
                object obj = ResourceManager.GetObject("SketchbookPlain-32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Splash
        {
            get
            {
                object obj = ResourceManager.GetObject("Splash", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Task_Report_Regular_32
        {
            get
            {
                object obj = ResourceManager.GetObject("Task Report Regular_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap TypeForwarded
        {
            get
            {
                object obj = ResourceManager.GetObject("TypeForwarded", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
