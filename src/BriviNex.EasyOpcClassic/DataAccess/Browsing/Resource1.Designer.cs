namespace BriviNex.EasyOpc.DataAccess.Browsing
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

        internal static string ProblemBrowsingOpcDAAccessPaths
        {
            get
            {
                return ResourceManager.GetString("ProblemBrowsingOpcDAAccessPaths", resourceCulture);
            }
        }

        internal static string ProblemBrowsingOpcDABranches
        {
            get
            {
                return ResourceManager.GetString("ProblemBrowsingOpcDABranches", resourceCulture);
            }
        }

        internal static string ProblemBrowsingOpcDALeaves
        {
            get
            {
                return ResourceManager.GetString("ProblemBrowsingOpcDALeaves", resourceCulture);
            }
        }

        internal static string ProblemBrowsingOpcDAProperties
        {
            get
            {
                return ResourceManager.GetString("ProblemBrowsingOpcDAProperties", resourceCulture);
            }
        }
    }
}
