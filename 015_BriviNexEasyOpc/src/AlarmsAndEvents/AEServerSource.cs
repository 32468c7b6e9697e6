using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.ObjectSpace;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
/// <summary>
/// An OPC-AE source node to be used in <see cref="AESpaceBrowser"/> and/or <b>AESpaceViewBox</b>.
/// </summary>
/// <remarks>
/// Source node represents a node there are no other nodes as children, or, more generally,
/// an object not containing a list of other objects.
/// For example, <b>Sensors.Flow.Pipe257-56.Rate</b>, or <b>Sensors.Flow.Pipe11-34.Rate</b> are sources.
/// </remarks>
[Serializable]
[ComVisible(false)]
[SuppressMessage("Microsoft.Design", "CA1046:DoNotOverloadOperatorEqualsOnReferenceTypes")]
[SuppressMessage("Microsoft.Usage", "CA2224:OverrideEqualsOnOverloadingOperatorEquals")]
[SuppressMessage("Microsoft.Usage", "CA2229:ImplementSerializationConstructors")]
[SuppressMessage("Microsoft.Usage", "CA2240:ImplementISerializableCorrectly")]
[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
[ToolboxItem(false)]
// ReSharper disable once ClassNeverInstantiated.Global
public class AEServerSource : AESourceFrontEnd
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
    public static bool operator ==([CanBeNull] AEServerSource left, [CanBeNull] AEServerSource right)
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
    public static bool operator !=([CanBeNull] AEServerSource left, [CanBeNull] AEServerSource right)
    {
        // Defined as the exact negation of operator ==.
        return !Equals(left, right);
    }

    /// <summary>
    /// The OPC-A&amp;E source back-end serving this node.
    /// </summary>
    [Browsable(false)]
    [CanBeNull]
    [DefaultValue(null)]
    [PropertyBehavior(true)]
    public new IAESourceBackEnd LeafBackEnd
    {
        // This cast throws InvalidCastException if the base holds a leaf back-end that is not an
        // IAESourceBackEnd.
        get { return (IAESourceBackEnd) base.LeafBackEnd; }
        // Assigning null passes null to the base, which detaches the source from its back-end.
        set { base.LeafBackEnd = (ILeafBackEnd) value; }
    }

#region Equals
    /// <summary>
    /// Determines whether this instance is equal to another instance of the same type.
    /// </summary>
    /// <param name="other">The object to compare.</param>
    [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected bool Equals([NotNull] AEServerSource other)
    {
        // Only called from Equals2, after the null and exact-type checks.
        Contract.Requires<ArgumentNullException>(other != null, "other");
        // No extra state is compared at this level.
        return base.Equals(other);
    }

    /// <summary>
    /// Determines whether the specified <see cref="System.Object"/> is equal to this instance.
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
        return Equals((AEServerSource) obj);
    }
#endregion

#region Hashing
    /// <summary>
    /// Computes a value that should be almost always unique for this object instance.
    /// </summary>
    /// <returns>
    /// <para>A value that is unique for this object instance and the type of object.</para>
    /// <para>To always guarantee correct behavior of the hashtables, etc., the
    /// value intentionally does not depend on the value of the object
    /// (and could not, because the value is mutable).</para>
    /// </returns>
    protected override int GetHashCode2()
    {
        // This returns the base hash unchanged, keeping it consistent with the base-only equality.
        unchecked
        {
            var result = base.GetHashCode2();
            return result;
        }
    }
#endregion
}
}
