using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.BaseLib
{
	/// <summary>
	/// Generic data that describes how to select the object, based on the Flyweight design pattern.
	/// </summary>
	/// <remarks>
	/// <note>
	/// Since the constructors are in effect overloaded by the type parameter, they do not have
	/// <c>[DebuggerNonUserCode]</c> attribute, so that an exception thrown while constructing
	/// is reported correctly.
	/// </note>
	/// </remarks>
	/// <typeparam name="TInstanceParameters">
	/// Type of the parameters shared among all clients.
	/// </typeparam>
	/// <typeparam name="TAdaptableParameters">
	/// Type of the parameters specific to each client.
	/// </typeparam>
	[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.62.1032.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.62.1032.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.62.1032.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.62.1032.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.62.1032.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.62.1032.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.62.1032.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.62.1032.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.62.1032.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[BriviNex.BaseLib.Annotations.Designable]
	[ComVisible(false)]
	[DisplayName("Flyweight Selector")]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	[CLSCompliant(true)]
	[Description("Describes how to select the object.")]
	[Serializable]
	public class FlyweightSelector<TInstanceParameters, TAdaptableParameters> : Parameters
		where TInstanceParameters : class, ICloneable, new()
		where TAdaptableParameters : class, ICloneable, new()
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="FlyweightSelector{TInstanceParameters,TAdaptableParameters}" /> class.
		/// </summary>
		public FlyweightSelector() : this(new TInstanceParameters(), false, string.Empty, new TAdaptableParameters())
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="FlyweightSelector{TInstanceParameters,TAdaptableParameters}" /> class,
		/// from another data.
		/// </summary>
		/// <param name="flyweightSelector">The data to be copied from.</param>
		public FlyweightSelector([NotNull] FlyweightSelector<TInstanceParameters, TAdaptableParameters> flyweightSelector)
			: this(
				ObjectUtilities.Clone(Always.PassThroughNonNull(flyweightSelector, nameof(flyweightSelector)).InstanceParameters),
				flyweightSelector.Isolated,
				flyweightSelector.Differentiator,
				ObjectUtilities.Clone(Always.PassThroughNonNull(flyweightSelector, nameof(flyweightSelector)).IsolatedParameters))
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="FlyweightSelector{TInstanceParameters,TAdaptableParameters}" /> class,
		/// from the specified values.
		/// </summary>
		/// <param name="instanceParameters">
		/// Instance parameters of the object that should be selected.
		/// </param>
		/// <param name="isolated">
		/// Determines whether the object should operate isolated from other objects.
		/// </param>
		/// <param name="differentiator">
		/// An arbitrary string that differentiates the selected object from others with the same parameters.
		/// </param>
		/// <param name="isolatedParameters">
		/// Adaptable parameters of the isolated object that should be selected.
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// <para><paramref name="instanceParameters" /> is <see langword="null" />.</para>
		/// <para>- or -</para>
		/// <para><paramref name="differentiator" /> is <see langword="null" />.</para>
		/// <para>- or -</para>
		/// <para><paramref name="isolatedParameters" /> is <see langword="null" />.</para>
		/// </exception>
		public FlyweightSelector([NotNull] TInstanceParameters instanceParameters, bool isolated, [NotNull] string differentiator, [NotNull] TAdaptableParameters isolatedParameters)
		{
			// A null argument is rejected here rather than stored, so every later read of the
			// three reference fields can skip a null check.
			Always.RequiresNotNull(instanceParameters, nameof(instanceParameters));
			Always.RequiresNotNull(differentiator, nameof(differentiator));
			Always.RequiresNotNull(isolatedParameters, nameof(isolatedParameters));

			// The values are stored as given, not cloned; only the copy constructor clones, so a
			// caller that keeps a reference to these objects shares them with this selector.
			_instanceParameters = instanceParameters;
			// Isolated goes through the property, while the other three are written straight to
			// their fields because the checks above already covered them.
			Isolated = isolated;
			_differentiator = differentiator;
			_isolatedParameters = isolatedParameters;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="FlyweightSelector{TInstanceParameters, TAdaptableParameters}" /> class,
		/// using serialization.
		/// </summary>
		/// <param name="info">The <see cref="SerializationInfo" />.</param>
		/// <param name="context">The <see cref="StreamingContext" />.</param>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		protected FlyweightSelector([NotNull] SerializationInfo info, StreamingContext context)
			: base(Always.PassThroughNonNull(info, nameof(info)), context)
		{
			// Each entry is read back under the same name that GetObjectData adds, so renaming a
			// property changes the key on both sides and breaks reading of data written before.
			InstanceParameters = info.GetObjectNotNull<TInstanceParameters>(nameof(InstanceParameters));
			Isolated = info.GetBoolean(nameof(Isolated));
			// A missing or null differentiator is treated as an error here, not replaced by an
			// empty string as the XML reader does.
			Differentiator = info.GetStringNotNull(nameof(Differentiator));
			IsolatedParameters = info.GetObjectNotNull<TAdaptableParameters>(nameof(IsolatedParameters));
		}

		/// <summary>
		/// Instance parameters of the object that should be selected.
		/// </summary>
		[NotNull]
		[DataMember]
		[Description("Instance parameters of the object that should be selected.")]
		[DisplayName("Instance Parameters")]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[PropertyBehavior(true)]
		[RefreshProperties(RefreshProperties.All)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public TInstanceParameters InstanceParameters
		{
			[DebuggerStepThrough]
			get { return _instanceParameters; }
			[DebuggerStepThrough]
			set
			{
				// This keeps the rule that the field is never null, which Equals, GetHashCode and
				// the ShouldSerialize methods rely on when they call members on it without a
				// check.
				Always.RequiresNotNull(value, nameof(value));
				_instanceParameters = value;
			}
		}

		/// <summary>
		/// Determines whether the object selected should operate isolated from other objects.
		/// </summary>
		[DataMember]
		[Description("Determines whether the object selected should operate isolated from other objects.")]
		[DisplayName("Isolated")]
#pragma warning disable CA1726 // Use preferred terms
		[DefaultValue(false)]
#pragma warning restore CA1726 // Use preferred terms
		[PropertyBehavior(true)]
		[RefreshProperties(RefreshProperties.All)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public bool Isolated { get; set; }

		/// <summary>
		/// An arbitrary string that differentiates the selected object from others with the same parameters.
		/// </summary>
		/// <remarks>
		/// Note that the value of empty string is not automatically converted to a <see langword="null" /> value.
		/// </remarks>
		[NotNull]
		[DataMember]
		[Description("An arbitrary string that differentiates the selected object from others with the same parameters.")]
		[DisplayName("Differentiator")]
#pragma warning disable CA1723 // Identifiers should not have incorrect suffix
		[DefaultValue("")]
#pragma warning restore CA1723 // Identifiers should not have incorrect suffix
		[InvalidValue(null, typeof(ArgumentNullException))]
		[PropertyBehavior(true)]
		[RefreshProperties(RefreshProperties.All)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public string Differentiator
		{
			[DebuggerStepThrough]
			get { return _differentiator; }
			[DebuggerStepThrough]
			set
			{
				// An empty string is allowed and kept as it is; only null is refused, so empty and
				// null never mean the same thing here.
				Always.RequiresNotNull(value, nameof(value));
				_differentiator = value;
			}
		}

		/// <summary>
		/// Adaptable parameters of the isolated object that should be selected.
		/// </summary>
		[NotNull]
		[DataMember]
		[Description("Adaptable parameters of the isolated object that should be selected.")]
		[DisplayName("Isolated Parameters")]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[PropertyBehavior(true)]
		[RefreshProperties(RefreshProperties.All)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public TAdaptableParameters IsolatedParameters
		{
			[DebuggerStepThrough]
			get { return _isolatedParameters; }
			[DebuggerStepThrough]
			set
			{
				// The same non-null rule as InstanceParameters, needed by the equality and
				// serialization code that dereferences this value.
				Always.RequiresNotNull(value, nameof(value));
				_isolatedParameters = value;
			}
		}

		/// <summary>
		/// Gets a <see cref="FlyweightSelector{TInstanceParameters, TAdaptableParameters}" /> object with values
		/// that lead to default behavior.
		/// </summary>
		/// <value>
		/// A <see cref="FlyweightSelector{TInstanceParameters, TAdaptableParameters}" /> object with values
		/// that lead to default behavior.
		/// </value>
		/// <remarks>
		/// The expression <c>Default == new FlyweightSelector()</c> evaluates to <see langword="true" />.
		/// </remarks>
		[NotNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public static FlyweightSelector<TInstanceParameters, TAdaptableParameters> Default => new FlyweightSelector<TInstanceParameters, TAdaptableParameters>();

		/// <summary>
		/// Equality operator.
		/// </summary>
		/// <param name="left">Left operand.</param>
		/// <param name="right">Right operand.</param>
		/// <returns>
		/// <see langword="true" /> if <paramref name="left" /> is equal to <paramref name="right" />.
		/// </returns>
		public static bool operator ==([CanBeNull] FlyweightSelector<TInstanceParameters, TAdaptableParameters> left, [CanBeNull] FlyweightSelector<TInstanceParameters, TAdaptableParameters> right)
		{
			// This goes through the static object.Equals, so two nulls compare equal and one null
			// compares unequal without the instance Equals being reached.
			return Equals(left, right);
		}

		/// <summary>
		/// Inequality operator.
		/// </summary>
		/// <param name="left">Left operand.</param>
		/// <param name="right">Right operand.</param>
		/// <returns>
		/// <see langword="true" /> if <paramref name="left" /> is not equal to <paramref name="right" />.
		/// </returns>
		public static bool operator !=([CanBeNull] FlyweightSelector<TInstanceParameters, TAdaptableParameters> left, [CanBeNull] FlyweightSelector<TInstanceParameters, TAdaptableParameters> right)
		{
			return !Equals(left, right);
		}

		/// <summary>
		/// Determines whether the specified <see cref="Object" /> is equal to this instance.
		/// </summary>
		/// <param name="obj">The <see cref="Object" /> to compare with this instance.</param>
		/// <returns>
		/// <see langword="true" /> if the specified <see cref="Object" /> is equal to this instance; otherwise, <see langword="false" />.
		/// </returns>
		/// <remarks>
		/// Two objects are considered to be equal if they have the same dynamic type and the same value.
		/// </remarks>
		public override bool Equals([CanBeNull] object obj)
		{
			if (ReferenceEquals(null, obj))
				return false;
			if (ReferenceEquals(this, obj))
				return true;
			// An exact type match is required, so a derived selector never equals a base one even
			// when all four values match; this keeps equality symmetric.
			if (obj.GetType() != GetType())
				return false;

			// The cast selects the protected typed overload, which compares the base part and then
			// all four values.
			return Equals((FlyweightSelector<TInstanceParameters, TAdaptableParameters>) obj);
		}

		/// <summary>
		/// Serves as a hash function for a particular type.
		/// </summary>
		/// <returns>
		/// A hash code for the current instance.
		/// </returns>
		public override int GetHashCode()
		{
			// Overflow in the multiply is expected and must wrap; in a checked build it would
			// throw instead.
			unchecked
			{
				// ReSharper disable BaseObjectGetHashCodeCallInGetHashCode
				int result = base.GetHashCode();
				// The same four values as Equals are mixed in, so equal objects get equal hashes;
				// the two parameter objects must have value-based GetHashCode for this to hold.
				result = (result * 397) ^ Differentiator.GetHashCode();
				result = (result * 397) ^ InstanceParameters.GetHashCode();
				result = (result * 397) ^ Isolated.GetHashCode();
				result = (result * 397) ^ IsolatedParameters.GetHashCode();
				// ReSharper restore BaseObjectGetHashCodeCallInGetHashCode
				return result;
			}
		}

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		/// <returns>
		/// A new object that is a copy of this instance.
		/// </returns>
		/// <example><!--docpre-->
		/// Usage example:
		/// <code>
		/// // Create data:
		/// FlyweightSelector&lt;ADataShape, ADataShapeAdaptableParameters&gt; dataShape1 = new FlyweightSelector&lt;ADataShape, ADataShapeAdaptableParameters&gt;()
		/// // Clone it. Returned value is of Object type, so we need to convert explicitly.
		/// FlyweightSelector&lt;ADataShape, ADataShapeAdaptableParameters&gt; dataShape2 = (FlyweightSelector&lt;ADataShape, ADataShapeAdaptableParameters&gt;) dataShape1.Clone();
		/// </code><!--/docpre-->
		/// </example>
		public override object Clone()
		{
			// Clone returns a deep copy because the copy constructor clones both parameter
			// objects, so changing the copy's parameters leaves this instance untouched.
			return DeepClone();
		}

		/// <summary>
		/// Populates a <see cref="SerializationInfo" /> with the data needed to serialize the target object.
		/// </summary>
		/// <param name="info">The <see cref="SerializationInfo" /> to populate with data.</param>
		/// <param name="context">The destination for this serialization.</param>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			Always.RequiresNotNull(info, nameof(info));

			// The base part is written first, and the protected serialization constructor reads it
			// first through its base call.
			base.GetObjectData(info, context);
			info.AddValue(nameof(Differentiator), Differentiator);
			info.AddValue(nameof(InstanceParameters), InstanceParameters);
			info.AddValue(nameof(Isolated), Isolated);
			info.AddValue(nameof(IsolatedParameters), IsolatedParameters);
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private string XmlNs => ObjectUtilities.DataContractStaticNamespace<FlyweightSelector<TInstanceParameters, TAdaptableParameters>>(this);

		/// <summary>
		/// Determines whether the specified object is equal to the current object.
		/// </summary>
		/// <param name="other">The object to compare with the current object.</param>
		/// <returns>
		/// <see langword="true" /> if the specified object is equal to the current object; otherwise, <see langword="false" />.
		/// </returns>
		protected bool Equals([NotNull] FlyweightSelector<TInstanceParameters, TAdaptableParameters> other)
		{
			Always.RequiresNotNull(other, nameof(other));

			// The base comparison comes first and the string comparison is ordinal; the parameter
			// comparisons rely on the parameter types overriding Equals.
			return
				base.Equals((Parameters) other) &&
				Differentiator.Equals(other.Differentiator) &&
				InstanceParameters.Equals(other.InstanceParameters) &&
				Isolated == other.Isolated &&
				IsolatedParameters.Equals(other.IsolatedParameters);
		}

		/// <summary>
		/// Read the XML element content from the reader.
		/// </summary>
		/// <param name="reader">The XML reader.</param>
		/// <exception cref="ArgumentNullException"><paramref name="reader" /> is <see langword="null" />.</exception>
		protected override void ReadXmlElement([NotNull] System.Xml.XmlReader reader)
		{
			Always.RequiresNotNull(reader, nameof(reader));

			// Elements are read in the order WriteXmlElement writes them, with the base content
			// first, so the two methods must change together.
			base.ReadXmlElement(reader);
			// Any element left out on writing is replaced here by the same default the writer
			// compared against, so an omitted element and a default value round-trip to the same
			// state.
			Differentiator = reader.ReadElementContentAsStringWithDefault("Differentiator", XmlNs, "");
			// When the element is missing, a fresh default instance is used, matching the case
			// where ShouldSerializeInstanceParameters skipped writing it.
			InstanceParameters = reader.DeserializeWithDefault("InstanceParameters", XmlNs, new TInstanceParameters());
			Isolated = reader.ReadElementContentAsBooleanWithDefault("Isolated", XmlNs, false);
			IsolatedParameters = reader.DeserializeWithDefault("IsolatedParameters", XmlNs, new TAdaptableParameters());
		}

		/// <summary>
		/// Writes the XML element content to the writer.
		/// </summary>
		/// <param name="writer">The XML writer.</param>
		/// <exception cref="ArgumentNullException"><paramref name="writer" /> is <see langword="null" />.</exception>
		protected override void WriteXmlElement([NotNull] System.Xml.XmlWriter writer)
		{
			Always.RequiresNotNull(writer, nameof(writer));

			base.WriteXmlElement(writer);
			writer.WriteElementStringWithDefault("Differentiator", XmlNs, Differentiator, "");
			// The instance parameters are only written when they differ from a new default
			// instance; the reader restores that default when the element is absent.
			if (ShouldSerializeInstanceParameters())
				writer.Serialize("InstanceParameters", XmlNs, InstanceParameters);
			writer.WriteElementStringAsBooleanWithDefault("Isolated", XmlNs, Isolated, false);
			if (ShouldSerializeIsolatedParameters())
				writer.Serialize("IsolatedParameters", XmlNs, IsolatedParameters);
		}

		/// <summary>
		/// Creates a clone of this instance.
		/// </summary>
		/// <returns>
		/// A clone of this instance.
		/// </returns>
		[NotNull]
		private FlyweightSelector<TInstanceParameters, TAdaptableParameters> DeepClone()
		{
			// The copy constructor clones both parameter objects and copies the string, which is
			// immutable, so the result shares no mutable state with this instance.
			return new FlyweightSelector<TInstanceParameters, TAdaptableParameters>(this);
		}

		[UsedImplicitly]
		private void ObjectInvariant()
		{
		}

		/// <summary>
		/// Resets the <see cref="InstanceParameters" /> property to its default value.
		/// </summary>
		private void ResetInstanceParameters()
		{
			// The reset value is a new default instance, the same one
			// ShouldSerializeInstanceParameters compares against.
			InstanceParameters = new TInstanceParameters();
		}

		/// <summary>
		/// Determines whether the <see cref="InstanceParameters" /> property should be persisted.
		/// </summary>
		/// <returns>
		/// <see langword="true" /> if the property value changed; otherwise, <see langword="false" />.
		/// </returns>
		private bool ShouldSerializeInstanceParameters()
		{
			// A new default is built on every call, so this relies on the parameter type defining
			// value equality; with reference equality it would always return true.
			return !InstanceParameters.Equals(new TInstanceParameters());
		}

		/// <summary>
		/// Resets the <see cref="IsolatedParameters" /> property to its default value.
		/// </summary>
		private void ResetIsolatedParameters()
		{
			// The reset value is a new default instance, the same one
			// ShouldSerializeIsolatedParameters compares against.
			IsolatedParameters = new TAdaptableParameters();
		}

		/// <summary>
		/// Determines whether the <see cref="IsolatedParameters" /> property should be persisted.
		/// </summary>
		/// <returns>
		/// <see langword="true" /> if the property value changed; otherwise, <see langword="false" />.
		/// </returns>
		private bool ShouldSerializeIsolatedParameters()
		{
			// A new default is built on every call, so this relies on value equality in the
			// adaptable parameter type.
			return !IsolatedParameters.Equals(new TAdaptableParameters());
		}

		/// <summary>
		/// Instance parameters of the object that should be selected.
		/// </summary>
		[NotNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private TInstanceParameters _instanceParameters;

		/// <summary>
		/// An arbitrary string that differentiates the selected object from others with the same parameters.
		/// </summary>
		/// <remarks>
		/// Note that the value of empty string is not automatically converted to a <see langword="null" /> value.
		/// </remarks>
		[NotNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _differentiator;

		/// <summary>
		/// Adaptable parameters of the isolated object that should be selected.
		/// </summary>
		[NotNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private TAdaptableParameters _isolatedParameters;
	}
}
