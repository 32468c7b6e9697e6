using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Navigation.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.DataAccess.InformationModel;
namespace BriviNex.EasyOpc.DataAccess.Navigation.Internal;


/// <summary>
/// Represents a DA server address space node.
/// </summary>
/// <remarks>
/// <para>
/// Note that this class is a <see cref="Node"/>
/// that contains not only a <see cref="DAModelNodeDescriptor"/>,
/// but also information about properties.
/// </para>
/// </remarks>
///
[ComVisible(false)]
[InheritTesters(false)]
[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Designable(false)]
public class DAAddressSpaceNode: DAModelNodeDescriptor, INavigableNode
{
    /// <summary>
    /// Constructor.
    /// </summary>
    ///
    /// <param name="serverDescriptor">The server descriptor.</param>
    /// <param name="nodeDescriptor">The node descriptor.</param>
    /// 
    public DAAddressSpaceNode(
        [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
        : this(serverDescriptor.PassThroughNonNull(nameof(serverDescriptor)),
            nodeDescriptor.PassThroughNonNull(nameof(nodeDescriptor)), DAPropertyDescriptor.Null)
    {
    }


    /// <summary>
    /// Constructor.
    /// </summary>
    ///
    /// <param name="serverDescriptor">The server descriptor.</param>
    /// <param name="nodeDescriptor">The node descriptor.</param>
    /// <param name="propertyDescriptor">The property descriptor.</param>
    /// 
    public DAAddressSpaceNode(
        [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
        [NotNull] DAPropertyDescriptor propertyDescriptor)
        : base(
        serverDescriptor.PassThroughNonNull(nameof(serverDescriptor)),
        nodeDescriptor.PassThroughNonNull(nameof(nodeDescriptor)),
        propertyDescriptor.PassThroughNonNull(nameof(propertyDescriptor)))
    {
    }


    /// <summary>
    /// Constructor.
    /// </summary>
    ///
    /// <param name="serverDescriptor">The server descriptor.</param>
    /// <param name="propertyDescriptor">The property descriptor.</param>
    /// 
    public DAAddressSpaceNode([NotNull] ServerDescriptor serverDescriptor, [NotNull] DAPropertyDescriptor propertyDescriptor)
        : base(serverDescriptor.PassThroughNonNull(nameof(serverDescriptor)),
            DANodeDescriptor.Null, propertyDescriptor.PassThroughNonNull(nameof(propertyDescriptor)))
    {
    }


    /// <summary>
    /// Constructor to create a copy of the given instance
    /// </summary>
    ///
    /// <param name="addressSpaceNode">The original instance to copy.</param>
    ///
    public DAAddressSpaceNode([NotNull] DAAddressSpaceNode addressSpaceNode)
        : base(addressSpaceNode.PassThroughNonNull(nameof(addressSpaceNode)))
    {
        // These UI flags are copied by hand because they are not part of the model descriptor that
        // the base copy handles.
        DisplayName = addressSpaceNode.DisplayName;
        IsBranch = addressSpaceNode.IsBranch;
        IsLeaf = addressSpaceNode.IsLeaf;
        IsProperty = addressSpaceNode.IsProperty;
    }


    #region IEquatable implementation

    /// <summary>
    /// Determine whether the two specified <see cref="DAAddressSpaceNode"/> instances have the same value.
    /// </summary>
    /// 
    /// <param name="first">The first instance.</param>
    /// <param name="second">The second instance.</param>
    /// 
    /// <returns>Value indicating whether the two instances have the same value.</returns>
    ///
    public static bool operator ==([CanBeNull] DAAddressSpaceNode? first, [CanBeNull] DAAddressSpaceNode? second)
    {
        // Reference equality is checked first so two nulls compare equal without calling Equals.
        if (ReferenceEquals(first, second))
        {
            return true;
        }

        // ReSharper disable once PossibleNullReferenceException
        if (first is null || second is null)
        {
            return false;
        }

        return first.Equals(second);
    }


    /// <summary>
    /// Determine whether the two specified <see cref="DAAddressSpaceNode"/> instances do not have the same value.
    /// </summary>
    /// 
    /// <param name="first">The first instance.</param>
    /// <param name="second">The second instance.</param>
    /// 
    /// <returns>Value indicating whether the two instances do not have the same value.</returns>
    ///
    public static bool operator !=([CanBeNull] DAAddressSpaceNode? first, [CanBeNull] DAAddressSpaceNode? second)
    {
        return !(first == second);
    }

    #endregion


    #region Private Methods

    /// <summary>
    /// Creates a deep copy of this instance.
    /// </summary>
    ///
    /// <returns>
    /// A copy of this instance.
    /// </returns>
    ///
    [NotNull]
    private DAAddressSpaceNode DeepClone()
    {
        return new DAAddressSpaceNode(this);
    }

    #endregion



    #region Object override

    /// <summary>Determines whether the specified object is equal to the current object.</summary>
    /// 
    /// <param name="obj">The object to compare with the current object.</param>
    /// 
    /// <returns>true if the specified object is equal to the current object; otherwise, false.</returns>
    /// 
    /// <filterpriority>2</filterpriority>
    ///
    public override bool Equals(object? obj)
    {
        if (obj == null)
        {
            return false;
        }

        // This check is only a shortcut; the result would be the same without it.
        if (ReferenceEquals(this, obj))
        {
            // ReSharper disable once HeuristicUnreachableCode
            return true;
        }

        // ReSharper disable once PossibleNullReferenceException
        if (obj.GetType() != GetType())
        {
            return false;
        }

        return Equals((DAAddressSpaceNode)obj);
    }


    /// <summary>Determines whether the specified instance is equal to the current instance.</summary>
    /// 
    /// <param name="other">The other instance to compare.</param>
    /// 
    /// <returns>true if the specified object is equal to the current object; otherwise, false.</returns>
    /// 
    /// <filterpriority>2</filterpriority>
    ///
    public bool Equals([CanBeNull] DAAddressSpaceNode other)
    {
        if (other is null)
        {
            return false;
        }

        // Equality uses only the absolute model descriptor; DisplayName and the IsBranch, IsLeaf
        // and IsProperty flags are ignored, so nodes that differ only in those compare equal.
        return this.ToAbsoluteModelNodeDescriptor().Equals(other.ToAbsoluteModelNodeDescriptor());
    }


    /// <summary>
    /// Returns the hash code for this instance.
    /// </summary>
    /// <returns>A 32-bit signed integer that is the hash code for this instance.</returns>
    ///
    /// <filterpriority>2</filterpriority>
    ///
    public override int GetHashCode()
    {
        // The hash is taken from the same absolute descriptor as Equals, keeping the two
        // consistent.
        return this.ToAbsoluteModelNodeDescriptor().GetHashCode();
    }


    /// <summary>
    /// Returns a string that represents this instance.
    /// </summary>
    ///
    /// <returns>
    /// A string that represents this instance.
    /// </returns>
    ///
    public override string ToString()
    {
        // A display name set by navigation takes priority over the descriptor text.
        if (DisplayName is not null)
        {
            return DisplayName;
        }

        string resultString = NodeDescriptor.ToString();
        if (!PropertyDescriptor.IsNull)
        {
            // The property descriptor is appended only when it is not the null descriptor,
            // separated by a semicolon.
            resultString += "; " + PropertyDescriptor?.ToString();
        }

        return resultString;
    }


    /// <summary>
    /// Creates a deep copy of this instance.
    /// </summary>
    ///
    /// <returns>
    /// A copy of this instance.
    /// </returns>
    ///
    public override object Clone()
    {
        // Clone goes through the copy constructor, so the UI flags and display name are carried
        // over as well.
        return DeepClone();
    }

    #endregion

    // The following members are specific to UI (user interface) of navigation applications.
    [CanBeNull]
    public string? DisplayName { get; set; }
    /// <summary>
    /// These flags are set by the navigable from browse results and play no part in equality.
    /// </summary>
    public bool IsBranch { get; set; }
    public bool IsLeaf { get; set; }
    public bool IsProperty { get; set; }


} // class DAAddressSpaceNode
