using System;
using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.Extensions;
using BriviNex.EasyOpc.DataAccess.LiveMapping;

namespace BriviNex.EasyOpc.DataAccess.LiveBinding.Internal
{
#pragma warning disable 809 // Ignore obsolete members calling obsolete members

/// <summary>
/// Converts an obsolete item live-binding definition into a generic point binding, so that older
/// item bindings can be carried over to the point-based binding model.
/// </summary>
[Obsolete("This class is only made available to assist in migrating older code.")]
internal class DAItemBindingTypeConverter : ExpandableObjectConverter
{
    /// <summary>
    /// Returns whether this converter can convert an object of the given type to the type of this converter,
    /// using the specified context.
    /// </summary>
    /// <returns>
    /// true if this converter can perform the conversion; otherwise, false.
    /// </returns>
    /// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext"/>
    /// that provides a format context.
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
    /// Converts the given value object to the specified type,
    /// using the specified context and culture information.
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
        DAItemBinding usedValue = value as DAItemBinding;
        // A null value is let through so that converting nothing yields null; any other type that
        // is not an item binding is rejected here, before the destination type is even looked at.
        if ((value != null) && (usedValue == null))
            throw new ArgumentException(string.Format(System.Globalization.CultureInfo.CurrentCulture, "The value passed to a type converter is not DAItemPointSubscribeParameters, but a '{0}'.", value.GetType()),
                nameof(value));
        if (destinationType == typeof(BaseLib.LiveBinding.PointBinding))
        {
            if (value == null)
                return null;
            // The container is passed on only when one is set, so a binding without a container
            // gets the parameterless constructor.
            BaseLib.LiveBinding.PointBinding pointBinding =
                (usedValue.Container == null
                ? new BaseLib.LiveBinding.PointBinding()
                : new BaseLib.LiveBinding.PointBinding(usedValue.Container));
            // Server and item descriptors are cloned so the new point does not share mutable
            // descriptor objects with the old binding.
            pointBinding.Point = new Connectivity.DAItemPoint(usedValue.ServerDescriptor.Clone(), usedValue.ItemDescriptor.Clone());
            // Each mapping kind becomes the argument member of the same name that the binding
            // reads from; an unrecognized kind maps to an empty path.
            switch (usedValue.MappingKind)
            {
            case DAItemMappingKind.Result: pointBinding.ArgumentsPath = "Result";
                break;
            case DAItemMappingKind.ErrorCode: pointBinding.ArgumentsPath = "ErrorCode";
                break;
            case DAItemMappingKind.Exception: pointBinding.ArgumentsPath = "Exception";
                break;
            case DAItemMappingKind.ErrorMessage: pointBinding.ArgumentsPath = "ErrorMessage";
                break;
            case DAItemMappingKind.StatusInfo: pointBinding.ArgumentsPath = "StatusInfo";
                break;
            case DAItemMappingKind.Vtq: pointBinding.ArgumentsPath = "Vtq";
                break;
            case DAItemMappingKind.Value: pointBinding.ArgumentsPath = "Value";
                break;
            case DAItemMappingKind.Timestamp: pointBinding.ArgumentsPath = "Timestamp";
                break;
            case DAItemMappingKind.TimestampLocal: pointBinding.ArgumentsPath = "TimestampLocal";
                break;
            case DAItemMappingKind.Quality: pointBinding.ArgumentsPath = "Quality";
                break;
            default: pointBinding.ArgumentsPath = "";
                break;
            }
            DABindingGroup bindingGroup = usedValue.BindingGroup;
            // Without a binding group on the source, the point binding keeps whatever group its
            // constructor gave it.
            if (bindingGroup != null)
                pointBinding.BindingGroup =
                    new BaseLib.LiveBinding.PointBindingGroup
                    {
                        AutoRead = bindingGroup.AutoRead,
                        AutoSubscribe = bindingGroup.AutoSubscribe,
                        AutoWrite = bindingGroup.AutoWrite,
                        ReadEventSource = bindingGroup.ReadEventSource,
                        WriteEventSource = bindingGroup.WriteEventSource,
                    };
            pointBinding.Converter = usedValue.Converter;
            // The converter parameter goes through a weak clone, while converter and culture are
            // shared by reference.
            pointBinding.ConverterParameter = BaseLib.Utilities.ObjectUtilities.WeakClone(usedValue.ConverterParameter);
            pointBinding.Culture = usedValue.Culture;
            // Mapping operations are translated flag by flag, so any source flag other than Read,
            // Write and Subscribe is dropped. For example, Read together with Subscribe becomes
            // the Read and Subscribe point operations.
            BaseLib.LiveBinding.PointBindingOperations bindingOperations = 0;
            if ((usedValue.MappingOperations & DAItemMappingOperations.Read) != 0)
                bindingOperations |= BaseLib.LiveBinding.PointBindingOperations.Read;
            if ((usedValue.MappingOperations & DAItemMappingOperations.Write) != 0)
                bindingOperations |= BaseLib.LiveBinding.PointBindingOperations.Write;
            if ((usedValue.MappingOperations & DAItemMappingOperations.Subscribe) != 0)
                bindingOperations |= BaseLib.LiveBinding.PointBindingOperations.Subscribe;
            pointBinding.BindingOperations = bindingOperations;
            pointBinding.ReadEventSource = usedValue.ReadEventSource.Clone();
            // Read parameters and group parameters are wrapped in new point parameter objects
            // instead of being assigned directly.
            pointBinding.ReadParameters = new Connectivity.DAItemPointReadParameters(usedValue.ReadParameters);
            pointBinding.StringFormat = usedValue.StringFormat;
            pointBinding.SubscribeParameters = new Connectivity.DAItemPointSubscribeParameters(usedValue.GroupParameters);
            pointBinding.ValueTarget = usedValue.ValueTarget.Clone();
            pointBinding.WriteEventSource = usedValue.WriteEventSource.Clone();
            // The source binding has no write parameters, so a default set is always created.
            pointBinding.WriteParameters = new Connectivity.DAItemPointWriteParameters();
            return pointBinding;
        }
        // Any other destination type is handled by the base converter, including a null value.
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
    /// so you should always check. Also, properties on the context object can return null.</param>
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
        // Only an exact empty string creates a new default binding; null, non-empty strings and
        // other types go to the base converter, which may throw NotSupportedException.
        if (usedValue == "")
        {
            return new DAItemBinding();
        }
        return base.ConvertFrom(context, culture, value);
    }

}

#pragma warning restore 809 // Warning as error - Obsolete
}
