using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Networking;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration;

// ReSharper disable NotResolvedInText

/// <summary>
/// Represents a PubSub connection in the PubSub configuration.
/// </summary>
[PublicAPI]
// ReSharper disable once RedundantExtendsListEntry
[ClassInterface(ClassInterfaceType.None)]
[CLSCompliant(true)]
[ComDefaultInterface(typeof(ComTypes._UAPubSubConnectionData))]
[ComVisible(true)]
[Description("Represents a PubSub connection in the PubSub configuration.")]
[DisplayName("OPC UA PubSub Connection Data")]
[BaseLib.Annotations.Designable]
[Guid("E09DDAED-93A6-4178-A5F1-0BDA213A4827")]
[Serializable]
public class UAPubSubConnectionData : UAPubSubConnectionElement, ComTypes._UAPubSubConnectionData
{
    #region Constructors

    /// <summary>
    /// Default constructor.
    /// </summary>
    public UAPubSubConnectionData()
    {
    }

    /// <summary>
    /// Copy constructor.
    /// </summary>
    /// <param name="pubSubConnectionData">The source <see cref="UAPubSubConnectionData"/> object.</param>
    public UAPubSubConnectionData([NotNull] UAPubSubConnectionData pubSubConnectionData)
        : base(pubSubConnectionData.PassThroughNonNull())
    {
        // Writer groups are deep-copied one by one. The connection-element constructor below
        // copies no writer groups, leaving that collection empty.
        WriterGroups.AddRange(pubSubConnectionData.WriterGroups.Select(data => new UAWriterGroupData(data)));
    }

    /// <summary>
    /// Constructor with PubSub connection element.
    /// </summary>
    /// <param name="pubSubConnectionElement">The PubSub connection element to use to construct.</param>
    public UAPubSubConnectionData([NotNull] UAPubSubConnectionElement pubSubConnectionElement)
        : base(pubSubConnectionElement.PassThroughNonNull())
    {
    }

    #endregion // Constructors

    #region Operators

    /// <summary>
    /// "Equal" operator.
    /// </summary>
    /// <param name="left">The left-hand object of the operator.</param>
    /// <param name="right">The right-hand object of the operator.</param>
    /// <returns>If the parameters are equal, returns <c>true</c>; otherwise, returns <c>false</c>.</returns>
    // ReSharper disable once SuggestBaseTypeForParameterInConstructor
    [Pure]
    public static bool operator ==([CanBeNull] UAPubSubConnectionData left, [CanBeNull] UAPubSubConnectionData right)
    {
        return Equals(left, right);
    }

    /// <summary>
    /// "Not equal" operator.
    /// </summary>
    /// <param name="left">The left-hand object of the operator.</param>
    /// <param name="right">The right-hand object of the operator.</param>
    /// <returns>If the parameters are not equal, returns <c>true</c>; otherwise, returns <c>false</c>.</returns>
    [Pure]
    // ReSharper disable once SuggestBaseTypeForParameterInConstructor
    public static bool operator !=([CanBeNull] UAPubSubConnectionData left, [CanBeNull] UAPubSubConnectionData right)
    {
        return !Equals(left, right);
    }

    #endregion // Operators

    #region Public Properties

    /// <summary>
    /// The writer groups contained in the PubSub connection.
    /// </summary>
    [Description("The writer groups contained in the PubSub connection.")]
    [DisplayName("Writer Groups")]
    public UAWriterGroupDataCollection WriterGroups { get; } = [];

    #endregion // Public Properties

    #region Object Methods

    /// <summary>
    /// Determines whether the specified <see cref="object" /> is equal to this instance.
    /// </summary>
    /// <param name="obj">The <see cref="object" /> to compare with this instance.</param>
    /// <returns>true if the specified <see cref="object" /> is equal to this instance; otherwise, false.</returns>
    [Pure]
    public override bool Equals(object obj)
    {
        if (obj is null) return false;
        if (ReferenceEquals(this, obj)) return true;
        if (obj.GetType() != GetType()) return false;
        return Equals((UAPubSubConnectionData)obj);
    }

    /// <summary>
    /// Returns a hash code for this instance.
    /// </summary>
    /// <returns>A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.</returns>
    [Pure]
    public override int GetHashCode()
    {
        unchecked
        {
            int hashCode = base.GetHashCode();
            // Writer groups are hashed by their elements, so two connections that are equal
            // produce the same hash.
            hashCode = (hashCode * 397) ^ WriterGroups.HashCodeOfElements();
            return hashCode;
        }
    }

    #endregion // Object Methods

    #region IClonable Members

    /// Creates a new object that is a copy of the current instance.
    /// <returns>A new object that is a copy of this instance.</returns>
    public override object Clone()
    {
        return DeepClone();
    }

    #endregion // IClonable Members

    #region _UAPubSubConnectionData COM Interface Tunnel

    /// <summary>
    /// This property is an explicit COM Interface tunnel. It is not intended to be used directly by user code.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string ComTypes._UAPubSubConnectionData.DisplayString => ToString();

    /// <summary>
    /// This property is an explicit COM Interface tunnel. It is not intended to be used directly by user code.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string ComTypes._UAPubSubConnectionData.Name
    {
        get => Name;
        // A COM client may pass null, which is stored as an empty string so the name is never
        // null.
        set => Name = value ?? "";
    }

    /// <summary>
    /// This property is an explicit COM Interface tunnel. It is not intended to be used directly by user code.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    BaseLib.Networking.ComTypes._NetworkAddress ComTypes._UAPubSubConnectionData.NetworkAddress
    {
        get => NetworkAddress;
        // Null is rejected and the cast requires the concrete NetworkAddress type; any other
        // implementation of the COM interface throws an invalid cast.
        set => NetworkAddress = (NetworkAddress)value.PassThroughNonNull();
    }

    /// <summary>
    /// This property is an explicit COM Interface tunnel. It is not intended to be used directly by user code.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    ComTypes._UAConnectionTransportParameters ComTypes._UAPubSubConnectionData.TransportParameters
    {
        get => TransportParameters;
        // A direct cast, so null passes through, but a foreign implementation of the interface
        // throws an invalid cast.
        set => TransportParameters = (UAConnectionTransportParameters)value;
    }

    /// This is an explicit COM Interface tunnel. It is not intended to be used directly by user code.
    Type ComTypes._UAPubSubConnectionData.GetType()
    {
        return GetType();
    }

    #endregion // _UAPubSubConnectionData COM Interface Tunnel

    #region Protected Methods

    [Pure]
    protected bool Equals([NotNull] UAPubSubConnectionData other)
    {
        other.RequiresNotNull();
        // Writer groups are compared through the collection's own Equals, which must stay
        // consistent with the element hash used above.
        return base.Equals(other) && WriterGroups.Equals(other.WriterGroups);
    }
    #endregion

    #region Private Methods

    [Pure]
    [NotNull]
    private UAPubSubConnectionData DeepClone()
    {
        return new UAPubSubConnectionData(this);
    }

    #endregion // Private Methods

    #region Reset Methods for Properties

    private void ResetWriterGroups()
    {
        WriterGroups.Clear();
    }

    #endregion // Reset Methods for Properties

    #region Private Methods for ShouldSerialize* Methods

    [Pure]
    // ReSharper disable once UnusedMember.Local
    private bool ShouldSerializeWriterGroups()
    {
        return WriterGroups.Count != 0;
    }

    #endregion // Private Methods for ShouldSerialize* Methods
}
