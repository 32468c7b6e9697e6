namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Resources;

    ///<summary>
    ///    A strongly-typed resource class.
    ///</summary>
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0"),
     DebuggerNonUserCode]
    internal class Resource1
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource1()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if ((resourceMan == null))
                {
                    ResourceManager temp = new ResourceManager(typeof(Resource1));
                    resourceMan = temp;
                }

                return resourceMan;
            }
        }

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

        internal static string AEEventTypeConverter_ConvertTo_NotAEEventType
        {
            get
            {
                return ResourceManager.GetString("AEEventTypeConverter_ConvertTo_NotAEEventType", resourceCulture);
            }
        }

        internal static string EasyAEClientCompositor_Add_HandleRangeOverlap
        {
            get
            {
                return ResourceManager.GetString("EasyAEClientCompositor_Add_HandleRangeOverlap", resourceCulture);
            }
        }

        internal static string ExceptionMessage_UnknownEventCategoryId
        {
            get
            {
                return ResourceManager.GetString("ExceptionMessage_UnknownEventCategoryId", resourceCulture);
            }
        }

        internal static string SimulatedEasyAEClient_BrowseNodes_NoParentBrowsePath
        {
            get
            {
                return ResourceManager.GetString("SimulatedEasyAEClient_BrowseNodes_NoParentBrowsePath", resourceCulture);
            }
        }

        internal static string SimulatedEasyAEClient_BrowseNodes_ParentNotAnArea
        {
            get
            {
                return ResourceManager.GetString("SimulatedEasyAEClient_BrowseNodes_ParentNotAnArea", resourceCulture);
            }
        }

        internal static string SimulatedEasyAEClient_GetComponent_ClsidNotFound
        {
            get
            {
                return ResourceManager.GetString("SimulatedEasyAEClient_GetComponent_ClsidNotFound", resourceCulture);
            }
        }
    }
}
