using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Xml.Extensions;

namespace BriviNex.BaseLib.OperationModel.Generic.Internal;

/// <summary>
/// Holds result of an operation in form of a value of precisely the given type (derived types are not allowed).
/// </summary>
/// <remarks>
/// <para>
/// This class has the same implementation as the base class
/// <see cref="BriviNex.BaseLib.OperationModel.Generic.ValueResult{T}" />. However, the handling of
/// XML serialization / deserialization is stricter. The specified type <typeparamref name="T" /> is
/// used to generate XML serialization schema and for runtime serialization / deserialization of value
/// of this type. The value can be null or an the value whose type is exactly the same as
/// <typeparamref name="T" />.
/// </para>
/// <para>
/// The base class <see cref="BriviNex.BaseLib.OperationModel.Generic.ValueResult{T}" /> uses the
/// default name of the inner element (see
/// <see cref="ValueResult.DefaultExServerResultElementName" />). On the other hand the
/// <see cref="ClosedValueResult{T}" /> uses the element name according to type
/// <typeparamref name="T" />.
/// </para>
/// </remarks>
[Serializable]
[ComVisible(false)]
[Description("Holds result of an operation in form of a value of precisely the given type (derived types are not allowed).")]
[DisplayName("Closed Value Result")]
public class ClosedValueResult<T> : ValueResult<T>
{
    #region Construction
    /// <overloads>
    /// Initializes a new instance of the <see cref="ClosedValueResult{T}" /> class.
    /// </overloads>
    /// <summary>
    /// Initializes a new instance of the <see cref="ClosedValueResult{T}" /> class, specifying nothing
    /// else except the type of the value.
    /// </summary>
    public ClosedValueResult()
        : this(null, default(T)) { }


    /// <summary>
    /// Initializes a new instance of the <see cref="ClosedValueResult{T}" /> class, copying data
    /// from an existing <see cref="ClosedValueResult{T}" />.
    /// </summary>
    /// <param name="closedValueResult">
    /// The closed value result to copy data from.
    /// </param>
    public ClosedValueResult([NotNull] ClosedValueResult<T> closedValueResult) : base(closedValueResult.PassThroughNonNull(nameof(closedValueResult))) { }

    /// <summary>
    /// Initializes a new instance of the <see cref="ClosedValueResult{T}" /> class, specifying the
    /// state and the exception.
    /// </summary>
    /// <param name="state">
    /// The state to be passed to the execution, and which is returned in the result.
    /// </param>
    /// <param name="exception">
    /// The exception to assign to the <see cref="ResultBase.GenericException" /> property.
    /// </param>
    public ClosedValueResult([CanBeNull] Object state, [NotNull] Exception exception)
        : base(state, exception.PassThroughNonNull(nameof(exception)), default(T))
    {
        // CheckValue is called from the base constructor.
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ClosedValueResult{T}" /> class, specifying
    /// the state and the value.
    /// </summary>
    /// <param name="state">
    /// The state to be passed to the execution, and which is returned in the result.
    /// </param>
    /// <param name="value">
    /// The value to place to the <see cref="ValueResult{T}.Value" /> property.
    /// </param>
    public ClosedValueResult([CanBeNull] Object state, [CanBeNull] T value)
        : base(state, value)
    {
        // CheckValue is called from the base constructor.
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ClosedValueResult{T}" /> class, with serialized data.
    /// </summary>
    /// <param name="info">
    /// The <see cref="SerializationInfo" /> object that holds the serialized object data.
    /// </param>
    /// <param name="context">
    /// The <see cref="StreamingContext" /> structure that contains the source and destination of the
    /// serialized stream associated with the <see cref="SerializationInfo" />.
    /// </param>
    protected ClosedValueResult([NotNull] SerializationInfo info, StreamingContext context) :
        base(info.PassThroughNonNull(nameof(info)), context) { }
    #endregion

    #region Clonability
    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    /// <returns>
    /// A new object that is a copy of this instance.
    /// </returns>
    public override object Clone()
    {
        // The copy constructor re-runs ValidateValue, so a copy also keeps the exact-type rule.
        return DeepClone();
    }
    #endregion

    #region Overridable implementation
    /// <summary>
    /// Checks whether the given value is compatible with the current class.
    /// </summary>
    /// <param name="value">
    /// Value to check.
    /// </param>
    protected override void ValidateValue(object value)
    {
        // The base check allows subclasses of T; the check below narrows this to the exact type.
        base.ValidateValue(value);
        // This is an exact runtime type match: a value of a type derived from T fails here even
        // though the base class accepts it. For T = object, any non-null value other than a plain
        // object fails.
        if ((value != null) && (value.GetType() != typeof(T)))
            throw new ArgumentException("The value is of incorrect type for this ClosedValueResult<> object. The data is not null and is not of the specified type.", nameof(value))
                .SetErrorId("BriviNex.{5D1E3897}");
    }

    /// <summary>
    /// Deserializes the value from XML serialization.
    /// </summary>
    /// <param name="reader">
    /// The XML reader to use for the deserialization.
    /// </param>
    /// <param name="elementName">
    /// Element name for this data to deserialize from.
    /// </param>
    /// <param name="defaultNamespace">
    /// Default namespace to deserialize from.
    /// </param>
    /// <returns>
    /// The deserialized value as <see cref="object" />.
    /// </returns>
    protected override object? DeserializeValue(XmlReader reader, string elementName, string defaultNamespace)
    {
        reader.RequiresNotNull(nameof(reader));
        elementName.RequiresNotNull(nameof(elementName));
        defaultNamespace.RequiresNotNull(nameof(defaultNamespace));
        // Reading uses T itself, so the element name and schema come from T and not from the
        // default element name of the base class.
        return reader.DeserializeIfPresent<T>(elementName, defaultNamespace);
    }

    /// <summary>
    /// Serializes the value to XML serialization.
    /// </summary>
    /// <param name="writer">
    /// The XML writer to use for the serialization.
    /// </param>
    /// <param name="elementName">
    /// Element name to serialize this data to.
    /// </param>
    /// <param name="defaultNamespace">
    /// Default namespace to serialize to.
    /// </param>
    /// <param name="value">
    /// Value which is to be serialized.
    /// </param>
    protected override void SerializeValue(XmlWriter writer, string elementName, string defaultNamespace, object value)
    {
        writer.RequiresNotNull(nameof(writer));
        elementName.RequiresNotNull(nameof(elementName));
        defaultNamespace.RequiresNotNull(nameof(defaultNamespace));
        // The cast is expected to succeed because ValidateValue already enforced the exact type; a
        // null value writes no element.
        writer.SerializeIfNotNull(elementName, defaultNamespace, (T)value);
    }
    #endregion

    #region Private methods
    /// <summary>
    /// A copy made through the copy constructor is checked again by the exact-type validation.
    /// </summary>
    [NotNull]
    private ClosedValueResult<T> DeepClone() => new(this);
    #endregion
}
