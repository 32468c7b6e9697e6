/*
 * Holds the subscriber's adaptable settings: everything the base adaptable parameters carry, plus
 * one resolver parameters object. That object is carried through every path the instance takes:
 * copying, binary serialization, XML reading and writing, equality, hashing and reset. Adding a
 * field here means updating each of those paths together, or copies and round trips will drop it.
 */
#nullable enable

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.PubSub.Engine.ComTypes;

// ReSharper disable CheckNamespace
namespace BriviNex.EasyOpc.UA.PubSub.Engine
// ReSharper restore CheckNamespace
{

#region EasyUASubscriberAdaptableParameters class

[Serializable]
[ClassInterface(ClassInterfaceType.None)]        // "No ClassInterface attribute" guidance
[ComDefaultInterface(typeof(_EasyUASubscriberAdaptableParameters))]        // Keeps CAP not complaining
[ComVisible(true)]
[CLSCompliant(true)]
[Instances(typeof(EasyUASubscriberAdaptableParameters))]
[Instances("BriviNex.EasyOpcFactory.UA.PubSub.Engine.EasyUASubscriberAdaptableParametersInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Description("Adaptable parameters for isolated or non-isolated OPC-UA subscriber objects.")]
[DisplayName("AlleRo Subscriber Adaptable Parameters")]
[Guid("96972DEB-7072-4C9F-B9B1-2F1D4A30BB1F")]
[Designable]
public sealed class EasyUASubscriberAdaptableParameters : UAPublisherSubscriberAdaptableParameters,
        _EasyUASubscriberAdaptableParameters
{
    #region Public constructors

    public EasyUASubscriberAdaptableParameters()
    {
    }

    /// <summary>
    /// The copy constructor lets the base copy its own state, then builds a new resolver parameters
    /// object from the source's, so the copy does not hold the source's resolver reference.
    /// </summary>
    public EasyUASubscriberAdaptableParameters([NotNull] EasyUASubscriberAdaptableParameters
            publisherSubscriberAdaptableParameters) :
            base(Always.PassThroughNonNull(publisherSubscriberAdaptableParameters,
                nameof(publisherSubscriberAdaptableParameters)))
    {
        _resolverParameters = new EasyUAPubSubResolverParameters(
                publisherSubscriberAdaptableParameters.ResolverParameters);
    }

    #region Serialization

    /// <summary>
    /// This is the binary deserialization path. It must read the same key that GetObjectData
    /// writes.
    /// </summary>
    private EasyUASubscriberAdaptableParameters([NotNull] SerializationInfo info, StreamingContext context) :
            base(Check.PassThroughNonNull(info, nameof(info)), context)
    {
        // nameof(ResolverParameters) yields "ResolverParameters", which matches the literal key
        // used in GetObjectData. Renaming the property would change this key but not the literal
        // one, so deserialization would stop finding the value.
        _resolverParameters = info.GetObjectNotNull<EasyUAPubSubResolverParameters>(nameof(ResolverParameters));
    }

    #endregion

    #endregion

    #region Public properties

    /// <summary>
    ///   Default EasyUASubscriberAdaptableParameters.
    /// </summary>
    /// <remarks>
    ///   <para>
    ///     This must be named "Default" because of the Instances attribute for testers.
    ///   </para>
    /// </remarks>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static EasyUASubscriberAdaptableParameters Default => new EasyUASubscriberAdaptableParameters();

    /// <summary>
    ///   Equality operator for <see cref="EasyUASubscriberAdaptableParameters"/>.
    /// </summary>
    public static bool operator ==([CanBeNull] EasyUASubscriberAdaptableParameters left,
            [CanBeNull] EasyUASubscriberAdaptableParameters right)
    {
        // The static object.Equals returns true for two nulls or the same reference and false if
        // only one side is null. Otherwise it calls the Equals override below, so the operators
        // never throw on null.
        return Equals(left, right);
    }

    /// <summary>
    ///   Negated equality operator for <see cref="EasyUASubscriberAdaptableParameters"/>.
    /// </summary>
    public static bool operator !=([CanBeNull] EasyUASubscriberAdaptableParameters left,
            [CanBeNull] EasyUASubscriberAdaptableParameters right)
    {
        return !Equals(left, right);
    }

    /// <summary>
    ///   OPC UA PubSub resolver parameters.
    /// </summary>
    [Description("Defines OPC UA PubSub resolver parameters.")]
    [DisplayName("Resolver Parameters")]
    [PropertyBehavior(true)]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "AssignNullToNotNullAttribute")]
    public EasyUAPubSubResolverParameters ResolverParameters
    {
        get => _resolverParameters;
        // Null is rejected here, so _resolverParameters stays non-null. Equals and GetHashCode
        // dereference it without checks.
        set => _resolverParameters = Always.PassThroughNonNull(value, nameof(value));
    }

    #endregion

    #region Public methods

    /// <summary>
    ///   Determines whether the specified object is equal to the current object.
    /// </summary>
    public override bool Equals(object? obj)
    {
        if (obj == null)
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        // The runtime types are compared exactly before the cast, so the cast below cannot fail.
        if (obj.GetType() != this.GetType())
            return false;
        return Equals((EasyUASubscriberAdaptableParameters) obj);
    }

    /// <summary>
    ///   Returns the hash code for this instance.
    /// </summary>
    public override int GetHashCode()
    {
        unchecked
        {
            // Multiplying by the odd number 397 spreads the base hash before mixing in the
            // resolver hash. For example, a base hash of 1 and a resolver hash of 2 give 397 ^ 2 =
            // 399. The unchecked block lets large products wrap instead of throwing.
            return (base.GetHashCode() * 397) ^ _resolverParameters.GetHashCode();
        }
    }

    /// <summary>
    /// The base state is reset first, then the resolver parameters are replaced with their default.
    /// </summary>
    public void Reset()
    {
        base.Reset();
        ResetResolverParameters();
    }

    public override object Clone()
    {
        return DeepClone();
    }

    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        // info is checked before the base writes anything into it.
        Always.RequiresNotNull(info, nameof(info));

        base.GetObjectData(info, context);

        // This key must stay equal to the one read in the serialization constructor.
        info.AddValue("ResolverParameters", _resolverParameters);
    }

    #endregion

    #region COM methods

    /// <summary>
    ///   Displayed string; for COM usage.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string _EasyUASubscriberAdaptableParameters.DisplayString => ToString()!;

    /// <summary>
    ///   Class name; for COM usage.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [IgnoreDataMember]
    string _EasyUASubscriberAdaptableParameters.StandardName { get => ((_Parameters)this).StandardName; set => ((_Parameters)this).StandardName = value; }

    #endregion

    #region Protected methods

    protected override void ReadXmlElement(XmlReader reader)
    {
        base.ReadXmlElement(reader);

        // If the element is absent, the default resolver parameters are used. Assigning through
        // the property keeps the non-null rule.
        ResolverParameters = reader.DeserializeWithDefault(nameof(ResolverParameters), XmlNs,
                EasyUAPubSubResolverParameters.Default);
    }

    protected override void WriteXmlElement(XmlWriter writer)
    {
        base.WriteXmlElement(writer);

        // The writer is given the default value as well, so it can compare the current value
        // against it.
        writer.SerializeWithDefault(nameof(ResolverParameters), XmlNs, ResolverParameters,
                EasyUAPubSubResolverParameters.Default);
    }

    #endregion

    #region Private methods

    /// <summary>
    /// This is the data contract namespace of this class, which the XML reader and writer use for
    /// the resolver element.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string XmlNs => ObjectUtilities.DataContractStaticNamespace<EasyUASubscriberAdaptableParameters>(this);

    [NotNull]
    private EasyUASubscriberAdaptableParameters DeepClone()
    {
        // The copy constructor does the actual copying, so Clone duplicates this object rather
        // than returning it.
        return new EasyUASubscriberAdaptableParameters(this);
    }

    /// <summary>
    /// Two instances are equal only when the base parts match and the resolver parameters match.
    /// </summary>
    private bool Equals([NotNull] EasyUASubscriberAdaptableParameters other)
    {
        return base.Equals(other) &&
                _resolverParameters.Equals(other._resolverParameters);
    }

    private void ObjectInvariant()
    {
    }

    private void ResetResolverParameters()
    {
        ResolverParameters = EasyUAPubSubResolverParameters.Default;
    }

    // ReSharper disable once UnusedMember.Local
    private bool ShouldSerializeResolverParameters()
    {
        // This follows the component model ShouldSerialize naming pattern. It reports true only
        // when the resolver parameters differ from their default.
        return ResolverParameters != EasyUAPubSubResolverParameters.Default;
    }

    #endregion

    #region Private fields

    /// <summary>
    /// Creating the field's value here means the parameterless constructor also gets a non-null
    /// resolver object.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private EasyUAPubSubResolverParameters _resolverParameters = new EasyUAPubSubResolverParameters();

    #endregion

    #region COM 'harness' methods

    /// <summary>
    /// The COM interface declares its own GetType, and this explicit implementation returns the
    /// runtime type.
    /// </summary>
    Type _EasyUASubscriberAdaptableParameters.GetType()
    {
        return this.GetType();
    }

    #endregion
}

#endregion

}
