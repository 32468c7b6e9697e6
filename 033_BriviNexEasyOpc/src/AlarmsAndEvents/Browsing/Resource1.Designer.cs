namespace BriviNex.EasyOpc.AlarmsAndEvents.Browsing
{
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.Resources;

    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings: the messages of the A&amp;E browseables
    ///   (written for them; no folder holds their table).
    /// </summary>
    [DebuggerNonUserCode]
    internal class Resource1
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal Resource1()
        {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("BriviNex.EasyOpc.AlarmsAndEvents.Browsing.Resource1", typeof(Resource1).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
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

        internal static string ProblemBrowsingOpcAEAreas
        {
            get
            {
                return ResourceManager.GetString("ProblemBrowsingOpcAEAreas", resourceCulture);
            }
        }

        internal static string ProblemBrowsingOpcAECategoryConditions
        {
            get
            {
                return ResourceManager.GetString("ProblemBrowsingOpcAECategoryConditions", resourceCulture);
            }
        }

        internal static string ProblemBrowsingOpcAESourceConditions
        {
            get
            {
                return ResourceManager.GetString("ProblemBrowsingOpcAESourceConditions", resourceCulture);
            }
        }

        internal static string ProblemBrowsingOpcAESources
        {
            get
            {
                return ResourceManager.GetString("ProblemBrowsingOpcAESources", resourceCulture);
            }
        }

        internal static string ProblemQueryingOpcAEAttributes
        {
            get
            {
                return ResourceManager.GetString("ProblemQueryingOpcAEAttributes", resourceCulture);
            }
        }

        internal static string ProblemQueryingOpcAECategories
        {
            get
            {
                return ResourceManager.GetString("ProblemQueryingOpcAECategories", resourceCulture);
            }
        }
    }
}
