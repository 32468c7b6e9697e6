namespace BriviNex.EasyOpc.UA.Modelling
{
	using System;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Diagnostics.CodeAnalysis;
	using System.Diagnostics.Contracts;
	using System.Globalization;
	using System.Runtime.InteropServices;
	using JetBrains.Annotations;
	using BriviNex.BaseLib.LiveMapping;
	using BriviNex.BaseLib.Testing;
	using BriviNex.EasyOpc.UA.Generic;
	using BriviNex.EasyOpc.UA.LiveMapping;
	using BriviNex.BaseLib.Diagnostics.Contracts;

	/// <summary>
	/// Base class generically representing OPC-UA Variable
	/// in .NET, as specified in OPC-UA specification (part 3).
	/// </summary>
	/// <typeparam name="TValue">Managed value type, in which the node value is returned.</typeparam>
	/// <typeparam name="TAttribute">Managed type of the Attribute argument of the Read/Subscription
	/// operations, reused for server responses on these operations.</typeparam>
	[ComVisible(false)]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[UATypeDefinitionId("nsu=http://opcfoundation.org/UA/;i=62")]
	[UANamespace("http://opcfoundation.org/UA/")]
	public abstract class UABaseVariable<TValue, TAttribute> : UAMappedNode
	{
		#region Instance implementation

		// ReSharper disable InconsistentNaming

		[CanBeNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private UAAttributeData<TValue> _attributeData;

		/// <summary>
		/// The backing field lets the setter compare old and new exceptions and raise
		/// ExceptionChanged.
		/// </summary>
		[CanBeNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Exception _exception;

		/// <summary>
		/// The backing field is kept for symmetry with the other fields. Unlike AttributeData,
		/// setting Value raises no event.
		/// </summary>
		[CanBeNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private TValue _value;

		// ReSharper restore InconsistentNaming

		private static DateTime DefaultServerTimestamp
		{
			get
			{
				return UAAttributeData.DefaultServerTimestamp;
			}
		}

		private static DateTime DefaultServerTimestampLocal
		{
			get
			{
				return UAAttributeData.DefaultServerTimestampLocal;
			}
		}

		private static DateTime DefaultSourceTimestamp
		{
			get
			{
				return UAAttributeData.DefaultSourceTimestamp;
			}
		}

		private static DateTime DefaultSourceTimestampLocal
		{
			get
			{
				return UAAttributeData.DefaultSourceTimestampLocal;
			}
		}

		/// <summary>
		/// This is the initial status code, and also the baseline that ShouldSerializeStatusCode
		/// compares against.
		/// </summary>
		[NotNull]
		private static UAStatusCode DefaultStatusCode
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<UAStatusCode>();

				return default;
			}
		}

		#endregion

		#region Public Properties

		// Results

		/// <summary>
		/// Contains the "complete" attribute data (value/timestamps/status code).
		/// </summary>
		[Description("Contains the data value/timestamps/status code combination.")]
		[DefaultValue(null)]
		[MappingTag("BriviNex.EasyOpc.UA.Modelling.VariableValue")]
		[CanBeNull]
		[UAData(Kind = UADataMappingKind.AttributeData, Operations = UADataMappingOperations.ReadAndSubscribe)]
		public UAAttributeData<TValue> AttributeData
		{
			get
			{
				return this._attributeData;
			}

			set
			{
				UAAttributeData previousValue = this._attributeData;
				this._attributeData = value;

				// The event fires only when the new data differs from the old by the != operator,
				// so assigning the same data again raises nothing. The old value is kept before
				// the field is overwritten so the comparison can still see it.
				if (value != previousValue)
				{
					this.RaiseAttributeDataChanged();
				}
			}
		}

		/// <summary>
		/// Contains the error code. Zero for success, negative values for errors, and positive values for warnings.
		/// </summary>
		[Description("Contains the error code. Zero for success, negative values for errors, and positive values for warnings.")]
		[DefaultValue(0)]
		[UAData(Kind = UADataMappingKind.ErrorCode)]
		[MappingTag("BriviNex.EasyOpc.UA.Modelling.VariableValue")]
		public int ErrorCode { get; set; }

		/// <summary>
		/// Contains the error message. An empty string if the operation has been successful.
		/// </summary>
		[Description("Contains the error message. An empty string if the operation has been successful.")]
		[DefaultValue("")]
		// ReSharper disable once RedundantJustificationTag
		[InvalidValue(null, typeof(ArgumentNullException))]
		[UAData(Kind = UADataMappingKind.ErrorMessage)]
		[MappingTag("BriviNex.EasyOpc.UA.Modelling.VariableValue")]
		[NotNull]
		public string ErrorMessage { get; set; }

		/// <summary>
		/// Contains the exception. A null reference if the operation has been successful.
		/// </summary>
		[Description("Contains the exception. A null reference if the operation has been successful.")]
		[DefaultValue(null)]
		[SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
		[UAData(Kind = UADataMappingKind.Exception)]
		[MappingTag("BriviNex.EasyOpc.UA.Modelling.VariableValue")]
		[CanBeNull]
		public Exception Exception
		{
			get
			{
				return this._exception;
			}

			set
			{
				Exception previousValue = this._exception;
				this._exception = value;
				// ReSharper disable once InvertIf
				if (!ReferenceEquals(value, previousValue))
				{
					this.RaiseExceptionChangedEvent();
				}
			}
		}

		/// <summary>
		/// Contains the server timestamp. In UTC.
		/// </summary>
		[Description("Contains the server timestamp. In UTC.")]
		[UAData(Kind = UADataMappingKind.ServerTimestamp, Operations = UADataMappingOperations.ReadAndSubscribe)]
		[MappingTag("BriviNex.EasyOpc.UA.Modelling.VariableValue")]
		public DateTime ServerTimestamp { get; set; }

		/// <summary>
		/// Contains the server timestamp. In local time.
		/// </summary>
		[Description("Contains the server timestamp. In local time.")]
		[UAData(Kind = UADataMappingKind.ServerTimestampLocal, Operations = UADataMappingOperations.ReadAndSubscribe)]
		[MappingTag("BriviNex.EasyOpc.UA.Modelling.VariableValue")]
		public DateTime ServerTimestampLocal { get; set; }

		/// <summary>
		/// Contains the source timestamp. In UTC.
		/// </summary>
		[Description("Contains the source timestamp. In UTC.")]
		[UAData(Kind = UADataMappingKind.SourceTimestamp, Operations = UADataMappingOperations.ReadAndSubscribe)]
		[MappingTag("BriviNex.EasyOpc.UA.Modelling.VariableValue")]
		public DateTime SourceTimestamp { get; set; }

		/// <summary>
		/// Contains the source timestamp. In local time.
		/// </summary>
		[Description("Contains the source timestamp. In local time.")]
		[UAData(Kind = UADataMappingKind.SourceTimestampLocal, Operations = UADataMappingOperations.ReadAndSubscribe)]
		[MappingTag("BriviNex.EasyOpc.UA.Modelling.VariableValue")]
		public DateTime SourceTimestampLocal { get; set; }

		/// <summary>
		/// Contains the status code for the result of the operation.
		/// </summary>
		[Description("Contains the status code for the result of the operation.")]
		// ReSharper disable once RedundantJustificationTag
		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		[UAData(Kind = UADataMappingKind.StatusCode, Operations = UADataMappingOperations.ReadAndSubscribe)]
		[MappingTag("BriviNex.EasyOpc.UA.Modelling.VariableValue")]
		public UAStatusCode StatusCode { get; set; }

		/// <summary>
		/// Contains the node value (the Value attribute).
		/// </summary>
		// Implementation note: This property can be NULL, so no NotNull, and also no DefaultValue.
		[CanBeNull]
		[MappingTag("BriviNex.EasyOpc.UA.Modelling.VariableValue")]
		[Description("Contains the node value (the Value attribute).")]
		[SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
		[UAData(ValueTypeProvidedBy = "ValueType")]
		public TValue Value
		{
			// Value may be null for reference types; callers must not assume a non-null result.
			get
			{
				return this._value;
			}

			set
			{
				this._value = value;
			}
		}

		/// <summary>
		/// Provides the .NET type of the node value (the Value attribute).
		/// </summary>
		[Description("Provides the .NET type of the node value (the Value attribute).")]
		[NotNull]
		[SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
		public Type ValueType
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<Type>();

				return default;
			}
		}
		#endregion

		#region Constructor

		/// <summary>
		/// Creates an instance of the class.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		protected UABaseVariable()
		{
			// ErrorMessage must start non-null to satisfy the object invariant; an empty string
			// means success.
			this.ErrorMessage = "";
			this.ServerTimestamp = DefaultServerTimestamp;
			this.SourceTimestamp = DefaultSourceTimestamp;
			// StatusCode is also covered by the invariant, so it is set here before any caller can
			// observe the object.
			this.StatusCode = DefaultStatusCode;
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Returns the display string of the node value.
		/// </summary>
		[NotNull]
		public virtual string DisplayValue()
		{
			ContractUtils.EnsuresNotNullResult<string>();

			return default;
		}

		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		/// <returns>
		/// A string that represents the current object.
		/// </returns>
		public override string ToString()
		{
			// A stored exception takes precedence over the value, so a failed read shows its
			// message behind a "***" prefix instead of a stale or default value.
			if (this.Exception != null)
				return string.Format(CultureInfo.InvariantCulture, "*** {0}", this.Exception.Message);
			return string.Format(CultureInfo.InvariantCulture, "Value: {0}", this.DisplayValue());
		}

		#endregion

		#region Events

		/// <summary>
		/// Raised when the attribute data of the node have changed.
		/// </summary>
		[field: NonSerialized]
		[Description("Raised when the attribute data of the node have changed.")]
		public event EventHandler AttributeDataChanged;

		/// <summary>
		/// Raised when the exception associated with the node has changed.
		/// </summary>
		[field: NonSerialized]
		[Description("Raised when the exception associated with the node has changed.")]
		public event EventHandler ExceptionChanged;
		#endregion

		#region Invariants

		/// <summary>
		/// Invariants specifications.
		/// </summary>
		[ContractInvariantMethod]
		[UsedImplicitly]
		private void ObjectInvariant()
		{
			Contract.Invariant(this.ErrorMessage != null);
			Contract.Invariant(this.StatusCode != null);
		}
		#endregion

		#region Implementation for design time

		private void RaiseAttributeDataChanged()
		{
			// The handler is copied into a local first, so a subscriber removed on another thread
			// between the null check and the call cannot cause a NullReferenceException.
			EventHandler handler = this.AttributeDataChanged;
			if (handler != null)
				handler(this, new EventArgs());
		}

		[SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate")]
		private void RaiseExceptionChangedEvent()
		{
			// The handler is copied into a local before the null check, for the same reason as in
			// RaiseAttributeDataChanged.
			EventHandler handler = this.ExceptionChanged;
			if (handler != null)
				handler(this, new EventArgs());
		}

		private void ResetServerTimestamp()
		{
			this.ServerTimestamp = DefaultServerTimestamp;
		}

		/// <summary>
		/// Each Reset/ShouldSerialize pair is found by name through reflection by the designer and
		/// serializers. Renaming either method silently breaks reset and persistence of the
		/// matching property.
		/// </summary>
		private bool ShouldSerializeServerTimestamp()
		{
			return this.ServerTimestamp != DefaultServerTimestamp;
		}

		private void ResetServerTimestampLocal()
		{
			this.ServerTimestampLocal = DefaultServerTimestampLocal;
		}

		private bool ShouldSerializeServerTimestampLocal()
		{
			return this.ServerTimestampLocal != DefaultServerTimestampLocal;
		}

		private void ResetSourceTimestamp()
		{
			this.SourceTimestamp = DefaultSourceTimestamp;
		}

		private bool ShouldSerializeSourceTimestamp()
		{
			return this.SourceTimestamp != DefaultSourceTimestamp;
		}

		private void ResetSourceTimestampLocal()
		{
			this.SourceTimestampLocal = DefaultSourceTimestampLocal;
		}

		private bool ShouldSerializeSourceTimestampLocal()
		{
			return this.SourceTimestampLocal != DefaultSourceTimestampLocal;
		}

		[SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "TurnOff")]
		private void ResetStatusCode()
		{
			this.StatusCode = DefaultStatusCode;
		}

		[SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "TurnOff")]
		private bool ShouldSerializeStatusCode()
		{
			return this.StatusCode != DefaultStatusCode;
		}

		private void ResetValue()
		{
			this.Value = default(TValue);
		}

		/// <summary>
		/// Value is persisted only when it differs from default(TValue). For example, an int value
		/// of 0 is treated as unset and is not written.
		/// </summary>
		[SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "TurnOff")]
		private bool ShouldSerializeValue()
		{
			// ReSharper disable once EqualExpressionComparison
			return !Equals(this.Value, default(TValue));
		}

		/// <summary>
		/// ValueType has no setter, so the designer must never try to persist it.
		/// </summary>
		[SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "TurnOff")]
		private bool ShouldSerializeValueType()
		{
			return false;
		}

		#endregion
	}
}
