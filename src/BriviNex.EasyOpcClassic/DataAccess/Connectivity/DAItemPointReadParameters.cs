using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.DataAccess.Connectivity.Implementation;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.DataAccess.Connectivity
{
	/// <summary>
	/// Parameters for reading OPC-DA item points.
	/// </summary>
#pragma warning disable 0618
	[Serializable]
	[CLSCompliant(true)]
	[ComVisible(false)]
	[Description("Parameters for reading OPC-DA item points.")]
	[DisplayName("OPC-DA Item Point Read Parameters")]
	[Instances("BriviNex.EasyOpcFactory.DataAccess.Connectivity.DAItemPointReadParametersInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Instances(typeof(DAItemPointReadParameters))]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[TypeConverter(typeof(DAItemPointReadParametersTypeConverter))]
	[ValueControl("BriviNex.EasyOpc.DataAccess.Forms.Implementation.DAItemPointReadParametersControl, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	public sealed class DAItemPointReadParameters : DAReadParameters
	{
		/// <summary>
		/// As string.
		/// </summary>
		public const string DefaultAsString = "";

		/// <summary>
		/// Default value of the <see cref="ValueOnly"/> property.
		/// </summary>
		public const bool DefaultValueOnly = false;

		/// <summary />
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _valueOnly;

		/// <summary />
		public DAItemPointReadParameters()
		{
		}

		/// <summary />
		public DAItemPointReadParameters([NotNull] DAItemPointReadParameters parameters)
			: base(Always.PassThroughNonNull(parameters, nameof(parameters)))
		{
			// The base copy constructor copies only the base parameters, so ValueOnly must be
			// copied here.
			ValueOnly = parameters.ValueOnly;
		}

		/// <summary />
		public DAItemPointReadParameters([NotNull] DAReadParameters readParameters)
			: this(Always.PassThroughNonNull(readParameters, nameof(readParameters)), DefaultValueOnly)
		{
		}

		/// <summary />
		public DAItemPointReadParameters([NotNull] DAReadParameters readParameters, bool valueOnly)
			: base(Always.PassThroughNonNull(readParameters, nameof(readParameters)))
		{
			ValueOnly = valueOnly;
		}

		/// <summary />
		private DAItemPointReadParameters([NotNull] SerializationInfo info, StreamingContext context)
			: base(Check.PassThroughNonNull(info, nameof(info)), context)
		{
			// The key must match the "ValueOnly" key written in GetObjectData.
			ValueOnly = info.GetBoolean(nameof(ValueOnly));
		}

		/// <summary />
		[NotNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public static DAItemPointReadParameters CacheSource => new DAItemPointReadParameters
		{
			DataSource = DADataSource.Cache,
		};

		/// <summary />
		[NotNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public static DAItemPointReadParameters Default => new DAItemPointReadParameters();

		/// <summary />
		[NotNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public static DAItemPointReadParameters DeviceSource => new DAItemPointReadParameters
		{
			DataSource = DADataSource.Device,
		};

		/// <summary>
		/// Returns the value indicating whether two <c>DAItemPointReadParameters</c> are equal.
		/// </summary>
		/// <param name="left">The first value.</param>
		/// <param name="right">The second value.</param>
		/// <returns>
		/// The bool value indicating whether the left <c>DAItemPointReadParameters</c> is equal to the right one.
		/// </returns>
		public static bool operator ==([CanBeNull] DAItemPointReadParameters left, [CanBeNull] DAItemPointReadParameters right)
		{
			if (ReferenceEquals(left, right))
				return true;
			if ((left is null) || (right is null))
				return false;

			return left.Equals(right);
		}

		/// <summary>
		/// Returns the value indicating whether two <c>DAItemPointReadParameters</c> are not equal.
		/// </summary>
		/// <param name="left">The first value.</param>
		/// <param name="right">The second value.</param>
		/// <returns>
		/// The bool value indicating whether the left <c>DAItemPointReadParameters</c> is not equal to the right one.
		/// </returns>
		public static bool operator !=([CanBeNull] DAItemPointReadParameters left, [CanBeNull] DAItemPointReadParameters right)
		{
			return !(left == right);
		}

		/// <summary>
		/// Determines whether only the value part will be read; error if the value is not available.
		/// </summary>
		[DataMember]
		[DefaultValue(DefaultValueOnly)]
		[Description("Determines whether only the value part will be read; error if the value is not available.")]
		[DisplayName("Value Only")]
		[Display(ShortName = "Value Only", AutoGenerateField = false, Order = 2010)]
		[PropertyBehavior(true)]
		[ValidValue(false)]
		[ValidValue(true)]
		public bool ValueOnly
		{
			get { return _valueOnly; }
			set
			{
				var oldValue = _valueOnly;
				_valueOnly = value;
				// Change notification fires only when the value actually changes, so repeated sets
				// of the same value stay silent.
				if (ValueOnly != oldValue)
					OnPropertyChanged(nameof(ValueOnly));
			}
		}

		/// <summary>
		/// Checks whether two <c>DAItemPointReadParameters</c> are equal.
		/// </summary>
		public bool Equals([CanBeNull] DAItemPointReadParameters other)
		{
			if (other is null)
				return false;

			// ValueOnly is part of equality, so parameters that differ only in it are unequal.
			return
				base.Equals(other) &&
					ValueOnly == other.ValueOnly;
		}

		/// <inheritdoc/>
		public override bool Equals(object obj)
		{
			if (obj is null)
				return false;
			if (ReferenceEquals(this, obj))
				return true;
			if (obj.GetType() != GetType())
				return false;
			return Equals((DAItemPointReadParameters)obj);
		}

		/// <inheritdoc/>
		public override int GetHashCode()
		{
			unchecked
			{
				// The trailing XOR with 0 leaves the result unchanged. The hash follows the same
				// fields that Equals compares.
				return
					base.GetHashCode() ^
					ValueOnly.GetHashCode() ^
					0;
			}
		}

		/// <inheritdoc/>
		public override string ToString()
		{
			var result = base.ToString();
			// The suffix is added only when ValueOnly is true. For example, a base text followed
			// by ", ValueOnly".
			if (ValueOnly)
				result += ", ValueOnly";
			return result;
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
			info.AddValue("ValueOnly", ValueOnly);
		}

		/// <inheritdoc/>
		protected override void ReadXmlElement(XmlReader reader)
		{
			base.ReadXmlElement(reader);
			// A missing element reads as DefaultValueOnly, matching the writer, which may leave
			// out the default.
			ValueOnly = reader.ReadElementContentAsBooleanWithDefault("ValueOnly", XmlNs, DefaultValueOnly);
		}

		/// <inheritdoc/>
		protected override void WriteXmlElement(XmlWriter writer)
		{
			base.WriteXmlElement(writer);
			// Takes the default as a separate argument, so the reader and writer must agree on
			// DefaultValueOnly.
			writer.WriteElementStringAsBooleanWithDefault("ValueOnly", XmlNs, ValueOnly, DefaultValueOnly);
		}

		/// <summary />
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private string XmlNs => ObjectUtilities.DataContractStaticNamespace<DAItemPointReadParameters>(this);

		/// <summary />
		[NotNull]
		private DAItemPointReadParameters DeepClone()
		{
			// Copies both the base parameters and ValueOnly through the copy constructor.
			return new DAItemPointReadParameters(this);
		}
	}
#pragma warning restore 0618
}
