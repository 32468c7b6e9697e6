using System;
using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.Extensions;
using BriviNex.EasyOpc.DataAccess.LiveMapping;

namespace BriviNex.EasyOpc.DataAccess.LiveBinding.Internal
{
#pragma warning disable 809 // Ignore obsolete members calling obsolete members

/// <summary>
/// Converts an obsolete property live-binding definition into a generic point binding, so that
/// older property bindings can be carried over to the point-based binding model.
/// </summary>
[Obsolete("This class is only made available to assist in migrating older code.")]
internal class DAPropertyBindingTypeConverter : ExpandableObjectConverter
{
    /// <summary>
    /// Returns whether this converter can convert an object of the given type to the type of this converter,
    /// using the specified context.
    /// </summary>
    /// <returns>
    /// true if this converter can perform the conversion; otherwise, false.
    /// </returns>
    /// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext"/> that provides a format context.
    /// You can use this object to get additional information about the environment
    /// from which this converter is being invoked.
    /// This can be a null reference (<b>Nothing</b> in Visual Basic),
    /// so you should always check.
    /// Also, properties on the context object can return null.</param>
    /// <param name="destinationType">A <see cref="T:System.Type"/> that represents the type you
    /// want to convert to.</param>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    public override bool CanConvertTo(
        [CanBeNull] ITypeDescriptorContext context,
        Type destinationType)
    {
        if (destinationType == typeof(BaseLib.LiveBinding.PointBinding))
        {
            return true;
        }

        return base.CanConvertTo(context, destinationType);
    }

    /// <summary>
    /// Converts the given value object to the specified type, using the specified context and culture information.
    /// </summary>
    /// <returns>
    /// An <see cref="T:System.Object"/> that represents the converted value.
    /// </returns>
    /// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext"/>
    /// that provides a format context.
    /// You can use this object to get additional information about the environment
    /// from which this converter is being invoked.
    /// This can be a null reference (<b>Nothing</b> in Visual Basic),
    /// so you should always check.
    /// Also, properties on the context object can return null.</param>
    /// <param name="value">The <see cref="T:System.Object"/> to convert.</param>
    /// <param name="destinationType">The type to convert the <paramref name="value"/> parameter to.</param>
    /// <exception cref="T:System.ArgumentException">
    /// The destinationType is null.
    /// </exception>
    /// <exception cref="T:System.NotSupportedException">
    /// The conversion cannot be performed.
    /// </exception>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
    [System.Security.SecuritySafeCritical]
    public override object ConvertTo(
        [CanBeNull] ITypeDescriptorContext context,
        [CanBeNull] System.Globalization.CultureInfo culture,
        [CanBeNull] object value,
        Type destinationType)
    {
        DAPropertyBinding usedValue = value as DAPropertyBinding;
        // A null value is let through so that converting nothing yields null; any other type that
        // is not a property binding is rejected before the destination type is checked.
        if ((value != null) && (usedValue == null))
            throw new ArgumentException(string.Format(System.Globalization.CultureInfo.CurrentCulture, "The value passed to a type converter is not DAPropertyPointSubscribeParameters, but a '{0}'.", value.GetType()),
                nameof(value));
        if (destinationType == typeof(BaseLib.LiveBinding.PointBinding))
        {
            if (value == null)
                return null;
            BaseLib.LiveBinding.PointBinding pointBinding =
                (usedValue.Container == null
                ? new BaseLib.LiveBinding.PointBinding()
                : new BaseLib.LiveBinding.PointBinding(usedValue.Container));
            // Server, node and property descriptors are cloned so the new point shares no
            // descriptor instances with the old binding.
            pointBinding.Point = new Connectivity.DAPropertyPoint(usedValue.ServerDescriptor.Clone(), usedValue.NodeDescriptor.Clone(), usedValue.PropertyDescriptor.Clone());
            // Property bindings have fewer mapping kinds than item bindings; there is no
            // value-timestamp-quality or timestamp path. An unrecognized kind maps to an empty
            // path.
            switch (usedValue.MappingKind)
            {
            case DAPropertyMappingKind.Result: pointBinding.ArgumentsPath = "Result";
                break;
            case DAPropertyMappingKind.ErrorCode: pointBinding.ArgumentsPath = "ErrorCode";
                break;
            case DAPropertyMappingKind.Exception: pointBinding.ArgumentsPath = "Exception";
                break;
            case DAPropertyMappingKind.ErrorMessage: pointBinding.ArgumentsPath = "ErrorMessage";
                break;
            case DAPropertyMappingKind.StatusInfo: pointBinding.ArgumentsPath = "StatusInfo";
                break;
            case DAPropertyMappingKind.Value: pointBinding.ArgumentsPath = "Value";
                break;
            default: pointBinding.ArgumentsPath = "";
                break;
            }
            DABindingGroup bindingGroup = usedValue.BindingGroup;
            // Property bindings only support getting values, so the automatic get and its event
            // source become automatic reads, and subscribing and writing are always switched off.
            if (bindingGroup != null)
                pointBinding.BindingGroup =
                    new BaseLib.LiveBinding.PointBindingGroup
                    {
                        AutoRead = bindingGroup.AutoGet,
                        AutoSubscribe = false,
                        AutoWrite = false,
                        ReadEventSource = bindingGroup.GetEventSource,
                    };
            pointBinding.Converter = usedValue.Converter;
            pointBinding.ConverterParameter = BaseLib.Utilities.ObjectUtilities.WeakClone(usedValue.ConverterParameter);
            pointBinding.Culture = usedValue.Culture;
            // Operations are always read-only, whatever the source binding held; no read,
            // subscribe or write parameters are set.
            pointBinding.BindingOperations = BaseLib.LiveBinding.PointBindingOperations.Read;
            pointBinding.ReadEventSource = usedValue.GetEventSource.Clone();
            pointBinding.StringFormat = usedValue.StringFormat;
            pointBinding.ValueTarget = usedValue.ValueTarget.Clone();
            return pointBinding;
        }
        return base.ConvertTo(context, culture, value, destinationType);
    }

    /// <summary>
    /// Converts the given object to the type of this converter, using the specified context and culture information.
    /// </summary>
    /// <returns>
    /// An <see cref="T:System.Object"/> that represents the converted value.
    /// </returns>
    /// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext"/>
    /// that provides a format context.
    /// You can use this object to get additional information about the environment
    /// from which this converter is being invoked.
    /// This can be a null reference (<b>Nothing</b> in Visual Basic),
    /// so you should always check.
    /// Also, properties on the context object can return null.</param>
    /// <param name="culture">The <see cref="T:System.Globalization.CultureInfo"/>
    /// to use as the current culture.</param>
    /// <param name="value">The <see cref="T:System.Object"/> to convert.</param>
    /// <exception cref="T:System.NotSupportedException">
    /// The conversion cannot be performed.
    /// </exception>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1820:TestForEmptyStringsUsingStringLength")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
    public override object ConvertFrom(
        ITypeDescriptorContext context,
        System.Globalization.CultureInfo culture,
        object value)
    {
        string usedValue;

        usedValue = value as string;
        // Only an exact empty string creates a new default binding; everything else goes to the
        // base converter.
        if (usedValue == "")
        {
            return new DAPropertyBinding();
        }
        return base.ConvertFrom(context, culture, value);
    }

}

#pragma warning restore 809 // Warning as error - Obsolete
}
