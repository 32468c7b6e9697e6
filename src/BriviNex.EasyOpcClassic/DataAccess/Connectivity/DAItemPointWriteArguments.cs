using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Transfer;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.EasyOpc.DataAccess.OperationModel;

namespace BriviNex.EasyOpc.DataAccess.Connectivity
{
#pragma warning disable 0618
	/// <summary>
	/// Arguments used when writing OPC-DA item points.
	/// </summary>
	[Serializable]
	[CLSCompliant(true)]
	[ComVisible(false)]
	[Description("Arguments used when writing OPC-DA item points.")]
	[DisplayName("OPC-DA Item Point Write Arguments")]
	[Instances("BriviNex.EasyOpcFactory.DataAccess.Connectivity.DAItemPointWriteArgumentsInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	public sealed class DAItemPointWriteArguments : DAItemPointArguments
	{
		/// <summary />
		public DAItemPointWriteArguments()
		{
		}

		/// <summary />
		public DAItemPointWriteArguments([NotNull] DAItemPointWriteArguments itemPointWriteArguments)
			: base(Always.PassThroughNonNull(itemPointWriteArguments, nameof(itemPointWriteArguments)))
		{
		}

		/// <summary />
		private DAItemPointWriteArguments([NotNull] SerializationInfo info, StreamingContext context)
			: base(Check.PassThroughNonNull(info, nameof(info)), context)
		{
		}

		/// <summary>
		/// Returns the value indicating whether two <c>DAItemPointWriteArguments</c> are equal.
		/// </summary>
		/// <param name="first">The first value.</param>
		/// <param name="second">The second value.</param>
		/// <returns>
		/// The bool value indicating whether two <c>DAItemPointWriteArguments</c> are equal.
		/// </returns>
		public static bool operator ==([CanBeNull] DAItemPointWriteArguments first, [CanBeNull] DAItemPointWriteArguments second)
		{
			// First, assume objects are of a reference type (class). Second, consider them null-able.
			if (ReferenceEquals(first, second))
				return true;
			// Both are non-null here, because the reference check above already returned true when
			// both were null.
			if ((first is null) || (second is null))
				return false;

			// This goes through the typed Equals overload, so base state and the Vtq are both
			// compared.
			return first.Equals(second);
		}

		/// <summary>
		/// Returns the value indicating whether two <c>DAItemPointWriteArguments</c> are not equal.
		/// </summary>
		/// <param name="first">The first value.</param>
		/// <param name="second">The second value.</param>
		/// <returns>
		/// The bool value indicating whether two <c>DAItemPointWriteArguments</c> are not equal.
		/// </returns>
		public static bool operator !=([CanBeNull] DAItemPointWriteArguments first, [CanBeNull] DAItemPointWriteArguments second)
		{
			// Inequality is defined as the negation of ==, so the two operators can never
			// disagree, including for null operands.
			return !(first == second);
		}

		/// <summary>
		/// Gets or sets the quality.
		/// </summary>
		/// <remarks>
		/// Provides an explicit write access to the Quality field in the <see cref="DAVtq">Vtq</see>. If the
		/// server supports the VQT interface, it is passed unchanged. If, however, the server does not support the
		/// VQT interface, the client software must do an additional Read before a Write to set the quality part
		/// correctly. Just like with setting the value, it is recommended to use <see cref="Quality"/>
		/// of the <see cref="Vtq"/> exclusively to set the quality and to not mix it with that
		/// of the <see cref="Value"/>, to keep the code straightforward and understandable.
		/// </remarks>
		[ArgumentDirections(ArgumentDirections.In)]
		[Category("Input/Output")]
		[ColumnDisplay(MinimumWidth = -224)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[Description("Gets or sets the quality.")]
		[Display(ShortName = "Quality", Order = 2903, AutoGenerateField = true)]
		[DisplayName("Quality")]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		[PropertyBehavior(true)]
		[RefreshProperties(RefreshProperties.All)]
		[ValidValues("BriviNex.EasyOpcFactory.DataAccess.DAQualityInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
		public new DAQuality Quality
		{
			get { return base.Quality; }
			set
			{
				// Null is rejected here, before it reaches the base property, so the write
				// arguments always hold a quality object.
				Always.RequiresNotNull(value, nameof(value));
				// The base property holds the stored value; this override only adds the null
				// check.
				base.Quality = value;
			}
		}

		/// <summary>
		/// Gets or sets the timestamp. In UTC.
		/// </summary>
		/// <remarks>
		/// Provides an explicit write access to the Timestamp field in the <see cref="DAVtq">Vtq</see>. If the
		/// server supports the VQT interface, it is passed unchanged. If, however, the server does not support the
		/// VQT interface, the client software must do an additional Read before a Write to set the quality part
		/// correctly. Just like with setting the value, it is recommended to use <see cref="Timestamp"/>
		/// of the <see cref="Vtq"/> exclusively to set the timestamp and to not mix it with that
		/// of the <see cref="Value"/>, to keep the code straightforward and understandable.
		/// </remarks>
		[ArgumentDirections(ArgumentDirections.In)]
		[Category("Input/Output")]
		[ColumnDisplay(MinimumWidth = -154)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[Description("Gets or sets the timestamp. In UTC.")]
		[Display(ShortName = "Timestamp (UTC)", Order = 2901, AutoGenerateField = false)]
		[DisplayName("Timestamp")]
		[InvalidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", typeof(ArgumentException))]
		[PropertyBehavior(true)]
		[RefreshProperties(RefreshProperties.All)]
		[ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
		[ValidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
		public new DateTime Timestamp
		{
			// The accessors only forward to the base; redeclaring the property lets this type
			// carry its own attributes, such as the UTC-only valid values.
			get { return base.Timestamp; }
			set { base.Timestamp = value; }
		}

		/// <summary>
		/// Gets or sets the timestamp. In local time.
		/// </summary>
		/// <remarks>
		/// Provides an explicit write access to the Timestamp field in the <see cref="DAVtq">Vtq</see>. If the
		/// server supports the VQT interface, it is passed unchanged. If, however, the server does not support the
		/// VQT interface, the client software must do an additional Read before a Write to set the quality part
		/// correctly. Just like with setting the value, it is recommended to use <see cref="Timestamp"/>
		/// of the <see cref="Vtq"/> exclusively to set the timestamp and to not mix it with that
		/// of the <see cref="Value"/>, to keep the code straightforward and understandable.
		/// </remarks>
		[ArgumentDirections(ArgumentDirections.In)]
		[Category("Input/Output")]
		[ColumnDisplay(MinimumWidth = -154)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[Description("Gets or sets the timestamp. In local time.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Display(ShortName = "Timestamp (Local)", Order = 2902, AutoGenerateField = true)]
		[DisplayName("Timestamp Local")]
		[InvalidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", typeof(ArgumentException))]
		[PropertyBehavior(false)]
		[RefreshProperties(RefreshProperties.All)]
		[ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
		[ValidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
		[System.Xml.Serialization.XmlIgnore]
		public new DateTime TimestampLocal
		{
			// This is marked XmlIgnore and hidden from designer serialization, so only the UTC
			// Timestamp is persisted for the timestamp.
			get { return base.TimestampLocal; }
			set { base.TimestampLocal = value; }
		}

		/// <summary>
		/// Gets or sets the data value.
		/// </summary>
		/// <remarks>
		/// Provides an explicit write access to the Value field in the <see cref="DAVtq">Vtq</see>. If the
		/// server supports the VQT interface, it is passed unchanged. If, however, the server does not support the
		/// VQT interface, the client software must do an additional Read before a Write to set the quality part
		/// correctly. Just like with setting the <see cref="Value"/>, it is recommended to use
		/// <see cref="Value"/> of the <see cref="Vtq"/> exclusively to set the value and to not mix it with that
		/// of the <see cref="Value"/>, to keep the code straightforward and understandable.
		/// </remarks>
		[ArgumentDirections(ArgumentDirections.In)]
		[Category("Input/Output")]
		[ColumnDisplay(MinimumWidth = -120)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[DefaultValue(null)]
		[Description("Gets or sets the data value.")]
		[Display(ShortName = "Value", Order = 2900, AutoGenerateField = true)]
		[DisplayName("Value")]
		[CanBeNull]
		[PropertyBehavior(true)]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[ValidValue(null)]
		[ValidValues("BriviNex.BaseLibFactory.ObjectInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
		public new object Value
		{
			// Null is a valid value here, unlike Quality and Vtq.
			get { return base.Value; }
			set { base.Value = value; }
		}

		/// <summary>
		/// Gets or sets a DAVtq (value, timestamp and quality).
		/// </summary>
		/// <remarks>
		/// Provides an explicit write access to all (value, timestamp and quality) fields of a Value/Timestamp/Quality triple.
		/// When using this property in a Write method, all fields of the <see cref="DAVtq">Vtq</see>
		/// are passed to the server (assuming a DA 3.0 OPC server).
		///
		/// If the <c>Value</c> property returns <c>null</c>, it means that the point was not read.
		///
		/// When calling methods that return <see cref="DAItemPointReadArguments"/>, do not use the
		/// <c>Vtq</c> property, as the <c>ValueType</c>, and other properties are added internally.
		///
		/// This property has no effect when using a DA 1.0 or 2.05a server. If you need to know if the used server
		/// supports the VQT interface, use <see cref="DABrowserBase.IsVqtSupported"/> method or
		/// <see cref="DAClient.IsVqtSupported"/> method first.
		/// </remarks>
		[ArgumentDirections(ArgumentDirections.Out)]
		[NotNull]
		[Category("Input/Output")]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[Description("Gets or sets a DAVtq (value, timestamp and quality).")]
		[Display(ShortName = "Value/Timestamp/Quality", Order = 2904, AutoGenerateField = false)]
		[DisplayName("VTQ")]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[PropertyBehavior(true)]
		[RefreshProperties(RefreshProperties.All)]
		[ValidValues("BriviNex.EasyOpcFactory.DataAccess.DAVtqInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
		public new DAVtq Vtq
		{
			get { return base.Vtq; }
			set
			{
				// A null Vtq is rejected, so Retrieve can always build a new DAVtq from the
				// current one.
				Always.RequiresNotNull(value, nameof(value));
				base.Vtq = value;
			}
		}

		/// <inheritdoc/>
		public override object Clone()
		{
			// Clone goes through the copy constructor, so the result has the same runtime type and
			// its own copy of the base state.
			return DeepClone();
		}

		/// <inheritdoc/>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// The check runs before the base call, so a null info fails with this type's argument
			// check rather than inside the base.
			Always.RequiresNotNull(info, nameof(info));
			base.GetObjectData(info, context);
		}

		/// <summary>
		/// Checks whether two <c>DAItemPointWriteArguments</c> are equal.
		/// </summary>
		public bool Equals([CanBeNull] DAItemPointWriteArguments other)
		{
			// Reference equality is not tested first, so comparing an instance with itself still
			// runs the full comparison below.
			if (other is null)
				return false;

			// Vtq is compared on top of the base state, so two instances count as equal only when
			// both agree.
			return
				base.Equals(other) &&
				Vtq.Equals(other.Vtq);
		}

		/// <inheritdoc/>
		public override bool Equals(object obj)
		{
			// The types must match exactly. A different runtime type is never equal, even if it
			// derives from this one.
			if ((obj is null) || (GetType() != obj.GetType()))
				return false;
			return Equals((DAItemPointWriteArguments)obj);
		}

		/// <inheritdoc/>
		public override int GetHashCode()
		{
			unchecked
			{
				// The hash uses only the base state. Equal instances also have equal base state,
				// so they still hash alike, while instances that differ only in Vtq may collide.
				return
					base.GetHashCode();
			}
		}

		/// <summary />
		[CanBeNull]
		internal Exception Retrieve(
			[NotNull] DAItemArguments itemArguments,
			[NotNull] DAItemPoint itemPoint, [CanBeNull] object input)
		{
			// A VTQ target takes the whole value, timestamp and quality triple, with only the
			// value part replaced by the converted input.
			if (itemArguments is DAItemVtqArguments daItemVtqArguments)
			{
				// input is passed by reference, so after this call it holds whatever value the
				// item point produced from Value.
				var exception = itemPoint.SetValue(ref input, Value);

				// Replace Value in Vtq
				daItemVtqArguments.Vtq = new DAVtq(Vtq) { Value = input };
				// Both recognised branches return the conversion result to the caller.
				return exception;
			}

			// A value-only target takes just the converted value, with no timestamp or quality.
			var daValueItemArguments = itemArguments as DAItemValueArguments;
			if (daValueItemArguments != null)
			{
				var exception = itemPoint.SetValue(ref input, Value);

				// input here is the value after SetValue, not the original argument.
				daValueItemArguments.Value = input;
				return exception;
			}

			// Only DAItemVtqArguments and DAItemValueArguments are handled, and any other argument
			// type throws.
			throw new ArgumentException("Unknown type of item arguments.").SetErrorId("BriviNex.{6DC7AE73}");
		}

		/// <summary />
		[NotNull]
		private DAItemPointWriteArguments DeepClone()
		{
			// The copy constructor rejects null, but this is never null here.
			return new DAItemPointWriteArguments(this);
		}

		/// <summary />
		private void ResetQuality()
		{
			// Setting the defaults goes through the public setters, so the same null check applies
			// to DefaultQuality.
			Quality = DefaultQuality;
		}

		private bool ShouldSerializeQuality()
		{
			// Returns false when Quality equals the default, so the default is left out when
			// properties are persisted by the designer.
			return Quality != DefaultQuality;
		}

		/// <summary />
		private void ResetTimestamp()
		{
			Timestamp = DefaultTimestamp;
		}

		private bool ShouldSerializeTimestamp()
		{
			// Because this compares with the UTC default, only a timestamp that differs from it
			// gets serialized.
			return Timestamp != DefaultTimestamp;
		}

		/// <summary />
		private void ResetTimestampLocal()
		{
			TimestampLocal = DefaultTimestampLocal;
		}

		private bool ShouldSerializeTimestampLocal()
		{
			// TimestampLocal is a view of the same underlying timestamp, so it is non-default
			// exactly when Timestamp is. Its attributes keep it out of designer serialization
			// anyway.
			return TimestampLocal != DefaultTimestampLocal;
		}

		/// <summary />
		private void ResetVtq()
		{
			// Goes through the Vtq setter, so DefaultVtq must be non-null or this throws.
			Vtq = DefaultVtq;
		}

		private bool ShouldSerializeVtq()
		{
			// Uses DAVtq's == operator rather than a reference test, so a value-equal Vtq counts
			// as default.
			return Vtq != DefaultVtq;
		}


	}
#pragma warning restore 0618
}
