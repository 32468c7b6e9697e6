/*
 * Server-level engine parameters that add no state of their own. Every constructor, comparison,
 * hash, reset, clone and serialization path forwards to the client-server base class, often after
 * a null check. Equals(object) narrows to the exact runtime type before the typed comparison, the
 * operators route through it, and Clone goes through the copy constructor.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Engine;

[DesignableAttribute]
[DisplayName("OPC-UA Server Engine Parameters")]
[Description(@"Contains parameters that influence the behavior of the server component on the application level.")]
[ExceptionContractAnnotation(true)]
[Guid("44EFD7F9-ADC4-437F-AF25-8E45B671C730")]
[ComVisible(false)]
[ClassInterface(ClassInterfaceType.None)]
[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
[System.Serializable]
public class UAServerEngineParameters : UAClientServerEngineParameters
{
    #region Construction
    [ThrowsNothing]
    public UAServerEngineParameters()
    {
    }

    /// <summary>
    /// Copy constructor.
    /// </summary>
    /// <param name="serverEngineParameters">Parameters of the engine instance to create a copy of.
    /// If <c>null</c>, <c>ArgumentNullException</c> is thrown.</param>
    [Throws(typeof(ArgumentNullException))]
    public UAServerEngineParameters([NotNull] UAServerEngineParameters serverEngineParameters)
        : base(Always.PassThroughNonNull(serverEngineParameters, nameof(serverEngineParameters)))
    {
    }
    #endregion

    #region Construction from serialization
    /// <summary>
    /// Serialization constructor.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof (SerializationException))]
    protected UAServerEngineParameters([NotNull] SerializationInfo info, StreamingContext context)
        : base(
            Always.PassThroughNonNull(info, nameof(info)), context)
    {
    }
    #endregion

    #region Equality operators
    /// <summary>
    /// Equality operator.
    /// </summary>
    [ThrowsNothing]
    public static bool operator ==([CanBeNull] UAServerEngineParameters left, [CanBeNull] UAServerEngineParameters right)
    {
        // Static object.Equals returns true when both are null and false when only one is;
        // otherwise it calls the virtual Equals override below.
        return Equals(left, right);
    }

    /// <summary>
    /// Inequality operator.
    /// </summary>
    [ThrowsNothing]
    public static bool operator !=([CanBeNull] UAServerEngineParameters left, [CanBeNull] UAServerEngineParameters right)
    {
        return !Equals(left, right);
    }
    #endregion

    #region Own Properties: pre-defined instances
    /// <summary>
    /// Default properties.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static UAServerEngineParameters Default
    {
        // Each get builds a new instance, so a caller may change the result without affecting
        // later reads. OpcCompliance is built by the same parameterless constructor.
        [ThrowsNothing]
        get { return new UAServerEngineParameters(); }
    }

    /// <summary>
    /// OPC Foundation compliant properties.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static UAServerEngineParameters OpcCompliance
    {
        [ThrowsNothing]
        get { return new UAServerEngineParameters(); }
    }
    #endregion

    #region Other methods: overrides
    [ThrowsNothing]
    public override
    bool Equals(object obj)
    {
        if (obj == null)
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        // This check makes an instance of a derived type unequal to a plain
        // UAServerEngineParameters, even when the base values match.
        if (obj.GetType() != GetType())
            return false;
        // The cast selects the protected typed overload, which compares only what the base class
        // holds.
        return Equals((UAServerEngineParameters) obj);
    }

    [ThrowsNothing]
    public override
        int GetHashCode()
    {
        // This matches Equals, which adds no fields beyond the base, so equal objects keep equal
        // hash codes.
        return base.GetHashCode();
    }

    [ThrowsNothing]
    public override
        void Reset()
    {
        base.Reset();
    }

    [ThrowsNothing]
    public override
        object Clone()
    {
        // Returns a new object made by the copy constructor, never this instance.
        return DeepClone();
    }

    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(SerializationException))]
    public override
        void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        // Checked here before the base call, so a null info fails with ArgumentNullException. This
        // class adds no entries of its own.
        Always.RequiresNotNull(info, nameof(info));

        base.GetObjectData(info, context);
    }
    #endregion

    #region Other Methods
    [Throws(typeof(ArgumentNullException))]
    protected bool Equals([NotNull] UAServerEngineParameters other)
    {
        // Null is rejected with ArgumentNullException rather than treated as unequal.
        // Equals(object) never reaches this with null, because it returns false first.
        Always.RequiresNotNull(other, nameof(other));

        return base.Equals(other);
    }

    /// <summary>
    /// When overridden in a derived class, deserializes one XML element
    /// that represents the internal part of this object.
    /// </summary>
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    [Throws(typeof(XmlException))]
    protected override
        void ReadXmlElement(XmlReader reader)
    {
        // Rejects a null reader with ArgumentNullException before the base reads the element; this
        // class reads no XML of its own.
        Always.RequiresNotNull(reader, nameof(reader));

        base.ReadXmlElement(reader);
    }

    /// <summary>
    /// When overridden in a derived class, serializes the internal part of this object,
    /// in the form of single XML element.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    protected override
        void WriteXmlElement(XmlWriter writer)
    {
        // Writing works the same way: a null check, then only the base content, with no XML of
        // this class's own.
        Always.RequiresNotNull(writer, nameof(writer));

        base.WriteXmlElement(writer);
    }
    #endregion

    #region Private Methods

    [NotNull]
    [ThrowsNothing]
    private UAServerEngineParameters DeepClone()
    {
        // Copies through the copy constructor, which hands this instance to the base copy
        // constructor.
        return new UAServerEngineParameters(this);
    }
    #endregion
}
