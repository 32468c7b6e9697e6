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
/// Front-end (public part) of an OPC Alarms&amp;Events area node.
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
public class AEAreaFrontEnd : BranchFrontEnd, IAEArea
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
    public static bool operator ==([CanBeNull] AEAreaFrontEnd left, [CanBeNull] AEAreaFrontEnd right)
    {
        // Equals here is object.Equals(object, object), which returns true for two nulls and false
        // when only one side is null before it reaches the instance override.
        return Equals(left, right);
    }

    /// <summary>
    /// Determines whether two objects represent the same value.
    /// </summary>
    /// <param name="left">The first object to compare.</param>
    /// <param name="right">The second object to compare.</param>
    /// <returns>true if the objects are not equal, false otherwise.</returns>
    public static bool operator !=([CanBeNull] AEAreaFrontEnd left, [CanBeNull] AEAreaFrontEnd right)
    {
        // Defined as the exact negation of operator == so that the two operators can never
        // disagree.
        return !Equals(left, right);
    }

    #region IAEArea Members

    /// <summary>
    /// Determines whether the node is an event source, event area, or an event root.
    /// </summary>
    /// <value>
    /// Default value: <see cref="AENodeKind.Area"/>
    /// </value>
    [Category("Classification")]
    [Description("Determines whether the node is an event source, event area, or an event root.")]
    [DefaultValue(AENodeKind.Area)]
    public virtual AENodeKind NodeKind
    {
        // Always Area for this class; a subclass that represents another kind must override the
        // property, as the root node does.
        get { return AENodeKind.Area; }
    }

    /// <summary>
    /// Determines whether this instance is equal to another instance of the same type.
    /// </summary>
    /// <param name="other">The object to compare.</param>
    [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected bool Equals([NotNull] AEAreaFrontEnd other)
    {
        // Callers reach this only through Equals2, which has already ruled out null and a
        // different runtime type.
        Contract.Requires<ArgumentNullException>(other != null, "other");
        // This class adds no state of its own, so equality rests entirely on the branch base.
        return base.Equals(other);
    }

    #endregion

    /// <summary>
    /// Determines whether the specified <see cref="System.Object"/> is equal to this instance.
    /// </summary>
    /// <param name="obj">The <see cref="System.Object"/> to compare with this instance.</param>
    /// <returns>
    /// true if the specified <see cref="System.Object"/> is equal to this instance; otherwise, false.
    /// </returns>
    protected override bool Equals2(object obj)
    {
        // Returns in order of cost: a null argument, then the same reference, then a different
        // runtime type.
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
        return Equals((AEAreaFrontEnd) obj);
    }
}
}
