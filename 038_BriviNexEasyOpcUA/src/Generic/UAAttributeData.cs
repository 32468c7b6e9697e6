using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.ComponentModel;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Generic
{
	/// <summary>
	/// A generic structure representing data value with time stamp and quality.
	/// </summary>
	[Serializable]
	[ComVisible(false)]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	[SecuritySafeCritical]
	[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
	[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	public sealed class UAAttributeData<T> : UAAttributeData
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="UAAttributeData{T}"/> class.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public UAAttributeData()
		{

        }

		/// <summary>
		/// Initializes a new instance of the <see cref="UAAttributeData{T}"/> class.
		/// </summary>
		/// <param name="value">
		/// Data value.
		/// </param>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public UAAttributeData([CanBeNull] T value)
			: base(value)
		{
			// Everything is done in the base constructor.
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="UAAttributeData{T}"/> class.
		/// </summary>
		/// <param name="attributeData">
		/// The attribute data to initialize with.
		/// </param>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public UAAttributeData([NotNull] UAAttributeData attributeData)
			: base(attributeData.Value, attributeData.StatusCode, attributeData.SourceTimestamp, attributeData.ServerTimestamp)
		{
			ContractUtils.RequiresNotNull(attributeData, nameof(attributeData));
			// The untyped value must be null or already a T. No conversion is attempted, so a
			// boxed int would not satisfy T = long.
			Contract.Requires(attributeData.Value == null || attributeData.Value is T);
			// A typed instance always carries a status code. An untyped source without one is
			// rejected.
			Contract.Requires(attributeData.StatusCode != null);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="UAAttributeData{T}"/> class.
		/// </summary>
		/// <param name="attributeData">
		/// The attribute data to initialize with.
		/// </param>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public UAAttributeData([NotNull] UAAttributeData<T> attributeData)
			: base(attributeData)
		{
			ContractUtils.RequiresNotNull(attributeData, nameof(attributeData));
			// The same status code rule applies when copying from another typed instance.
			Contract.Requires<ArgumentException>(attributeData.StatusCode != null, "The StatusCode must be specified in the UAAttributeData<T>.");
		}


		/// <summary>
		/// Initializes a new instance of the <see cref="UAAttributeData{T}"/> class.
		/// </summary>
		/// <param name="value">
		/// Data value to initialize this structure with.
		/// </param>
		/// <param name="statusCode">
		/// Status code to initialize this structure with.
		/// </param>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public UAAttributeData([CanBeNull] T value, [NotNull] UAStatusCode statusCode)
			: base(value, statusCode)
		{
			ContractUtils.RequiresNotNull(statusCode, nameof(statusCode));
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="UAAttributeData{T}"/> class.
		/// </summary>
		/// <param name="value">
		/// Data value to initialize this structure with.
		/// </param>
		/// <param name="statusCode">
		/// Status code to initialize this structure with.
		/// </param>
		/// <param name="sourceTimestamp">
		/// The source time to initialize this structure with.
		/// </param>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public UAAttributeData([CanBeNull] T value, [NotNull] UAStatusCode statusCode, DateTime sourceTimestamp)
			: base(value, statusCode, sourceTimestamp)
		{
			ContractUtils.RequiresNotNull(statusCode, nameof(statusCode));
			// The timestamp is checked after the base has stored it. An invalid time makes
			// construction fail.
			UAUtilities.ValidateTime(sourceTimestamp, nameof(sourceTimestamp));
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="UAAttributeData{T}"/> class.
		/// </summary>
		/// <param name="value">
		/// Data value to initialize this structure with.
		/// </param>
		/// <param name="statusCode">
		/// Status code to initialize this structure with.
		/// </param>
		/// <param name="sourceTimestamp">
		/// The source time to initialize this structure with.
		/// </param>
		/// <param name="serverTimestamp">
		/// The server time to initialize this structure with.
		/// </param>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public UAAttributeData([CanBeNull] T value, [NotNull] UAStatusCode statusCode, DateTime sourceTimestamp, DateTime serverTimestamp)
		: base(value, statusCode, sourceTimestamp, serverTimestamp)
		{
			ContractUtils.RequiresNotNull(statusCode, nameof(statusCode));
			UAUtilities.ValidateTime(sourceTimestamp, nameof(sourceTimestamp));
			// Both timestamps are checked independently; either one being invalid fails
			// construction.
			UAUtilities.ValidateTime(serverTimestamp, nameof(serverTimestamp));
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="UAAttributeData{T}"/>
		/// class with serialized data.
		/// </summary>
		/// <param name="info">The SerializationInfo that holds the serialized object data.</param>
		/// <param name="context">The StreamingContext that contains contextual information about the source or destination.</param>
		private UAAttributeData([NotNull] SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			ContractUtils.RequiresNotNull(info, nameof(info));
		}

		/// <summary>
		/// Converts an untyped object to a typed value, maintaining timestamp and quality.
		/// </summary>
		/// <param name="attributeData">
		/// Attribute data with an untyped value to be converted.
		/// </param>
		/// <returns>
		/// The converted data, or <b>null</b> reference when a <b>null</b> reference gets converted.
		/// </returns>
		[SuppressMessage("Microsoft.Design", "CA1000:DoNotDeclareStaticMembersOnGenericTypes")]
		[CanBeNull]
		public static UAAttributeData<T> FromUAAttributeData([CanBeNull] UAAttributeData attributeData)
		{
			// A null reference passes, and a null Value passes; otherwise the value must already
			// be a T.
			Contract.Requires(attributeData == null || attributeData.Value == null || attributeData.Value is T);

			// A null reference in gives a null reference out, rather than an empty instance.
			return (attributeData == null) ? null : new UAAttributeData<T>(attributeData);
		}

		/// <summary>
		/// Gets or sets the data value.
		/// </summary>
		/// <seealso cref="UAAttributeData.Value"/>
		[CanBeNull]
		[Description("Gets or sets the data value.")]
		[PropertyBehavior(true)]
		[SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
		public T TypedValue
		{
			// A null Value reads as default(T), so for T = int both null and 0 give 0, and the
			// getter cannot tell them apart.
			get => (this.Value != null) ? (T) this.Value : default(T);
			set => this.Value = value;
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
		/// Throws an exception if a value is not compatible with this type.
		/// </summary>
		/// <param name="value">The value to check.</param>
		protected override void CheckValue(object value)
		{
			base.CheckValue(value);
			// Ensure the provided value is compatible with the T type:
			if ((value != null) && (!(value is T)))
			{
				// Rejects a non-null value that is not exactly assignable to T, after the base
				// checks have passed.
				throw new ArgumentException(Resource1.UAAttributeData_CheckValue_IncompatibleType, nameof(value));
			}
		}

		/// <summary>
		/// Create a deep copy of the current object.
		/// </summary>
		[NotNull]
		private UAAttributeData DeepClone()
		{
			ContractUtils.EnsuresNotNullResult<UAAttributeData>();
			// The copy uses the typed copy constructor, so it also enforces that the status code
			// is present.
			UAAttributeData result = new UAAttributeData<T>(this);
			return result;
		}

		/// <summary>
		/// There are some classes that use Reflection to invoke this private method.
		/// </summary>
		private void ResetTypedValue()
		{
			// Resetting sets the value to default(T), which is null for reference types.
			this.TypedValue = default(T);
		}

		/// <summary>
		/// There are some classes that use Reflection to invoke this private method.
		/// </summary>
		private bool ShouldSerializeTypedValue()
		{
			// A value equal to default(T), such as 0 for int or false for bool, is treated as not
			// worth serializing, just like null.
			return !Equals(this.TypedValue, default(T));
		}
	}
}
