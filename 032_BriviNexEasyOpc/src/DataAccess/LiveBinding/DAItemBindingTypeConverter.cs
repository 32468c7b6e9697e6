/*
 * Turns a legacy DAItemBinding into an equivalent PointBinding for older designer code, and turns
 * an empty string into a new DAItemBinding. ConvertTo builds the PointBinding field by field: it
 * clones the server and item descriptors into a DAItemPoint, maps the mapping kind to an argument
 * path, copies the binding group settings, and translates the operation flags. Every other
 * conversion goes to the ExpandableObjectConverter base.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.LiveBinding;
using BriviNex.BaseLib.Utilities;
using BriviNex.EasyOpc.DataAccess.Connectivity;
using BriviNex.EasyOpc.DataAccess.LiveMapping;

namespace BriviNex.EasyOpc.DataAccess.LiveBinding
{
	/// <summary>
	/// TypeConverter; for legacy designer code.
	/// </summary>
	[Obsolete("This class is only made available to assist in migrating older code.")]
	internal class DAItemBindingTypeConverter: ExpandableObjectConverter
	{
		/// <summary>
		/// Adds PointBinding to the targets the base converter reports, so that callers asking
		/// CanConvertTo will go on to use the PointBinding branch of ConvertTo.
		/// </summary>
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext context, Type destinationType)
		{
			if (destinationType == typeof(PointBinding))
				return true;
			return base.CanConvertTo(context, destinationType);
		}

		[SuppressMessage("Microsoft.Performance", "CA1820:TestForEmptyStringsUsingStringLength")]
		[SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			// Only the exact empty string is handled here. Any other string, or any non-string
			// value, falls through to the base converter.
			var text = value as string;
			if (text != null)
			{
				if (text == "")
					return new DAItemBinding();
			}
			return base.ConvertFrom(context, culture, value);
		}


		[SecuritySafeCritical]
		[SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		public override object ConvertTo([CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture, [CanBeNull] object value, Type destinationType)
		{
			var daItemPointSubscribeParameters = value as DAItemBinding;
			// A null value gets past this check. Any non-null value that is not a DAItemBinding
			// throws, whatever the destination type is.
			if ((value != null) && (daItemPointSubscribeParameters == null))
			{
				throw new ArgumentException(String.Format(CultureInfo.CurrentCulture,
					"The value passed to a type converter is not DAItemPointSubscribeParameters, but a '{0}'.", value.GetType()), nameof(value));
			}
			if (destinationType == typeof(PointBinding))
			{
				if (value == null)
					return null;
				// The result joins the source's container when the source has one. Otherwise it is
				// created without one.
				var result = (daItemPointSubscribeParameters.Container == null)
					? new PointBinding()
					: new PointBinding(daItemPointSubscribeParameters.Container);
				// The new point is given clones of the source's descriptors, not the source's own
				// instances.
				result.Point = new DAItemPoint(
					daItemPointSubscribeParameters.ServerDescriptor.Clone(),
					daItemPointSubscribeParameters.ItemDescriptor.Clone()
				);
				// Each mapping kind becomes a member name used as the arguments path. For example,
				// ValueQT becomes "Vtq" and OperationErrorCodes becomes "ErrorCode". Any kind not
				// listed gets an empty path.
				switch (daItemPointSubscribeParameters.MappingKind)
				{
				case DAItemMappingKind.OperationResult:
					result.ArgumentsPath = "Result";
					break;
				case DAItemMappingKind.OperationErrorCodes:
					result.ArgumentsPath = "ErrorCode";
					break;
				case DAItemMappingKind.OperationException:
					result.ArgumentsPath = "Exception";
					break;
				case DAItemMappingKind.OperationErrorMessage:
					result.ArgumentsPath = "ErrorMessage";
					break;
				case DAItemMappingKind.OperationStatusInfo:
					result.ArgumentsPath = "StatusInfo";
					break;
				case DAItemMappingKind.ValueQT:
					result.ArgumentsPath = "Vtq";
					break;
				case DAItemMappingKind.Value:
					result.ArgumentsPath = "Value";
					break;
				case DAItemMappingKind.Timestamp:
					result.ArgumentsPath = "Timestamp";
					break;
				case DAItemMappingKind.TimestampLocal:
					result.ArgumentsPath = "TimestampLocal";
					break;
				case DAItemMappingKind.Quality:
					result.ArgumentsPath = "Quality";
					break;
				default:
					result.ArgumentsPath = "";
					break;
				}
				var bindingGroup = daItemPointSubscribeParameters.BindingGroup;
				// When the source has no binding group, the result keeps the group it was
				// constructed with. Otherwise a new group is created and its five settings are
				// copied across.
				if (bindingGroup != null)
				{
					result.BindingGroup =
						new PointBindingGroup
						{
							AutoRead = bindingGroup.AutoRead,
							AutoSubscribe = bindingGroup.AutoSubscribe,
							AutoWrite = bindingGroup.AutoWrite,
							ReadEventSource = bindingGroup.ReadEventSource,
							WriteEventSource = bindingGroup.WriteEventSource,
						};
				}
				result.Converter = daItemPointSubscribeParameters.Converter;
				// Converter and Culture are assigned by reference. Only the converter parameter
				// goes through WeakClone.
				result.ConverterParameter = ObjectUtilities.WeakClone(daItemPointSubscribeParameters.ConverterParameter);
				result.Culture = daItemPointSubscribeParameters.Culture;
				// Each source flag is tested on its own and mapped: OneWay to Read, OneTime to
				// Subscribe, TwoWay to Write. For example, OneWay|TwoWay yields Read|Write, and no
				// matching flags yields 0.
				PointBindingOperations daItemPointBindingOperations = 0;
				if ((daItemPointSubscribeParameters.MappingOperations & BindingOperations.OneWay) != 0)
					daItemPointBindingOperations |= PointBindingOperations.Read;
				if ((daItemPointSubscribeParameters.MappingOperations & BindingOperations.OneTime) != 0)
					daItemPointBindingOperations |= PointBindingOperations.Subscribe;
				if ((daItemPointSubscribeParameters.MappingOperations & BindingOperations.TwoWay) != 0)
					daItemPointBindingOperations |= PointBindingOperations.Write;
				result.BindingOperations = daItemPointBindingOperations;
				result.ReadEventSource = daItemPointSubscribeParameters.ReadEventSource.Clone();
				// The read parameters and group parameters are wrapped in new point parameter
				// objects. The write parameters always start as a fresh default and are not taken
				// from the source.
				result.ReadParameters = new DAItemPointReadParameters(daItemPointSubscribeParameters.ReadParameters);
				result.StringFormat = daItemPointSubscribeParameters.StringFormat;
				result.SubscribeParameters = new DAItemPointSubscribeParameters(daItemPointSubscribeParameters.GroupParameters);
				// A null ValueTarget stays null. The event sources, by contrast, are cloned
				// without any null test.
				result.ValueTarget = (daItemPointSubscribeParameters.ValueTarget == null)
					? (ValueTarget)null
					: daItemPointSubscribeParameters.ValueTarget.Clone();
				result.WriteEventSource = daItemPointSubscribeParameters.WriteEventSource.Clone();
				result.WriteParameters = new DAItemPointWriteParameters();
				return result;
			}
			// Other destination types, such as string, reach the base converter only after the
			// type check above has passed.
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
