/*
 * Holds the outcome of reading or subscribing to one variable node: the value, status code, server
 * and source timestamps in UTC and local time, and error details. The UAData and MappingTag
 * attributes on each property tell mapping code which part of a result the property receives and
 * for which operations. The constructor sets the error message, UTC timestamps and status code to
 * defaults taken from UADataValue and UAStatusCode. The private Reset and ShouldSerialize pairs
 * compare against those same defaults. Setting Exception to a different object raises
 * ExceptionChanged, and ToString shows either the exception or the value.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.LiveMapping;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Generic;
using BriviNex.EasyOpc.UA.LiveMapping;

namespace BriviNex.EasyOpc.UA.InformationModel
{
/// <summary>
/// TValue is the type of the stored Value, while TAttribute is only reported through ValueType, so
/// the two can differ, for example TValue object with TAttribute int.
/// </summary>
[ComVisible(false)]
[TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[UANamespace("http://opcfoundation.org/UA/")]
[UATypeDefinitionId("nsu=http://opcfoundation.org/UA/;i=62")] // BaseVariableType
public abstract class UABaseVariable<TValue, TAttribute>: UAMappedNode
{

    /// <summary>
    /// Instantiates an object.
    /// </summary>
    protected UABaseVariable()
    {
        // Initialize value fields of the class.
        _errorMessage = "";
        // Only the UTC timestamps are set here; the Local variants keep default(DateTime) until
        // assigned.
        ServerTimestamp = DefaultServerTimestamp;
        SourceTimestamp = DefaultSourceTimestamp;
        // Each read of DefaultStatusCode builds a new UAStatusCode, so this instance is not shared
        // with other nodes or with the Reset and ShouldSerialize methods.
        _statusCode = DefaultStatusCode;
    }

    #region Default values of properties

[DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private static DateTime DefaultServerTimestamp
    {
        get
        {
            return UADataValue.DefaultServerTimestamp;
        }
    }

[DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private static DateTime DefaultServerTimestampLocal
    {
        get
        {
            return UADataValue.DefaultServerTimestampLocal;
        }
    }

[DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private static DateTime DefaultSourceTimestamp
    {
        get
        {
            return UADataValue.DefaultSourceTimestamp;
        }
    }

[DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private static DateTime DefaultSourceTimestampLocal
    {
        get
        {
            return UADataValue.DefaultSourceTimestampLocal;
        }
    }

[DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static UAStatusCode DefaultStatusCode
    {
        get
        {
            // A new instance per call means callers never receive a shared default object that
            // they could then modify.
            return new UAStatusCode();
        }
    }

    #endregion

    #region Data members

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CanBeNull]
    private UAAttributeData<TValue> _attributeData;

    /// <summary>
    /// Contains the data value/timestamps/status code combination.
    /// </summary>
    [DisplayName("Attribute Data")]
    [Description("Contains the data value/timestamps/status code combination.")]
    [DefaultValue(null)]
    [MappingTag("BriviNex.EasyOpc.UA.InformationModel.VariableValue")]
    [UAData(Kind=UADataMappingKind.AttributeData, Operations=UADataMappingOperations.ReadAndSubscribe)]
    [CanBeNull]
    public UAAttributeData<TValue> AttributeData
    {
        get
        {
            return _attributeData;
        }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string _errorMessage;

    /// <summary>
    /// Contains the error message. An empty string if the operation has been successful.
    /// </summary>
    [DisplayName("Error Message")]
    [Description("Contains the error message. An empty string if the operation has been successful.")]
    [DefaultValue("")]
    [MappingTag("BriviNex.EasyOpc.UA.InformationModel.VariableValue")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [UAData(Kind=UADataMappingKind.ErrorMessage)]
    [NotNull]
    public string ErrorMessage
    {
        get
        {
            return _errorMessage;
        }
        set
        {
            // The InvalidValue attribute above declares null as invalid, with
            // ArgumentNullException, which keeps the empty-string-on-success rule from being
            // replaced by null.
            _errorMessage = Always.PassThroughNonNull(value, nameof(value));
        }
    }

    /// <summary>
    /// Contains the error ID.
    /// </summary>
    [DisplayName("Error Id")]
    [Description("Contains the error ID.")]
    [DefaultValue(null)]
    [MappingTag("BriviNex.EasyOpc.UA.InformationModel.VariableValue")]
    [UAData(Kind=UADataMappingKind.ErrorId)]
    [CanBeNull]
    public string ErrorId
    {
        get;
        set;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CanBeNull]
    private Exception _exception;

    /// <summary>
    /// Contains the exception. A null reference if the operation has been successful.
    /// </summary>
    [DisplayName("Exception")]
    [Description("Contains the exception. A null reference if the operation has been successful.")]
    [DefaultValue(null)]
    [MappingTag("BriviNex.EasyOpc.UA.InformationModel.VariableValue")]
    [UAData(Kind=UADataMappingKind.Exception)]
    [CanBeNull]
    public Exception Exception
    {
        get
        {
            return _exception;
        }
        set
        {
            // The field is updated before the event is raised, so handlers that read Exception see
            // the new value.
            Exception old = _exception;
            _exception = value;
            // Send notifications.
            if (!ReferenceEquals(value, old))
            {
                RaiseExceptionChangedEvent();
            }
        }
    }

    /// <summary>
    /// Contains the server timestamp. In UTC.
    /// </summary>
    [DisplayName("Server Timestamp")]
    [Description("Contains the server timestamp. In UTC.")]
    [MappingTag("BriviNex.EasyOpc.UA.InformationModel.VariableValue")]
    [UAData(Kind=UADataMappingKind.ServerTimestamp, Operations=UADataMappingOperations.ReadAndSubscribe)]
    public DateTime ServerTimestamp
    {
        get;
        set;
    }

    /// <summary>
    /// Contains the server timestamp. In local time.
    /// </summary>
    [DisplayName("Server Timestamp Local")]
    [Description("Contains the server timestamp. In local time.")]
    [MappingTag("BriviNex.EasyOpc.UA.InformationModel.VariableValue")]
    [UAData(Kind=UADataMappingKind.ServerTimestampLocal, Operations=UADataMappingOperations.ReadAndSubscribe)]
    public DateTime ServerTimestampLocal
    {
        get;
        set;
    }

    /// <summary>
    /// Contains the source timestamp. In UTC.
    /// </summary>
    [DisplayName("Source Timestamp")]
    [Description("Contains the source timestamp. In UTC.")]
    [MappingTag("BriviNex.EasyOpc.UA.InformationModel.VariableValue")]
    [UAData(Kind=UADataMappingKind.SourceTimestamp, Operations=UADataMappingOperations.ReadAndSubscribe)]
    public DateTime SourceTimestamp
    {
        get;
        set;
    }

    /// <summary>
    /// Contains the source timestamp. In local time.
    /// </summary>
    [DisplayName("Source Timestamp Local")]
    [Description("Contains the source timestamp. In local time.")]
    [MappingTag("BriviNex.EasyOpc.UA.InformationModel.VariableValue")]
    [UAData(Kind=UADataMappingKind.SourceTimestampLocal, Operations=UADataMappingOperations.ReadAndSubscribe)]
    public DateTime SourceTimestampLocal
    {
        get;
        set;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private UAStatusCode _statusCode;

    /// <summary>
    /// Contains the status code for the result of the operation.
    /// </summary>
    [DisplayName("Status Code")]
    [Description("Contains the status code for the result of the operation.")]
    [MappingTag("BriviNex.EasyOpc.UA.InformationModel.VariableValue")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [UAData(Kind=UADataMappingKind.StatusCode, Operations=UADataMappingOperations.ReadAndSubscribe)]
    [NotNull]
    public UAStatusCode StatusCode
    {
        get
        {
            return _statusCode;
        }
        set
        {
            _statusCode = Always.PassThroughNonNull(value, nameof(value));
        }
    }

    /// <summary>
    /// Contains the node value (the Value attribute).
    /// </summary>
    [DisplayName("Value")]
    [Description("Contains the node value (the Value attribute).")]
    [MappingTag("BriviNex.EasyOpc.UA.InformationModel.VariableValue")]
    [UAData(ValueTypeProvidedBy=nameof(ValueType))]
    [CanBeNull]
    public TValue Value
    {
        get;
        set;
    }

    /// <summary>
    /// Provides the .NET type of the node value (the Value attribute).
    /// </summary>
    [DisplayName("Value Type")]
    [Description("Provides the .NET type of the node value (the Value attribute).")]
    [NotNull]
    public Type ValueType
    {
        get
        {
            // This returns the second type argument, not the type of Value. Value's UAData
            // attribute names this property as the source of its type.
            return typeof(TAttribute);
        }
    }

    #endregion

    /// <summary>
    /// Returns the value as a displayable string.
    /// </summary>
    [NotNull]
    public virtual string DisplayValue()
    {
        // A null Value formats as an empty string, and numbers use the current culture, so 1.5
        // shows as "1,5" under a culture that uses a decimal comma.
        return string.Format(CultureInfo.CurrentCulture, "{0}", Value);
    }

    /// <summary>
    /// Returns a string representation.
    /// </summary>
    public override string ToString()
    {
        // The exception takes precedence over the value. The fixed prefixes use the invariant
        // culture, but the value text still comes from DisplayValue in the current culture.
        if (Exception != null)
        {
            return string.Format(CultureInfo.InvariantCulture, "*** {0}", Exception.GetMessageBrief());
        }
        else
        {
            return string.Format(CultureInfo.InvariantCulture, "Value: {0}", DisplayValue());
        }
    }

    #region Public events

    /// <summary>
    /// Raised when the attribute data of the node have changed.
    /// </summary>
    [DisplayName("Attribute Data Changed")]
    [Description("Raised when the attribute data of the node have changed.")]
    [field: NonSerialized]
    public event EventHandler AttributeDataChanged;

    /// <summary>
    /// Raised when the exception associated with the node has changed.
    /// </summary>
    [DisplayName("Exception Changed")]
    [Description("Raised when the exception associated with the node has changed.")]
    [field: NonSerialized]
    public event EventHandler ExceptionChanged;

    #endregion

    /// <exclude />
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    #region Event raising methods

    private void RaiseAttributeDataChanged()
    {
        // The handler is copied to a local so that an unsubscribe between the null check and the
        // call cannot cause a NullReferenceException.
        var eventHandler = AttributeDataChanged;
        if (eventHandler != null)
        {
            eventHandler(this, EventArgs.Empty);
        }
    }

    private void RaiseExceptionChangedEvent()
    {
        // The handler is copied for the same reason as in RaiseAttributeDataChanged.
        var eventHandler = ExceptionChanged;
        if (eventHandler != null)
        {
            eventHandler(this, EventArgs.Empty);
        }
    }

    #endregion

    #region Private methods to support property set serialization

    #region ServerTimestamp

    /// <summary>
    /// Component-model tooling finds ResetX and ShouldSerializeX by name through reflection, so
    /// these private methods must keep exact property names to stay linked.
    /// </summary>
    private void ResetServerTimestamp()
    {
        ServerTimestamp = DefaultServerTimestamp;
    }

    private bool ShouldSerializeServerTimestamp()
    {
        // A freshly constructed object returns false, because the constructor assigned this very
        // default.
        return ServerTimestamp != DefaultServerTimestamp;
    }

    #endregion ServerTimestamp

    #region ServerTimestampLocal

    private void ResetServerTimestampLocal()
    {
        // This uses the Local default, even though the constructor leaves ServerTimestampLocal at
        // default(DateTime).
        ServerTimestampLocal = DefaultServerTimestampLocal;
    }

    private bool ShouldSerializeServerTimestampLocal()
    {
        // Unless the Local default equals default(DateTime), a new object reports true here
        // because the constructor never set this property.
        return ServerTimestampLocal != DefaultServerTimestampLocal;
    }

    #endregion ServerTimestampLocal

    #region SourceTimestamp

    private void ResetSourceTimestamp()
    {
        // This restores the UTC default that the constructor assigns.
        SourceTimestamp = DefaultSourceTimestamp;
    }

    private bool ShouldSerializeSourceTimestamp()
    {
        // As with ServerTimestamp, this is false right after construction.
        return SourceTimestamp != DefaultSourceTimestamp;
    }

    #endregion SourceTimestamp

    #region SourceTimestampLocal

    private void ResetSourceTimestampLocal()
    {
        // The same Local-default handling applies as for ServerTimestampLocal.
        SourceTimestampLocal = DefaultSourceTimestampLocal;
    }

    private bool ShouldSerializeSourceTimestampLocal()
    {
        // This compares against the Local default, not against the value the constructor left in
        // place.
        return SourceTimestampLocal != DefaultSourceTimestampLocal;
    }

    #endregion SourceTimestampLocal

    #region StatusCode

    private void ResetStatusCode()
    {
        // The reset assigns a new default UAStatusCode instance, not the one created in the
        // constructor.
        StatusCode = DefaultStatusCode;
    }

    private bool ShouldSerializeStatusCode()
    {
        // The comparison is against a new instance, so the result depends on how UAStatusCode
        // defines the != operator.
        return StatusCode != DefaultStatusCode;
    }

    #endregion StatusCode

    #region Value

    private void ResetValue()
    {
        // The default is null for reference types and zero for numeric types such as int.
        Value = default(TValue);
    }

    private bool ShouldSerializeValue()
    {
        // Equals is used so that value types compare by value. With TValue int, a Value of 0 is
        // not serialized, while 5 is.
        return !Equals(Value, default(TValue));
    }

    #endregion Value

    #region ValueType

    private bool ShouldSerializeValueType()
    {
        // ValueType is read-only and fixed by TAttribute, so there is never anything to serialize.
        return false;
    }

    #endregion ValueType

    #endregion

}

}
