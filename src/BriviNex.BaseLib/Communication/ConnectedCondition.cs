using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;

namespace BriviNex.BaseLib.Communication;

/// <summary>
/// A particular kind of <see cref="OperationResult"/> indicating a possible connected condition on a communication resource.
/// </summary>
[Serializable]
[CLSCompliant(true)]
[Designable(true)]
[ComVisible(false)]
[DisplayName("Connected Condition")]
public class ConnectedCondition : OperationResult
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ConnectedCondition"/> class.
    /// </summary>
    /// <remarks>Properties of this instance will present default values. In particular,
    /// <see cref="OperationResult.Succeeded"/> will be <c>true</c>,
    /// and <see cref="OperationResult.Exception"/> will be <c>null</c>.</remarks>
    public ConnectedCondition()
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ConnectedCondition"/> class with a specified
    /// operation result.
    /// </summary>
    public ConnectedCondition([NotNull] OperationResult operationResult)
        : base(Always.PassThroughNonNull(operationResult, nameof(operationResult)))
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ConnectedCondition"/> class with a specified a connection state and
    ///  and specified operation result.
    /// </summary>
    public ConnectedCondition([NotNull] OperationResult operationResult, CommunicationConnectionState connectionState)
        : base(Always.PassThroughNonNull(operationResult, nameof(operationResult)))
    {
        // RetrialDelay keeps its field default of -1, which means infinite.
        ConnectionState = connectionState;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ConnectedCondition"/> class with another
    /// connected condition.
    /// </summary>
    public ConnectedCondition([NotNull] ConnectedCondition connectedCondition)
        : base(Always.PassThroughNonNull(connectedCondition, nameof(connectedCondition)))
    {
        // Both values are copied from the source, so the copy compares equal to it; Clone depends
        // on this.
        ConnectionState = connectedCondition.ConnectionState;
        RetrialDelay = connectedCondition.RetrialDelay;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ConnectedCondition"/> class with a specified
    /// a connection state.
    /// </summary>
    public ConnectedCondition(CommunicationConnectionState connectionState)
    {
        ConnectionState = connectionState;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ConnectedCondition"/> class with a specified a connection state and
    /// specified an exception.
    /// </summary>
    public ConnectedCondition(CommunicationConnectionState connectionState, [CanBeNull] Exception exception)
    {
        // RetrialDelay stays at -1 (infinite).
        ConnectionState = connectionState;
        Exception = exception;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ConnectedCondition"/> class with a specified a connection state and
    /// a specified retrial delay.
    /// </summary>
    public ConnectedCondition(CommunicationConnectionState connectionState, [CanBeNull] Exception exception,
        int retrialDelay)
    {
        // Validated before any assignment, so an invalid delay throws and no state is changed.
        TimeoutUtilities.ValidateTimeout(retrialDelay, nameof(retrialDelay));
        ConnectionState = connectionState;
        Exception = exception;
        RetrialDelay = retrialDelay;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ConnectedCondition"/> class with serialized data.
    /// </summary>
    protected ConnectedCondition([NotNull] SerializationInfo info, StreamingContext context)
        : base(Always.PassThroughNonNull(info, nameof(info)), context)
    {
        // The key names must match those written in GetObjectData.
        ConnectionState = info.GetObject<CommunicationConnectionState>(nameof(ConnectionState));
        // Read back with GetInt32 without passing through the setter, so the stored value is not
        // revalidated.
        RetrialDelay = info.GetInt32(nameof(RetrialDelay));
    }

    #region Operators

    /// <summary>
    /// Determines whether the specified objects are equal.
    /// </summary>
    /// <remarks>If both objects are <see langword="null"/>, the operator returns <c>true</c>.</remarks>
    public static bool operator ==([CanBeNull] ConnectedCondition left, [CanBeNull] ConnectedCondition right)
    {
        return Equals(left, right);
    }

    /// <summary>
    /// Determines whether the specified objects are not equal.
    /// </summary>
    /// <remarks>If both objects are <see langword="null"/>, the operator returns <c>false</c>.</remarks>
    public static bool operator !=([CanBeNull] ConnectedCondition left, [CanBeNull] ConnectedCondition right)
    {
        return !Equals(left, right);
    }

    #endregion

    #region Unmapped properties

    /// <summary>
    /// Gets or sets the connection state.
    /// </summary>
    /// <value>Connection state</value>
    [DefaultValue(CommunicationConnectionState.Disconnected)]
    [Description("The connection state of this connected condition.")]
    [DisplayName("Connection State")]
    [PropertyBehavior(true)]
    [ThrowsNothing]
    public CommunicationConnectionState ConnectionState { get; set; }

    /// <summary>
    /// Gets or sets the retrial delay (in milliseconds).
    /// </summary>
    /// <value>Retrial delay in milliseconds.</value>
    /// <exception cref="ArgumentOutOfRangeException"><paramref name="value"/> does not represent a valid timeout.</exception>
    /// <remarks>Use -1 to specify infinity.</remarks>
    [DefaultValue(-1)]
    [Description("A delay before the connection will be retried (in milliseconds).")]
    [DisplayName("Retrial Delay")]
    [PropertyBehavior(true)]
    [UnitOfMeasure("ms")]
    [ValueLimits(-1, int.MaxValue)]
    public int RetrialDelay
    {
        [ThrowsNothing]
        get
        {
            return _retrialDelay;
        }
        [Throws(typeof(ArgumentOutOfRangeException))]
        set
        {
            // Rejects any value that TimeoutUtilities reports as invalid. The documented range is
            // -1 (infinite) up to int.MaxValue.
            Always.Requires(TimeoutUtilities.IsValidTimeout(value), nameof(value));
            _retrialDelay = value;
        }
    }

    #endregion

    #region Object members

    /// <summary>
    /// Returns a value indicating whether this instance and a specified <see cref="Object"/>
    /// represent the same type and value.
    /// </summary>
    /// <param name="obj">An object to compare with this instance.</param>
    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }
        if (ReferenceEquals(this, obj))
        {
            return true;
        }
        // Requires an exact type match, so a subclass instance never equals a base instance and
        // the comparison stays symmetric.
        if (obj.GetType() != GetType())
        {
            return false;
        }
        return Equals((ConnectedCondition) obj);
    }

    /// <summary>
    /// Returns a hash code for this object.
    /// </summary>
    /// <seealso href='http://msdn.microsoft.com/en-us/library/system.object.gethashcode.aspx'>Object.GetHashCode</seealso>
    public override int GetHashCode()
    {
        unchecked
        {
            int result = base.GetHashCode();
            result = (result*397) ^ ConnectionState.GetHashCode();
            // Mixes in the same two fields that Equals compares, on top of the base hash.
            result = (result*397) ^ RetrialDelay.GetHashCode();
            return result;
        }
    }

    /// <summary>
    /// Returns a <see cref="System.String"/> that represents the current <see cref="ConnectedCondition"/>.
    /// </summary>
    public override string ToString()
    {
        string result = ConnectionState.ToString();
        // The delay is shown only in the checking-delay state, where it is meaningful.
        if (ConnectionState == CommunicationConnectionState.ConnectionCheckingDelay)
        {
            result += $"({nameof(RetrialDelay)}={TimeoutUtilities.TimeoutToString(RetrialDelay)})";
        }
        return result + "; " + base.ToString();
    }

    #endregion

    #region ICloneable methods

    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    /// <returns>A new object that is a copy of this instance.</returns>
    public override object Clone()
    {
        // A copy constructor is used, so a subclass that does not override Clone gets back a plain
        // ConnectedCondition.
        return DeepClone();
    }

    #endregion

    #region ISerializable methods

    /// <summary>
    /// Writes state under the property names; the serialization constructor reads these same keys.
    /// </summary>
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        Always.RequiresNotNull(info, nameof(info));

        base.GetObjectData(info, context);
        info.AddValue(nameof(ConnectionState), ConnectionState);
        info.AddValue(nameof(RetrialDelay), RetrialDelay);
    }

    #endregion

    /// <summary>
    /// Skips the type check; callers go through Equals(object), which has already matched the exact
    /// type.
    /// </summary>
    protected bool Equals([NotNull] ConnectedCondition other)
    {
        Always.RequiresNotNull(other, nameof(other));
        return base.Equals(other) &&
            ConnectionState == other.ConnectionState && RetrialDelay == other.RetrialDelay;
    }

    protected override void ReadXmlElement(XmlReader reader)
    {
        Always.RequiresNotNull(reader, nameof(reader));

        base.ReadXmlElement(reader);
        // The element read order must match the write order in WriteXmlElement, because the reader
        // moves forward only.
        ConnectionState = reader.ReadElementContentAsEnumWithDefault<CommunicationConnectionState>("ConnectionState",
            XmlNs, CommunicationConnectionState.Disconnected);
        // A missing element gives 0 here, not the -1 that the constructor uses by default, so -1
        // must be written explicitly to survive a round trip.
        RetrialDelay = reader.ReadElementContentAsIntWithDefault("RetrialDelay", XmlNs, 0);
    }

    protected override void WriteXmlElement(XmlWriter writer)
    {
        Always.RequiresNotNull(writer, nameof(writer));

        base.WriteXmlElement(writer);
        writer.WriteElementStringAsEnumWithDefault("ConnectionState", XmlNs, ConnectionState,
            CommunicationConnectionState.Disconnected);
        // A delay of 0 matches the default and is likely left out of the output; -1 is written.
        writer.WriteElementStringAsIntWithDefault("RetrialDelay", XmlNs, RetrialDelay, 0);
    }

    #region Private methods

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string XmlNs => ObjectUtilities.DataContractStaticNamespace(this);

    [NotNull]
    private ConnectedCondition DeepClone()
    {
        return new ConnectedCondition(this);
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    #endregion

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _retrialDelay = -1;
}
