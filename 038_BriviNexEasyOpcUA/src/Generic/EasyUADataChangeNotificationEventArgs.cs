using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Xml.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.Utilities;

namespace BriviNex.EasyOpc.UA.Generic
{
	/// <summary>
	/// A generic structure holding the arguments of the data change notifications.
	/// </summary>
	[Serializable]
	[ComVisible(false)]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
	public sealed class EasyUADataChangeNotificationEventArgs<T>
		: EasyUADataChangeNotificationEventArgs
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="EasyUADataChangeNotificationEventArgs{T}"/> class.
		/// </summary>
		public EasyUADataChangeNotificationEventArgs()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="EasyUADataChangeNotificationEventArgs{T}"/> class.
		/// </summary>
		/// <param name="eventArgs">The base class event arguments.</param>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		[ContractVerification(false)]
		internal EasyUADataChangeNotificationEventArgs([NotNull] EasyUADataChangeNotificationEventArgs eventArgs)
			: base(eventArgs)
		{
			// The notification must be valid for T according to IsValid<T>. A mismatch is rejected
			// with an ArgumentException.
			ContractUtils.RequiresNotNull(eventArgs, nameof(eventArgs));
			// ReSharper disable once PossibleNullReferenceException
			Contract.Requires<ArgumentException>(EasyUADataChangeNotificationEventArgsUtilities.IsValid<T>(eventArgs));
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="EasyUADataChangeNotificationEventArgs{T}"/>
		/// class with serialized data.
		/// </summary>
		/// <param name="info">The SerializationInfo that holds the serialized object data.</param>
		/// <param name="context">The StreamingContext that contains contextual information about the source or destination.</param>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		private EasyUADataChangeNotificationEventArgs([NotNull] SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			ContractUtils.RequiresNotNull(info, nameof(info));
		}

		/// <summary>
		/// Converts an untyped event arguments to a typed ones.
		/// </summary>
		/// <param name="untypedEventArgs">
		/// Untyped event arguments to be converted.
		/// </param>
		/// <returns>
		/// The converted event arguments.
		/// </returns>
		[NotNull]
		internal static EasyUADataChangeNotificationEventArgs<T> FromUntyped([NotNull] EasyUADataChangeNotificationEventArgs untypedEventArgs)
		{
			ContractUtils.RequiresNotNull(untypedEventArgs, nameof(untypedEventArgs));
			ContractUtils.EnsuresNotNullResult<EasyUADataChangeNotificationEventArgs<T>>();

			// The typed instance is built through the internal checking constructor, so any
			// notification that IsValid<T> rejects cannot be turned into a typed one.
			EasyUADataChangeNotificationEventArgs<T> result = new EasyUADataChangeNotificationEventArgs<T>(untypedEventArgs);
			return result;
		}

		/// <summary>
		/// Gets the current (new) UAAttributeData{T} (a typed value, timestamp and quality) of the OPC monitored item.
		/// Null reference when Exception is not null.
		/// </summary>
		[DefaultValue(null)]
		[CanBeNull]
		[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_UAAttributeData")]
		[Description("Gets the current (new) UAAttributeData{T} (a typed value, timestamp and quality) of the OPC monitored item. Null reference when Exception is not null.")]
		[PropertyBehavior(true)]
		[XmlIgnore]
		public UAAttributeData<T> TypedAttributeData
		{
			[System.Diagnostics.Contracts.Pure]
			[JetBrains.Annotations.Pure]
			get => (UAAttributeData<T>) this.AttributeData;
			// Assigning through the untyped property, so any checks the base setter applies also
			// apply here.
			set => this.AttributeData = value;
		}

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		/// <returns>
		/// A new object that is a copy of this instance.
		/// </returns>
		public override Object Clone()
		{
			return DeepClone();
		}

		/// <summary>
		/// Asserts if the attribute data is incompatible with the current event args.
		/// </summary>
		/// <param name="attributeData">Attribute data.</param>
		protected override void CheckAttributeData(UAAttributeData attributeData)
		{
			base.CheckAttributeData(attributeData);
			// Ensure the provided value is compatible with the T type:
			if ((attributeData != null) && (!(attributeData is UAAttributeData<T>)))
			{
				// Only typed attribute data, or null, is accepted. An untyped UAAttributeData
				// holding a T value is still rejected.
				throw new ArgumentException(Resource1.EasyUADataChangeNotificationEventArgs_CheckAttributeData_IncompatibleType, nameof(attributeData));
			}
		}

		/// <summary>
		/// Create a deep copy of the current object.
		/// </summary>
		[NotNull]
		[SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
		private EasyUADataChangeNotificationEventArgs<T> DeepClone()
		{
			ContractUtils.EnsuresNotNullResult<EasyUADataChangeNotificationEventArgs<T>>();
			// The copy goes through the same constructor as FromUntyped, so it is subject to the
			// same IsValid<T> requirement.
			EasyUADataChangeNotificationEventArgs<T> result = new EasyUADataChangeNotificationEventArgs<T>(this);
			return result;
		}
	}
}
