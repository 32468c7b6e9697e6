using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
/// <summary>
/// An OPC-AE root node to be used in <b>AESpaceBrowser</b> and/or <b>AESpaceViewBox</b>.
/// </summary>
/// <remarks>
/// <para>Root node is the one without a parent, and thus cannot have siblings.</para>
/// </remarks>
[Serializable]
[ComVisible(false)]
[Designable]
[SuppressMessage("Microsoft.Design", "CA1046:DoNotOverloadOperatorEqualsOnReferenceTypes")]
[SuppressMessage("Microsoft.Usage", "CA2224:OverrideEqualsOnOverloadingOperatorEquals")]
[SuppressMessage("Microsoft.Usage", "CA2229:ImplementSerializationConstructors")]
[SuppressMessage("Microsoft.Usage", "CA2240:ImplementISerializableCorrectly")]
[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
// ReSharper disable once ClassNeverInstantiated.Global
public class AEServerRoot : AEServerArea
{
    /// <summary>
    /// Determines whether this node is a root node. Always true.
    /// </summary>
    public override bool IsRoot
    {
        // A root has no parent, so this is constant rather than derived from the tree.
        get { return true; }
    }

    /// <summary>
    /// The name of the node. For a root node, it must be an empty string.
    /// </summary>
    public override string Name
    {
        get
        {
            // The getter never returns null, because the setter below accepts only null or an
            // empty string.
            Contract.Ensures(Contract.Result<string>() != null);
            return base.Name;
        }
        set
        {
            // The check rejects every non-empty value, whitespace included. Both null and "" are
            // let through to the base setter.
            if (!string.IsNullOrEmpty(value))
            {
                // The setter throws before anything changes, so a failed assignment leaves the old
                // name in place.
                throw new ArgumentException("The name of an OPC Alarms&amp;Events root node must be an empty string.");
            }
            base.Name = value;
        }
    }

    /// <summary>
    /// Determines whether the node is an event source, event area, or an event root.
    /// </summary>
    /// <value>
    /// Default value: <see cref="AENodeKind.Root"/>
    /// </value>
    [Category("Classification")]
    [DefaultValue(AENodeKind.Root)]
    [Description("Determines whether the node is an event source, event area, or an event root.")]
    public override AENodeKind NodeKind
    {
        // This overrides the Area value inherited from AEAreaFrontEnd. Without the override, a
        // root would report itself as an area.
        get { return AENodeKind.Root; }
    }

    //// ==================================================================================================
    //// EQUALITY MEMBERS
    //// ==================================================================================================

    /// <summary>
    /// Determines whether two objects represent the same value.
    /// </summary>
    /// <param name="left">The first object to compare.</param>
    /// <param name="right">The second object to compare.</param>
    /// <returns>true if the objects are equal, false otherwise.</returns>
    public static bool operator ==([CanBeNull] AEServerRoot left, [CanBeNull] AEServerRoot right)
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
    public static bool operator !=([CanBeNull] AEServerRoot left, [CanBeNull] AEServerRoot right)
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
    protected bool Equals([NotNull] AEServerRoot other)
    {
        // Only called from Equals2, after the null and exact-type checks.
        Contract.Requires<ArgumentNullException>(other != null, "other");
        // A root adds no compared state, so equality is decided by AEServerArea and the layers
        // beneath it.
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
        return Equals((AEServerRoot) obj);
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
        // This returns the base hash unchanged, so equal roots hash alike as long as the base hash
        // does.
        unchecked
        {
            var result = base.GetHashCode2();
            return result;
        }
    }
    #endregion
}
}
