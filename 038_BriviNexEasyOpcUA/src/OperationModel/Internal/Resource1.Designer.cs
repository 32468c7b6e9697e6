namespace BriviNex.EasyOpc.UA.OperationModel.Internal
{
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.Reflection;
    using System.Resources;

    /// <summary>
    /// A strongly-typed resource class, for looking up localized strings.
    /// </summary>
    [DebuggerNonUserCode]
    public class Resource1
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal Resource1()
        {
        }

        /// <summary>
        /// Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    ResourceManager temp = new ResourceManager("BriviNex.EasyOpc.UA.OperationModel.Internal.Resource1", typeof(Resource1).GetTypeInfo().Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// Overrides the current thread's CurrentUICulture property for all
        /// resource lookups using this strongly typed resource class.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static CultureInfo Culture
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
        /// Looks up a localized string for a value that is not monitored item arguments.
        /// </summary>
        public static string UAMonitoredItemArgumentsConverter_ConvertTo_NotAUAMonitoredItemArguments
        {
            get
            {
                return ResourceManager.GetString("UAMonitoredItemArgumentsConverter_ConvertTo_NotAUAMonitoredItemArguments", resourceCulture);
            }
        }
    }
}
