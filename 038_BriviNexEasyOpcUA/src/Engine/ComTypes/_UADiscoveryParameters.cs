namespace BriviNex.EasyOpc.UA.Engine.ComTypes
{
    #region Used Namespaces

    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Runtime.InteropServices;
    using System.ComponentModel;

    using JetBrains.Annotations;

    using BriviNex.BaseLib.Annotations;

    #endregion

    /// <summary>
    /// Contains parameters that influence the behavior of the component for OPC-UA discovery.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [ContractClass(typeof(_UADiscoveryParametersContract))]
    [Guid("23D76E10-3379-4A29-B178-2452CBC404E0")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [Description("Contains parameters that influence the behavior of the component for OPC-UA discovery.")]
    [MembersFrom(typeof(BriviNex.BaseLib.ComTypes._Parameters))]
    [InterfaceKind(ComInterfaceKind.Customer)]
    public interface _UADiscoveryParameters
    {
        /// <summary>
        /// Gets the Type of the current instance.
        /// </summary>
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        System.Type GetType();

        /// <summary>
        /// The display string for the current object.
        /// </summary>
        [DispId(0)] // Default indexed property. Useful for Visual Basic 6 scripting, for example.
        [CanBeNull]
        string DisplayString
        {
            // Dispatch id zero makes this the default member for COM scripting clients.
            [Description("The display string for the current object.")]
            get;
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        [NotNull]
        [Description("Creates a new object that is a copy of the current instance.")]
        object Clone();

        /// <summary>
        /// A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.
        /// </summary>
        [NotNull]
        string StandardName
        {
            [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
            get;
            // A null assignment still leaves the getter returning a non-null value, an empty
            // string when the combination has no standard name.
            [param: CanBeNull]
            set;
        }

        /// <summary>
        /// Check the application description.
        /// </summary>
        bool CheckApplicationDescription
        {
            [Description("Check the application description.")]
            get;
            set;
        }

        /// <summary>
        /// A maximum time a server discovery can take (in milliseconds).
        /// </summary>
        int DiscoveryTimeout
        {
            // Bounds the whole discovery, in milliseconds.
            [Description("A maximum time a server discovery can take (in milliseconds).")]
            get;
            set;
        }

        /// <summary>
        /// When set to true, the server discovery will be attempted on configured discovery endpoints simultaneously.
        /// </summary>
        bool ParallelDiscovery
        {
            // When this is false, the configured discovery endpoints are tried one at a time
            // instead.
            [Description("When set to true, the server discovery will be attempted on configured discovery endpoints simultaneously.")]
            get;
            set;
        }

        /// <summary>
        /// When set to true, the network addresses in endpoint URLs returned from discovery will be replaced by that of a discovery endpoint.
        /// </summary>
        bool ReturnSameSites
        {
            // This rewrites addresses in discovery results; EnforceSameSite in the endpoint
            // selection policy rewrites the host of the endpoint that is finally chosen.
            [Description("When set to true, the network addresses in endpoint URLs returned from discovery will be replaced by that of a discovery endpoint.")]
            get;
            set;
        }
    }
}
