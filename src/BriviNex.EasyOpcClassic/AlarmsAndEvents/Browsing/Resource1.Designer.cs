// The resource entries that the A&E browseables in AlarmsAndEvents/Browsing read.
namespace BriviNex.EasyOpc.AlarmsAndEvents.Browsing
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Resources;

    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings.
    /// </summary>
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [DebuggerNonUserCode]
    internal class Resource1
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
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
                    ResourceManager temp = new ResourceManager(typeof(Resource1));
                    resourceMan = temp;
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

        /// <summary>
        ///   Looks up a localized string similar to Problem browsing OPC-A&amp;E areas.
        /// </summary>
        internal static string ProblemBrowsingOpcAEAreas
        {
            get
            {
                return ResourceManager.GetString("ProblemBrowsingOpcAEAreas", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Problem browsing OPC-A&amp;E category conditions.
        /// </summary>
        internal static string ProblemBrowsingOpcAECategoryConditions
        {
            get
            {
                return ResourceManager.GetString("ProblemBrowsingOpcAECategoryConditions", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Problem browsing OPC-A&amp;E source conditions.
        /// </summary>
        internal static string ProblemBrowsingOpcAESourceConditions
        {
            get
            {
                return ResourceManager.GetString("ProblemBrowsingOpcAESourceConditions", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Problem browsing OPC-A&amp;E sources.
        /// </summary>
        internal static string ProblemBrowsingOpcAESources
        {
            get
            {
                return ResourceManager.GetString("ProblemBrowsingOpcAESources", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Problem querying OPC-A&amp;E attributes.
        /// </summary>
        internal static string ProblemQueryingOpcAEAttributes
        {
            get
            {
                return ResourceManager.GetString("ProblemQueryingOpcAEAttributes", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Problem querying OPC-A&amp;E categories.
        /// </summary>
        internal static string ProblemQueryingOpcAECategories
        {
            get
            {
                return ResourceManager.GetString("ProblemQueryingOpcAECategories", resourceCulture);
            }
        }
    }
}
