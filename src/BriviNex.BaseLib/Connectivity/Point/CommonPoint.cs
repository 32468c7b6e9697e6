using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Runtime.Serialization;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Text;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Xml.Extensions;

namespace BriviNex.BaseLib.Connectivity.Point
{

/// <summary>
/// Represents a point.
/// </summary>
[Serializable]
[CLSCompliant(true)]
[ComVisible(false)]
[Designable]
[DisplayName("Common Point")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib")]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib")]
[TypeConverter(typeof(ExpandableObjectConverter))]
public abstract class CommonPoint : Info, IStringListSerializable
{

#region Constructor(s)
    /// <summary>
    /// Default constructor.
    /// </summary>
    protected CommonPoint() : base()
    {
        // Matches the DefaultValue attribute, so a fresh point serializes nothing for this flag.
        AllowReadModifyAndWrite = DefaultAllowReadModifyAndWrite;
    }

    /// <summary>
    /// Copy constructor.
    /// </summary>
    protected CommonPoint([NotNull] CommonPoint commonPoint)
        : base(Always.PassThroughNonNull(commonPoint, "commonPoint"))
    {
        AllowReadModifyAndWrite = commonPoint.AllowReadModifyAndWrite;
        // The indexes are copied into this point's own collection, so the two points do not share
        // one list.
        _extractArrayElementIndexes.AddRange(commonPoint.ExtractArrayElementIndexes);
    }

    /// <summary>
    /// Deserialization constructor.
    /// </summary>
    protected CommonPoint([NotNull] SerializationInfo info, StreamingContext context)
        : base(Always.PassThroughNonNull(info, "info"), context)
    {
        AllowReadModifyAndWrite = info.GetBoolean("AllowReadModifyAndWrite");
        // The deserialized collection replaces the field initializer's empty one.
        _extractArrayElementIndexes = info.GetObjectNotNull<Int32Collection>("ExtractArrayElementIndexes");
    }
#endregion

#region Public static methods
    /// <summary>
    /// Reference equality is checked first so two nulls compare equal without calling Equals.
    /// </summary>
    public static bool operator ==([CanBeNull] CommonPoint first, [CanBeNull] CommonPoint second)
    {
        if (ReferenceEquals(first, second))
            return true;
        if (ReferenceEquals(first, null) || ReferenceEquals(second, null))
            return false;
        return first.Equals(second);
    }

    public static bool operator !=([CanBeNull] CommonPoint first, [CanBeNull] CommonPoint second)
    {
        return !(first == second);
    }
    #endregion

#region Public properties
    public const bool DefaultAllowReadModifyAndWrite = true;

    /// <summary>
    /// Gets or sets a value indicating whether values extracted at the consumer side are writable
    /// using the read/modify/write algorithm.
    /// </summary>
    [Category("[Advanced]")]
    [DefaultValue(DefaultAllowReadModifyAndWrite)]
    [Description("Specifies whether values extracted at the consumer side are writable using the " +
        "read/modify/write algorithm. When disabled, the extracted point will be always read-only.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    [DisplayName("Allow Read/Modify/Write")]
    [PropertyBehavior(true)]
    [ValidValues(typeof(bool))]
    public bool AllowReadModifyAndWrite { get; set; }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private Int32Collection _extractArrayElementIndexes = new();

    /// <summary>
    /// Gets the collection of indexes into the array, to tell that a single element will be
    /// extracted by the consumer at given source positions.
    /// </summary>
    [Category("[Advanced]")]
    [Description("When not empty, specifies that the point refers to a value at given position in the array. " +
        "The extraction is performed on the consumer side.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [DisplayName("Extract Array Element Indexes")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    [PropertyBehavior(true)]
    [RefreshProperties(RefreshProperties.All)]
    [ValidValues(typeof(Int32Collection))]
    public Int32Collection ExtractArrayElementIndexes
    {
        get => _extractArrayElementIndexes;
        set
        {
            Always.RequiresNotNull(value, "value");

            _extractArrayElementIndexes = value;
        }
    }

    /// <summary>
    /// Gets a value indicating whether the point uses consumer-side element extraction.
    /// </summary>
    [Category("[Advanced]")]
    [DefaultValue(false)]
    [Description("Indicates whether the point uses consumer-side element extraction.")]
    [DisplayName("Uses Element Extraction")]
    [ValidValues(typeof(bool))]
    public bool UsesElementExtraction
    {
        // Any index at all turns extraction on; an empty collection means the whole value is used.
        get { return ExtractArrayElementIndexes.Count != 0; }
    }
    #endregion

#region Public methods
    /// <summary>
    /// Determines whether the specified values (objects) are equal.
    /// </summary>
    public override bool Equals(object obj)
    {
        if ((obj == null) || (GetType() != obj.GetType()))
            return false;

        var other = (CommonPoint) obj;
        return Equals(other);
    }

    /// <summary>
    /// Determines whether the specified points are equal.
    /// </summary>
    public bool Equals([CanBeNull] CommonPoint other)
    {
        if (other is null)
            return false;

        // Indexes are compared in order, so [1, 2] and [2, 1] are different points.
        return base.Equals(other) &&
            (other.AllowReadModifyAndWrite == AllowReadModifyAndWrite) &&
            other.ExtractArrayElementIndexes.SequenceEqual(ExtractArrayElementIndexes);
    }

    /// <summary>
    /// Serves as a hash function.
    /// </summary>
    public override int GetHashCode()
    {
        // Only the base hash is used; points equal under Equals still hash alike, because equal
        // points have equal base parts.
        return base.GetHashCode();
    }

    /// <summary>
    /// Extracts the required value from a given input.
    /// </summary>
    [CanBeNull]
    public Exception GetValue([CanBeNull] object input, [CanBeNull] out object value)
    {
        // The out value is cleared first so it is null on every error return.
        value = null;

        // With no indexes the input passes through unchanged, so a null input is only an error
        // when extraction is used.
        if (ExtractArrayElementIndexes.Count == 0)
        {
            value = input;
            return null;
        }

        // Extraction
        if (input is null)
        {
            // Specialized exception - may be quite frequent
            return new ArgumentNullException("Attempt to get an array element from a null input.", innerException: null)
                .SetErrorId("BriviNex.{941CD07E}");
        }

        System.Array inputArray;
        try
        {
            inputArray = (Array)input;
        }
        catch (InvalidCastException ex)
        {
            // Specialized exception - may be quite frequent
            return ex;
        }

        try
        {
            // All indexes together address one element of a multi-dimensional array; for indexes
            // [2, 1] on a 3x4 array this reads row 2, column 1. A count that differs from the
            // array rank gives ArgumentException, an out-of-range value gives
            // IndexOutOfRangeException.
            value = inputArray.GetValue(ExtractArrayElementIndexes.ToArray());
        }
        catch (ArgumentException ex)
        {
            // Specialized exception - may be quite frequent
            return ex;
        }
        catch (IndexOutOfRangeException ex)
        {
            // Specialized exception - may be quite frequent
            return ex;
        }

        return null;
    }

    /// <summary>
    /// Sets the required value in a given input.
    /// </summary>
    [CanBeNull]
    public Exception SetValue([CanBeNull] ref object input, [CanBeNull] object value)
    {
        if (ExtractArrayElementIndexes.Count == 0)
        {
            // Without extraction the whole value replaces the input reference.
            input = value;
            return null;
        }

        // Extraction
        if (input is null)
        {
            // Specialized exception - may be quite frequent
            return new ArgumentNullException("Attempt to set an array element into a null input.", innerException: null)
                .SetErrorId("BriviNex.{A95464DC}");
        }

        System.Array inputArray;
        try
        {
            inputArray = (Array)input;
        }
        catch (InvalidCastException ex)
        {
            // Specialized exception - may be quite frequent
            return ex;
        }

        // The value is converted to the array's element type first, so a compatible value such as
        // an int can be stored into a double array.
        Type elementType = input.GetType().GetElementType();
        // A failed conversion is returned as the error; the array is left untouched.
        Exception exception = ObjectUtilities.TryChangeType(value, elementType, out object convertedValue);
        if (exception is not null)
            return exception;

        try
        {
            // The array is changed in place; input still refers to the same array, which the
            // caller sees through the ref parameter.
            inputArray.SetValue(convertedValue, ExtractArrayElementIndexes.ToArray());
        }
        catch (ArgumentException ex)
        {
            // Specialized exception - may be quite frequent
            return ex;
        }
        catch (InvalidCastException ex)
        {
            // Specialized exception - may be quite frequent
            return ex;
        }
        catch (IndexOutOfRangeException ex)
        {
            // Specialized exception - may be quite frequent
            return ex;
        }

        return null;
    }

    /// <summary>
    /// Populates a <see cref="SerializationInfo"/> instance with the data needed to serialize the
    /// target object.
    /// </summary>
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        Always.RequiresNotNull(info, "info");

        base.GetObjectData(info, context);
        info.AddValue("AllowReadModifyAndWrite", AllowReadModifyAndWrite);
        info.AddValue("ExtractArrayElementIndexes", ExtractArrayElementIndexes);
    }

    public virtual void ReadStringList(IList<string> stringList)
    {
        Always.RequiresAllNotNull(stringList, "stringList");
    }

    public virtual void WriteStringList(IList<string> stringList, bool isLast)
    {
        Always.RequiresAllNotNull(stringList, "stringList");

        // A point that is read-only or extracts an array element cannot be written as a string
        // list and throws instead.
        if (!AllowReadModifyAndWrite ||(ExtractArrayElementIndexes.Count != 0))
            throw new NotSupportedSerializationException()
                .SetErrorId("BriviNex.{902064C2}");
    }
    #endregion

#region Protected methods
    protected override void ReadXmlElement(XmlReader reader)
    {
        Always.RequiresNotNull(reader, "reader");

        base.ReadXmlElement(reader);

        AllowReadModifyAndWrite =
            reader.ReadElementContentAsBooleanWithDefault("AllowReadModifyAndWrite", XmlNs, DefaultAllowReadModifyAndWrite);
        // SetRange replaces the current contents, so indexes from a reused instance are not
        // carried over; a missing element yields an empty list.
        _extractArrayElementIndexes.SetRange(reader.DeserializeListOrEmpty("ExtractArrayElementIndexes", XmlNs,
            xmlReader => xmlReader.ReadElementContentAsInt("Element", XmlNs)));
    }

    protected override void WriteXmlElement(XmlWriter writer)
    {
        Always.RequiresNotNull(writer, "writer");

        base.WriteXmlElement(writer);

        writer.WriteElementStringAsBooleanWithDefault("AllowReadModifyAndWrite", XmlNs,
            AllowReadModifyAndWrite, DefaultAllowReadModifyAndWrite);
        // An empty index list writes no element; on reading, the missing element becomes an empty
        // list again.
        writer.SerializeSequenceIfNotEmpty("ExtractArrayElementIndexes", XmlNs,
            ExtractArrayElementIndexes,
            (xmlWriter, data) => xmlWriter.WriteElementStringAsInt("Element", XmlNs, data));
    }
    #endregion

#region Private methods
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string XmlNs => ObjectUtilities.DataContractStaticNamespace(this);
    #endregion

#region ObjectInvariant method
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }
#endregion

#region "ExtractArrayElementIndexes" Wizard Support Methods
    private void ResetExtractArrayElementIndexes() {
        ExtractArrayElementIndexes.Clear();
    }

    private bool ShouldSerializeExtractArrayElementIndexes() {
        return ExtractArrayElementIndexes.Count != 0;
    }
#endregion

}

}

namespace BriviNex.BaseLib.Connectivity.Point
{
    class NamespaceDoc
    {
        // This class is here only to get "namespace summary" printed:
        /// <summary>
        /// Implements a base class for objects that represent a connectivity point,
        /// as used at the consumer side of connectivity.
        /// </summary>
        // ReSharper disable once UnusedType.Local
    }
}
