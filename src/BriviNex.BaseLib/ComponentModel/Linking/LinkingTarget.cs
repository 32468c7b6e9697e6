using System.Drawing;
using BriviNex.BaseLib.ComponentModel.Referencing;
using BriviNex.BaseLib.Data;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
namespace BriviNex.BaseLib.ComponentModel.Linking;

/// <summary>
/// Linking target.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public abstract class LinkingTarget : AbstractLinkingTarget
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private CultureInfo _culture;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CanBeNull]
    private readonly Type? _targetType;

    /// <summary>
    /// Initializes a new instance of the <see cref="LinkingTarget" /> class.
    /// </summary>
    /// <param name="targetType">Type of the target.</param>
    protected LinkingTarget(Type? targetType)
    {
        this._targetType = targetType;
        // The culture is captured when the target is created; later changes to the thread culture
        // do not affect it.
        this._culture = CultureInfo.CurrentCulture;
    }

    /// <summary>
    /// Returns an initialized member linking target, according to a path relative to the target.
    /// </summary>
    /// <param name="targetObject">The object that is the target.</param>
    /// <param name="targetPathSegmentArray">The element path relative to the target.</param>
    [NotNull]
    [Throws(typeof(MemberLinkingException))]
    public static LinkingTarget Create([NotNull] object targetObject,
        [ItemNotNull][NotNull] ElementPathSegment[] targetPathSegmentArray)
    {
        // Preconditions
        targetObject.RequiresNotNull(nameof(targetObject));
        targetPathSegmentArray.RequiresAllNotNull(nameof(targetPathSegmentArray));

        object foundTargetObject;
        ElementPathSegment targetPathSegment;
        // Evaluate walks the path and yields both the final object and the last segment, which
        // decides the kind of target.
        ElementPath.Evaluate(targetObject, targetPathSegmentArray, out foundTargetObject, out targetPathSegment);

        IExtenderProvider? extenderProvider = targetPathSegment.ExtenderProvider;
        // A last segment owned by an extender provider produces an extender target; every other
        // segment produces a plain member target.
        if (extenderProvider != null)
            return new ExtenderPropertyLinkingTarget(targetPathSegment.ObjectType, foundTargetObject,
                extenderProvider, targetPathSegment.MemberName);
        else
            return new ObjectMemberLinkingTarget(targetPathSegment.ObjectType, foundTargetObject,
                targetPathSegment.MemberInfo);
    }

    /// <summary>
    /// Returns an initialized member linking target, according to a path relative to the target.
    /// </summary>
    /// <param name="objectType">Type of the object.</param>
    /// <param name="targetObject">The object that is the target.</param>
    /// <param name="targetPathElements">The target path elements.</param>
    /// <param name="ignoreCase">True to ignore the case of characters in field and property names; otherwise, false.</param>
    /// <param name="extenderProvider">The extender provider. The default is a null reference.</param>
    [NotNull]
    [Throws(typeof(MemberLinkingException))]
    public static LinkingTarget Create([NotNull] Type objectType,
        [NotNull] object targetObject, [ItemNotNull][NotNull] string[] targetPathElements,
        bool ignoreCase, [CanBeNull] IExtenderProvider? extenderProvider)
    {
        // Preconditions
        objectType.RequiresNotNull(nameof(objectType));
        targetObject.RequiresNotNull(nameof(targetObject));
        targetPathElements.RequiresAllNotNull(nameof(targetPathElements));

        // Events are not among the allowed members, so a path naming an event cannot be linked.
        const MemberTypes defaultAllowedMemberTypes = MemberTypes.Field | MemberTypes.Method | MemberTypes.Property;
        ElementPathSegment[] targetPathSegmentArray = ElementPath
            .MakeSegments(objectType, targetPathElements, ignoreCase, defaultAllowedMemberTypes, extenderProvider, null)
            .ToArray();
        return Create(targetObject, targetPathSegmentArray);
    }

    /// <summary>
    /// Returns an initialized member linking target, according to a target element value.
    /// </summary>
    /// <param name="valueTarget">The value target.</param>
    [NotNull]
    [Throws(typeof(MemberLinkingException))]
    public static LinkingTarget Create([NotNull] ValueTarget valueTarget)
    {
        // Preconditions
        valueTarget.RequiresNotNull(nameof(valueTarget));
        // The value target must already point at an object; a null target object is rejected
        // before any path is built.
        Always.Requires(valueTarget.TargetObject != null, "valueTarget.TargetObject");

        object targetObject =  valueTarget.TargetObject!;
        ElementPathSegment[] targetPathSegmentArray = valueTarget.MakeElementPathSegmentArray();
        return Create(targetObject, targetPathSegmentArray);
    }

    /// <summary>
    /// Creates an instance of data event args using the appropriate dynamic generic type for given data type and
    /// target type.
    /// </summary>
    /// <param name="dataType">Type of the data.</param>
    /// <param name="targetType">Type of the target.</param>
    /// <param name="data">The data associated with the event.</param>
    /// <param name="targetObject">The target object of the linking.</param>
    [NotNull]
    protected static TargetDataEventArgs CreateEventArgs([NotNull] Type dataType, [CanBeNull] Type? targetType,
        [CanBeNull] object? data, [CanBeNull] object? targetObject)
    {
        // Preconditions
        dataType.RequiresNotNull(nameof(dataType));

        // Without a target type the one-parameter generic is used, so the event args expose the
        // data typed but the target only as object.
        Type generictTargetDataEventArgsType = (targetType == null) ?
            typeof(TargetDataEventArgs<>) : typeof(TargetDataEventArgs<,>);
        Type[] typeArray = (targetType == null) ?
            new[] { dataType } : new[] { dataType, targetType };
        // The arguments are matched to the constructor at run time, so data must be of dataType
        // and targetObject of targetType, or creation fails.
        return (TargetDataEventArgs)(Activator.CreateInstance(
            generictTargetDataEventArgsType.MakeGenericType(typeArray), data, targetObject) !);
    }

    /// <summary>
    /// Changes causality of given value (or performs nothing) to conform to given type.
    /// </summary>
    [CanBeNull]
    private static object? ChangeValueType([CanBeNull] object? value, [NotNull] Type conversionType,
        [CanBeNull] IFormatProvider? formatProvider)
    {
        return ConvertUtilities.CheckedChangeType(value, conversionType, formatProvider);
    }

    /// <summary>
    /// Tries to convert value to a target data type.
    /// </summary>
    /// <param name="value">The value to convert.</param>
    /// <param name="toType">To type.</param>
    /// <param name="result">The result of the conversion, if the conversion succeeded.</param>
    private static bool ConvertValueTo([CanBeNull] object? value, [NotNull] Type toType, out object? result)
    {
        // Preconditions
        Debug.Assert(toType != null);

        // Try "standard" conversion
        if (ObjectUtilities.ConvertTo(value, toType, out result))
            return true;

        // GetType() works for System.Drawing.Color and for System.Windows.Media.Color, but the construction fails.
        // Use Reflection as the last resort.
        if (string.Equals(toType.FullName, "System.Windows.Media.Brush", StringComparison.Ordinal)
            || string.Equals(toType.FullName, "System.Windows.Media.Color", StringComparison.Ordinal)
        )
        {
            // Only System.Drawing colours get this fallback; other values for these media types
            // fall through to return false.
            if (value is Color)
            {
                Color drawingColor = (Color)value!;
                // The media types are found through the destination type's own assembly, so this
                // library needs no reference to that framework.
                object? mediaColor = toType.Assembly.GetType("System.Windows.Media.Color")
                    ?.GetMethod("FromArgb", BindingFlags.Static | BindingFlags.Public)
                    ?.Invoke(null, new object[] { drawingColor.A, drawingColor.R, drawingColor.G, drawingColor.B });
                // A null result means the method was not found or returned nothing, and conversion
                // then reports failure.
                if (mediaColor != null)
                {
                    if (string.Equals(toType.FullName, "System.Windows.Media.Color", StringComparison.Ordinal))
                    {
                        result = mediaColor;
                        return true;
                    }

                    // A Brush destination is met with a SolidColorBrush built from the media
                    // colour, for example opaque red A=255, R=255, G=0, B=0.
                    object? brush = toType.Assembly.GetType("System.Windows.Media.SolidColorBrush")
                        ?.GetConstructor(new[] { mediaColor.GetType() })
                        ?.Invoke(new[] { mediaColor });
                    if (brush != null)
                    {
                        result = brush;
                        return true;
                    }
                }
            }
        }
 
        // This could not be converted by default conversion
        result = null;
        // Any path that did not succeed resets result to null, so callers never see partial
        // output.
        return false;
    }

    /// <summary>
    /// Specifies the converter to be used when getting and setting the target values.
    /// </summary>
    [DefaultValue(null)]
    [DisplayName("Converter")]
    [Description("Specifies the converter to be used when getting and setting the target values.")]
    [CanBeNull]
    public IDataConverter? Converter { get; set; }

    /// <summary>
    /// The parameter to pass to the <see cref="IDataConverter" /> The default is null.
    /// </summary>
    [DefaultValue(null)]
    [DisplayName("Converter Parameter")]
    [Description("The parameter to pass to the IDataConverter The default is null.")]
    [CanBeNull]
    public object? ConverterParameter { get; set; }

    /// <summary>
    /// The culture in which to evaluate the converter.
    /// </summary>
    [DisplayName("Culture")]
    [Description("The culture in which to evaluate the converter.")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public CultureInfo Culture
    {
        get { return this._culture;}
        // A null culture throws, so Culture is never null.
        set { this._culture = value.PassThroughNonNull(nameof(value)); }
    }

    /// <summary>
    /// A string that specifies how to format the linked value.
    /// A null reference means no formatting.
    /// </summary>
    [DefaultValue(null)]
    [DisplayName("String Format")]
    [Description("A string that specifies how to format the linked value. A null reference means no formatting.")]
    [CanBeNull]
    public string? StringFormat { get; set; }

    /// <summary>
    /// The type of the target object.
    /// </summary>
    [DefaultValue(null)]
    [DisplayName("Target Type")]
    [Description("The type of the target object.")]
    [CanBeNull]
    public Type? TargetType
    {
        [Pure]
        get { return this._targetType; }
    }

    /// <summary>
    /// Converts given value that comes from the target side, to the value on the linked side.
    /// </summary>
    /// <param name="value">The value that comes from the target side,</param>
    /// <param name="sourceType">The type of the value that comes from the target side.
    /// Though it is possible to get the data type from the value reference, the caller must still always specify it,
    /// because:
    /// <list type="number">
    /// <item>For e.g. enum values that limit the data type to a number type, the resulting type must be
    /// known.</item>
    /// <item>The value may be a null reference, while the resulting type is still expected.</item>
    /// </list></param>
    /// <param name="destinationType">The resulting type.</param>
    [CanBeNull]
    protected virtual object? ConvertFromTarget([CanBeNull] object? value, [NotNull] Type sourceType,
        [NotNull] Type destinationType)
    {
        // Preconditions
        sourceType.RequiresNotNull(nameof(sourceType));
        destinationType.RequiresNotNull(nameof(destinationType));

        // Without a converter, StringFormat is ignored when reading from the target; it takes
        // effect only on writes.
        if (this.Converter == null)
            return this.DefaultConvertFromTarget(value, sourceType, destinationType);

        // Do the conversion
        value = this.Converter.ConvertBack(value, this.ConverterParameter, this.Culture);

        // Default conversion to target type
        object? result;
        // When the converted value does not fit the destination type it is returned unconverted
        // rather than throwing.
        if (ConvertValueTo(value, destinationType, out result))
            return result;

        return value;
    }

    /// <summary>
    /// Converts given value that comes from the linked side, to the value on the target side.
    /// </summary>
    /// <param name="value">The value that comes from the linked side,</param>
    /// <param name="sourceType">The type of the value.</param>
    /// <param name="destinationType">The type in which to perform the conversion.</param>
    [CanBeNull]
    protected virtual object? ConvertToTarget([CanBeNull] object? value, [NotNull] Type sourceType,
        [NotNull] Type destinationType)
    {
        // Preconditions
        sourceType.RequiresNotNull(nameof(sourceType));
        destinationType.RequiresNotNull(nameof(destinationType));

        // The default path is taken only when neither a converter nor a format is set.
        if (this.Converter == null && this.StringFormat == null)
            return DefaultConvertToTarget(value, sourceType, destinationType);

        // Do the conversion too
        if (this.Converter != null)
            value = this.Converter.Convert(value, this.ConverterParameter, this.Culture);

        // The converted value is argument {0} and its runtime type argument {1}; a format of
        // "{0:N2}" with 3.5 under en-US yields "3.50".
        if (this.StringFormat != null)
            value = string.Format(this.Culture, this.StringFormat, value, value?.GetType());

        // Default conversion to target type
        object? result;
        // Unlike the read path, a failed conversion ends in a checked type change.
        if (ConvertValueTo(value, destinationType, out result))
            return result;
        else
            return ChangeValueType(value, destinationType, this.Culture);
    }

    /// <summary>
    /// Does default conversion.
    /// </summary>
    /// <param name="value">The value to convert.</param>
    /// <param name="sourceType">Type of the value.</param>
    /// <param name="destinationType">The type in which to perform the conversion.</param>
    [CanBeNull]
    protected object? DefaultConvertFromTarget([CanBeNull] object? value, [NotNull] Type sourceType,
        [NotNull] Type destinationType)
    {
        // Preconditions
        sourceType.RequiresNotNull(nameof(sourceType));
        // The order is fixed: own conversion, then the destination converter, then a culture-aware
        // type change as the last step.
        destinationType.RequiresNotNull(nameof(destinationType));

        // Try to convert to destination type
        object? result;
        if (ConvertValueTo(value, destinationType, out result))
            return result;

        // Type conversion from target data type to destination data type, can it be done?
        TypeConverter destinationTypeConverter = TypeDescriptor.GetConverter(destinationType);
        // ConvertFrom here uses the current thread culture, not this.Culture, because no culture
        // is passed.
        if (destinationTypeConverter.CanConvertFrom(sourceType))
            // Perform regular conversion
            return destinationTypeConverter.ConvertFrom(value);

        // Do the conversion by changing the value causality
        return ChangeValueType(value, destinationType, this.Culture);
    }

    /// <summary>
    /// Does default conversion.
    /// </summary>
    /// <param name="value">The value to convert.</param>
    /// <param name="sourceType">Type of the value.</param>
    /// <param name="destinationType">The type in which to perform the conversion.</param>
    [CanBeNull]
    protected static object? DefaultConvertToTarget([CanBeNull] object? value, [NotNull] Type sourceType,
        [NotNull] Type destinationType)
    {
        // Preconditions
        sourceType.RequiresNotNull(nameof(sourceType));
        destinationType.RequiresNotNull(nameof(destinationType));

        // Try to convert to destination type
        object? result;
        // Being static, this path ignores Culture, Converter and StringFormat entirely.
        if (ConvertValueTo(value, destinationType, out result))
            return result;

        // Source type conversion to destination data type, can it be done?
        TypeConverter sourceTypeConverter = TypeDescriptor.GetConverter(sourceType);
        // The source converter is tried before the destination converter.
        if (sourceTypeConverter.CanConvertTo(destinationType))
            // Perform regular conversion
            return sourceTypeConverter.ConvertTo(value, destinationType);

        // Type conversion from source data type to destination data type, can it be done?
        TypeConverter destinationTypeConverter = TypeDescriptor.GetConverter(destinationType);
        if (destinationTypeConverter.CanConvertFrom(sourceType))
            // Perform regular conversion
            return destinationTypeConverter.ConvertFrom(value);

        // When nothing applies, the value is returned unchanged and may not match destinationType.
        return value;
    }

    /// <summary>
    /// Invariants of the type.
    /// </summary>
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }
}
