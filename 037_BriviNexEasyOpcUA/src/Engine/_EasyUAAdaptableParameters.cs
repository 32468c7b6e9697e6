namespace BriviNex.EasyOpc.UA.Engine
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.InteropServices;

    using JetBrains.Annotations;

    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Testing;
    using BriviNex.EasyOpc.UA;

    /// <summary>
    /// Adaptable parameters for non-isolated OPC-UA client objects.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_EasyUAClient")]
    [Description("Adaptable parameters for non-isolated OPC-UA client objects.")]
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Guid("6019F1FB-ED9A-409A-93D3-43C45EBA78A7")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [MembersFrom(typeof(_UASmartClientIsolator))]
    [InterfaceKind(ComInterfaceKind.Normal)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface _EasyUAAdaptableParameters
    {
        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// Returns a string that represents the current object.
        /// </returns>
        [CanBeNull]
        [Description("Returns a string that represents the current object.")]
        string ToString();


        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object with which to compare.</param>
        /// <returns>Returns <c>true</c> if the passed object is the same object, <c>false</c> otherwise.</returns>
        [Description("Determines whether the specified object is equal to the current object.")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        bool Equals([CanBeNull] object obj);


        /// <summary>
        /// Returns a hash code for the current object.
        /// </summary>
        /// <returns>
        /// Returns a 32-bit signed integer hash code.
        /// </returns>
        [Description("Returns a hash code for the current object.")]
        int GetHashCode();


        /// <summary>
        /// Gets the Type of the current instance.
        /// </summary>
        /// <returns>
        /// The exact runtime type of the current instance.
        /// </returns>
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        Type GetType();


        /// <summary>
        /// The display string for the current object.
        /// </summary>
        /// <value>
        /// A string that shows the main properties and fields of the current object.
        /// </value>
        [CanBeNull]
        [DispId(0)]
        string DisplayString { [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")] [Description("The display string for the current object.")] get; }


        /// <summary>
        /// A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.
        /// </summary>
        [NotNull]
        string StandardName { [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")] get; [CanBeNull] set; }


        /// <summary>
        /// Contains parameters that influence the behavior of the component on the discovery level.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        UADiscoveryParameters Discovery { [Description("Contains parameters that influence the behavior of the component on the discovery level.")] get; set; }


        /// <summary>
        /// Contains parameters that influence the behavior of the component on the host level.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        UAHostParameters Host { [Description("Contains parameters that influence the behavior of the component on the host level.")] get; set; }


        /// <summary>
        /// Contains parameters that influence the behavior of the component on the monitored item level.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        UAClientMonitoredItemParameters MonitoredItem { [Description("Contains parameters that influence the behavior of the component on the monitored item level.")] get; set; }


        /// <summary>
        /// Contains parameters that influence the behavior of the component on the session level.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        UASmartSessionParameters Session { [Description("Contains parameters that influence the behavior of the component on the session level.")] get; set; }


        /// <summary>
        /// Contains parameters that influence the behavior of the component on the subscription level.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        UAClientSubscriptionParameters Subscription { [Description("Contains parameters that influence the behavior of the component on the subscription level.")] get; set; }

    } // interface _EasyUAAdaptableParameters
} // namespace BriviNex.EasyOpc.UA.Engine
