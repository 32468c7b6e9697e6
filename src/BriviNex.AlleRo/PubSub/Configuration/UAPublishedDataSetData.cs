using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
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
/// Represents a published dataset in the PubSub configuration.
/// </summary>
[PublicAPI]
// ReSharper disable once RedundantExtendsListEntry
[ClassInterface(ClassInterfaceType.None)]
[CLSCompliant(true)]
[ComDefaultInterface(typeof(ComTypes._UAPublishedDataSetData))]
[ComVisible(true)]
[Description("Represents a published dataset in the PubSub configuration.")]
[DisplayName("OPC UA Published DataSet Data")]
[BaseLib.Annotations.Designable]
[Guid("CB4CFFFE-6C17-4310-AD0D-B5574BE496AA")]
[Serializable]
public class UAPublishedDataSetData : UAPublishedDataSetElement, ComTypes._UAPublishedDataSetData
{
    #region Constructors

    /// <summary>
    /// Default constructor.
    /// </summary>
    public UAPublishedDataSetData()
    {
    }

    /// <summary>
    /// Constructor with name.
    /// </summary>
    /// <param name="name">Name of the configuration element.</param>
    public UAPublishedDataSetData([NotNull] string name)
        : base(name.PassThroughNonNull())
    {
    }

    /// <summary>
    /// Copy constructor.
    /// </summary>
    /// <param name="publishedDataSetData">The source <see cref="UAPublishedDataSetData"/> object.</param>
    public UAPublishedDataSetData([NotNull] UAPublishedDataSetData publishedDataSetData)
        : base(publishedDataSetData.PassThroughNonNull())
    {
        // The source element is cloned rather than shared, so editing the copy's source element
        // leaves the original untouched; a null source stays null.
        DataSetSourceElement = publishedDataSetData.DataSetSourceElement?.TypedClone();
        // The folder path gets its own collection, so clearing or appending on the copy never
        // changes the source's path.
        _dataSetFolderPath = new StringCollection(publishedDataSetData.DataSetFolderPath);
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
    public static bool operator ==([CanBeNull] UAPublishedDataSetData left, [CanBeNull] UAPublishedDataSetData right)
    {
        // Goes through object.Equals, which handles both-null and one-null before calling the
        // virtual Equals, so the operator never throws on null operands.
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
    public static bool operator !=([CanBeNull] UAPublishedDataSetData left, [CanBeNull] UAPublishedDataSetData right)
    {
        return !Equals(left, right);
    }

    #endregion // Operators

    #region Public Properties

    /// <summary>
    /// The dataset source element for this published dataset.
    /// </summary>
    [CanBeNull]
    [DefaultValue(null)]
    [Description("The dataset source element for this published dataset.")]
    [DisplayName("DataSet Source Element")]
    [PropertyBehavior(true)]
    public UAPublishedDataSetSourceElement DataSetSourceElement { get; set; }

    #endregion

    #region Public Features

    /// <summary>
    /// Path of the dataset folder in which this published dataset resides.
    /// </summary>
    [Description("Path of the dataset folder in which this published dataset resides.")]
    [DisplayName("DataSet Folder Path")]
    // ReSharper disable once RedundantAttributeUsageProperty
    [InvalidValue(null, typeof(ArgumentNullException))]
    [PropertyBehavior(true)]
    // ReSharper disable once MemberCanBePrivate.Global
    public StringCollection DataSetFolderPath
    {
        get => _dataSetFolderPath;
        // Null is rejected, and so is any null entry, which keeps the field non-null with non-null
        // items as GetHashCode and Equals assume.
        set => _dataSetFolderPath = value.PassThroughAllNonNull();
    }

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
        // Exact type match is required, so a derived instance never equals a base instance,
        // keeping equality symmetric.
        if (obj.GetType() != GetType()) return false;
        return Equals((UAPublishedDataSetData)obj);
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
            // Only the folder path is mixed in, not the source element; objects that are equal
            // still hash alike because Equals compares the path too.
            hashCode = (hashCode * 397) ^ _dataSetFolderPath.HashCodeOfElements();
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

    #region _UAPublishedDataSetData COM Interface Tunnel

    /// <summary>
    /// This property is an explicit COM Interface tunnel. It is not intended to be used directly by user code.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string ComTypes._UAPublishedDataSetData.DisplayString => ToString();

    /// <summary>
    /// This property is an explicit COM Interface tunnel. It is not intended to be used directly by user code.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    ComTypes._UAPublishedDataSetSourceElement ComTypes._UAPublishedDataSetData.DataSetSourceElement
    {
        get => DataSetSourceElement;
        set => DataSetSourceElement = (UAPublishedDataSetSourceElement)value;
    }

    /// This is an explicit COM Interface tunnel. It is not intended to be used directly by user code.
    Type ComTypes._UAPublishedDataSetData.GetType()
    {
        return GetType();
    }

    #endregion // _UAPublishedDataSetData COM Interface Tunnel

    #region Protected Methods

    [Pure]
    protected bool Equals([NotNull] UAPublishedDataSetData other)
    {
        other.RequiresNotNull();
        // The folder path is compared in order, so the same names in a different order are not
        // equal. The source element comparison tolerates null on either side.
        return base.Equals(other) && _dataSetFolderPath.SequenceEqual(other._dataSetFolderPath) && Equals(DataSetSourceElement, other.DataSetSourceElement);
    }
    #endregion

    #region Private Methods

    [Pure]
    [NotNull]
    private UAPublishedDataSetData DeepClone()
    {
        return new UAPublishedDataSetData(this);
    }

    #endregion // Private Methods

    #region Reset Methods for Properties

    private void ResetDataSetFolderPath()
    {
        // Clears the existing collection in place rather than replacing it, so any caller holding
        // the collection sees it empty.
        DataSetFolderPath.Clear();
    }

    #endregion // Reset Methods for Properties

    #region Private Fields

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    [ItemNotNull]
    private StringCollection _dataSetFolderPath = new();
    #endregion // Private Fields

    #region Private Methods for ShouldSerialize* Methods

    [Pure]
    // ReSharper disable once UnusedMember.Local
    private bool ShouldSerializeDataSetFolderPath()
    {
        // An empty path is not serialized, which matches the reset state of an empty collection.
        return DataSetFolderPath.Count != 0;
    }

    #endregion // Private Methods for ShouldSerialize* Methods

    #region ObjectInvariant

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }
    #endregion // ObjectInvariant
}
