/*
 * Declares the COM-visible automation interface through which engine-wide client parameters are
 * read and set. It groups settings for certificate handling, client application identity,
 * configuration sources, timing periods and automatic publishing-interval calculation. Every
 * member is a plain property except the System.Object methods, which are declared again so that
 * COM clients can reach them. There is no call order. The interface holds no state of its own, so
 * every value lives in whatever class implements it. String properties promise a non-null read but
 * accept null on write.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
namespace BriviNex.EasyOpc.UA.Engine
{
    /// <summary>
    /// The fixed Guid is the interface identifier that registered COM clients bind to, so changing
    /// it breaks existing callers. In a dual interface, the order of members sets the vtable slots,
    /// so reordering them breaks early-bound clients. The leading underscore in the name is not
    /// CLS-compliant, which is why the type is marked CLSCompliant(false).
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Description("Contains values for determining certain OPC-UA parameters heuristically.")]
	[Guid("CAD749B4-8F4B-49B9-9C25-CD45CA885C43")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [InterfaceKind(ComInterfaceKind.AutomationInterface)]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId="I")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId="CheckSpelling_EasyUAClient")]
    [MembersFrom(typeof(_UASmartEngineParameters))]
    public interface _EasyUAEngineParameters
    {
        /// <summary>
        /// DispId 0 makes DisplayString the default member. An automation client that uses the
        /// object without naming a member gets this string.
        /// </summary>
        [CanBeNull]
        [DispId(0)]
        string DisplayString { [Description("The display string for the current object.")] get; }
        /// <summary>
        /// COM interfaces do not inherit System.Object members, so ToString, Equals, GetHashCode
        /// and GetType are declared here to expose them. The implementing class's inherited methods
        /// satisfy these declarations.
        /// </summary>
        [Description("Returns a string that represents the current object.")]
        [CanBeNull]
        string ToString();
        [Description("Determines whether the specified object is equal to the current object.")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId="obj")]
        bool Equals([CanBeNull] object obj);
        [Description("Returns a hash code for the current object.")]
        int GetHashCode();
        [Description("Gets the Type of the current instance.")]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId="GetType")]
        [CanBeNull]
        Type GetType();
        /// <summary>
        /// The JetBrains annotations form a contract: the getter is declared never to return null,
        /// while the setter is declared to accept null. Callers reading the value need no null
        /// check, but writers may pass null.
        /// </summary>
        [NotNull]
        string StandardName { [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")] get; [param: CanBeNull] set; }
        bool AllowCertificatePrompt { [Description("Determines whether the component can interact with the user when checking or creating an application instance certificate.")] get; set; }
        [NotNull]
        string ApplicationCertificateStore { [Description("The store containing application instance certificate (or where the application instance certificate will be created).")] get; [param: CanBeNull] set; }
        [NotNull]
        string ApplicationCertificateSubject { [Description("The subject name of the client application certificate. When empty, the component will make a subject name automatically.")] get; [param: CanBeNull] set; }
        [NotNull]
        string ApplicationName { [Description("The OPC-UA client application name. When empty, the component will make an application name automatically.")] get; [param: CanBeNull] set; }
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings")]
        string ApplicationUriString { [Description("The OPC-UA client application URI string. When empty, the component will make a URI string automatically.")] get; [param: CanBeNull] set; }
        UAConfigurationSources ConfigurationSources { [Description("Determines the source of the UA configuration.")] get; set; }
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings")]
        string ProductUriString { [Description("The OPC-UA client product URI string. When empty, the component will make a URI string automatically.")] get; [param: CanBeNull] set; }
        /// <summary>
        /// These periods are plain int milliseconds. The largest value, 2,147,483,647, is about
        /// 24.8 days, and the type itself does not rule out negative values.
        /// </summary>
        int RetrialDelay { [Description("A delay before the component will try to re-initialize itself if a serious failure occurs during startup (in milliseconds).")] get; set; }
        int ReconnectionPeriod { [Description("How often the component checks and processes the list of objects that may need reconnection. In milliseconds.")] get; set; }
        [NotNull]
        string TrustedPeersCertificateStore { [Description("The store containing any trusted peer certificates.")] get; [param: CanBeNull] set; }
        bool UseParallelNotifier { [Description("Determines whether to show notifications to the user in parallel, in one common dialog.")] get; set; }
        int GarbageCollectionPeriod { [Description("How often the component cleans up unused objects such as sessions and subscriptions. In milliseconds.")] get; set; }
        /// <summary>
        /// The factor is a float and the interval floor is an int. Both feed the
        /// publishing-interval calculation that the descriptions name, but this interface does not
        /// define how they combine.
        /// </summary>
        float AutomaticPublishingFactor { [Description("Automatic publishing factor that the component uses to determine the publishing interval.")] get; set; }
        int FastestAutomaticPublishingInterval { [Description("Fastest publishing interval that the component will use when calculating it.")] get; set; }
    }
}
