using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Text;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.Internal.Extensions;
using BriviNex.EasyOpc.UA.PubSub.ComTypes;
using BriviNex.EasyOpc.UA.PubSub.Configuration;

namespace BriviNex.EasyOpc.UA.PubSub
{
	/// <summary>
	/// Specifies how the incoming PubSub messages should be filtered before being delivered to the application.
	/// </summary>
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(_UASubscribeDataSetFilter))]
	[Guid("17ACF923-42E1-4B85-80BC-D92B38900BC6")]
	[Serializable]
	[Description("Specifies how the incoming PubSub messages should be filtered before being delivered to the application.")]
	[DisplayName("OPC UA Subscribe DataSet Filter")]
	[Designable]
	[ValueControl("BriviNex.EasyOpc.UA.Forms.Internal.PubSub.UASubscribeDataSetFilterPhysicalControl, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", Export = true, PageId = 200)]
	[ValueControl("BriviNex.EasyOpc.UA.Forms.Internal.PubSub.UASubscribeDataSetFilterLogicalControl, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", Export = true, PageId = 220)]
	[ValueControl("BriviNex.EasyOpc.UA.Forms.Internal.PubSub.UASubscribeDataSetFilterAdvancedControl, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", Export = true, PageId = 900)]
	public sealed class UASubscribeDataSetFilter: Parameters, _UASubscribeDataSetFilter, IFormattable
	{
		/// <summary>
		/// Creates an instance that does no filtering.
		/// </summary>
		public UASubscribeDataSetFilter()
			: this(UAPublisherId.Null, UAWriterGroupDescriptor.Null, UADataSetWriterDescriptor.Null)
		{
		}

		/// <summary>
		/// Creates an instance that filters by publisher Id.
		/// </summary>
		public UASubscribeDataSetFilter([NotNull] UAPublisherId publisherId)
			: this(Always.PassThroughNonNull(publisherId, nameof(publisherId)), UAWriterGroupDescriptor.Null, UADataSetWriterDescriptor.Null)
		{
		}

		/// <summary>
		/// Creates an instance that filters by writer group and dataset writer.
		/// </summary>
		public UASubscribeDataSetFilter([NotNull] UAWriterGroupDescriptor writerGroupDescriptor,
			[NotNull] UADataSetWriterDescriptor dataSetWriterDescriptor)
			: this(UAPublisherId.Null,
				Always.PassThroughNonNull(writerGroupDescriptor, nameof(writerGroupDescriptor)),
				Always.PassThroughNonNull(dataSetWriterDescriptor, nameof(dataSetWriterDescriptor)))
		{
		}

		/// <summary>
		/// Creates an instance that filters by publisher Id and writer group.
		/// </summary>
		public UASubscribeDataSetFilter([NotNull] UAPublisherId publisherId,
			[NotNull] UAWriterGroupDescriptor writerGroupDescriptor)
			: this(Always.PassThroughNonNull(publisherId, nameof(publisherId)),
				Always.PassThroughNonNull(writerGroupDescriptor, nameof(writerGroupDescriptor)),
				UADataSetWriterDescriptor.Null, true, true)
		{
		}

		/// <summary>
		/// Creates an instance that filters by publisher Id, writer group and dataset writer.
		/// </summary>
		public UASubscribeDataSetFilter([NotNull] UAPublisherId publisherId,
			[NotNull] UAWriterGroupDescriptor writerGroupDescriptor,
			[NotNull] UADataSetWriterDescriptor dataSetWriterDescriptor)
			: this(Always.PassThroughNonNull(publisherId, nameof(publisherId)),
				Always.PassThroughNonNull(writerGroupDescriptor, nameof(writerGroupDescriptor)),
				Always.PassThroughNonNull(dataSetWriterDescriptor, nameof(dataSetWriterDescriptor)), true, true)
		{
		}

		/// <summary>
		/// Creates an instance with given filtering and allowed message kinds.
		/// </summary>
		public UASubscribeDataSetFilter([NotNull] UAPublisherId publisherId,
			[NotNull] UAWriterGroupDescriptor writerGroupDescriptor,
			[NotNull] UADataSetWriterDescriptor dataSetWriterDescriptor,
			bool allowDataMessages, bool allowEventMessages)
			: this(Always.PassThroughNonNull(publisherId, nameof(publisherId)),
				Always.PassThroughNonNull(writerGroupDescriptor, nameof(writerGroupDescriptor)),
				Always.PassThroughNonNull(dataSetWriterDescriptor, nameof(dataSetWriterDescriptor)),
				allowDataMessages, allowEventMessages, StringObjectDictionary.Empty)
		{
		}

		/// <summary>
		/// Creates an instance with given filtering, allowed message kinds and required field values.
		/// </summary>
		public UASubscribeDataSetFilter([NotNull] UAPublisherId publisherId,
			[NotNull] UAWriterGroupDescriptor writerGroupDescriptor,
			[NotNull] UADataSetWriterDescriptor dataSetWriterDescriptor,
			bool allowDataMessages, bool allowEventMessages,
			[ElementsCanBeNull] [NotNull] StringObjectDictionary requiredFieldValueDictionary)
		{
			Always.RequiresNotNull(publisherId, nameof(publisherId));
			Always.RequiresNotNull(writerGroupDescriptor, nameof(writerGroupDescriptor));
			Always.RequiresNotNull(dataSetWriterDescriptor, nameof(dataSetWriterDescriptor));
			Always.RequiresNotNull(requiredFieldValueDictionary, nameof(requiredFieldValueDictionary));

			// The dictionary and descriptors are stored by reference, not copied; callers that
			// reuse them later will see this filter change with them, including
			// StringObjectDictionary.Empty.
			AllowDataMessages = allowDataMessages;
			AllowEventMessages = allowEventMessages;
			_dataSetWriterDescriptor = dataSetWriterDescriptor;
			_requiredFieldValueDictionary = requiredFieldValueDictionary;
			_publisherId = publisherId;
			_writerGroupDescriptor = writerGroupDescriptor;
		}

		/// <summary>
		/// Copy constructor.
		/// </summary>
		public UASubscribeDataSetFilter([NotNull] UASubscribeDataSetFilter subscribeDataSetFilter)
			: base(Always.PassThroughNonNull(subscribeDataSetFilter, nameof(subscribeDataSetFilter)))
		{
			// Descriptors, publisher Id and required values are copied so the clone shares no
			// mutable state with the source; the origin pattern is a string and can be shared.
			AllowDataMessages = subscribeDataSetFilter.AllowDataMessages;
			AllowEventMessages = subscribeDataSetFilter.AllowEventMessages;
			_dataSetWriterDescriptor = new UADataSetWriterDescriptor(subscribeDataSetFilter.DataSetWriterDescriptor);
			_originPattern = subscribeDataSetFilter.OriginPattern;
			// Values are only weakly cloned, so reference values that WeakClone does not copy stay
			// shared between the clone and the source.
			_requiredFieldValueDictionary = new StringObjectDictionary(
				subscribeDataSetFilter.RequiredFieldValueDictionary.ToDictionary(
					pair => pair.Key,
					pair => (object)ObjectUtilities.WeakClone(pair.Value)));
			_publisherId = new UAPublisherId(subscribeDataSetFilter.PublisherId);
			_writerGroupDescriptor = new UAWriterGroupDescriptor(subscribeDataSetFilter.WriterGroupDescriptor);
		}

		/// <summary>
		/// Default.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		public static UASubscribeDataSetFilter Default => new UASubscribeDataSetFilter();

		/// <summary>
		/// ==
		/// </summary>
		public static bool operator ==([CanBeNull] UASubscribeDataSetFilter left, [CanBeNull] UASubscribeDataSetFilter right) => Equals(left, right);

		/// <summary>
		/// !=
		/// </summary>
		public static bool operator !=([CanBeNull] UASubscribeDataSetFilter left, [CanBeNull] UASubscribeDataSetFilter right) => !Equals(left, right);

		/// <summary>
		/// Implicit cast.
		/// </summary>
		[CanBeNull, ContractAnnotation("null => null; notnull => notnull")]
		public static implicit operator UASubscribeDataSetFilter([CanBeNull] UAPublisherId publisherId) => FromUAPublisherId(publisherId);

		/// <summary>
		/// Creates a new instance.
		/// </summary>
		[NotNull]
		public static UASubscribeDataSetFilter Create(UAPublisherIdType publisherIdType, [CanBeNull] object identifier) => new UASubscribeDataSetFilter(new UAPublisherId(publisherIdType, identifier));

		/// <summary>
		/// Converts from <see cref="UAPublisherId"/>.
		/// </summary>
		[CanBeNull, ContractAnnotation("null => null; notnull => notnull")]
		public static UASubscribeDataSetFilter FromUAPublisherId([CanBeNull] UAPublisherId publisherId) => (publisherId != null) ? new UASubscribeDataSetFilter(publisherId) : null;

		/// <summary>
		/// Update the values in <paramref name="subscribeDataSetFilter"/> from OPC UA elements from the configuration.
		/// </summary>
		/// <param name="subscribeDataSetFilter">
		/// Subscribe dataset filter to update the values to. Cannot be <c>null</c>.
		/// </param>
		/// <param name="effectiveTransportProfileUriString">
		/// OPC UA transport profile URI string of the underlying connection.
		/// </param>
		/// <param name="writerGroupElement">
		/// Writer group element to get the values from. Can be <c>null</c>.
		/// </param>
		/// <param name="dataSetWriterElement">
		/// Dataset writer element to get the values from. Can be <c>null</c>.
		/// </param>
		/// <param name="groupDataSetWriterElements">
		/// Dataset writer elements from the writer group <paramref name="writerGroupElement"/>.
		/// Only need to be provided if the subscription is truncated (but not null if the payload contains <c>DataSetWriterId</c>).
		/// </param>
		/// <param name="dataSetMetaData">
		/// Effective dataset metadata.
		/// </param>
		/// <param name="relaxed">
		/// Is the function allowed to ignore invalid required fields in the subscribe dataset filter?
		/// </param>
		[CanBeNull]
		public static Exception? UpdateFromElements([NotNull] UASubscribeDataSetFilter subscribeDataSetFilter,
			[NotNull] string effectiveTransportProfileUriString, [CanBeNull] UAWriterGroupElement? writerGroupElement,
			[CanBeNull] UADataSetWriterElement? dataSetWriterElement,
			[ItemNotNull] [CanBeNull] IReadOnlyList<UADataSetWriterElement>? groupDataSetWriterElements,
			[CanBeNull] UADataSetMetaData? dataSetMetaData, bool relaxed)
		{
			Always.RequiresNotNull(subscribeDataSetFilter, nameof(subscribeDataSetFilter));
			Always.RequiresNotNull(effectiveTransportProfileUriString, nameof(effectiveTransportProfileUriString));
			Always.RequiresNullOrAllNotNull(groupDataSetWriterElements, nameof(groupDataSetWriterElements));

			var providesHeader = false;
			var providesGroupNameHeader = false;
			var providesPublisherIdHeader = false;

			if (writerGroupElement != null)
			{
				// Only the first scope level of the element's custom properties is merged into the
				// descriptor; existing entries not present in the element are kept.
				subscribeDataSetFilter.WriterGroupDescriptor.CustomPropertyValueDictionary.UpdateRange(
					writerGroupElement.CustomPropertyValueDictionary.RestrictScope(1));
				// The flags are OR-accumulated across the group and the writer element, so either
				// one providing a header field is enough to keep it in the filter.
				providesPublisherIdHeader |= writerGroupElement.ProvidesPublisherId ?? false;
				providesHeader |= writerGroupElement.ProvidesWriterGroupId ?? false;
				providesGroupNameHeader |= writerGroupElement.ProvidesWriterGroupName ?? false;

				if (groupDataSetWriterElements != null && writerGroupElement.NeedsDataSetIndex)
				{
					// An explicit writer Id already on the filter wins; otherwise the configured
					// element's Id is used, and 0 means no Id is known so no index is computed.
					var dataSetWriterId = subscribeDataSetFilter.DataSetWriterDescriptor.DataSetWriterId;
					if (dataSetWriterId == 0)
						dataSetWriterId = dataSetWriterElement?.DataSetWriterId ?? 0;

					if (dataSetWriterId != 0)
					{
						// We prefer this order, to give us a chance of comparing this with source index on the
						// publisher side.
						var index =
							groupDataSetWriterElements
								.Where(element => element.DataSetWriterId != 0)
								.OrderBy(element => element.DataSetWriterId)
								.FindIndex(element => element.DataSetWriterId == dataSetWriterId);
						subscribeDataSetFilter.DataSetWriterDescriptor.DataSetIndex = index;
					}
				}
			}

			if (dataSetWriterElement != null)
			{
				subscribeDataSetFilter.DataSetWriterDescriptor.CustomPropertyValueDictionary.UpdateRange(
					dataSetWriterElement.CustomPropertyValueDictionary.
						RestrictScope(1));
				providesPublisherIdHeader |= dataSetWriterElement.ProvidesPublisherId ?? false;
				providesGroupNameHeader |= dataSetWriterElement.ProvidesWriterGroupName ?? false;
				// The writer Id is kept only when the group allows providing it and it actually
				// travels, either in the payload header or because the writer element provides it;
				// otherwise 0, which leaves the Id out of the filter.
				subscribeDataSetFilter.DataSetWriterDescriptor.DataSetWriterId =
					((writerGroupElement?.AllowsProvidingDataSetWriterId ?? false) && (
						(writerGroupElement?.ProvidesPayloadHeader ?? false) ||
						(dataSetWriterElement.ProvidesDataSetWriterId ?? false)))
						? dataSetWriterElement.DataSetWriterId
						: 0;
				// Same rule as the Id: the name is kept only when it can appear in the message,
				// otherwise it is cleared to empty.
				subscribeDataSetFilter.DataSetWriterDescriptor.Name =
					((writerGroupElement?.AllowsProvidingDataSetWriterName ?? false) && (
						(writerGroupElement?.ProvidesPayloadHeader ?? false) ||
						(dataSetWriterElement.ProvidesDataSetWriterName ?? false)))
						? dataSetWriterElement.Name
						: string.Empty;

				// A key frame count of 0 is treated as an event-only writer and a nonzero count as
				// data-only. The flag is narrowed only when the other kind is still allowed, so a
				// filter that already excludes one kind is never left rejecting both.
				if (dataSetWriterElement.KeyFrameCount == 0)
				{
					// Only event messages
					if (subscribeDataSetFilter.AllowEventMessages)
						subscribeDataSetFilter.AllowDataMessages = false;
				}
				else
				{
					if (subscribeDataSetFilter.AllowDataMessages)
						subscribeDataSetFilter.AllowEventMessages = false;
				}
			}

			// The publisher Id is dropped unless some element says it is sent, because filtering
			// on a field absent from the message would reject everything.
			if (!providesPublisherIdHeader)
				subscribeDataSetFilter.PublisherId = UAPublisherId.Null;
			// When providesHeader is set it was set from writerGroupElement, so writerGroupElement
			// is not null here.
			subscribeDataSetFilter.WriterGroupDescriptor.WriterGroupId =
				providesHeader ? writerGroupElement.WriterGroupId : 0;
			subscribeDataSetFilter.WriterGroupDescriptor.Name =
				providesGroupNameHeader ? (writerGroupElement?.Name ?? string.Empty) : string.Empty;

			if (dataSetMetaData != null)
			{
				// A missing group element keeps the class Id (default true), while a missing
				// writer element clears the minor version (default false); the two defaults differ
				// on purpose of the shown expressions, so changing a ?? default changes which
				// metadata parts are compared.
				if (!(writerGroupElement?.ProvidesDataSetClassId ?? true))
					dataSetMetaData.DataSetClassId = Guid.Empty;
				if (!(writerGroupElement?.AllowsProvidingMetaDataVersion ?? true) ||
					!(dataSetWriterElement?.ProvidesMajorVersion ?? true))
					dataSetMetaData.ConfigurationVersion.MajorVersionTime = 0L;
				if (!((writerGroupElement?.AllowsProvidingMetaDataVersion ?? true) &&
					(dataSetWriterElement?.ProvidesMinorVersion ?? false)))
					dataSetMetaData.ConfigurationVersion.MinorVersionTime = 0L;
				// New keys are gathered in a separate dictionary and merged at the end, because
				// adding to the source dictionary while enumerating it would invalidate the
				// enumeration.
				var requiredFieldValueDictionary = subscribeDataSetFilter.RequiredFieldValueDictionary;
				var newRequiredFieldValueDictionary = new StringObjectDictionary();

				// For transports that carry indexes, each index key is also mapped to the field
				// name it denotes, so the filter holds both forms.
				if (UAPubSubUtilities.TransportsFieldIndexesInSubscribe(effectiveTransportProfileUriString))
				{
					foreach (var pair in requiredFieldValueDictionary)
					{
						var key = pair.Key;
						if (IndexedNameUtilities.NameIsIndex(key))
						{
							if (!IndexedNameUtilities.TryParseIndexFromName(key, out var index))
							{
								// In relaxed mode an unparsable index key is skipped and left in
								// the dictionary unchanged; otherwise the first bad key aborts
								// with an exception returned, not thrown, and the filter may
								// already be partly updated.
								if (relaxed)
									continue;
								return new CustomException($"Invalid syntax of required field index \"{key}\" in the OPC-UA subscribe dataset filter.")
									.SetErrorId("BriviNex.{A991A997}");
							}
							// Only the upper bound is checked here; a successful parse is relied
							// on for the lower bound.
							if (index >= dataSetMetaData.Fields.Count)
							{
								if (relaxed)
									continue;
								return new CustomException($"Required field index \"{key}\" is out of bounds. The dataset metadata \"{dataSetMetaData.Name}\" contains {dataSetMetaData.FieldCount} fields.")
									.SetErrorId("BriviNex.{B1A1F12E}");
							}
							newRequiredFieldValueDictionary[dataSetMetaData.Fields[index].Name] = pair.Value;
						}
					}
				}
				// For transports that carry names, each name key is resolved by ordinal,
				// case-sensitive match against the metadata fields and an index key is added for
				// it.
				if (UAPubSubUtilities.TransportsFieldNamesInSubscribe(effectiveTransportProfileUriString))
				{
					foreach (var pair in requiredFieldValueDictionary)
					{
						var key = pair.Key;
						if (!IndexedNameUtilities.NameIsIndex(key))
						{
							var index =
								dataSetMetaData.Fields.FindIndex(data =>
									string.Equals(data.Name, key, StringComparison.Ordinal));
							// The first field with a matching name wins if names repeat.
							if (index == -1)
							{
								if (relaxed)
									continue;
								return new CustomException($"Cannot find requested field \"{key}\" in dataset metadata \"{dataSetMetaData.Name}\" in the OPC-UA PubSub configuration.")
									.SetErrorId("BriviNex.{DB84118D}");
							}

							newRequiredFieldValueDictionary[IndexedNameUtilities.FormatNameFromIndex(index)] =
								pair.Value;
						}
					}
				}

				// Existing keys with the same name or index are overwritten by the converted
				// value; original keys are never removed here.
				foreach (var pair in newRequiredFieldValueDictionary)
					requiredFieldValueDictionary[pair.Key] = pair.Value;
			}

			// Null means success; failures are reported through the returned exception.
			return null;
		}

		/// <summary>
		/// Updates the subscribe dataset filter from a <see cref="UAPublishedDataSetSourceElement"/>.
		/// </summary>
		/// <param name="subscribeDataSetFilter">Subscribe filter. Cannot be <c>null</c>.</param>
		/// <param name="publishedDataSetSourceElement">Published dataset source element. Can be <c>null</c>.</param>
		public static void UpdateFromPublishedDataSetSourceElement([NotNull] UASubscribeDataSetFilter subscribeDataSetFilter,
			[CanBeNull] UAPublishedDataSetSourceElement? publishedDataSetSourceElement)
		{
			Always.RequiresNotNull(subscribeDataSetFilter, nameof(subscribeDataSetFilter));

			// Data-item sources allow only data messages, event sources only events, any other
			// source kind both; a null source leaves the flags untouched.
			switch (publishedDataSetSourceElement)
			{
				case UAPublishedDataItemsElement publishedDataItemsElement:
					subscribeDataSetFilter.AllowDataMessages = true;
					subscribeDataSetFilter.AllowEventMessages = false;
					break;
				case UAPublishedEventsElement publishedEventsElement:
					subscribeDataSetFilter.AllowDataMessages = false;
					subscribeDataSetFilter.AllowEventMessages = true;
					break;
				case null:
					break;
				default:
					subscribeDataSetFilter.AllowDataMessages = true;
					subscribeDataSetFilter.AllowEventMessages = true;
					break;
			}
		}

		/// <summary>
		/// Determines whether the filter allows (variable) data messages through.
		/// </summary>
		[Category("Advanced")]
		[Description("Determines whether the filter allows (variable) data messages through.")]
		[DisplayName("Allow Data Messages")]
		[DefaultValue(true)]
		[PropertyBehavior]
		public bool AllowDataMessages { get; set; }

		/// <summary>
		/// Determines whether the filter allows event messages through.
		/// </summary>
		[Category("Advanced")]
		[Description("Determines whether the filter allows event messages through.")]
		[DisplayName("Allow Event Messages")]
		[DefaultValue(true)]
		[PropertyBehavior]
		public bool AllowEventMessages { get; set; }

		/// <summary>
		/// Specifies the (optional) dataset writer filtering.
		/// </summary>
		[Category("General")]
		[Description("Specifies the (optional) dataset writer filtering.")]
		[DisplayName("Dataset Writer Descriptor")]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[PropertyBehavior]
		public UADataSetWriterDescriptor DataSetWriterDescriptor
		{
			[Pure] get => _dataSetWriterDescriptor;
			set => _dataSetWriterDescriptor = Always.PassThroughNonNull(value);
		}

		/// <summary>
		/// Determines whether the filtering by dataset writer is performed.
		/// </summary>
		[Category("Classification")]
		[Description("Determines whether the filtering by dataset writer is performed.")]
		[DisplayName("Has Dataset Writer Descriptor")]
		[DefaultValue(false)]
		public bool HasDataSetWriterDescriptor => !DataSetWriterDescriptor.IsNull;

		/// <summary>
		/// Determines whether the filtering by origin pattern is performed.
		/// </summary>
		[Category("Classification")]
		[Description("Determines whether the filtering by origin pattern is performed.")]
		[DisplayName("Has Origin Pattern")]
		[DefaultValue(false)]
		public bool HasOriginPattern => !string.IsNullOrEmpty(OriginPattern);

		/// <summary>
		/// Determines whether the filtering by publisher Id is performed.
		/// </summary>
		[Category("Classification")]
		[Description("Determines whether the filtering by publisher Id is performed.")]
		[DisplayName("Has Publisher Id")]
		[DefaultValue(false)]
		public bool HasPublisherId => !PublisherId.IsNull;

		/// <summary>
		/// Determines whether the filtering by required field values is performed.
		/// </summary>
		[Category("Classification")]
		[Description("Determines whether the filtering by required field values is performed.")]
		[DisplayName("Has Required Field Values")]
		[DefaultValue(false)]
		public bool HasRequiredFieldValues => RequiredFieldValueDictionary.Count != 0;

		/// <summary>
		/// Determines whether the filtering by the writer group descriptor is performed.
		/// </summary>
		[Category("Classification")]
		[Description("Determines whether the filtering by the writer group descriptor is performed.")]
		[DisplayName("Has Writer Group Descriptor")]
		[DefaultValue(false)]
		public bool HasWriterGroupDescriptor => !WriterGroupDescriptor.IsNull;

		/// <summary>
		/// Specifies the (optional) origin filtering by a pattern.
		/// </summary>
		[Category("Advanced")]
		[Description("Specifies the (optional) origin filtering by a pattern.")]
		[DisplayName("Origin Pattern")]
		[DefaultValue("")]
		[NotNull]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[PropertyBehavior]
		public string OriginPattern
		{
			get => _originPattern;
			set => _originPattern = Always.PassThroughNonNull(value);
		}

		/// <summary>
		/// Specifies the (optional) publisher Id filtering.
		/// </summary>
		[Category("General")]
		[Description("Specifies the (optional) publisher Id filtering.")]
		[DisplayName("Publisher Id")]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[PropertyBehavior]
		public UAPublisherId PublisherId
		{
			get => _publisherId;
			set => _publisherId = Always.PassThroughNonNull(value);
		}

		/// <summary>
		/// Specifies filtering by given field values.
		/// </summary>
		[Category("Advanced")]
		[Description("Specifies filtering by given field values.")]
		[DisplayName("Required Field Value Dictionary")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[PropertyBehavior]
		[ElementsCanBeNull]
		public StringObjectDictionary RequiredFieldValueDictionary
		{
			get => _requiredFieldValueDictionary;
			set => _requiredFieldValueDictionary = Always.PassThroughNonNull(value);
		}

		/// <summary>
		/// Specifies the (optional) writer group filtering.
		/// </summary>
		[Category("General")]
		[Description("Specifies the (optional) writer group filtering.")]
		[DisplayName("Writer Group Descriptor")]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[PropertyBehavior]
		public UAWriterGroupDescriptor WriterGroupDescriptor
		{
			get => _writerGroupDescriptor;
			set => _writerGroupDescriptor = Always.PassThroughNonNull(value);
		}

		/// <summary>
		/// Determines whether the specified <see cref="object"/> is equal to this instance.
		/// </summary>
		/// <returns>true if the specified <see cref="object"/> is equal to this instance; otherwise, false.</returns>
		/// <param name="obj">Another object to compare to.</param>
		public override bool Equals(object? obj)
		{
			if (obj is null)
				return false;
			if (ReferenceEquals(this, obj))
				return true;
			return obj is UASubscribeDataSetFilter other && Equals(other);
		}

		/// <summary>
		/// Returns a hash code for this instance. <inheritdoc />
		/// </summary>
		/// <returns>A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.</returns>
		public override int GetHashCode()
		{
			unchecked
			{
				var hashCode = base.GetHashCode();
				// Origin pattern, message kind flags and required field values are left out of the
				// hash although Equals compares them; equal objects still hash equally, only
				// collisions rise.
				hashCode = (hashCode * 397) ^ _dataSetWriterDescriptor.GetHashCode();
				hashCode = (hashCode * 397) ^ _publisherId.GetHashCode();
				hashCode = (hashCode * 397) ^ _writerGroupDescriptor.GetHashCode();
				return hashCode;
			}
		}

		/// <summary>
		/// Determines whether this filter is strictly physical for a given transport profile.
		/// </summary>
		[Pure]
		[MustUseReturnValue]
		public bool IsStrictlyPhysical([NotNull] string transportProfileUriString,
			bool assumeTopicTree)
		{
			Always.RequiresNotNull(transportProfileUriString, nameof(transportProfileUriString));

			// Publisher Id and origin pattern do not take part; only the descriptors and required
			// field keys decide.
			return DataSetWriterDescriptor.IsStrictlyPhysical(transportProfileUriString, assumeTopicTree) &&
				WriterGroupDescriptor.IsStrictlyPhysical(transportProfileUriString, assumeTopicTree) &&
				RequiredFieldValuesAreStrictlyPhysical(transportProfileUriString);
		}

		/// <summary>
		/// Sets all the properties so that this filter is strictly logical.
		/// </summary>
		public void Logicalize()
		{
			// The publisher Id is cleared through the field, not the setter; the descriptors are
			// logicalized in place, so shared descriptor instances are changed for every holder.
			ResetPublisherId();
			WriterGroupDescriptor.Logicalize();
			DataSetWriterDescriptor.Logicalize();
			AllowDataMessages = true;
			AllowEventMessages = true;
		}

		/// <summary>
		/// <inheritdoc cref="_UASubscribeDataSetFilter.Physicalize" path="/summary"/>
		/// </summary>
		/// <param name="transportProfileUriString">
		/// Transport profile URI; one of UATransportProfileUri constants in UAInformationModel class.
		/// </param>
		/// <param name="assumeTopicTree">
		/// Whether the OPC UA PubSub server exposes its configuration as virtual OPC UA variable nodes. Typically <c>true</c>.
		/// </param>
		/// <param name="force">
		///  Whether to do physicalization even when the properties already appear to be resolved.</param>
		public void Physicalize([NotNull] string transportProfileUriString,
			bool assumeTopicTree, bool force)
		{
			Always.RequiresNotNull(transportProfileUriString, nameof(transportProfileUriString));
			// Without force the call is rejected when something still needs resolution, because
			// physicalizing would then drop keys that have no transport form yet.
			Always.RequiresState(force || !RequiresResolution(transportProfileUriString, assumeTopicTree));

			DataSetWriterDescriptor.Physicalize(transportProfileUriString, assumeTopicTree, force);
			WriterGroupDescriptor.Physicalize(transportProfileUriString, assumeTopicTree, force);
			PhysicalizeRequiredFieldValues(transportProfileUriString, force);
		}

		/// <summary>
		/// <inheritdoc cref="_UASubscribeDataSetFilter.PhysicalizeRequiredFieldValues" path="/summary"/>
		/// </summary>
		/// <param name="transportProfileUriString">
		/// Transport profile URI; one of UATransportProfileUri constants in UAInformationModel class.
		/// </param>
		/// <param name="force">
		/// Whether to do physicalization even when the properties already appear to be resolved.
		/// </param>
		public void PhysicalizeRequiredFieldValues([NotNull] string transportProfileUriString, bool force)
		{
			Always.RequiresNotNull(transportProfileUriString, nameof(transportProfileUriString));
			Always.RequiresState(force || !RequiredFieldValuesRequireResolution(transportProfileUriString));

			var namesToRemove = new List<string>();

			// Keys of a form the transport does not carry are removed; keys are collected first
			// since the dictionary cannot be changed while its keys are enumerated.
			if (!UAPubSubUtilities.TransportsFieldNamesInSubscribe(transportProfileUriString))
				namesToRemove.AddRange(RequiredFieldValueDictionary.Keys.Where((string s) => !IndexedNameUtilities.NameIsIndex(s)));
			if (!UAPubSubUtilities.TransportsFieldIndexesInSubscribe(transportProfileUriString))
				namesToRemove.AddRange(RequiredFieldValueDictionary.Keys.Where(IndexedNameUtilities.NameIsIndex));

			RequiredFieldValueDictionary.RemoveRange(namesToRemove);
		}

		/// <summary>
		/// <inheritdoc cref="_UASubscribeDataSetFilter.RequiredFieldValuesAreStrictlyPhysical" path="/summary"/>
		/// </summary>
		/// <param name="transportProfileUriString">
		/// Transport profile URI; one of UATransportProfileUri constants in UAInformationModel class.
		/// </param>
		[Pure]
		[MustUseReturnValue]
		public bool RequiredFieldValuesAreStrictlyPhysical([NotNull] string transportProfileUriString)
		{
			Always.RequiresNotNull(transportProfileUriString, nameof(transportProfileUriString));

			// Strictly physical means every key form present is one the transport carries; an
			// empty dictionary always qualifies.
			return
				RequiredFieldValuesContainNames.Implies(UAPubSubUtilities.TransportsFieldNamesInSubscribe(transportProfileUriString)) &&
				RequiredFieldValuesContainIndexes.Implies(UAPubSubUtilities.TransportsFieldIndexesInSubscribe(transportProfileUriString));
		}

		/// <summary>
		/// <inheritdoc cref="_UASubscribeDataSetFilter.RequiredFieldValuesRequireResolution" path="/summary"/>
		/// </summary>
		/// <param name="transportProfileUriString">
		/// Transport profile URI; one of UATransportProfileUri constants in UAInformationModel class.
		/// </param>
		[Pure]
		[MustUseReturnValue]
		public bool RequiredFieldValuesRequireResolution([NotNull] string transportProfileUriString)
		{
			Always.RequiresNotNull(transportProfileUriString, nameof(transportProfileUriString));
			
			// Resolution is needed only when the transport carries one form and the dictionary
			// holds just the other, so no usable key would remain after physicalizing.
			return
				(UAPubSubUtilities.TransportsFieldNamesInSubscribe(transportProfileUriString) && RequiredFieldValuesContainIndexes && !RequiredFieldValuesContainNames) ||
				(UAPubSubUtilities.TransportsFieldIndexesInSubscribe(transportProfileUriString) && RequiredFieldValuesContainNames && !RequiredFieldValuesContainIndexes);
		}

		/// <summary>
		/// <inheritdoc cref="_UASubscribeDataSetFilter.RequiresResolution" path="/summary"/>
		/// </summary>
		/// <param name="transportProfileUriString">
		/// Transport profile URI; one of UATransportProfileUri constants in UAInformationModel class.
		/// </param>
		/// <param name="assumeTopicTree">
		/// Whether the OPC UA PubSub server provides a topic tree (non-standard). Typically <c>false</c>.
		/// </param>
		public bool RequiresResolution([NotNull] string transportProfileUriString, bool assumeTopicTree)
		{
			Always.RequiresNotNull(transportProfileUriString, nameof(transportProfileUriString));

			return DataSetWriterDescriptor.RequiresResolution(transportProfileUriString, assumeTopicTree) || WriterGroupDescriptor.RequiresResolution(transportProfileUriString, assumeTopicTree) || RequiredFieldValuesRequireResolution(transportProfileUriString);
		}

		/// <summary>
		/// Returns a string that describes this instance.
		/// </summary>
		/// <returns>A string describing the filtering performed.</returns>
		public override string ToString() => ToString(null, null);

		/// <summary>
		/// Returns a string that describes this instance, given specified format.
		/// </summary>
		/// <param name="format">Format, e.g. "F" or "G".</param>
		/// <returns>A string describing the filtering performed.</returns>
		[NotNull]
		public string ToString([CanBeNull] string format) => ToString(format, null);

		/// <inheritdoc cref="Parameters.Clone" />
		public override object Clone() => DeepClone();

		/// <summary>
		/// Returns a string that describes this instance, given specified format.
		/// </summary>
		/// <param name="format">Format, e.g. "F" or "G".</param>
		/// <param name="formatProvider">Format provider.</param>
		/// <returns>A string describing the filtering performed.</returns>
		public string ToString([CanBeNull] string format, [CanBeNull] IFormatProvider formatProvider)
		{
			var list = new List<string>();
			if (HasPublisherId)
			{
				// Each part is formatted with the caller's provider; parts for unset filtering are
				// omitted, so a filter that allows nothing and filters nothing yields an empty
				// string.
				list.Add(((FormattableString)$"publisher={PublisherId}").ToString(formatProvider));
			}
			if (HasWriterGroupDescriptor)
			{
				list.Add(((FormattableString)$"group={WriterGroupDescriptor.ToString(format, formatProvider)}").ToString(formatProvider));
			}
			if (HasDataSetWriterDescriptor)
			{
				list.Add(((FormattableString)$"writer={DataSetWriterDescriptor.ToString(format, formatProvider)}").ToString(formatProvider));
			}
			// When neither kind is allowed, no message kind part is shown at all.
			if (AllowDataMessages || AllowEventMessages)
			{
				var messageKindList = new List<string>();
				if (AllowDataMessages)
					messageKindList.Add("data");
				if (AllowEventMessages)
					messageKindList.Add("event");
				list.Add(string.Join("/", messageKindList));
			}
			if (HasRequiredFieldValues)
			{
				list.Add(((FormattableString)$"required fields: {RequiredFieldValueDictionary.Count}").ToString(formatProvider));
			}
			if (HasOriginPattern)
			{
				list.Add(((FormattableString)$"origin~{OriginPattern}").ToString(formatProvider));
			}
			return string.Join(", ", list);
		}

		/// <inheritdoc cref="_UASubscribeDataSetFilter.DisplayString" />
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		string _UASubscribeDataSetFilter.DisplayString => ToString();

		/// <inheritdoc cref="_Parameters.StandardName" />
		[DebuggerBrowsable(DebuggerBrowsableState.Never), IgnoreDataMember]
		string? _UASubscribeDataSetFilter.StandardName // with respect to change to non-nullable strings in .NET 5.0.
		{
			get => ((_Parameters)this).StandardName;
			// A null from the COM side is passed through with the nullability warning suppressed;
			// the base property decides what null means.
			set => ((_Parameters)this).StandardName = value!;
		}

		/// <inheritdoc cref="_UASubscribeDataSetFilter.OriginPattern" />
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		string? _UASubscribeDataSetFilter.OriginPattern // with respect to change to non-nullable strings in .NET 5.0.
		{
			get => OriginPattern;
			// COM callers may pass null; it is stored as empty, which means no origin filtering.
			set => OriginPattern = value ?? "";
		}

		/// <inheritdoc cref="_UASubscribeDataSetFilter.IsStrictlyPhysical" />
		bool _UASubscribeDataSetFilter.IsStrictlyPhysical(string transportProfileUriString, bool assumeTopicTree)
			=> IsStrictlyPhysical(transportProfileUriString ?? "", assumeTopicTree);

		/// <inheritdoc cref="_UASubscribeDataSetFilter.Physicalize" />
		void _UASubscribeDataSetFilter.Physicalize(string transportProfileUriString, bool assumeTopicTree, bool force)
			=> Physicalize(transportProfileUriString ?? "", assumeTopicTree, force);

		/// <inheritdoc cref="_UASubscribeDataSetFilter.PhysicalizeRequiredFieldValues" />
		void _UASubscribeDataSetFilter.PhysicalizeRequiredFieldValues(string transportProfileUriString, bool force)
			=> PhysicalizeRequiredFieldValues(transportProfileUriString ?? "", force);

		/// <inheritdoc cref="_UASubscribeDataSetFilter.RequiredFieldValuesAreStrictlyPhysical" />
		bool _UASubscribeDataSetFilter.RequiredFieldValuesAreStrictlyPhysical(string transportProfileUriString)
			=> RequiredFieldValuesAreStrictlyPhysical(transportProfileUriString ?? "");

		/// <inheritdoc cref="_UASubscribeDataSetFilter.RequiredFieldValuesRequireResolution"/>
		bool _UASubscribeDataSetFilter.RequiredFieldValuesRequireResolution(string transportProfileUriString)
			=> RequiredFieldValuesRequireResolution(transportProfileUriString ?? "");

		/// <inheritdoc cref="_UASubscribeDataSetFilter.RequiresResolution" />
		bool _UASubscribeDataSetFilter.RequiresResolution(string transportProfileUriString, bool assumeTopicTree)
			=> RequiresResolution(transportProfileUriString ?? "", assumeTopicTree);

		/// <summary>
		/// Gets the type of this instance.
		/// </summary>
		Type _UASubscribeDataSetFilter.GetType() => GetType();

		/// <summary>
		/// Reads XML.
		/// </summary>
		protected override void ReadXmlElement(XmlReader reader)
		{
			// Elements are read in the same fixed order they are written, so the order here must
			// match WriteXmlElement.
			base.ReadXmlElement(reader);
			AllowDataMessages = reader.ReadElementContentAsBooleanWithDefault("AllowDataMessages", XmlNs, defaultValue: true);
			AllowEventMessages = reader.ReadElementContentAsBooleanWithDefault("AllowEventMessages", XmlNs, defaultValue: true);
			DataSetWriterDescriptor = reader.DeserializeWithDefault("DataSetWriterDescriptor", XmlNs, UADataSetWriterDescriptor.Null);
			// The origin pattern is always written, unlike the other elements, so it has no
			// default when read.
			OriginPattern = reader.ReadElementStringNonNull("OriginPattern", XmlNs);
			PublisherId = reader.DeserializeWithDefault("PublisherId", XmlNs, UAPublisherId.Null);
			RequiredFieldValueDictionary = reader.DeserializeWithDefault("RequiredFieldValueDictionary", XmlNs, StringObjectDictionary.Empty);
			WriterGroupDescriptor = reader.DeserializeWithDefault("WriterGroupDescriptor", XmlNs, UAWriterGroupDescriptor.Null);
		}

		/// <summary>
		/// Writes XML.
		/// </summary>
		protected override void WriteXmlElement(XmlWriter writer)
		{
			base.WriteXmlElement(writer);
			writer.WriteElementStringAsBooleanWithDefault("AllowDataMessages", XmlNs, AllowDataMessages, defaultValue: true);
			writer.WriteElementStringAsBooleanWithDefault("AllowEventMessages", XmlNs, AllowEventMessages, defaultValue: true);
			writer.SerializeWithDefault("DataSetWriterDescriptor", XmlNs, DataSetWriterDescriptor, UADataSetWriterDescriptor.Null);
			writer.WriteElementString("OriginPattern", XmlNs, OriginPattern);
			writer.SerializeWithDefault("PublisherId", XmlNs, PublisherId, UAPublisherId.Null);
			writer.SerializeWithDefault("RequiredFieldValueDictionary", XmlNs, RequiredFieldValueDictionary, StringObjectDictionary.Empty);
			writer.SerializeWithDefault("WriterGroupDescriptor", XmlNs, WriterGroupDescriptor, UAWriterGroupDescriptor.Null);
		}

		/// <summary>
		/// Whether the required field values dictionary contains indexes.
		/// </summary>
		[DefaultValue(false)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool RequiredFieldValuesContainIndexes => RequiredFieldValueDictionary.Keys.Any(IndexedNameUtilities.NameIsIndex);

		/// <summary>
		/// Whether the required field values dictionary contains Names.
		/// </summary>
		[DefaultValue(false)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool RequiredFieldValuesContainNames => RequiredFieldValueDictionary.Keys.Any(s => !IndexedNameUtilities.NameIsIndex(s));

		/// <summary>
		/// XML namespace.
		/// </summary>
		[NotNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string XmlNs => ObjectUtilities.DataContractStaticNamespace<UASubscribeDataSetFilter>(this);

		/// <summary>
		/// Clone.
		/// </summary>
		[NotNull]
		private UASubscribeDataSetFilter DeepClone() => new UASubscribeDataSetFilter(this);

		private bool Equals([NotNull] UASubscribeDataSetFilter other)
		{
			// Required values are compared by content, not by reference.
			return base.Equals(other) && _dataSetWriterDescriptor.Equals(other._dataSetWriterDescriptor) && _originPattern == other.OriginPattern && _publisherId.Equals(other._publisherId) && _writerGroupDescriptor.Equals(other._writerGroupDescriptor) && AllowDataMessages == other.AllowDataMessages && AllowEventMessages == other.AllowEventMessages && RequiredFieldValueDictionary.ContentEquals(other.RequiredFieldValueDictionary);
		}

		/// <summary>
		/// Object invariant.
		/// </summary>
		[UsedImplicitly]
		private void ObjectInvariant()
		{
		}

		/// <summary>
		/// Resets the value to <c>null</c>.
		/// </summary>
		private void ResetDataSetWriterDescriptor() => DataSetWriterDescriptor = UADataSetWriterDescriptor.Null;

		/// <summary>
		/// Returns <c>true</c> when the value is non-<c>null</c>.
		/// </summary>
		private bool ShouldSerializeDataSetWriterDescriptor() => !DataSetWriterDescriptor.IsNull;

		/// <summary>
		/// Resets the value to empty.
		/// </summary>
		private void ResetRequiredFieldValueDictionary() => RequiredFieldValueDictionary.Clear();

		/// <summary>
		/// Returns <c>true</c> when the value is non-empty.
		/// </summary>
		private bool ShouldSerializeRequiredFieldValueDictionary() => RequiredFieldValueDictionary.Count != 0;

		/// <summary>
		/// Resets the value to <c>null</c>.
		/// </summary>
		private void ResetPublisherId() => _publisherId = UAPublisherId.Null;

		/// <summary>
		/// Returns <c>true</c> when the value is non-<c>null</c>.
		/// </summary>
		private bool ShouldSerializePublisherId() => !_publisherId.IsNull;

		/// <summary>
		/// Resets the value to <c>null</c>.
		/// </summary>
		private void ResetWriterGroupDescriptor() => WriterGroupDescriptor = UAWriterGroupDescriptor.Null;

		/// <summary>
		/// Returns <c>true</c> when the value is non-<c>null</c>.
		/// </summary>
		private bool ShouldSerializeWriterGroupDescriptor() => !WriterGroupDescriptor.IsNull;

		/// <summary>
		/// Never null: every setter and constructor checks, and a no-filter state is represented by
		/// the Null descriptor instance instead.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private UADataSetWriterDescriptor _dataSetWriterDescriptor;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[ElementsCanBeNull]
		[NotNull]
		private StringObjectDictionary _requiredFieldValueDictionary;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private UAPublisherId _publisherId;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private UAWriterGroupDescriptor _writerGroupDescriptor;

		/// <summary>
		/// Starts empty so a freshly constructed filter has no origin filtering and the non-null
		/// rule holds before any setter runs.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private string _originPattern = "";
	}
}
