using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
/// <summary>
/// An OPC-AE area node to be used in <see cref="AESpaceBrowser"/> and/or <b>AESpaceViewBox</b>.
/// </summary>
/// <remarks>
/// Area node represents a node bearing a list of nodes as children, or, more generally, an object containing a list of objects.
/// For example, <b>Sensors</b>, <b>Sensors.Flow</b>, <b>System.Flow</b> are areas.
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
public class AEServerArea : AEAreaFrontEnd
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
    public static bool operator ==([CanBeNull] AEServerArea left, [CanBeNull] AEServerArea right)
    {
        // Two nulls compare equal here, and a null never equals an instance.
        return Equals(left, right);
    }

    /// <summary>
    /// Determines whether two objects represent the same value.
    /// </summary>
    /// <param name="left">The first object to compare.</param>
    /// <param name="right">The second object to compare.</param>
    /// <returns>true if the objects are not equal, false otherwise.</returns>
    public static bool operator !=([CanBeNull] AEServerArea left, [CanBeNull] AEServerArea right)
    {
        // Defined as the exact negation of operator ==.
        return !Equals(left, right);
    }

    #region Equals
    /// <summary>
    /// Determines whether this instance is equal to another instance of the same type.
    /// </summary>
    /// <param name="other">The object to compare.</param>
    [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected bool Equals([NotNull] AEServerArea other)
    {
        // Callers reach this only from Equals2, after the null and exact-type checks.
        Contract.Requires<ArgumentNullException>(other != null, "other");
        // No state is added at this level, so the result is the area front-end's equality.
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
        return Equals((AEServerArea) obj);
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
        // The result is just the base hash. The unchecked block changes nothing, as no arithmetic
        // happens here.
        unchecked
        {
            var result = base.GetHashCode2();
            return result;
        }
    }
    #endregion
}
}
