/*
 * Wraps one OPC-UA data change notification as a flat event payload made of an endpoint URL
 * string, an attribute string, an error ID and an attribute data payload. Every constructor chains
 * into the four-argument constructor, which checks each part for null and stores it. The
 * event-args constructors derive the strings from the notification's arguments through the private
 * static helpers. Equality compares all four parts plus the base state, and ToString shows the
 * error when there is one and the data otherwise.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;

using BriviNex.EasyOpc.UA.Generic;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.ComplexEventProcessing
{

/// <summary>
/// An event payload with OPC-UA Data Change Notification event data.
/// </summary>
/// <typeparam name="TValue">The type of the value attribute that is communicated.</typeparam>
[DisplayName("OPC-UA Data Change Notification Payload")]
[GeneratedTestCategory("OpcUA")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[ComVisible(false)]
public class UADataChangeNotificationPayload<TValue> : Object2
{
    /// <summary>
    /// Defaults to "" (see the parameterless constructor); the setter routes the value through a
    /// non-null pass-through so the field keeps the non-null state the constructor established.
    /// </summary>
    [DefaultValue("")]
    [Description("A string specifying the OPC-UA server endpoint.")]
    [DisplayName(@"Endpoint")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public string Endpoint
    {
        get => _endpoint;
        set => _endpoint = Always.PassThroughNonNull(value);
    }
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string _endpoint;

    /// <summary>
    /// Holds the text built by GetAttributeFromArguments: the node's argument string, optionally
    /// followed by attribute ID and index range list suffixes.
    /// </summary>
    [DefaultValue("")]
    [Description("A string specifying the OPC-UA node, its attribute and index range list.")]
    [DisplayName(@"Attribute")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public string Attribute
    {
        get => _attribute;
        set => _attribute = Always.PassThroughNonNull(value);
    }
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string _attribute;

    /// <summary>
    /// Empty means no error; a non-empty value switches ToString to error output, and GetErrorId
    /// substitutes "??" so a failed operation never leaves this empty.
    /// </summary>
    [DefaultValue("")]
    [Description("The error ID of the error.")]
    [DisplayName(@"Error ID")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public string ErrorId
    {
        get => _errorId;
        set => _errorId = Always.PassThroughNonNull(value);
    }
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string _errorId;

    /// <summary>
    /// Must stay non-null because Equals calls its Equals method and ToString calls its ToString
    /// without a null check.
    /// </summary>
    [Description("An event payload with an OPC-UA attribute value, together with status code and timestamps.")]
    [DisplayName(@"Attribute Data Payload")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public UAAttributeDataPayload<TValue> AttributeDataPayload
    {
        get => _attributeDataPayload;
        set => _attributeDataPayload = Always.PassThroughNonNull(value);
    }
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private UAAttributeDataPayload<TValue> _attributeDataPayload;

    /// <summary>
    /// Produces the default instance: three empty strings and a freshly created default attribute
    /// data payload, matching the DefaultValue("") attributes and
    /// ShouldSerializeAttributeDataPayload.
    /// </summary>
    public UADataChangeNotificationPayload()
        : this("", "", "", new UAAttributeDataPayload<TValue>())
    { }

    /// <summary>
    /// Supplies a new default attribute data payload as the fallback used when the notification
    /// carries no typed attribute data.
    /// </summary>
    public UADataChangeNotificationPayload([NotNull] EasyUADataChangeNotificationEventArgs<TValue> eventArgs)
        : this(Always.PassThroughNonNull(eventArgs), new UAAttributeDataPayload<TValue>())
    { }

    /// <summary>
    /// Endpoint comes from the endpoint descriptor's URL string, the attribute text from the
    /// arguments, the error ID with "??" as the fallback for failures, and the payload from the
    /// typed attribute data or the given default.
    /// </summary>
    public UADataChangeNotificationPayload([NotNull] EasyUADataChangeNotificationEventArgs<TValue> eventArgs,
        [NotNull] UAAttributeDataPayload<TValue> defaultAttributeDataPayload)
        : this(Always.PassThroughNonNull(eventArgs).Arguments.EndpointDescriptor.UrlString,
            GetAttributeFromArguments(Always.PassThroughNonNull(eventArgs).Arguments),
                GetErrorId(Always.PassThroughNonNull(eventArgs), "??"),
            GetAttributeDataPayload(
                    Always.PassThroughNonNull(eventArgs).TypedAttributeData,
                    Always.PassThroughNonNull(defaultAttributeDataPayload)))
    { }

    /// <summary>
    /// Every other constructor ends here, so these checks guard all construction paths.
    /// </summary>
    public UADataChangeNotificationPayload(
        [NotNull] string endpoint,
        [NotNull] string attribute,
        [NotNull] string errorId,
        [NotNull] UAAttributeDataPayload<TValue> attributeDataPayload
        )
    {
        Always.RequiresNotNull(endpoint, nameof(endpoint));
        Always.RequiresNotNull(attribute, nameof(attribute));
        Always.RequiresNotNull(errorId, nameof(errorId));
        Always.RequiresNotNull(attributeDataPayload, nameof(attributeDataPayload));

        _endpoint = endpoint;
        _attribute = attribute;
        _errorId = errorId;
        _attributeDataPayload = attributeDataPayload;
    }

    [NotNull]
    private static UAAttributeDataPayload<TValue> GetAttributeDataPayload(
        [CanBeNull] UAAttributeData<TValue> attributeData,
        [NotNull] UAAttributeDataPayload<TValue> defaultAttributeDataPayload)
    {
        // The default object itself is stored, not a copy, so with null data the caller's instance
        // becomes this payload's AttributeDataPayload.
        return (attributeData == null) ? defaultAttributeDataPayload : new UAAttributeDataPayload<TValue>(attributeData);
    }

    [NotNull]
    private static string GetAttributeFromArguments(
        [NotNull] UAAttributeArguments arguments)
    {
        // If the attribute ID is Value and the index range list is empty, the result is just the
        // node's argument string; otherwise the suffixes are appended in this order, AttributeId
        // first and then IndexRangeList.
        var result = arguments.NodeDescriptor.ArgumentString;
        if (arguments.AttributeId != UAAttributeId.Value)
            result += ",AttributeId=" + arguments.AttributeId;
        if (arguments.IndexRangeList != UAIndexRangeList.Empty)
            result += ",IndexRangeList=" + arguments.IndexRangeList;
        return result;
    }

    [NotNull]
    private static string GetErrorId(
        [NotNull] OperationEventArgs eventArgs,
        [NotNull] string defaultErrorId)
    {
        // Cases: failed with a null or empty ErrorId gives defaultErrorId; succeeded with a null
        // ErrorId gives ""; any other case returns ErrorId unchanged.
        return (!eventArgs.Succeeded && string.IsNullOrEmpty(eventArgs.ErrorId)) ? defaultErrorId : (eventArgs.ErrorId ?? "");
    }

    // Operators
    //--------------------------------------------------------------------------------------------------

    /// <summary>
    /// Test if the given objects are equal.
    /// </summary>
    public static bool operator ==(
        [CanBeNull] UADataChangeNotificationPayload<TValue> left,
        [CanBeNull] UADataChangeNotificationPayload<TValue> right)
    {
        // Static object.Equals handles two nulls, one null and the same reference before calling
        // the virtual Equals(object).
        return Equals(left, right);
    }

    /// <summary>
    /// Test if the given objects are not equal.
    /// </summary>
    public static bool operator !=(
        [CanBeNull] UADataChangeNotificationPayload<TValue> left,
        [CanBeNull] UADataChangeNotificationPayload<TValue> right)
    {
        return !Equals(left, right);
    }

    /// <summary>
    /// Converts a given <see cref="EasyUADataChangeNotificationEventArgs"/> to a corresponding <see cref="UADataChangeNotificationPayload"/>.
    /// </summary>
    [ContractAnnotation("null => null; notnull => notnull")]
    [CanBeNull]
    public static implicit operator UADataChangeNotificationPayload<TValue>(
        [CanBeNull] EasyUADataChangeNotificationEventArgs<TValue> eventArgs)
    {
        // Delegates to FromEasyUADataChangeNotificationEventArgs, so a null event args converts to
        // null instead of throwing.
        return FromEasyUADataChangeNotificationEventArgs(eventArgs);
    }

    /// <summary>
    /// Converts a given <see cref="EasyUADataChangeNotificationEventArgs"/> to a corresponding <see cref="UADataChangeNotificationPayload"/>.
    /// </summary>
    [ContractAnnotation("null => null; notnull => notnull")]
    [CanBeNull]
    public static UADataChangeNotificationPayload<TValue> FromEasyUADataChangeNotificationEventArgs(
        [CanBeNull] EasyUADataChangeNotificationEventArgs<TValue> eventArgs)
    {
        return (eventArgs == null) ? null : new UADataChangeNotificationPayload<TValue>(eventArgs);
    }

    /// <summary>
    /// Determines whether the specified <see cref="System.Object"/> is equal to this instance.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (obj is null)
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        // The exact runtime types must match, so an instance of a derived type never equals a base
        // instance.
        if (obj.GetType() != GetType())
            return false;
        return Equals((UADataChangeNotificationPayload<TValue>) obj);
    }

    /// <summary>
    /// Returns a hash code for this instance.
    /// </summary>
    public override int GetHashCode()
    {
        // The attribute data payload is left out of the hash; this stays consistent with Equals
        // because equal objects still share the base hash and all three strings.
        return HashCode.Combine(base.GetHashCode(), _endpoint, _attribute, _errorId);
    }

    /// <summary>
    /// Returns a <see cref="System.String" /> that represents this instance.
    /// </summary>
    public override string ToString()
    {
        // A non-empty error ID wins, for example "*** Error ID: ??" after a failure that reported
        // none; otherwise the attribute data payload's text is shown.
        return (!string.IsNullOrEmpty(ErrorId)) ? string.Format(CultureInfo.CurrentCulture, "*** Error ID: {0}", ErrorId) : AttributeDataPayload.ToString();
    }

    // Protected methods (related to operator ==, != and Equals)
    //--------------------------------------------------------------------------------------------------

    /// <summary>
    /// Test if this object is equal to the other object.
    /// </summary>
    protected bool Equals([NotNull] UADataChangeNotificationPayload<TValue> other)
    {
        // Reached only from Equals(object) after the null and type checks, so other is non-null
        // and of the same type.
        Always.RequiresNotNull(other, nameof(other));

        // Strings compare by value with ==, while the payload uses its own Equals.
        return base.Equals(other)
            && _endpoint == other._endpoint
            && _attribute == other._attribute
            && _attributeDataPayload.Equals(other._attributeDataPayload)
            && _errorId == other._errorId;
    }

    // Private methods
    //--------------------------------------------------------------------------------------------------

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    // Methods related to XML serialization
    // -------------------------------------

    private void ResetAttributeDataPayload()
    {
        // Together with ShouldSerializeAttributeDataPayload, this follows the ComponentModel
        // ResetX and ShouldSerializeX naming convention, restoring the same default the
        // parameterless constructor creates.
        AttributeDataPayload = new UAAttributeDataPayload<TValue>();
    }

    private bool ShouldSerializeAttributeDataPayload()
    {
        // Compares against a fresh default payload, so the property is serialized only when it
        // differs from that default.
        return AttributeDataPayload != new UAAttributeDataPayload<TValue>();
    }
}

}
