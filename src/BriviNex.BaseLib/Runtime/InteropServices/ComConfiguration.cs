using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Schema;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.InteropServices.ComTypes;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Xml.Extensions;

namespace BriviNex.BaseLib.Runtime.InteropServices;

/// <summary>
/// Contains COM (Component Object Model) configuration.
/// </summary>
[Serializable]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(_ComConfiguration))]
[CLSCompliant(true)]
[ComVisible(true)]
[Description("Contains COM (Component Object Model) configuration.")]
[Designable]
[DisplayName("COM Configuration")]
[Guid("93EE804D-A9BF-4226-96B2-A36C0E48C863")]
[TypeConverter(typeof(ExpandableObjectConverter))]
public sealed class ComConfiguration :
    Parameters,
    _ComConfiguration
{
    /// <summary>
    /// Both fields start at defaults and the setters reject null, so they are never null after
    /// construction.
    /// </summary>
    [NotNull]
    private ComInstantiationParameters _instantiationParameters = new ComInstantiationParameters();

    [NotNull]
    private ComSecurityParameters _securityParameters = new ComSecurityParameters();

    /// <summary>
    /// Creates new instance of the <see cref="ComConfiguration"/> class with default parameters.
    /// </summary>
    [ThrowsNothing]
    public ComConfiguration()
    {
    }

    /// <summary>
    /// Creates new instance of the <see cref="ComConfiguration"/> class for a given
    /// pre-existing <see cref="ComConfiguration"/> object.
    /// </summary>
    /// <param name="comConfiguration">
    /// <see cref="ComConfiguration"/> object to initialize with.
    /// </param>
    [Throws(typeof(ArgumentNullException))]
    public ComConfiguration([NotNull] ComConfiguration comConfiguration)
        : base(Always.PassThroughNonNull(comConfiguration, nameof(comConfiguration)))
    {
        // Contract
        Always.RequiresNotNull(comConfiguration);

        // Creation
        InstantiationParameters = new ComInstantiationParameters(comConfiguration.InstantiationParameters);
        // The parameter objects are copied rather than shared, so changing the copy leaves the
        // source unaffected.
        SecurityParameters = new ComSecurityParameters(comConfiguration.SecurityParameters);
    }

    /// <summary>
    /// This constructor is used only by deserialization; the names it reads must match the ones
    /// GetObjectData writes.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(SerializationException))]
    private ComConfiguration(
        [NotNull] SerializationInfo info,
        StreamingContext context) : base(Check.PassThroughNonNull(info), context)

    {
        // A null stored value throws SerializationException rather than breaking the non-null
        // invariant.
        _instantiationParameters = info.GetObjectNotNull<ComInstantiationParameters>("InstantiationParameters");
        _securityParameters = info.GetObjectNotNull<ComSecurityParameters>("SecurityParameters");
    }

    /// <summary>
    /// Gets default <see cref="ComConfiguration"/> object.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    [ThrowsNothing]
    public static ComConfiguration Default => new();

    /// <summary>
    /// Determines whether the two specified configurations are considered equal.
    /// </summary>
    /// <param name="left">
    /// The first configuration to compare.
    /// </param>
    /// <param name="right">
    /// The second configuration to compare.
    /// </param>
    /// <returns>
    /// True if the two specified objects are considered equal; otherwise false.
    /// </returns>
    [ThrowsNothing]
    public static bool operator == (
        [CanBeNull] ComConfiguration? left,
        [CanBeNull] ComConfiguration? right)
    {
        // Short cut when the objects are the same reference.
        if (ReferenceEquals(left, right))
            return true;

        // Make sure I have a valid reference to something here
        if (left is null || right is null)
            return false;

        // Compare using the Equals override.
        return left.Equals(right);
    }

    /// <summary>
    /// Determines whether the two specified configurations are considered un-equal.
    /// </summary>
    /// <param name="left">
    /// The first configuration to compare.
    /// </param>
    /// <param name="right">
    /// The second configuration to compare.
    /// </param>
    /// <returns>
    /// True if the two specified objects are considered un-equal; otherwise false.
    /// </returns>
    [ThrowsNothing]
    public static bool operator != (
        [CanBeNull] ComConfiguration? left,
        [CanBeNull] ComConfiguration? right)
    {
        // Defined through ==, so the two operators always agree, including when either side is
        // null.
        return !(left == right);
    }

    /// <summary>
    /// Gets or sets <see cref="ComInstantiationParameters"/> object.
    /// </summary>
    [Description("Contains parameters that influence instantiation in COM.")]
    [DisplayName("Instantiation Parameters")]
    [InvalidValue((string?)null, typeof(ArgumentNullException))]
    [PropertyBehavior(true)]
    public ComInstantiationParameters InstantiationParameters
    {
        [ThrowsNothing]
        get => _instantiationParameters;
        [Throws(typeof(ArgumentNullException))]
        set
        {
            // Contract
            Always.RequiresNotNull(value);

            // Implementation
            _instantiationParameters = value;
        }
    }

    /// <summary>
    /// Gets or sets <see cref="ComSecurityParameters"/> object.
    /// </summary>
    [Description("Contains parameters that influence security in COM.")]
    [DisplayName("Security Parameters")]
    [InvalidValue((string?)null, typeof(ArgumentNullException))]
    [PropertyBehavior(true)]
    public ComSecurityParameters SecurityParameters
    {
        [ThrowsNothing]
        get => _securityParameters;
        [Throws(typeof(ArgumentNullException))]
        set
        {
            // Contract
            Always.RequiresNotNull(value);

            // Implementation
            _securityParameters = value;
        }
    }

    /// <summary>
    /// Determines whether the specified Object is equal to the current Object.
    /// </summary>
    /// <param name="obj">
    /// The Object to compare with the current Object.
    /// </param>
    /// <returns>
    /// True if the specified Object is equal to the current Object; otherwise, false.
    /// </returns>
    [ThrowsNothing]
    public override bool Equals(object? obj)
    {
        // Exact type equality keeps the comparison symmetric.
        if (obj == null || GetType() != obj.GetType())
        {
            return false;
        }

        return Equals((ComConfiguration) obj);
    }


    /// <summary>
    /// Serves as the hash function for this type.
    /// </summary>
    /// <returns>
    /// The hash code for the current Object.
    /// </returns>
    [ThrowsNothing]
    public override int GetHashCode()
    {
        // XOR means that swapping the two hashes gives the same result, which is acceptable here
        // because the two parts have different types.
        return InstantiationParameters.GetHashCode() ^
            SecurityParameters.GetHashCode();

    }

    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    /// <returns>
    /// A new object that is a copy of this instance.
    /// </returns>
    [ThrowsNothing]
    public override object Clone()
    {
        // The copy constructor copies the two parameter objects and, through the base copy
        // constructor, base state such as StandardName.
        return DeepClone();
    }

    /// <summary>
    /// Sets the <b>SerializationInfo</b> object with the data needed to serialize this object.
    /// </summary>
    /// <param name="info">
    /// The object that holds the serialized object data.
    /// </param>
    /// <param name="context">
    /// The contextual information about the source or destination.
    /// </param>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(SerializationException))]
    public override void GetObjectData(
        SerializationInfo info,
        StreamingContext context)
    {
        // Contract
        Always.RequiresNotNull(info);

        // The base entries are written first, and the names written here must match the
        // deserialization constructor.
        base.GetObjectData(info, context);

        info.AddValue("InstantiationParameters", InstantiationParameters);
        info.AddValue("SecurityParameters", SecurityParameters);
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string _ComConfiguration.DisplayString
    {
        [ThrowsNothing]
        get => ToString();
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string _ComConfiguration.StandardName
    {
        get => StandardName;
        // Null sent from COM is stored as an empty string.
        set => StandardName = value ?? "";
    }

    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    [Throws(typeof(XmlException))]
    protected override void ReadXmlElement(XmlReader reader)
    {
        // Base
        base.ReadXmlElement(reader);

        // Own
        InstantiationParameters = reader.DeserializeWithDefault(
            "InstantiationParameters",
            XmlNs,
            ComInstantiationParameters.Default);
        // An element missing from the XML resets the property to its default rather than keeping
        // the old value.
        SecurityParameters = reader.DeserializeWithDefault(
            "SecurityParameters",
            XmlNs,
            ComSecurityParameters.Default);
    }

    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    protected override void WriteXmlElement(XmlWriter writer)
    {
        // Base
        base.WriteXmlElement(writer);

        // Own
        writer.SerializeWithDefault(
            "InstantiationParameters",
            XmlNs,
            InstantiationParameters,
            ComInstantiationParameters.Default);
        // Values equal to their defaults may be omitted from the output; reading back restores
        // them from the same defaults.
        writer.SerializeWithDefault(
            "SecurityParameters",
            XmlNs,
            SecurityParameters,
            ComSecurityParameters.Default);
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string XmlNs
    {
        // The namespace is resolved from the data contract of this type, so reading and writing
        // use the same namespace.
        [ThrowsNothing]
        get => ObjectUtilities.DataContractStaticNamespace<ComConfiguration>(this);
    }

    Type _ComConfiguration.GetType()
    {
        return GetType();
    }

    [NotNull]
    [ThrowsNothing]
    private ComConfiguration DeepClone()
    {
        // Done
        return new ComConfiguration(this);
    }

    [ThrowsNothing]
    private bool Equals([NotNull] ComConfiguration other)
    {
        // The parameter objects are compared with ==, so equality depends on how those types
        // define that operator.
        return base.Equals(other) &&
            other.InstantiationParameters == InstantiationParameters &&
            other.SecurityParameters == SecurityParameters;
    }

    [ThrowsNothing]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    /// <summary>
    /// Reset and ShouldSerialize are found by name by property designers; renaming a property
    /// requires renaming these methods too.
    /// </summary>
    [ThrowsNothing]
    private void ResetInstantiationParameters()
    {
        InstantiationParameters = ComInstantiationParameters.Default;
    }

    [ThrowsNothing]
    private bool ShouldSerializeInstantiationParameters()
    {
        // Default returns a new instance each time, so this comparison is only correct if !=
        // compares by value.
        return InstantiationParameters != ComInstantiationParameters.Default;
    }

    [ThrowsNothing]
    private void ResetSecurityParameters()
    {
        SecurityParameters = ComSecurityParameters.Default;
    }

    [ThrowsNothing]
    private bool ShouldSerializeSecurityParameters()
    {
        return SecurityParameters != ComSecurityParameters.Default;
    }
}
