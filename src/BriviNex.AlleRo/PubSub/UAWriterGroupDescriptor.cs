using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.PubSub.ComTypes;
using BriviNex.EasyOpc.UA.PubSub.Configuration;

namespace BriviNex.EasyOpc.UA.PubSub
{
	/// <summary>
	/// Describes a writer group as physical or logical, consisting of a writer group Id and/or a writer group name.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(_UAWriterGroupDescriptor))]
	[Guid("F6D923CA-64D4-4B84-A47C-B4BAA6309A80")]
	[ComVisible(true)]
	[Serializable]
	[Description("Descriptor for a writer group (using physical Id, or logical name).")]
	[DisplayName("OPC UA Writer Group Descriptor")]
	[Designable]
	[TypeConverter(typeof(Implementation.UAWriterGroupDescriptorConverter))]
	public sealed class UAWriterGroupDescriptor : UAPubSubGroupDescriptor, _UAWriterGroupDescriptor
	{
		#region Constructors and Destructor

		/// <summary>
		/// Constructs the object without an initial value.
		/// </summary>
		public UAWriterGroupDescriptor()
		{
		}

		/// <summary>
		/// Constructs the object with the specified writer group ID.
		/// </summary>
		/// <param name="writerGroupId"></param>
		public UAWriterGroupDescriptor(int writerGroupId)
			: this("", writerGroupId)
		{
		}

		/// <summary>
		/// Constructs the object with the specified writer group name.
		/// </summary>
		/// <param name="name"></param>
		public UAWriterGroupDescriptor(
			[NotNull] string name)
			: base(Always.PassThroughNonNull(name, nameof(name)))
		{
		}

		/// <summary>
		/// Constructs the object with the specified writer group name or writer group Id.
		/// </summary>
		/// <param name="name"></param>
		/// <param name="writerGroupId"></param>
		[Throws(typeof(ArgumentOutOfRangeException))]
		public UAWriterGroupDescriptor(
			[NotNull] string name,
			[ValueLimits(0, 65535)] int writerGroupId)
			: base(Always.PassThroughNonNull(name, nameof(name)))
		{
			// Ids outside 0..65535 throw ArgumentOutOfRangeException. Id 0 is accepted but reads
			// back as "no Id" through HasWriterGroupId.
			Always.Requires<ArgumentOutOfRangeException>(writerGroupId >= 0 && writerGroupId <= 65535, nameof(writerGroupId));
			this._writerGroupId = writerGroupId;
		}

		/// <summary>
		/// Constructs the object as a deep clone of the specified one.
		/// </summary>
		/// <param name="writerGroupDescriptor"></param>
		public UAWriterGroupDescriptor(
			[NotNull] UAWriterGroupDescriptor writerGroupDescriptor)
			: base(Always.PassThroughNonNull(writerGroupDescriptor, nameof(writerGroupDescriptor)))
		{
			// The name and other base data are copied by the base constructor; only the Id is
			// copied here.
			this._writerGroupId = writerGroupDescriptor.WriterGroupId;
		}

		internal UAWriterGroupDescriptor(
			[NotNull] Configuration.UAWriterGroupElement writerGroupElement)
			: base((Configuration.UAPubSubGroupElement)Check.PassThroughNonNull(writerGroupElement, nameof(writerGroupElement)))
		{
			// Assigned through the property, so an Id from the configuration element outside
			// 0..65535 throws instead of being stored.
			this.WriterGroupId = writerGroupElement.WriterGroupId;
		}

		#endregion Constructors and Destructor

		#region Public Properties

		/// <summary>
		/// A null (qualifying) writer group descriptor.
		/// </summary>
		/// <remarks>
		/// <para>
		/// A "null" object has all properties set to <c>null</c> or <c>0</c> and it is qualified.
		/// </para>
		/// </remarks>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		public static UAWriterGroupDescriptor Null => new UAWriterGroupDescriptor();

		#endregion Public Properties

		#region Public Operators

		/// <summary>
		/// Tests whether the left <see cref="UAWriterGroupDescriptor"/> is equal to the right one.
		/// </summary>
		/// <param name="left">Left operand.</param>
		/// <param name="right">Right operand.</param>
		/// <returns>True if the operands are equal.</returns>
		public static bool operator ==([CanBeNull] UAWriterGroupDescriptor left, [CanBeNull] UAWriterGroupDescriptor right)
		{
			return Equals(left, right);
		}

		/// <summary>
		/// Tests whether the left <see cref="UAWriterGroupDescriptor"/> is different from the right one.
		/// </summary>
		/// <param name="left">Left operand.</param>
		/// <param name="right">Right operand.</param>
		/// <returns>True if the operands are not equal.</returns>
		public static bool operator !=([CanBeNull] UAWriterGroupDescriptor left, [CanBeNull] UAWriterGroupDescriptor right)
		{
			return !Equals(left, right);
		}

		/// <summary>
		/// Converts the integer writer group Id to a UA PubSub writer group descriptor.
		/// </summary>
		/// <param name="writerGroupId"></param>
		/// <returns></returns>
		[CanBeNull, Throws(typeof(ArgumentOutOfRangeException))]
		public static implicit operator UAWriterGroupDescriptor([ValueLimits(0, 65535)] int writerGroupId)
		{
			// Converting an out-of-range int throws rather than producing a descriptor, so an
			// implicit conversion can fail at run time.
			Always.Requires<ArgumentOutOfRangeException>(writerGroupId >= 0 && writerGroupId <= 65535, nameof(writerGroupId));
			return UAWriterGroupDescriptor.FromInt32(writerGroupId);
		}

		/// <summary>
		/// Converts the string writer group name to a UA PubSub writer group descriptor.
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		[CanBeNull, ContractAnnotation("null => null; notnull => notnull")]
		public static implicit operator UAWriterGroupDescriptor([CanBeNull] string name)
		{
			// A null string converts to a null descriptor, not to Null; a non-null string is
			// passed on, and an empty one gives a descriptor with no name.
			return UAWriterGroupDescriptor.FromString(name);
		}

		#endregion Public Operators

		#region Public Methods

		/// <summary>
		/// Constructs a new UA PubSub writer group descriptor from specified writer group Id.
		/// </summary>
		/// <param name="writerGroupId"></param>
		/// <returns></returns>
		[NotNull, Throws(typeof(ArgumentOutOfRangeException))]
		public static UAWriterGroupDescriptor FromInt32([ValueLimits(0, 65535)] int writerGroupId)
		{
			Always.Requires<ArgumentOutOfRangeException>(writerGroupId >= 0 && writerGroupId <= 65535, nameof(writerGroupId));
			return new UAWriterGroupDescriptor(writerGroupId);
		}

		/// <summary>
		/// Constructs a new UA PubSub writer group descriptor from specified writer group name.
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		[CanBeNull, ContractAnnotation("null => null; notnull => notnull")]
		public static UAWriterGroupDescriptor? FromString([CanBeNull] string name)
		{
			// Null maps to null so the implicit string conversion keeps null as null.
			if (name is null)
				return null;
			return new UAWriterGroupDescriptor(name);
		}

		#endregion Public Methods

		#region _UAWriterGroupDescriptor Members

		/// <summary>
		/// <para lang="en">Determines whether there is a physical writer group Id in this writer group descriptor.</para>
		/// </summary>
		[Category("Classification")]
		[DefaultValue(false)]
		[Description("Determines whether there is a physical writer group Id in this writer group descriptor.")]
		[DisplayName("Has Writer Group Id")]
		public bool HasWriterGroupId => this.WriterGroupId != 0;

		/// <summary>
		/// <para lang="en">Determines whether this object represents a null writer group descriptor.</para>
		/// </summary>
		[Category("Classification")]
		[DefaultValue(true)]
		[Description("Determines whether this object represents a null writer group descriptor.")]
		[DisplayName("Is Null")]
		public override bool IsNull => base.IsNull && !this.HasWriterGroupId;

		/// <summary>
		/// <para lang="en">The (physical, numerical) writer group Id, if available.</para>
		/// </summary>
		[Category("General")]
		[DefaultValue(0)]
		[Description("The (physical, numerical) writer group Id, if available.")]
		[DisplayName("Writer Group Id")]
		[ValueLimits(0, 65535)]
		[PropertyBehavior(true)]
		public int WriterGroupId
		{
			// Do not change the setter to protected or private!
			get => this._writerGroupId;
			[Throws(typeof(ArgumentOutOfRangeException))]
			set
			{
				// Zero is the "no Id" value; Logicalize and Physicalize clear the Id by setting 0.
				Always.Requires<ArgumentOutOfRangeException>(value >= 0 && value <= 65535, nameof(value));
				this._writerGroupId = value;
			}
		}

		#endregion _UAWriterGroupDescriptor Members

		#region Public Virtual Methods

		/// <summary>
		/// Determines whether the <see cref="UAWriterGroupDescriptor"/> is semantically equal to another
		/// object (usually another <see cref="UAWriterGroupDescriptor"/>.
		/// </summary>
		/// <param name="obj">The other object.</param>
		/// <returns>
		/// true if the <see cref="UAWriterGroupDescriptor"/> is semantically equal to the <c>other</c> parameter;
		/// otherwise, false.
		/// </returns>
		public override bool Equals(object? obj)
		{
			if (obj is null)
				return false;

			if (ReferenceEquals(this, obj))
				return true;

			var other = obj as UAWriterGroupDescriptor;
			// Unlike the resolver descriptor, this accepts any object of this type via "as"; the
			// class is sealed, so that equals an exact-type check.
			return other != null && this.Equals(other);
		}

		/// <summary>
		/// Returns a hash code for this instance.
		/// </summary>
		/// <returns>
		/// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
		/// </returns>
		public override int GetHashCode()
		{
			// ReSharper disable NonReadonlyFieldInGetHashCode
			return (base.GetHashCode() * 397) ^ this._writerGroupId;
			// ReSharper restore NonReadonlyFieldInGetHashCode
		}

		[Category("Classification"), DefaultValue(true)]
		[Description("Determines whether this PubSub object descriptor is strictly physical with specified transport profile URI string.")]
		[DisplayName("Is Strictly Physical")]
		[Pure]
		[MustUseReturnValue]
		[Throws(typeof(ArgumentNullException))]
		public override bool IsStrictlyPhysical([NotNull]string transportProfileUriString, bool assumeTopicTree)
		{
			Always.RequiresNotNull(transportProfileUriString, nameof(transportProfileUriString));
			// With a topic tree, or a transport that may use JSON, the descriptor counts as
			// physical whatever its Id; otherwise the base class decides.
			if (assumeTopicTree) return true;
			if (UAPubSubUtilities.TransportPossiblyUsesJson(transportProfileUriString)) return true;

			return base.IsStrictlyPhysical(transportProfileUriString, assumeTopicTree);
		}

		/// <summary>
		/// Makes this descriptor logical by clearing its writer group Id.
		/// </summary>
		public void Logicalize()
		{
			this.WriterGroupId = 0;
		}



		/// <summary>
		/// Converts the _UAWriterGroupDescriptor to a physical descriptor for specified transport profile URI string.
		/// </summary>
		/// <param name="transportProfileUriString"></param>
		/// <param name="assumeTopicTree"></param>
		/// <param name="force"></param>
		[Throws(typeof(ArgumentNullException))]
		[Throws(typeof(InvalidOperationException))]
		public override void Physicalize(string transportProfileUriString, bool assumeTopicTree, bool force)
		{
			Always.RequiresNotNull(transportProfileUriString, nameof(transportProfileUriString));
			// Unless forced, a descriptor that still needs a name resolved to an Id throws
			// InvalidOperationException instead of dropping its only identification.
			Always.RequiresState(force || !this.RequiresResolution(transportProfileUriString, assumeTopicTree));

			// For a JSON-capable transport the Id is dropped and the name kept; otherwise the name
			// is dropped unless a topic tree is assumed. Forcing on a name-only descriptor can
			// therefore leave it Null.
			if (UAPubSubUtilities.TransportPossiblyUsesJson(transportProfileUriString))
			{
				this.WriterGroupId = 0;
				return;
			}

			if (!assumeTopicTree)
			{
				this.Name = "";
			}
		}

		/// <summary>
		/// Determines whether there is something in the object to resolve.
		/// </summary>
		/// <returns></returns>
		[DefaultValue(false), MustUseReturnValue]
		public override bool RequiresResolution([NotNull] string transportProfileUriString, bool assumeTopicTree)
		{
			Always.RequiresNotNull(transportProfileUriString, nameof(transportProfileUriString));
			if (assumeTopicTree) return false;
			if (UAPubSubUtilities.TransportPossiblyUsesJson(transportProfileUriString)) return false;

			// Resolution is needed only when a name exists without an Id, e.g. name "G1" with Id
			// 0; an Id alone, or a name with Id 7, needs none.
			return this.HasName && !this.HasWriterGroupId;
		}

		/// <summary>
		/// Clones the object.
		/// </summary>
		/// <returns>Clone of the object.</returns>
		public override object Clone()
		{
			return this.DeepClone();
		}

		#endregion Public Methods

		#region Public IFormattable Members

		/// <summary>
		/// Retrieves a textual representation of the object using the specified format and/or format provider.
		/// </summary>
		/// <param name="format">Format, or null if not used.</param>
		/// <param name="formatProvider">Format provider, or null if not used.</param>
		/// <returns>
		/// A textual representation of the object.
		/// </returns>
		public override string ToString(string format, System.IFormatProvider? formatProvider)
		{
			// "S" gives an Id alone, e.g. "7", or a parenthesised name such as "(G1)" when there
			// is no Id, and an empty string for a Null descriptor.
			if (format == "S") // single-line text format
			{
				if (!this.HasWriterGroupId)
				{
					if (!this.HasName)
						return string.Empty;
					return "(" + this.Name + ")";
				}
				return this.WriterGroupId.ToString(formatProvider);
			}

			// The general form combines them, e.g. Id 7 and name "G1" give "7(G1)", a name alone
			// gives "G1", and a Null descriptor gives an empty string.
			var text = this.HasWriterGroupId ? this.WriterGroupId.ToString(formatProvider) : string.Empty;
			if (this.HasName)
				text = this.HasWriterGroupId ? text + "(" + this.Name + ")" : this.Name;

			return text;
		}

		#endregion Public IFormattable Members

		#region _UAWriterGroupDescriptor Members

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		string _UAWriterGroupDescriptor.DisplayString => this.ToString();

		bool _UAWriterGroupDescriptor.IsStrictlyPhysical(string transportProfileUriString, bool assumeTopicTree)
		{
			// A null URI from the interface is turned into an empty string so the argument check
			// in the public method does not throw.
			return IsStrictlyPhysical(transportProfileUriString ?? "", assumeTopicTree);
		}

		void _UAWriterGroupDescriptor.Physicalize(string transportProfileUriString, bool assumeTopicTree, bool force)
		{
			Physicalize(transportProfileUriString ?? "", assumeTopicTree, force);
		}

		#endregion _UAWriterGroupDescriptor Members

		#region Protected Methods

		/// <summary>
		/// Deserializes the XML contents of an element from an XML reader.
		/// </summary>
		/// <param name="reader">The XML reader to read.</param>
		/// <remarks>Called from <see cref="IXmlSerializable.ReadXml(XmlReader)"/>.</remarks>
// ReSharper disable once PossiblyImpureMethodCallOnReadonlyVariable
		protected override void ReadXmlElement(System.Xml.XmlReader reader)
		{
			base.ReadXmlElement(reader);
			// A missing element reads as 0, meaning no Id; the value goes through the setter, so
			// an out-of-range Id in the XML throws.
			this.WriterGroupId = reader.ReadElementContentAsIntWithDefault("WriterGroupId", this.XmlNs, 0);
		}

		/// <summary>
		/// Serializes the XML contents of an element into an XML writer.
		/// </summary>
		/// <param name="writer">The XML writer to write to.</param>
		/// <remarks>Called from <see cref="IXmlSerializable.WriteXml(XmlWriter)"/>.</remarks>
// ReSharper disable once PossiblyImpureMethodCallOnReadonlyVariable
		protected override void WriteXmlElement(System.Xml.XmlWriter writer)
		{
			base.WriteXmlElement(writer);
			// Id 0 is not written, matching the read default.
			writer.WriteElementStringAsIntWithDefault("WriterGroupId", this.XmlNs, this.WriterGroupId, 0);
		}

		#endregion Protected Methods

		#region Private Properties

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private string XmlNs => BaseLib.Utilities.Internal.ObjectUtilities.DataContractStaticNamespace(this);

		#endregion Private Properties

		#region Private Methods

		[NotNull]
		private UAWriterGroupDescriptor DeepClone()
		{
			return new UAWriterGroupDescriptor(this);
		}

		private bool Equals([NotNull] UAWriterGroupDescriptor other)
		{
			return
				base.Equals(other) &&
				this._writerGroupId == other._writerGroupId;
		}

		#endregion Private Methods

		#region '_Object' Members

		/// <summary>
		/// Gets the <see cref="System.Type"/> of the current instance.
		/// </summary>
		/// <returns>
		/// The exact runtime type of the current instance.
		/// </returns>
		Type _UAWriterGroupDescriptor.GetType()
		{
			return base.GetType();
		}

		#endregion '_Object' Members

		#region Private Fields

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _writerGroupId;

		#endregion Private Fields
	}
}
