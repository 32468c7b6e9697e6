using System;
using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Testing
{
/// <summary>
/// An attribute that describes a property's behavior, in the context of a test program.
/// </summary>
[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
[ComVisible(false)]
public sealed class
    PropertyBehaviorAttribute : Attribute
{
    /// <summary>
    /// The meaning of true and false is left to the test program that reads it.
    /// </summary>
    public PropertyBehaviorAttribute(bool value = true,
        bool allowXRef = false,
        bool altersState = false,
        bool autoDefaultInstanceAllowed = false,
        bool changesObject = false,
        bool defaultDisplayValue = false,
        bool designValue = false,
        bool designable = false,
        bool enableXmlSerialization = false,
        bool hasDeclarativeDefault = false,
        bool hasDefaultCreationMethod = false,
        bool hasDescription = false,
        bool hasDocumentation = false,
        bool hasExtendedModify = false,
        bool hasGetter = false,
        bool hasPrimaryRole = false,
        bool hasReadWrite = false,
        bool hasSave = false,
        bool hasSet = false,
        bool idempotent = false,
        bool invalidators = false,
        bool isEngineOffSemantics = false,
        bool isIdempotent = false,
        bool isInEasyOpcPrimitives = false,
        bool isRequired = false,
        bool isRuntimeBuildable = false,
        bool isSerializable = false,
        bool isTestable = false,
        bool isTunable = false,
        bool isValueChangeSignificant = false,
        bool isValuePersistencyIgnored = false,
        bool mustNotBeNull = false,
        bool optionalGetAccessor = false,
        bool permitSetAccessor = false,
        bool preserveReferences = false,
        bool rerunOnModification = false,
        bool roundTripTest = false,
        bool setValueWhileDefault = false,
        bool shouldSerialize = false,
        bool soleValidValueIsDefault = false,
        bool supportedOperation = false,
        bool supportsAmbientValue = false,
        bool testCategory = false,
        bool testGet = false,
        bool useDefaultValueAsIs = false,
        bool usePropertyEditor = false,
        bool valueLimiting = false,
        bool visible = false,
        bool isBad = false,
        bool hasSecondValue = false,
        bool includeInTestedCultures = false,
        bool isJittable = false)
    {
        Value = value;
    }

    /// <summary>
    /// Boolean value.
    /// </summary>
    public bool Value { get; }

    /// <summary>
    /// Whether the property value is persisted.
    /// </summary>
    public bool IsPersistable { get; set; }

    /// <summary>
    /// Whether the property value survives a round trip (e.g. through serialization).
    /// </summary>
    public bool IsRoundTrip { get; set; }

    /// <summary>
    /// Whether the property is nullable, but not visibly so.
    /// </summary>
    public bool HiddenNullable { get; set; }

    /// <summary>
    /// Whether the property can be bound to.
    /// </summary>
    public bool IsBindable { get; set; }
}
}
