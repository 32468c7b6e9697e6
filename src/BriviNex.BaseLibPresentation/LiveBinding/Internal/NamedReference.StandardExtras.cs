using System;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Presentation.LiveBinding.Internal
{
/// <summary>
/// Stands in for a data converter by name; conversions go to whatever object the reference
/// currently resolves to, and do nothing while it resolves to something that is not a converter.
/// </summary>
[Serializable]
[CLSCompliant(true)]
[ComVisible(false)]
[Designable]
[TypeConverter(typeof(BriviNex.BaseLib.ComponentModel.Referencing.Internal.AutoExtensibleComponentReferenceConverter<Data.IDataConverter>))]
[DisplayName("Data Converter Named Reference")]
public sealed class DataConverterNamedReference : BriviNex.BaseLib.Presentation.ComponentModel.Internal.NamedReference, Data.IDataConverter
{
    #region Constructors

    /// <summary>
    /// Initializes an instance of this class.
    /// </summary>
    /// <param name="name">A non-null instance of <see cref="string" />.</param>
    /// <exception cref="ArgumentNullException"> <paramref name="name" /> is <see langword="null" />.</exception>
    public DataConverterNamedReference([NotNull] string name)
        : base(Diagnostics.Always.PassThroughNonNull(name, nameof(name)))
    {
    }

    /// <summary>
    /// Initializes an instance of this class.
    /// </summary>
    /// <param name="name">A non-null instance of <see cref="string" />.</param>
    /// <param name="reference">A non-null reference.</param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="name" />, or <paramref name="reference" />is <see langword="null" />.
    /// </exception>
    public DataConverterNamedReference([NotNull] string name, [NotNull] object reference)
        : base(Diagnostics.Always.PassThroughNonNull(name, nameof(name)), Diagnostics.Always.PassThroughNonNull(reference, nameof(reference)))
    {
    }

    /// <summary>
    /// Initializes an instance of this class by deep-copying an existing instance.
    /// </summary>
    /// <param name="namedReference">A non-null existing instance.</param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="namedReference" /> is <see langword="null" />.
    /// </exception>
    public DataConverterNamedReference([NotNull] DataConverterNamedReference namedReference)
        : base(Diagnostics.Always.PassThroughNonNull(namedReference, nameof(namedReference)))
    {
    }

    /// <summary>
    /// Initializes an instance of this class by deep-copying an existing instance.
    /// </summary>
    /// <param name="namedReference">A non-null existing instance.</param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="namedReference" /> is <see langword="null" />.
    /// </exception>
    public DataConverterNamedReference([NotNull] ComponentModel.Internal.INamedReference namedReference)
        : base(Diagnostics.Always.PassThroughNonNull(namedReference, nameof(namedReference)))
    {
    }

    #endregion

    /// <summary>
    /// Converts one type of value to another.
    /// </summary>
    /// <param name="value">The value to convert.</param>
    /// <param name="parameter">The converter parameter to use.</param>
    /// <param name="culture">The culture to use in the converter.</param>
    /// <returns>
    /// A converted value. If the method returns <see langword="null" />, the valid null value is used.
    /// </returns>
    public object Convert(object value, object parameter, CultureInfo culture)
    {
        // Culture is checked before the target is looked up, so a null culture throws even when
        // the reference is unresolved and the call would otherwise return null.
        Diagnostics.Always.RequiresNotNull(culture, nameof(culture));

        // The resolved object may be missing or of another type; both cases are treated alike and
        // yield null rather than an exception.
        var convert = ProxiedObject as Data.IDataConverter;
        // Null here is the converter's own "use the valid null value" result, so an unbound
        // reference quietly produces the binding's null value.
        if (convert == null)
            return null;

        // The caller's value, parameter and culture are handed on unchanged; any exception from
        // the target converter propagates to the caller.
        return convert.Convert(value, parameter, culture);
    }

    /// <summary>
    /// Converts a value.
    /// </summary>
    /// <param name="value">The value that is produced by the binding target.</param>
    /// <param name="parameter">The converter parameter to use.</param>
    /// <param name="culture">The culture to use in the converter.</param>
    /// <returns>
    /// A converted value. If the method returns <see langword="null" />, the valid null value is used.
    /// </returns>
    /// <exception cref="ArgumentNullException"><paramref name="culture" /> is <see langword="null" />.</exception>
    public object ConvertBack(object value, object parameter, CultureInfo culture)
    {
        // Same precondition as Convert: a null culture throws regardless of whether a target is
        // resolved.
        Diagnostics.Always.RequiresNotNull(culture, nameof(culture));

        var convert = ProxiedObject as Data.IDataConverter;
        // An unresolved or wrongly typed target makes the back conversion yield null, mirroring
        // Convert.
        if (convert == null)
            return null;

        return convert.ConvertBack(value, parameter, culture);
    }

    #region ICloneable members

    /// <summary>
    /// Creates and returns an exact copy (deep clone) of this instance.
    /// </summary>
    /// <returns>
    /// A non-null object that has the same type and identical property values as if this instance, with all its
    /// fields, were deep-copied into the clone.
    /// </returns>
    /// <remarks>
    /// <para>
    /// Unless in some very specific circumstances, you should not treat the result any different from any other
    /// instance of <see cref="DataConverterNamedReference" />.
    /// </para>
    /// </remarks>
    public override object Clone()
    {
        // Clone returns a new instance built by the copy constructor, so it always has this exact
        // sealed type.
        return DeepClone();
    }

    #endregion

    #region Private Methods

    [NotNull]
    private DataConverterNamedReference DeepClone()
    {
        // The typed copy constructor is chosen over the INamedReference one because the argument's
        // static type is this class.
        return new DataConverterNamedReference(this);
    }

    #endregion
}
}
namespace BriviNex.BaseLib.Presentation.LiveBinding.Internal
{
/// <summary>
/// Stands in for an extender event provider by name, but never claims to extend anything, whatever
/// the reference resolves to.
/// </summary>
[Serializable]
[CLSCompliant(true)]
[ComVisible(false)]
[Designable]
[TypeConverter(typeof(BriviNex.BaseLib.ComponentModel.Referencing.Internal.AutoExtensibleComponentReferenceConverter<BriviNex.BaseLib.ComponentModel.Internal.IExtenderEventProvider>))]
[DisplayName("Extender Event Provider Named Reference")]
public sealed class ExtenderEventProviderNamedReference : BriviNex.BaseLib.Presentation.ComponentModel.Internal.NamedReference, BriviNex.BaseLib.ComponentModel.Internal.IExtenderEventProvider
{
    #region Constructors

    /// <summary>
    /// Initializes an instance of this class.
    /// </summary>
    /// <param name="name">A non-null instance of <see cref="string" />.</param>
    /// <exception cref="ArgumentNullException"> <paramref name="name" /> is <see langword="null" />.</exception>
    public ExtenderEventProviderNamedReference([NotNull] string name)
        : base(Diagnostics.Always.PassThroughNonNull(name, nameof(name)))
    {
    }

    /// <summary>
    /// Initializes an instance of this class.
    /// </summary>
    /// <param name="name">A non-null instance of <see cref="string" />.</param>
    /// <param name="reference">A non-null reference.</param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="name" />, or <paramref name="reference" />is <see langword="null" />.
    /// </exception>
    public ExtenderEventProviderNamedReference([NotNull] string name, [NotNull] object reference)
        : base(Diagnostics.Always.PassThroughNonNull(name, nameof(name)), Diagnostics.Always.PassThroughNonNull(reference, nameof(reference)))
    {
    }

    /// <summary>
    /// Initializes an instance of this class by deep-copying an existing instance.
    /// </summary>
    /// <param name="namedReference">A non-null existing instance.</param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="namedReference" /> is <see langword="null" />.
    /// </exception>
    public ExtenderEventProviderNamedReference([NotNull] ExtenderEventProviderNamedReference namedReference)
        : base(Diagnostics.Always.PassThroughNonNull(namedReference, nameof(namedReference)))
    {
    }

    /// <summary>
    /// Initializes an instance of this class by deep-copying an existing instance.
    /// </summary>
    /// <param name="namedReference">A non-null existing instance.</param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="namedReference" /> is <see langword="null" />.
    /// </exception>
    public ExtenderEventProviderNamedReference([NotNull] ComponentModel.Internal.INamedReference namedReference)
        : base(Diagnostics.Always.PassThroughNonNull(namedReference, nameof(namedReference)))
    {
    }

    #endregion

    #region IExtenderEventProvider members

    /// <summary>
    /// The reference does not consult the resolved object here; every non-null extendee is refused.
    /// </summary>
    public bool CanExtend(object extendee)
    {
        // A null extendee throws rather than returning false, so callers must filter nulls first.
        Diagnostics.Always.RequiresNotNull(extendee, nameof(extendee));
        return false;
    }

    #endregion

    #region Private Methods

    [NotNull]
    private ExtenderEventProviderNamedReference DeepClone()
    {
        // Copying goes through the constructor that takes this exact type, not the INamedReference
        // overload.
        return new ExtenderEventProviderNamedReference(this);
    }

    #endregion

    #region Named Reference

    /// <exclude/>
    public override object Clone()
    {
        // Overrides the base clone so the copy keeps this sealed type.
        return DeepClone();
    }

    #endregion
}
}
