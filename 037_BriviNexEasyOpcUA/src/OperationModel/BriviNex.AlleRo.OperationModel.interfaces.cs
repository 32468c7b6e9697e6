/*
 * Declares the COM-visible types that describe monitored-item subscriptions. The arguments
 * interface bundles the endpoint, node, attribute, index ranges, monitoring parameters and
 * subscription parameters for one monitored item. The event-arguments interface reports a change,
 * carrying those same arguments together with attribute data, diagnostics and error details. The
 * subscription-change interface names an item by an int Handle and carries new monitoring and
 * subscription parameters. The dictionary interface maps int handles to argument objects for
 * automation clients that cannot use generics. All four are contracts with no state of their own.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Data;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
namespace BriviNex.EasyOpc.UA.OperationModel
{
    /// <summary>
    /// The Dictionary attribute records the int key and value types, because the non-generic
    /// members below carry no type information that COM can see. This interface declares no
    /// InterfaceType, unlike the engine parameter interfaces.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Description("A dictionary of OPC-UA monitored item argument objects, keyed by monitored item handle.")]
	[Guid("C5A59EF9-A3FD-4153-9BA0-F8C73875FE3D")]
    [InterfaceKind(ComInterfaceKind.DispEventsInterface)]
    [Dictionary(typeof(int), typeof(EasyUAMonitoredItemArguments))]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId="I")]
    public interface _EasyUAMonitoredItemArgumentsDictionary
    {
        int Count { [Description("Gets the number of elements actually contained in the collection.")] get; }
        /// <summary>
        /// Reads through the indexer are typed as monitored item arguments, but Add accepts a plain
        /// object. The type check for added values therefore rests with the implementing class.
        /// </summary>
        [NotNull]
        EasyUAMonitoredItemArguments this[int key] { [Description("Gets the element with the specified key.")] get; }
        /// <summary>
        /// GetEnumerator returns a non-generic IEnumerator. COM interop can expose such a method as
        /// the automation enumerator, which lets scripting clients iterate the dictionary with a
        /// For Each loop.
        /// </summary>
        [Description("Returns an enumerator that iterates through a collection.")]
        [NotNull]
        IEnumerator GetEnumerator();
        /// <summary>
        /// The key is an int handle and the item is declared non-null. This interface does not say
        /// what happens on a duplicate key.
        /// </summary>
        [Description("Adds an element with the provided key and value to the dictionary.")]
        void Add(int key, [NotNull] object item);
        [Description("Removes all elements from the collection.")]
        void Clear();
        [Description("Determines whether the dictionary contains an element with the specified key.")]
        bool ContainsKey(int key);
        [Description("Removes the element with the specified key from the collection.")]
        bool Remove(int key);
        /// <summary>
        /// The out value is declared as object and may be null, which keeps the signature usable
        /// from automation. CA1007 is suppressed because a generic version could not be exposed to
        /// COM.
        /// </summary>
        [Description("Gets the value associated with the specified key.")]
        [SuppressMessage("Microsoft.Design", "CA1007:UseGenericsWhereAppropriate")]
        bool TryGetValue(int key, [CanBeNull] out object value);
    }
    /// <summary>
    /// This interface carries the payload of a monitored-item change notification. It combines the
    /// outcome of an operation (error, exception, diagnostics) with the data received and the
    /// arguments of the subscription that produced it.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Description("Provides data for the EasyUAClient.MonitoredItemChanged event.")]
	[Guid("3AC3E6D1-E4F1-4196-A7C1-3BDDC3D2B94F")]
    [InterfaceKind(ComInterfaceKind.AutomationInterface)]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId="I")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId="CheckSpelling_EasyUAClient")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId="CheckSpelling_MonitoredItemChanged")]
    [MembersFrom(typeof(_OperationEventArgs))]
    public interface _EasyUAMonitoredItemChangedEventArgs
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
        /// Diagnostics is a settable collection that rejects null, so both CA2227 and CA1002 are
        /// suppressed. DiagnosticsCount and DiagnosticsSummary below are read-only, and this
        /// interface does not define how they are derived.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        ExceptionCollection Diagnostics { [Description("Diagnostics information (such as warnings) assembled during the operation.")] get; set; }
        int DiagnosticsCount { [Description("Count of diagnostic information elements assembled during the operation.")] get; }
        [NotNull]
        string DiagnosticsSummary { [Description("Textual summary of diagnostics information, one message per line.")] get; }
        /// <summary>
        /// ErrorCode, ErrorMessage and Exception can each be set independently, while Succeeded is
        /// read-only. The interface itself does not tie Succeeded to any of these values.
        /// </summary>
        int ErrorCode { [Description("Gets the numerical error code of the error.")] get; set; }
        [CanBeNull]
        string ErrorMessage { [Description("Gets or sets a message that describes the current exception.")] get; set; }
        [NotNull]
        string ErrorMessageBrief { [Description("The first line of the error message.")] get; }
        [CanBeNull]
        Exception Exception { [Description("Gets the current exception. Contains null reference when no exception.")] get; set; }
        bool Succeeded { [Description("Gets indication whether the operation has succeeded.")] get; }
        /// <summary>
        /// AttributeData may be null, unlike Arguments below, so handlers must check it before
        /// reading the value, status or timestamps.
        /// </summary>
        [CanBeNull]
        UAAttributeData AttributeData { [Description("Attribute data: the value of an attribute, together with status code and timestamps.")] get; set; }
        /// <summary>
        /// Arguments rejects null, so a handler can always read the endpoint, node and State of the
        /// item that changed.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        EasyUAMonitoredItemArguments Arguments { [Description("Holds arguments that were used to subscribe to a monitored item in an OPC-UA server.")] get; set; }
        StatusInfo StatusInfo { [Description("Status information corresponding to the contents of the event arguments.")] get; }
    }
    /// <summary>
    /// These are the full set of inputs for subscribing to one monitored item. Every
    /// reference-typed member except State is marked as rejecting null, so a complete object always
    /// has an endpoint, a node, index ranges, monitoring parameters and subscription parameters.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Description("Holds all arguments needed to subscribe to a monitored item in an OPC-UA server, possibly including a callback method.")]
	[Guid("751F09D0-7C37-4E42-8719-26471E33010B")]
    [InterfaceKind(ComInterfaceKind.AutomationInterface)]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId="I")]
    [MembersFrom(typeof(_UAMonitoredItemArguments))]
    public interface _EasyUAMonitoredItemArguments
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
        /// State is opaque to the interface: it is an arbitrary caller-supplied object that may be
        /// null, with no type or lifetime rule stated here.
        /// </summary>
        [CanBeNull]
        object State { [Description("An arbitrary object associated with the operation.")] get; set; }
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        UAEndpointDescriptor EndpointDescriptor { [Description("Contains the endpoint descriptor, i.e. the data defining a connection to the OPC-UA Server (mainly, its URL string).")] get; set; }
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        UANodeDescriptor NodeDescriptor { [Description("A descriptor of a node in a server's address space.")] get; set; }
        /// <summary>
        /// AttributeId is a value-typed identifier, so unlike its neighbours it has no null rule.
        /// </summary>
        UAAttributeId AttributeId { [Description("Attribute Id. Identifies an attribute of a node.")] get; set; }
        /// <summary>
        /// IndexRangeList is a settable list property that rejects null, which is why CA1002 and
        /// CA2227 are suppressed.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        UAIndexRangeList IndexRangeList { [Description("List of index ranges for individual array dimensions.")] get; set; }
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        UAMonitoringParameters MonitoringParameters { [Description("Contains monitoring parameters (such as the sampling interval, and optional data change filter).")] get; set; }
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        UASubscriptionParameters SubscriptionParameters { [Description("Contains subscription parameters (such as the publishing interval).")] get; set; }
    }
    /// <summary>
    /// This interface carries a change request for an existing subscription. It names the item only
    /// by its int Handle and supplies new monitoring and subscription parameters in place of a full
    /// argument set.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Description("Contains arguments describing how the OPC-UA monitoring item subscription should be changed.")]
	[Guid("1B51E462-0760-4A19-8BDA-21AB5A5BA428")]
    [InterfaceKind(ComInterfaceKind.AutomationInterface)]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId="I")]
    [MembersFrom(typeof(_HandleArguments))]
    public interface _EasyUASubscriptionChangeArguments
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
        [CanBeNull]
        object State { [Description("An arbitrary object associated with the Handle.")] get; set; }
        /// <summary>
        /// The Handle is an int, the same type as the keys of the monitored item dictionary above.
        /// This interface does not state whether the two values refer to the same items.
        /// </summary>
        int Handle { [Description("Gets or sets the integer handle that is an argument to the operation.")] get; set; }
        /// <summary>
        /// Both new-parameter objects are marked as rejecting null, so a change request always
        /// supplies monitoring and subscription settings.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        UAMonitoringParameters MonitoringParameters { [Description("Contains new monitoring parameters (such as the sampling interval, and optional data change filter).")] get; set; }
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        UASubscriptionParameters SubscriptionParameters { [Description("Contains new subscription parameters (such as the publishing interval).")] get; set; }
    }
}
