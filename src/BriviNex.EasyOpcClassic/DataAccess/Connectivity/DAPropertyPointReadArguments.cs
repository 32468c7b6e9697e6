using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using BriviNex.BaseLib;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Transfer;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.DataAccess.OperationModel;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.DataAccess.Connectivity
{
#pragma warning disable 0618
	/// <summary>
	/// Arguments used when reading (or subscribing to) OPC-DA property points.
	/// </summary>
	[Serializable]
	[CLSCompliant(true)]
	[ComVisible(false)]
	[Description("Arguments used when reading (or subscribing to) OPC-DA property points.")]
	[DefaultProperty("Value")]
	[DisplayName("OPC-DA Property Point Read Arguments")]
	[Instances("BriviNex.EasyOpcFactory.DataAccess.Connectivity.DAPropertyPointReadArgumentsInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	public sealed class DAPropertyPointReadArguments : ResultArguments
	{
		/// <summary />
		public DAPropertyPointReadArguments()
		{
		}

		/// <summary />
		public DAPropertyPointReadArguments([NotNull] DAPropertyPointReadArguments propertyPointReadArguments)
			: base(Always.PassThroughNonNull(propertyPointReadArguments, nameof(propertyPointReadArguments)))
		{
			// Value is copied with WeakClone rather than shared, so the copy's value is not the
			// same reference unless WeakClone returns it as is.
			Value = ObjectUtilities.WeakClone(propertyPointReadArguments.Value);
		}

		/// <summary />
		private DAPropertyPointReadArguments([NotNull] SerializationInfo info, StreamingContext context)
			: base(Check.PassThroughNonNull(info, nameof(info)), context)
		{
			// The key must match the name used in GetObjectData, where "Value" equals
			// nameof(Value).
			Value = info.GetObject(nameof(Value));
		}

		/// <summary>
		/// Returns the value indicating whether two <c>DAPropertyPointReadArguments</c> are equal.
		/// </summary>
		/// <param name="left">The first value.</param>
		/// <param name="right">The second value.</param>
		/// <returns>
		/// The bool value indicating whether the left <c>DAPropertyPointReadArguments</c> is equal to the right one.
		/// </returns>
		public static bool operator ==([CanBeNull] DAPropertyPointReadArguments left, [CanBeNull] DAPropertyPointReadArguments right)
		{
			// This uses object.Equals(left, right), which handles nulls and then calls the virtual
			// Equals.
			return Equals(left, right);
		}

		/// <summary>
		/// Returns the value indicating whether two <c>DAPropertyPointReadArguments</c> are not equal.
		/// </summary>
		/// <param name="left">The first value.</param>
		/// <param name="right">The second value.</param>
		/// <returns>
		/// The bool value indicating whether the left <c>DAPropertyPointReadArguments'</c> is not equal to the right one.
		/// </returns>
		public static bool operator !=([CanBeNull] DAPropertyPointReadArguments left, [CanBeNull] DAPropertyPointReadArguments right)
		{
			return !Equals(left, right);
		}

		/// <summary>
		/// Gets a generic Object value that is a successful result of the operation.
		/// </summary>
		/// <remarks>
		/// If the operation fails, this property returns <c>null</c>.
		/// </remarks>
		[ArgumentDirections(ArgumentDirections.Out)]
		[CanBeNull]
		[Category("Output")]
		[ColumnDisplay(MinimumWidth = -120)]
		[DataMember]
		[DefaultValue(null)]
		[Description("Gets a generic Object value that is a successful result of the operation.")]
		[Display(ShortName = "Value", Order = 2900, AutoGenerateField = true)]
		[DisplayName("Value")]
		[PropertyBehavior(true)]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[ValidValue(null)]
		[ValidValues("BriviNex.BaseLibFactory.ObjectInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
		public object Value { get; set; }

		/// <summary />
		public void Assign([NotNull] ValueResult valueResult, [NotNull] DAPropertyPoint propertyPoint)
		{
			Always.RequiresNotNull(valueResult, nameof(valueResult));
			Always.RequiresNotNull(propertyPoint, nameof(propertyPoint));
			// The base state, including any exception, is assigned first. AssignInput can then
			// overwrite it with a conversion exception.
			base.Assign(valueResult);
			// On failure Value is cleared to null, so a failed result never carries a stale value
			// from an earlier assignment.
			if (valueResult.Succeeded)
				AssignInput(valueResult.Value, propertyPoint);
			else
				Value = null;
		}

		/// <summary>
		/// Checks whether two <c>DAPropertyPointReadArguments</c> are equal.
		/// </summary>
		public bool Equals([CanBeNull] DAPropertyPointReadArguments other)
		{
			if (other is null)
				return false;

			return
				base.Equals(other) &&
				ObjectUtilities.ValueEquals(Value, other.Value);
		}

		/// <inheritdoc/>
		public override bool Equals(object obj)
		{
			if (obj is null)
				return false;
			if (ReferenceEquals(this, obj))
				return true;
			// The types must match exactly, as in the other argument classes.
			if (obj.GetType() != GetType())
				return false;
			var other = (DAPropertyPointReadArguments)obj;
			return Equals(other);
		}

		/// <inheritdoc/>
		public override int GetHashCode()
		{
			unchecked
			{
				// XOR with the value hash keeps this consistent with Equals, which also compares
				// Value through the same utility.
				var result =
					base.GetHashCode() ^
					ObjectUtilities.ValueHashCode(Value);
				return result;
			}
		}

		/// <inheritdoc/>
		public override string ToString()
		{
			// When an exception is present, the base text is used instead of the value.
			if (Exception != null)
				return base.ToString();

			var value = Value;
			// A null Value gives an empty string, never null.
			return value?.ToString() ?? string.Empty;
		}

		/// <inheritdoc/>
		public override object Clone()
		{
			return DeepClone();
		}

		/// <inheritdoc/>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			Always.RequiresNotNull(info, nameof(info));
			base.GetObjectData(info, context);
			// The key written here must match the one read in the serialization constructor.
			info.AddValue("Value", Value);
		}

		/// <inheritdoc/>
		protected override void ReadXmlElement(XmlReader reader)
		{
			base.ReadXmlElement(reader);
			// The base elements are read first, so the order must mirror WriteXmlElement.
			Value = reader.PolymorphicDeserialize<object>("Value", XmlNs);
		}

		/// <inheritdoc/>
		protected override void WriteXmlElement(XmlWriter writer)
		{
			base.WriteXmlElement(writer);
			// Polymorphic serialization records the runtime type, since Value is declared as
			// object.
			writer.PolymorphicSerialize("Value", XmlNs, Value);
		}

		/// <summary />
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private string XmlNs => ObjectUtilities.DataContractStaticNamespace<DAPropertyPointReadArguments>(this);

		/// <summary />
		private void AssignInput([CanBeNull] object input, [NotNull] DAPropertyPoint propertyPoint)
		{
			// Converts the raw server input through the property point. A conversion failure
			// becomes the result's exception instead of a value.
			var exception = propertyPoint.GetValue(input, out var value);
			if (exception != null)
			{
				// On failure Value keeps whatever it held before; Assign clears it only for failed
				// results.
				Assign(exception);
				return;
			}

			Value = value;
		}

		/// <summary />
		[NotNull]
		private DAPropertyPointReadArguments DeepClone()
		{
			return new DAPropertyPointReadArguments(this);
		}
	}
#pragma warning restore 0618
}
