using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.ObjectModel;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration;

// ReSharper disable NotResolvedInText

/// <summary>
/// Represents a writer group in the PubSub configuration.
/// </summary>
[PublicAPI]
// ReSharper disable once RedundantExtendsListEntry
[ClassInterface(ClassInterfaceType.None)]
[CLSCompliant(true)]
[ComDefaultInterface(typeof(ComTypes._UAWriterGroupData))]
[ComVisible(true)]
[Description("Represents a writer group in the PubSub configuration.")]
[DisplayName("OPC UA Writer Group Data")]
[BaseLib.Annotations.Designable]
[Guid("9BD469EB-DAD7-4629-84AA-9AEE8EC3B295")]
[Serializable]
public class UAWriterGroupData : UAWriterGroupElement, ComTypes._UAWriterGroupData
{
    #region Constructors

    /// <summary>
    /// Default constructor.
    /// </summary>
    public UAWriterGroupData()
    {
    }

    /// <summary>
    /// Copy constructor.
    /// </summary>
    /// <param name="writerGroupData">The source <see cref="UAWriterGroupData"/> object.</param>
    public UAWriterGroupData([NotNull] UAWriterGroupData writerGroupData)
        : base(writerGroupData.PassThroughNonNull())
    {
        // Each dataset writer is deep-copied. The element-based constructor below copies no
        // writers, so those stay empty.
        writerGroupData.DataSetWriters.ForAll(data => DataSetWriters.Add(new UADataSetWriterData(data)));
    }

    /// <summary>
    /// Constructor from the <see cref="UAWriterGroupElement" /> object.
    /// </summary>
    /// <param name="writerGroupElement">The <see cref="UAWriterGroupElement" /> object.</param>
    public UAWriterGroupData([NotNull] UAWriterGroupElement writerGroupElement)
        : base(writerGroupElement.PassThroughNonNull())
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
    public static bool operator ==([CanBeNull] UAWriterGroupData left, [CanBeNull] UAWriterGroupData right)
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
    public static bool operator !=([CanBeNull] UAWriterGroupData left, [CanBeNull] UAWriterGroupData right)
    {
        return !Equals(left, right);
    }

    #endregion // Operators

    #region Public Features

    /// <summary>
    /// The dataset writers contained in the writer group.
    /// </summary>
    [Description("The dataset writers contained in the writer group.")]
    [DisplayName("DataSet Writers")]
    public UADataSetWriterDataCollection DataSetWriters { get; } = [];
    #endregion // Public Features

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
        return Equals((UAWriterGroupData)obj);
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
            // The hash depends on DataSetWriters.GetHashCode, which must agree with the collection
            // Equals used in Equals below, or equal groups could hash apart.
            hashCode = (hashCode * 397) ^ (DataSetWriters.GetHashCode());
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

    #region _UAWriterGroupData COM Interface Tunnel

    /// <summary>
    /// This property is an explicit COM Interface tunnel. It is not intended to be used directly by user code.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string ComTypes._UAWriterGroupData.DisplayString => ToString();

    /// <summary>
    /// This property is an explicit COM Interface tunnel. It is not intended to be used directly by user code.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string ComTypes._UAWriterGroupData.Name
    {
        get => Name;
        // Null from COM becomes an empty string so the name is never stored as null.
        set => Name = value ?? "";
    }

    /// <summary>
    /// This property is an explicit COM Interface tunnel. It is not intended to be used directly by user code.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    ComTypes._UAWriterGroupMessageParameters ComTypes._UAWriterGroupData.MessageParameters
    {
        get => MessageParameters;
        // A direct cast, so null is allowed, but a non-matching interface implementation throws an
        // invalid cast.
        set => MessageParameters = (UAWriterGroupMessageParameters)value;
    }

    /// <summary>
    /// This property is an explicit COM Interface tunnel. It is not intended to be used directly by user code.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    ComTypes._UAWriterGroupTransportParameters ComTypes._UAWriterGroupData.TransportParameters
    {
        get => TransportParameters;
        set => TransportParameters = (UAWriterGroupTransportParameters)value;
    }

    /// This is an explicit COM Interface tunnel. It is not intended to be used directly by user code.
    Type ComTypes._UAWriterGroupData.GetType()
    {
        return GetType();
    }
    #endregion // _UAWriterGroupData COM Interface Tunnel

    #region Protected Methods

    [Pure]
    protected bool Equals([NotNull] UAWriterGroupData other)
    {
        other.RequiresNotNull();
        // Equality covers the base element fields plus the writers collection. Writers with the
        // same contents in different collections are equal only if the collection's Equals
        // compares contents.
        return base.Equals(other) && DataSetWriters.Equals(other.DataSetWriters);
    }

    #endregion

    #region Private Methods

    [Pure]
    [NotNull]
    private UAWriterGroupData DeepClone()
    {
        return new UAWriterGroupData(this);
    }

    #endregion // Private Methods

    #region Reset Methods for Properties

    private void ResetDataSetWriters()
    {
        // Clears in place, since the property is get-only and the collection instance can never be
        // replaced.
        DataSetWriters.Clear();
    }

    #endregion // Reset Methods for Properties

    #region Private Methods for ShouldSerialize* Methods

    [Pure]
    // ReSharper disable once UnusedMember.Local
    private bool ShouldSerializeDataSetWriters()
    {
        return DataSetWriters.Count != 0;
    }

    #endregion // Private Methods for ShouldSerialize* Methods
}
