using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ObjectSpace;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
/// <summary>
/// Front-end (public part) of an OPC Alarms&amp;Events source node.
/// </summary>
[Serializable]
[ComVisible(false)]
[Designable]
[SuppressMessage("Microsoft.Design", "CA1046:DoNotOverloadOperatorEqualsOnReferenceTypes")]
[SuppressMessage("Microsoft.Usage", "CA2224:OverrideEqualsOnOverloadingOperatorEquals")]
[SuppressMessage("Microsoft.Usage", "CA2229:ImplementSerializationConstructors")]
[SuppressMessage("Microsoft.Usage", "CA2240:ImplementISerializableCorrectly")]
[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
[ToolboxItem(false)]
// ReSharper disable once ClassNeverInstantiated.Global
public class AESourceFrontEnd : LeafFrontEnd, IAESource
{
    //// ==================================================================================================
    //// EQUALITY MEMBERS
    //// ==================================================================================================

    /// <summary>
    /// Determines whether two objects represent the same value.
    /// </summary>
    /// <param name="left">The first object to compare.</param>
    /// <param name="right">The second object to compare.</param>
    /// <returns>true if the objects are equal, false otherwise.</returns>
    public static bool operator ==([CanBeNull] AESourceFrontEnd left, [CanBeNull] AESourceFrontEnd right)
    {
        // Two nulls compare equal, and a null never equals an instance.
        return Equals(left, right);
    }

    /// <summary>
    /// Determines whether two objects represent the same value.
    /// </summary>
    /// <param name="left">The first object to compare.</param>
    /// <param name="right">The second object to compare.</param>
    /// <returns>true if the objects are not equal, false otherwise.</returns>
    public static bool operator !=([CanBeNull] AESourceFrontEnd left, [CanBeNull] AESourceFrontEnd right)
    {
        // Defined as the exact negation of operator ==.
        return !Equals(left, right);
    }

    #region IAESource Members

    /// <summary>
    /// Determines whether the node is an event source, event area, or an event root.
    /// </summary>
    /// <value>
    /// Default value: <see cref="AENodeKind.Source"/>
    /// </value>
    [Category("Classification")]
    [Description("Determines whether the node is an event source, event area, or an event root.")]
    [DefaultValue(AENodeKind.Source)]
    public virtual AENodeKind NodeKind
    {
        // Always Source. A source is a leaf, so it never reports Area or Root.
        get { return AENodeKind.Source; }
    }

    /// <summary>
    /// Determines whether this instance is equal to another instance of the same type.
    /// </summary>
    /// <param name="other">The object to compare.</param>
    [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected bool Equals([NotNull] AESourceFrontEnd other)
    {
        // Only called from Equals2, after the null and exact-type checks.
        Contract.Requires<ArgumentNullException>(other != null, "other");
        // A source adds no state, so equality is that of the leaf front-end.
        return base.Equals(other);
    }

    /// <summary>
    /// Determines whether the specified <see cref="object"/> is equal to this instance.
    /// </summary>
    /// <param name="obj">The <see cref="System.Object"/> to compare with this instance.</param>
    /// <returns>
    /// true if the specified <see cref="System.Object"/> is equal to this instance; otherwise, false.
    /// </returns>
    protected override bool Equals2(object obj)
    {
        // A null argument is never equal to an existing instance.
        if (obj == null)
        {
            return false;
        }

// ReSharper disable once AssignNullToNotNullAttribute
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

// ReSharper disable once AssignNullToNotNullAttribute
        if (obj.GetType() != GetType())
        {
            return false;
        }

// ReSharper disable once AssignNullToNotNullAttribute
        return Equals((AESourceFrontEnd) obj);
    }

    #endregion

    #region Hashing

    /// <summary>
    /// The hash function.
    /// </summary>
    /// <returns>
    /// <para>A hash code for the current <see cref="System.Object"/>.</para>
    /// </returns>
    /// <remarks>
    ///   <para>
    ///The hash code must not change during the object's lifetime, in particular,
    ///any or all members used in computing the return value must be
    ///immutable during the object's lifetime.
    /// </para>
    /// </remarks>
    protected override int GetHashCode2()
    {
        // This passes the leaf hash through unchanged, matching the equality above, which adds
        // nothing of its own.
        unchecked
        {
            var result = base.GetHashCode2();
            return result;
        }
    }

    #endregion
}
}
