/*
 * Declares two COM-visible automation interfaces for client parameters: one for settings shared by
 * every component instance, and one for settings of a single instance. The shared interface
 * reaches the engine-level parameter object through its Engine property. The instance interface
 * carries a discovery host and a Mode object. Both have the same default DisplayString member and
 * re-exposed System.Object methods. They are simple property bags with no required call order.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Data;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.OperationModel;
namespace BriviNex.EasyOpc.UA.Engine
{
    /// <summary>
    /// The Guid is this interface's COM identity and must stay fixed for registered clients. The
    /// underscore-prefixed name is why CLS compliance is switched off and the naming rules are
    /// suppressed.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Description("Parameters that are always shared by all instances of the OPC-UA component.")]
	[Guid("E32CDBD7-D9B9-4A5C-BC91-86E45BC68F70")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [InterfaceKind(ComInterfaceKind.AutomationInterface)]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId="I")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId="CheckSpelling_EasyUAClient")]
    [MembersFrom(typeof(_Parameters))]
    public interface _EasyUASharedParameters
    {
        /// <summary>
        /// DispId 0 marks this as the default member for late-bound automation callers.
        /// </summary>
        [CanBeNull]
        [DispId(0)]
        string DisplayString { [Description("The display string for the current object.")] get; }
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
        [NotNull]
        string StandardName { [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")] get; [param: CanBeNull] set; }
        /// <summary>
        /// The InvalidValue attribute pairs null with ArgumentNullException, which records null as
        /// a value this property rejects. NotNull promises that reads always return an engine
        /// parameter object.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        EasyUAEngineParameters Engine { [Description("Contains parameters that influence the behavior of the component on the engine (global) level.")] get; set; }
    }
    /// <summary>
    /// This interface is the per-instance counterpart of the shared interface above. It has its own
    /// Guid, and the same naming and CLS markers apply for the same reasons.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Description("Contains parameters that influence the behavior of just this instance of the OPC-UA component.")]
	[Guid("0B31304A-2B75-4F8E-B46E-321CE71879EC")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [InterfaceKind(ComInterfaceKind.AutomationInterface)]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId="I")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId="CheckSpelling_EasyUAClient")]
    [MembersFrom(typeof(_Parameters))]
    public interface _EasyUAInstanceParameters
    {
        [CanBeNull]
        [DispId(0)]
        string DisplayString { [Description("The display string for the current object.")] get; }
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
        /// The getter is declared non-null while the setter is declared to accept null, the same
        /// contract as the engine-level strings.
        /// </summary>
        [NotNull]
        string StandardName { [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")] get; [param: CanBeNull] set; }
        /// <summary>
        /// DiscoveryHost follows the same nullable-write, non-null-read contract, so a caller can
        /// clear it by assigning null.
        /// </summary>
        [NotNull]
        string DiscoveryHost { [Description("The name of the machine that runs the discovery server that will be used for discovery tasks.")] get; [param: CanBeNull] set; }
        /// <summary>
        /// Like Engine on the shared interface, Mode is marked as rejecting null, and its getter is
        /// declared non-null.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        EasyUAClientMode Mode { [Description("Specifies common parameters.")] get; set; }
    }
}
