/*
 * Pairs a point object with a parameters object and gives the pair value semantics on top of the
 * Info base. Every constructor and setter keeps both fields non-null, and equality and hashing
 * combine the base with both fields. Cloning goes through the copy constructor. The pair is
 * persisted through GetObjectData and the serialization constructor under the keys "Point" and
 * "Parameters", and through the XML hooks under the elements "Point" and "SubscribeParameters".
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;

namespace BriviNex.BaseLib.Connectivity.Point
{
/// <summary>
/// Describes a point source, i.e. a point with its parameters for a particular operation.
/// </summary>
[Serializable]
[CLSCompliant(true)]
[System.Runtime.InteropServices.ComVisible(false)]
[Description("Describes a point source, i.e. a point with its parameters for a particular operation.")]
[DisplayName("Point Source Descriptor")]
[InheritTesters(false)]
[Instances("BriviNex.BaseLibFactory.Connectivity.Point.PointSourceDescriptorInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public sealed class PointSourceDescriptor : Info
{
    #region Private Fields

    /// <summary>
    /// Backs SubscribeParameters; it is stored under the key "Parameters" in GetObjectData but
    /// under the element "SubscribeParameters" in XML.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private object _subscribeParameters;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private object _point;
    #endregion

    #region Construction
    /// <summary>
    /// The default constructor.
    /// </summary>
    public PointSourceDescriptor()
        : this(ObjectUtilities.Dummy, ObjectUtilities.Dummy)
    {
    }

    /// <summary>
    /// A constructor initializing all the fields.
    /// </summary>
    public PointSourceDescriptor([NotNull] object point, [NotNull] object subscribeParameters)
    {
        // Both checks run before either field is assigned, so a null argument leaves no half-built
        // instance; the default constructor meets this by passing ObjectUtilities.Dummy for both.
        Always.RequiresNotNull(point, nameof(point));
        Always.RequiresNotNull(subscribeParameters, nameof(subscribeParameters));

        _point = point;
        _subscribeParameters = subscribeParameters;
    }

    /// <summary>
    /// A copy constructor.
    /// </summary>
    public PointSourceDescriptor([NotNull] PointSourceDescriptor pointSourceDescriptor)
        : this(ObjectUtilities.Clone(Always.PassThroughNonNull(pointSourceDescriptor, nameof(pointSourceDescriptor)).Point),
            ObjectUtilities.Clone(pointSourceDescriptor.SubscribeParameters))
    {
    }

    /// <summary>
    /// A <b>DataContract</b>-compatible constructor.
    /// </summary>
    [UsedImplicitly]
    private PointSourceDescriptor([NotNull] SerializationInfo info, StreamingContext context) : base(Check.PassThroughNonNull(info, nameof(info)), context)
    {
#pragma warning disable 618
        // Reads the same keys GetObjectData writes; renaming a key on one side only would stop
        // stored data from round-tripping.
        _point = info.GetObjectNotNull("Point");
        _subscribeParameters = info.GetObjectNotNull("Parameters");
#pragma warning restore 618
    }
    #endregion

    #region Public Operators

    /// <summary>
    /// Equality comparison operator.
    /// </summary>
    public static bool operator ==([CanBeNull] PointSourceDescriptor left, [CanBeNull] PointSourceDescriptor right)
    {
        // Reference equality
        if (ReferenceEquals(left, right))
            return true;

        // Reached only when the references differ, so a null on one side means unequal; without
        // it, left.Equals would throw on a null left.
        if (ReferenceEquals(left, null))
            return false;

        if (ReferenceEquals(right, null))
            return false;

        // Resolves to the private Equals(PointSourceDescriptor) overload, which compares the base
        // and both fields.
        return left.Equals(right);
    }

    /// <summary>
    /// Inequality comparison operator.
    /// </summary>
    public static bool operator !=([CanBeNull] PointSourceDescriptor left, [CanBeNull] PointSourceDescriptor right)
    {
        // Defined through ==, so the two operators always agree.
        return !(left == right);
    }
    #endregion

    #region Public Properties

    /// <summary>
    /// The point.
    /// </summary>
    [DataMember]
    [Description("The point object.")]
    [DisplayName("Point")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    [PropertyBehavior(true)]
    public object Point
    {
        get
        {
            return _point;
        }
        set
        {
            // Same non-null rule as the constructor, which keeps _point safe for GetHashCode and
            // Equals, since they call its members unchecked.
            Always.RequiresNotNull(value, nameof(value));
            _point = value;
        }
    }

    /// <summary>
    /// The parameters for an operation on the point.
    /// </summary>
    [DataMember]
    [Description("The parameters for the operation.")]
    [DisplayName("Subscribe Parameters")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    [PropertyBehavior(true)]
    public object SubscribeParameters
    {
        get
        {
            return _subscribeParameters;
        }
        set
        {
            // Same rule as Point; XML loading also assigns through here.
            Always.RequiresNotNull(value, nameof(value));
            _subscribeParameters = value;
        }
    }
    #endregion

    #region Public Methods

    /// <summary>
    /// Performs <strong>Clone</strong>, but using the declared return type.
    /// </summary>
    [NotNull]
    public PointSourceDescriptor DeepClone()
    {
        // The copy constructor passes each field through ObjectUtilities.Clone before assigning
        // it.
        return new PointSourceDescriptor(this);
    }

    /// <inheritdoc/>
    public override bool Equals(object obj)
    {
        if (ReferenceEquals(null, obj))
            return false;
        // obj is typed as object here, so this is a reference comparison, not the overloaded
        // operator.
        if (this == obj)
            return true;
        // Requires the exact runtime type, so any other type, including other Info types, is
        // unequal before the field comparison runs.
        if (obj.GetType() != this.GetType())
            return false;
        return Equals((PointSourceDescriptor)obj);
    }

    /// <inheritdoc/>
    public override int GetHashCode()
    {
        unchecked
        {
            var result = base.GetHashCode();
            // Mixes in the same fields Equals compares; with base hash 0, parameters hash 1 and
            // point hash 2, the result is (0*397)^1 = 1, then (1*397)^2 = 399.
            result = (result * 397) ^ _subscribeParameters.GetHashCode();
            result = (result * 397) ^ _point.GetHashCode();
            return result;
        }
    }

    /// <inheritdoc/>
    public override object Clone()
    {
        return this.DeepClone();
    }

    /// <inheritdoc/>
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        Always.RequiresNotNull(info, nameof(info));

        // Base data goes in first, then the two fields under the keys the serialization
        // constructor reads back.
        base.GetObjectData(info, context);
        info.AddValue("Point", this.Point);
        info.AddValue("Parameters", this.SubscribeParameters);
    }
    #endregion

    #region Private Methods
    /// <summary>
    /// Called to read XML element(s).
    /// </summary>
    protected override void ReadXmlElement(XmlReader reader)
    {
        // Base elements come first, then Point and SubscribeParameters, the same order
        // WriteXmlElement emits them.
        base.ReadXmlElement(reader);
        this.Point = reader.PolymorphicDeserializeNotNull<object>("Point", XmlNs);
        this.SubscribeParameters = reader.PolymorphicDeserializeNotNull<object>("SubscribeParameters", XmlNs);
    }

    /// <summary>
    /// Called to write XML element(s).
    /// </summary>
    protected override void WriteXmlElement(XmlWriter writer)
    {
        // Writes in the order ReadXmlElement reads: base elements, Point, then
        // SubscribeParameters, both in the namespace from XmlNs.
        base.WriteXmlElement(writer);
        writer.PolymorphicSerializeNotNull("Point", XmlNs, this.Point);
        writer.PolymorphicSerializeNotNull("SubscribeParameters", XmlNs, this.SubscribeParameters);
    }

    /// <summary>
    /// Computed from this instance on each access, so reading and writing use the same namespace.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string XmlNs => ObjectUtilities.DataContractStaticNamespace(this);

    /// <summary>
    /// Compares to the given object for equality.
    /// </summary>
    private bool Equals([NotNull] PointSourceDescriptor other)
    {
        // Equal only when the base comparison and both fields' own Equals agree; fields are
        // compared by their Equals, not by reference identity.
        return base.Equals(other) && _subscribeParameters.Equals(other._subscribeParameters) && _point.Equals(other._point);
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }
    #endregion
}
}
