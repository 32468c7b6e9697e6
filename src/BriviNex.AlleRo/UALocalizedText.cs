using BriviNex.BaseLib.Runtime.Serialization.Extensions;
namespace BriviNex.EasyOpc.UA
{
	/// <summary>
	/// UALocalizedText structure.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	[System.Serializable]
	[System.ComponentModel.Description("A structure containing a string in a locale-specific translation specified in the identifier for the locale.")]
	[System.ComponentModel.DisplayName("OPC-UA Localized Text")]
	[BriviNex.BaseLib.Testing.Instances("BriviNex.EasyOpcFactory.UA.UALocalizedTextInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[BriviNex.BaseLib.Testing.Instances(typeof(BriviNex.EasyOpc.UA.UALocalizedText))]
	[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	public sealed class UALocalizedText :
		BriviNex.BaseLib.Info
	{
		#region Constructors

		/// <summary>
		/// Default constructor.
		/// </summary>
		public UALocalizedText()
			: this("")
		{
		}

		/// <summary>
		/// Copy constructor.
		/// </summary>
		/// <exception cref="global::System.ArgumentNullException"><i>localizedText</i> is a <c>null</c> reference.</exception>
		public UALocalizedText([JetBrains.Annotations.NotNull] UALocalizedText localizedText)
			: this(BriviNex.BaseLib.Diagnostics.Always.PassThroughNonNull(localizedText, nameof(localizedText)).Text)
		{
		}

		/// <summary>
		/// Text constructor.
		/// </summary>
		/// <exception cref="global::System.ArgumentNullException"><i>text</i> is a <c>null</c> reference.</exception>
		public UALocalizedText([JetBrains.Annotations.NotNull] string text)
		{
			// Null is rejected here and in the Text setter, so _text is never null. IsEmpty,
			// Equals and GetHashCode can use it without a null check.
			BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(text, nameof(text));

			_text = text;
		}

		/// <summary>
		/// Serialization constructor.
		/// </summary>
		/// <exception cref="global::System.ArgumentNullException"><i>info</i> is a <c>null</c> reference.</exception>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Critical Code Smell", "S4275:Getters and setters should access the expected fields", Justification = "Initialization")]
		private UALocalizedText([JetBrains.Annotations.NotNull] System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context)
			: base(BriviNex.BaseLib.Diagnostics.Check.PassThroughNonNull(info, nameof(info)), context)
		{
			// The key read here must stay "Text", the same name GetObjectData writes, or instances
			// serialized earlier can no longer be read back.
			_text = info.GetStringNotNull(nameof(Text));
		}

		#endregion
		#region Public Static Properties

		/// <summary>
		/// Empty instance.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNull]
		public static BriviNex.EasyOpc.UA.UALocalizedText Empty
		{
			// A new instance is built on every call. A caller that changes Text on the result
			// cannot change what later callers of Empty receive.
			get { return new BriviNex.EasyOpc.UA.UALocalizedText(); }
		}

		#endregion
		#region Public Static Methods

		/// <summary>
		/// Equality operator. Returns <c>true</c> if given objects are equal, <c>false</c> otherwise.
		/// </summary>
		/// <param name="first">First object to compare, or a <c>null</c> reference.</param>
		/// <param name="second">Second object to compare, or a <c>null</c> reference.</param>
		/// <returns>
		/// <b>true</b> if the parameters are equal (or both are <c>null</c>),
		/// <b>false</b> if they are not equal (e.g. one or other are <c>null</c>).
		/// </returns>
		public static bool operator ==([JetBrains.Annotations.CanBeNull] BriviNex.EasyOpc.UA.UALocalizedText first,
			[JetBrains.Annotations.CanBeNull] BriviNex.EasyOpc.UA.UALocalizedText second)
		{
			// The reference check comes first and handles two nulls as equal. The null checks use
			// "is null", not ==, because == on this type would call this operator again without
			// end.
			if (ReferenceEquals(first, second))
				return true;
			if (first is null || second is null)
				return false;
			return first.Equals(second);
		}

		/// <summary>
		/// Inequality operator. Returns <c>false</c> if given objects are equal, <c>true</c> otherwise; e.g. returns <c>true</c> one exactly one
		/// of the given objects is a <c>null</c> reference.
		/// </summary>
		/// <param name="first">First object to compare, or a <c>null</c> reference.</param>
		/// <param name="second">Second object to compare, or a <c>null</c> reference.</param>
		/// <returns>
		/// <b>false</b> if the parameters are equal (or both are <c>null</c>),
		/// <b>true</b> if they are not equal (e.g. one or other are <c>null</c>).
		/// </returns>
		public static bool operator !=([JetBrains.Annotations.CanBeNull] BriviNex.EasyOpc.UA.UALocalizedText first,
			[JetBrains.Annotations.CanBeNull] BriviNex.EasyOpc.UA.UALocalizedText second)
		{
			// Inequality is defined as the negation of ==, so the two operators cannot disagree,
			// including when one or both sides are null.
			return !(first == second);
		}

		/// <summary>
		/// Returns <c>true</c> if the given <see cref="BriviNex.EasyOpc.UA.UALocalizedText"/> object is a <c>null</c> reference
		/// or an empty object; <c>false</c> otherwise.
		/// </summary>
		public static bool IsNullOrEmpty([JetBrains.Annotations.CanBeNull] BriviNex.EasyOpc.UA.UALocalizedText localizedText)
		{
			return localizedText is null || localizedText.IsEmpty;
		}

		#endregion
		#region Public Instance Properties

		/// <summary>
		/// Is the instance empty?.
		/// </summary>
		[System.ComponentModel.DefaultValue(true)]
		[System.ComponentModel.Description("Checks whether a localized text is empty.")]
		[System.ComponentModel.DisplayName("Is Empty")]
		[System.ComponentModel.Category("Classification")]
		public bool IsEmpty
		{
			get { return _text.IsEmpty(); }
		}

		/// <summary>
		/// Text.
		/// </summary>
		/// <exception name="global::System.ArgumentNullException">Attempted to set the property to <c>null</c>.</exception>
		[System.ComponentModel.DefaultValue("")]
		[System.ComponentModel.Description("The localized text.")]
		[System.ComponentModel.DisplayName("Text")]
		[BriviNex.BaseLib.Testing.InvalidValue(null, typeof(global::System.ArgumentNullException))]
		[BriviNex.BaseLib.Testing.PropertyBehavior(true)]
		[JetBrains.Annotations.NotNull]
		public string Text
		{
			get { return _text; }
			set
			{
				BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(value, nameof(value));

				_text = value;
			}
		}

		#endregion
		#region Public Instance Methods

		/// <summary>
		/// Equality with another object.
		/// </summary>
		/// <param name="obj">Another object to compare to.</param>
		public override bool Equals(object obj)
		{
			if (obj is null) // this is an optimization
				return false;
			if (ReferenceEquals(this, obj))
				return true;

			// Another check if compared to null or if different type
			if (obj.GetType() != GetType())
				return false;

			// Compare the structures
			return Equals((BriviNex.EasyOpc.UA.UALocalizedText) obj);
		}

		/// <summary>
		/// Equality with another object, strongly typed.
		/// </summary>
		/// <param name="other">Another object to compare to.</param>
		public bool Equals([JetBrains.Annotations.CanBeNull] BriviNex.EasyOpc.UA.UALocalizedText other)
		{
			if (other is null) // this is an optimization
				return false;

			// The base comparison is included along with Text. GetHashCode hashes only Text, which
			// stays consistent because equal instances always have equal Text.
			return base.Equals(other)
				&& Text == other.Text
				;
		}

		/// <summary>
		/// Hash code.
		/// </summary>
		public override int GetHashCode()
		{
			// The hash follows the mutable Text property. An instance whose Text is changed while
			// it sits in a hashed collection will no longer be found there.
			return Text.GetHashCode();
		}

		/// <summary>
		/// Clone (deep copy).
		/// </summary>
		public override object Clone()
		{
			return DeepClone();
		}

		/// <summary>
		/// Populates a serialization info with the data needed to serialize the object.
		/// <seealso cref="System.Runtime.Serialization.ISerializable"/>
		/// </summary>
		/// <param name="info">[out] A <see cref="System.Runtime.Serialization.SerializationInfo"/> object in which to store data.</param>
		/// <param name="context">[out] The <see cref="System.Runtime.Serialization.StreamingContext"/> for the current serialization.</param>
		/// <exception cref="global::System.ArgumentNullException"><i>info</i> is a <c>null</c> reference (Nothing in Visual Basic).</exception>
		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context)
		{
			BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(info, nameof(info));

			// Base data is written before Text. The serialization constructor reads the base part
			// first too, through its base call.
			base.GetObjectData(info, context);

			info.AddValue(nameof(Text), Text);
		}

		#endregion
		#region Protected Internal Overridden Methods (Xml)

		/// <summary>
		/// Reads the class from an XML reader.
		/// </summary>
		protected override void ReadXmlElement(global::System.Xml.XmlReader reader)
		{
			base.ReadXmlElement(reader);

			// The value goes through the Text setter, so it keeps the not-null rule. An element
			// that is absent yields "" rather than null.
			Text = reader.ReadElementContentAsStringWithDefault(nameof(Text), XmlNs, "");
		}

		/// <summary>
		/// Writes the class to an XML writer.
		/// </summary>
		protected override void WriteXmlElement(global::System.Xml.XmlWriter writer)
		{
			base.WriteXmlElement(writer);

			// The default "" here must match the default used in ReadXmlElement, so that writing
			// and reading back gives the same Text.
			writer.WriteElementStringWithDefault(nameof(Text), XmlNs, Text, "");
		}

		#endregion
		#region Private Properties

		/// <summary>
		/// XML Namespace for serialization.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNull]
		private string XmlNs => BriviNex.BaseLib.Utilities.Internal.ObjectUtilities.DataContractStaticNamespace<BriviNex.EasyOpc.UA.UALocalizedText>(this);

		#endregion
		#region Private Instance Methods

		/// <summary>
		/// Returns a deep (or "fully independent") copy of this instance. As an alternative, use Clone() as an extension method
		/// from BaseLib library.
		/// </summary>
		[JetBrains.Annotations.NotNull]
		private BriviNex.EasyOpc.UA.UALocalizedText DeepClone()
		{
			// The copy constructor is the single copy path. Sharing the string is enough for a
			// deep copy because strings are immutable.
			return new BriviNex.EasyOpc.UA.UALocalizedText(this);
		}

		[JetBrains.Annotations.UsedImplicitly]
		private void ObjectInvariant()
		{
		}

		#endregion

		#region Private Fields

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNull]
		private string _text;

		#endregion
	}
}
