namespace BriviNex.EasyOpc.UA.Diagnostics
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resource1
    {
        private static System.Resources.ResourceManager resourceMan;

        private static System.Globalization.CultureInfo resourceCulture;

        internal Resource1()
        {
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new System.Resources.ResourceManager("BriviNex.EasyOpc.UA.Diagnostics.Resource1", typeof(Resource1).Assembly);
                }
                return resourceMan;
            }
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture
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

        internal static string EasyUAClientEventSource_CallbackEnqueuerOverflow
        {
            get
            {
                return ResourceManager.GetString("EasyUAClientEventSource_CallbackEnqueuerOverflow", resourceCulture);
            }
        }

        internal static string EasyUAClientEventSource_CallbackEnqueuerOverflowClearing
        {
            get
            {
                return ResourceManager.GetString("EasyUAClientEventSource_CallbackEnqueuerOverflowClearing", resourceCulture);
            }
        }

        internal static string EasyUAClientEventSource_CallbackError
        {
            get
            {
                return ResourceManager.GetString("EasyUAClientEventSource_CallbackError", resourceCulture);
            }
        }

        internal static string EasyUAClientEventSource_EnqueuingDataChangeNotificationOverflow_Format
        {
            get
            {
                return ResourceManager.GetString("EasyUAClientEventSource_EnqueuingDataChangeNotificationOverflow_Format", resourceCulture);
            }
        }

        internal static string EasyUAClientEventSource_EnqueuingDataChangeNotificationOverflowClearing_Format
        {
            get
            {
                return ResourceManager.GetString("EasyUAClientEventSource_EnqueuingDataChangeNotificationOverflowClearing_Format", resourceCulture);
            }
        }

        internal static string EasyUAClientEventSource_EnqueuingEventNotificationOverflow_Format
        {
            get
            {
                return ResourceManager.GetString("EasyUAClientEventSource_EnqueuingEventNotificationOverflow_Format", resourceCulture);
            }
        }

        internal static string EasyUAClientEventSource_EnqueuingEventNotificationOverflowClearing_Format
        {
            get
            {
                return ResourceManager.GetString("EasyUAClientEventSource_EnqueuingEventNotificationOverflowClearing_Format", resourceCulture);
            }
        }

        internal static string EasyUAClientEventSource_EnqueuingServerConditionChangedOverflow_Format
        {
            get
            {
                return ResourceManager.GetString("EasyUAClientEventSource_EnqueuingServerConditionChangedOverflow_Format", resourceCulture);
            }
        }

        internal static string EasyUAClientEventSource_EnqueuingServerConditionChangedOverflowClearing_Format
        {
            get
            {
                return ResourceManager.GetString("EasyUAClientEventSource_EnqueuingServerConditionChangedOverflowClearing_Format", resourceCulture);
            }
        }

        internal static string EasyUAClientEventSource_SendCallbackError
        {
            get
            {
                return ResourceManager.GetString("EasyUAClientEventSource_SendCallbackError", resourceCulture);
            }
        }
    }
}
namespace BriviNex.EasyOpc.UA.Discovery
{
    internal static class UAPorts
    {
        public const int Default = 4840;

        public const int Http = 52601;

        public const int Https = 4843;

        public const int OpcTcp = 4840;
    }
}
namespace BriviNex.EasyOpc.UA.Engine.ComTypes
{
    [System.ComponentModel.DescriptionAttribute("Adaptable parameters for isolated or non-isolated OPC-UA client objects.")]
    [System.CLSCompliantAttribute(false)]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [BriviNex.BaseLib.Annotations.InterfaceKindAttribute(BriviNex.BaseLib.Annotations.ComInterfaceKind.Unrestricted)]
    [System.Runtime.InteropServices.GuidAttribute("6019F1FB-ED9A-409A-93D3-43C45EBA78A7")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [BriviNex.BaseLib.Annotations.MembersFromAttribute(typeof(BriviNex.EasyOpc.UA.Engine.ComTypes._UAClientAdaptableParameters))]
    public interface _EasyUAAdaptableParameters
    {
        [JetBrains.Annotations.CanBeNullAttribute()]
        [System.ComponentModel.DescriptionAttribute("Returns a string that represents the current object.")]
        string ToString();

        [System.ComponentModel.DescriptionAttribute("Determines whether the specified object is equal to the current object.")]
        bool Equals([JetBrains.Annotations.CanBeNullAttribute()] object obj);

        [System.ComponentModel.DescriptionAttribute("Returns a hash code for the current object.")]
        int GetHashCode();

        [JetBrains.Annotations.CanBeNullAttribute()]
        [System.ComponentModel.DescriptionAttribute("Gets the Type of the current instance.")]
        [BriviNex.BaseLib.Annotations.ThrowsNothingAttribute()]
        System.Type GetType();

        [JetBrains.Annotations.CanBeNullAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(0)]
        [BriviNex.BaseLib.Annotations.ImplementedThroughAttribute(typeof(object), "ToString")]
        string DisplayString
        {
            [System.ComponentModel.DescriptionAttribute("The display string for the current object.")]
            get;
        }

        [System.ComponentModel.DescriptionAttribute("Creates a new object that is a copy of the current instance.")]
        [JetBrains.Annotations.NotNullAttribute()]
        object Clone();

        [JetBrains.Annotations.NotNullAttribute()]
        string StandardName
        {
            [System.ComponentModel.DescriptionAttribute("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
            [BriviNex.BaseLib.Annotations.ThrowsNothingAttribute()]
            get;
            [JetBrains.Annotations.CanBeNullAttribute()]
            [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.ArgumentException))]
            set;
        }

        [JetBrains.Annotations.NotNullAttribute()]
        [BriviNex.BaseLib.Testing.InvalidValueAttribute(null, typeof(System.ArgumentNullException))]
        BriviNex.EasyOpc.UA.UADiscoveryParameters DiscoveryParameters
        {
            [System.ComponentModel.DescriptionAttribute("Contains parameters that influence the behavior of the component on the discovery level.")]
            get;
            set;
        }

        [JetBrains.Annotations.NotNullAttribute()]
        [BriviNex.BaseLib.Testing.InvalidValueAttribute(null, typeof(System.ArgumentNullException))]
        BriviNex.EasyOpc.UA.UAHostParameters HostParameters
        {
            [System.ComponentModel.DescriptionAttribute("Contains parameters that influence the behavior of the component on the host level.")]
            get;
            set;
        }

        [JetBrains.Annotations.NotNullAttribute()]
        [BriviNex.BaseLib.Testing.InvalidValueAttribute(null, typeof(System.ArgumentNullException))]
        BriviNex.EasyOpc.UA.UAClientMonitoredItemParameters MonitoredItemParameters
        {
            [System.ComponentModel.DescriptionAttribute("Contains parameters that influence the behavior of the component on the monitored item level.")]
            get;
            set;
        }

        [JetBrains.Annotations.NotNullAttribute()]
        [BriviNex.BaseLib.Testing.InvalidValueAttribute(null, typeof(System.ArgumentNullException))]
        BriviNex.EasyOpc.UA.Engine.UASmartSessionParameters SessionParameters
        {
            [System.ComponentModel.DescriptionAttribute("Contains parameters that influence the behavior of the component on the session level.")]
            get;
            set;
        }

        [JetBrains.Annotations.NotNullAttribute()]
        [BriviNex.BaseLib.Testing.InvalidValueAttribute(null, typeof(System.ArgumentNullException))]
        BriviNex.EasyOpc.UA.UAClientSubscriptionParameters SubscriptionParameters
        {
            [System.ComponentModel.DescriptionAttribute("Contains parameters that influence the behavior of the component on the subscription level.")]
            get;
            set;
        }

        [System.ComponentModel.DescriptionAttribute("Sets the object properties back to their defaults.")]
        void Reset();
    }
    [System.ComponentModel.DescriptionAttribute("Contains values for determining certain OPC-UA parameters heuristically.")]
    [System.CLSCompliantAttribute(false)]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [BriviNex.BaseLib.Annotations.InterfaceKindAttribute(BriviNex.BaseLib.Annotations.ComInterfaceKind.Unrestricted)]
    [System.Runtime.InteropServices.GuidAttribute("CAD749B4-8F4B-49B9-9C25-CD45CA885C43")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [BriviNex.BaseLib.Annotations.MembersFromAttribute(typeof(BriviNex.EasyOpc.UA.Engine.ComTypes._UASmartEngineParameters))]
    public interface _EasyUAEngineParameters
    {
        [JetBrains.Annotations.CanBeNullAttribute()]
        [System.ComponentModel.DescriptionAttribute("Returns a string that represents the current object.")]
        string ToString();

        [System.ComponentModel.DescriptionAttribute("Determines whether the specified object is equal to the current object.")]
        bool Equals([JetBrains.Annotations.CanBeNullAttribute()] object obj);

        [System.ComponentModel.DescriptionAttribute("Returns a hash code for the current object.")]
        int GetHashCode();

        [JetBrains.Annotations.CanBeNullAttribute()]
        [System.ComponentModel.DescriptionAttribute("Gets the Type of the current instance.")]
        [BriviNex.BaseLib.Annotations.ThrowsNothingAttribute()]
        System.Type GetType();

        [JetBrains.Annotations.CanBeNullAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(0)]
        [BriviNex.BaseLib.Annotations.ImplementedThroughAttribute(typeof(object), "ToString")]
        string DisplayString
        {
            [System.ComponentModel.DescriptionAttribute("The display string for the current object.")]
            get;
        }

        [System.ComponentModel.DescriptionAttribute("Creates a new object that is a copy of the current instance.")]
        [JetBrains.Annotations.NotNullAttribute()]
        object Clone();

        [JetBrains.Annotations.NotNullAttribute()]
        string StandardName
        {
            [System.ComponentModel.DescriptionAttribute("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
            [BriviNex.BaseLib.Annotations.ThrowsNothingAttribute()]
            get;
            [JetBrains.Annotations.CanBeNullAttribute()]
            [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.ArgumentException))]
            set;
        }

        [JetBrains.Annotations.NotNullAttribute()]
        [BriviNex.BaseLib.Testing.InvalidValueAttribute(null, typeof(System.ArgumentNullException))]
        BriviNex.EasyOpc.UA.Engine.UACertificateAcceptancePolicy CertificateAcceptancePolicy
        {
            [System.ComponentModel.DescriptionAttribute("Determines which server certificates are accepted.")]
            get;
            set;
        }

        BriviNex.EasyOpc.UA.Engine.UAConfigurationSources ConfigurationSources
        {
            [System.ComponentModel.DescriptionAttribute("Determines the source of the UA configuration.")]
            get;
            set;
        }

        BriviNex.BaseLib.Sign DebuggerDetectionOverride
        {
            [System.ComponentModel.DescriptionAttribute("If \'Positive\', the behavior is always as if the debugger was attached. If \'Negative\', the behav" +
                "ior is always as if the debugger was not attached.")]
            get;
            set;
        }

        [JetBrains.Annotations.NotNullAttribute()]
        [BriviNex.BaseLib.Testing.InvalidValueAttribute(null, typeof(System.ArgumentNullException))]
        BriviNex.EasyOpc.UA.Engine.UAEndpointDescriptor GdsEndpointDescriptor
        {
            [System.ComponentModel.DescriptionAttribute("The endpoint descriptor of the Global Discover Server (GDS) that will be used for performing" +
                " the discovery.")]
            get;
            set;
        }

        int RetrialDelay
        {
            [System.ComponentModel.DescriptionAttribute("A delay before the component will try to re-initialize itself if a serious failure occurs" +
                " during startup (in milliseconds).")]
            get;
            set;
        }

        int ReconnectionPeriod
        {
            [System.ComponentModel.DescriptionAttribute("How often the component checks and processes the list of objects that may need reconnection." +
                " In milliseconds.")]
            get;
            set;
        }

        [JetBrains.Annotations.NotNullAttribute()]
        [BriviNex.BaseLib.Testing.InvalidValueAttribute(null, typeof(System.ArgumentNullException))]
        BriviNex.EasyOpc.UA.Engine.UAUserInteractionParameters UserInteractionParameters
        {
            [System.ComponentModel.DescriptionAttribute("Contains parameters that influence the interaction of the component with the user.")]
            get;
            set;
        }

        [System.ComponentModel.DescriptionAttribute("Sets the object properties back to their defaults.")]
        void Reset();

        [JetBrains.Annotations.CanBeNullAttribute()]
        BriviNex.EasyOpc.UA.Engine.UACertificateAcceptancePolicy HttpsCertificateAcceptancePolicy
        {
            [System.ComponentModel.DescriptionAttribute("Determines which HTTPS server certificates are accepted.")]
            get;
            set;
        }

        bool UseCustomHttpsCertificateValidation
        {
            [System.ComponentModel.DescriptionAttribute("Determines whether the certificates used for HTTPS communication will be validated by the comp" +
                "onent, or using the system default rules.")]
            get;
            set;
        }

        int GarbageCollectionPeriod
        {
            [System.ComponentModel.DescriptionAttribute("How often the component cleans up unused objects such as sessions and subscriptions. In milli" +
                "seconds.")]
            get;
            set;
        }

        int MaximumDormantSessions
        {
            [System.ComponentModel.DescriptionAttribute("Maximum number of sessions that can be kept in the dormant state.")]
            get;
            set;
        }

        float AutomaticPublishingFactor
        {
            [System.ComponentModel.DescriptionAttribute("Automatic publishing factor that the component uses to determine the publishing interval.")]
            get;
            [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.ArgumentOutOfRangeException))]
            set;
        }

        int FastestAutomaticPublishingInterval
        {
            [System.ComponentModel.DescriptionAttribute("Fastest publishing interval that the component will use when calculating it. In milliseconds" +
                ".")]
            get;
            [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.ArgumentOutOfRangeException))]
            set;
        }

        bool RestrictToSupportedTypes
        {
            [System.ComponentModel.DescriptionAttribute("Return error for operations with data types that are not fully supported.")]
            get;
            set;
        }
    }

    [System.ComponentModel.DescriptionAttribute("Contains parameters that influence the behavior of just this instance of the OPC-UA client com" +
        "ponent.")]
    [System.CLSCompliantAttribute(false)]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [BriviNex.BaseLib.Annotations.InterfaceKindAttribute(BriviNex.BaseLib.Annotations.ComInterfaceKind.Unrestricted)]
    [System.Runtime.InteropServices.GuidAttribute("0B31304A-2B75-4F8E-B46E-321CE71879EC")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [BriviNex.BaseLib.Annotations.MembersFromAttribute(typeof(BriviNex.BaseLib.ComTypes._ComponentParameters))]
    public interface _EasyUAInstanceParameters
    {
        [JetBrains.Annotations.CanBeNullAttribute()]
        [System.ComponentModel.DescriptionAttribute("Returns a string that represents the current object.")]
        string ToString();

        [System.ComponentModel.DescriptionAttribute("Determines whether the specified object is equal to the current object.")]
        bool Equals([JetBrains.Annotations.CanBeNullAttribute()] object obj);

        [System.ComponentModel.DescriptionAttribute("Returns a hash code for the current object.")]
        int GetHashCode();

        [JetBrains.Annotations.CanBeNullAttribute()]
        [System.ComponentModel.DescriptionAttribute("Gets the Type of the current instance.")]
        [BriviNex.BaseLib.Annotations.ThrowsNothingAttribute()]
        System.Type GetType();

        [JetBrains.Annotations.CanBeNullAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(0)]
        [BriviNex.BaseLib.Annotations.ImplementedThroughAttribute(typeof(object), "ToString")]
        string DisplayString
        {
            [System.ComponentModel.DescriptionAttribute("The display string for the current object.")]
            get;
        }

        [System.ComponentModel.DescriptionAttribute("Creates a new object that is a copy of the current instance.")]
        [JetBrains.Annotations.NotNullAttribute()]
        object Clone();

        [JetBrains.Annotations.NotNullAttribute()]
        string StandardName
        {
            [System.ComponentModel.DescriptionAttribute("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
            [BriviNex.BaseLib.Annotations.ThrowsNothingAttribute()]
            get;
            [JetBrains.Annotations.CanBeNullAttribute()]
            [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.ArgumentException))]
            set;
        }

        [BriviNex.BaseLib.Annotations.ElementsNotNullAttribute()]
        [JetBrains.Annotations.NotNullAttribute()]
        [BriviNex.BaseLib.Testing.InvalidValueAttribute(null, typeof(System.ArgumentNullException))]
        BriviNex.BaseLib.Configuration.Abstract.ConfigurationPartCollection PluginConfigurations
        {
            [System.ComponentModel.DescriptionAttribute("Configurations of plug-ins for the client object instance.")]
            get;
            set;
        }

        [BriviNex.BaseLib.Annotations.ElementsNotNullAttribute()]
        [JetBrains.Annotations.NotNullAttribute()]
        [BriviNex.BaseLib.Testing.InvalidValueAttribute(null, typeof(System.ArgumentNullException))]
        BriviNex.BaseLib.Extensibility.PluginSetupCollection PluginSetups
        {
            [System.ComponentModel.DescriptionAttribute("Setups of plug-ins for the client object instance.")]
            get;
            set;
        }

        [System.ComponentModel.DescriptionAttribute("Sets the object properties back to their defaults.")]
        void Reset();

        [JetBrains.Annotations.NotNullAttribute()]
        string DiscoveryHost
        {
            [System.ComponentModel.DescriptionAttribute("The name of the machine that runs the discovery server that will be used for discovery tasks" +
                ".")]
            get;
            [JetBrains.Annotations.CanBeNullAttribute()]
            set;
        }

        bool EnableModelCaching
        {
            [System.ComponentModel.DescriptionAttribute("Enables caching of the model information.")]
            get;
            set;
        }

        [JetBrains.Annotations.NotNullAttribute()]
        [BriviNex.BaseLib.Testing.InvalidValueAttribute(null, typeof(System.ArgumentNullException))]
        BriviNex.EasyOpc.UA.Engine.EasyUAClientMode Mode
        {
            [System.ComponentModel.DescriptionAttribute("Specifies common parameters.")]
            get;
            [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.ArgumentNullException))]
            set;
        }
    }

    [System.ComponentModel.DescriptionAttribute("Parameters that are always shared by all instances of the OPC-UA client component.")]
    [System.CLSCompliantAttribute(false)]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [BriviNex.BaseLib.Annotations.InterfaceKindAttribute(BriviNex.BaseLib.Annotations.ComInterfaceKind.Unrestricted)]
    [System.Runtime.InteropServices.GuidAttribute("E32CDBD7-D9B9-4A5C-BC91-86E45BC68F70")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [BriviNex.BaseLib.Annotations.MembersFromAttribute(typeof(BriviNex.BaseLib.ComTypes._ComponentParameters))]
    public interface _EasyUASharedParameters
    {
        [JetBrains.Annotations.CanBeNullAttribute()]
        [System.ComponentModel.DescriptionAttribute("Returns a string that represents the current object.")]
        string ToString();

        [System.ComponentModel.DescriptionAttribute("Determines whether the specified object is equal to the current object.")]
        bool Equals([JetBrains.Annotations.CanBeNullAttribute()] object obj);

        [System.ComponentModel.DescriptionAttribute("Returns a hash code for the current object.")]
        int GetHashCode();

        [JetBrains.Annotations.CanBeNullAttribute()]
        [System.ComponentModel.DescriptionAttribute("Gets the Type of the current instance.")]
        [BriviNex.BaseLib.Annotations.ThrowsNothingAttribute()]
        System.Type GetType();

        [JetBrains.Annotations.CanBeNullAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(0)]
        [BriviNex.BaseLib.Annotations.ImplementedThroughAttribute(typeof(object), "ToString")]
        string DisplayString
        {
            [System.ComponentModel.DescriptionAttribute("The display string for the current object.")]
            get;
        }

        [System.ComponentModel.DescriptionAttribute("Creates a new object that is a copy of the current instance.")]
        [JetBrains.Annotations.NotNullAttribute()]
        object Clone();

        [JetBrains.Annotations.NotNullAttribute()]
        string StandardName
        {
            [System.ComponentModel.DescriptionAttribute("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
            [BriviNex.BaseLib.Annotations.ThrowsNothingAttribute()]
            get;
            [JetBrains.Annotations.CanBeNullAttribute()]
            [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.ArgumentException))]
            set;
        }

        [BriviNex.BaseLib.Annotations.ElementsNotNullAttribute()]
        [JetBrains.Annotations.NotNullAttribute()]
        [BriviNex.BaseLib.Testing.InvalidValueAttribute(null, typeof(System.ArgumentNullException))]
        BriviNex.BaseLib.Configuration.Abstract.ConfigurationPartCollection PluginConfigurations
        {
            [System.ComponentModel.DescriptionAttribute("Configurations of plug-ins for the client object instance.")]
            get;
            set;
        }

        [BriviNex.BaseLib.Annotations.ElementsNotNullAttribute()]
        [JetBrains.Annotations.NotNullAttribute()]
        [BriviNex.BaseLib.Testing.InvalidValueAttribute(null, typeof(System.ArgumentNullException))]
        BriviNex.BaseLib.Extensibility.PluginSetupCollection PluginSetups
        {
            [System.ComponentModel.DescriptionAttribute("Setups of plug-ins for the client object instance.")]
            get;
            set;
        }

        [System.ComponentModel.DescriptionAttribute("Sets the object properties back to their defaults.")]
        void Reset();

        [JetBrains.Annotations.NotNullAttribute()]
        [BriviNex.BaseLib.Testing.InvalidValueAttribute(null, typeof(System.ArgumentNullException))]
        BriviNex.EasyOpc.UA.Engine.EasyUAEngineParameters EngineParameters
        {
            [System.ComponentModel.DescriptionAttribute("Contains parameters that influence the behavior of the component on the engine (global) leve" +
                "l.")]
            get;
            [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.ArgumentNullException))]
            set;
        }
    }
}
