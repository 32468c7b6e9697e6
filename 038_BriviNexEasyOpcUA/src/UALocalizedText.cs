/*
 * Holds one localized string and gives it value equality, cloning, binary serialization and XML
 * serialization on top of the Info base class. The text lives in one private field that is never
 * null: the constructors and the Text setter reject null, and the contract invariant checks it.
 * Equality compares the base state and then the text, while the hash code uses only the text.
 * Binary serialization stores the text under the key "Text", and the XML reader and writer use an
 * element of the same name in the runtime type's namespace.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.UA.Instance;
using BriviNex.EasyOpc.UA.Internal.MdaSdkInterface;

#pragma warning disable 1591

namespace BriviNex.EasyOpc.UA
{
    [Serializable]
    [ComVisible(false)]

    // Type description related
    [Description("A structure containing a string in a locale-specific translation specified in the identifier for the locale.")]
    [Instances("BriviNex.EasyOpcFactory.UA.UALocalizedTextInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances(typeof(UALocalizedText))]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    public sealed class UALocalizedText : Info
    {
        /// <summary>
        /// Treats a null reference and an instance whose text is empty the same way, so callers
        /// need no separate null check.
        /// </summary>
        public static bool IsNullOrEmpty([CanBeNull] UALocalizedText localizedText)
        {
            return localizedText == null || localizedText.IsEmpty;
        }

        #region Empty

        /// <summary>
        /// Each read builds a new instance, so changing the Text of one returned object never
        /// affects a later result.
        /// </summary>
        [NotNull]
        public static UALocalizedText Empty
        {
            get
            {
                Contract.Ensures(Contract.Result<UALocalizedText>() != null);
                return new UALocalizedText();
            }
        }

        #endregion

        #region IsEmpty

        /// <summary>
        /// Delegates to the IsEmpty extension on the stored string, which is never null because of
        /// the class invariant.
        /// </summary>
        [DefaultValue(true)]
        [Description("Checks whether a localized text is empty.")]
        [Category("Classification")]
        public bool IsEmpty
        {
            get
            {
                return _text.IsEmpty();
            }
        }

        #endregion

        #region Properties

        #region Text

        /// <summary>
        /// Reads never return null; a null assignment fails the Requires contract with
        /// ArgumentNullException, as the InvalidValue attribute also declares.
        /// </summary>
        [NotNull]
        [DefaultValue("")]
        [Description("The localized text.")]

        // Type description related
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        public string Text
        {
            get
            {
                Contract.Ensures(Contract.Result<string>() != null);
                return _text;
            }
            set
            {
                Contract.Requires<ArgumentNullException>(value != null, "value");
                _text = value;
            }
        }

        #endregion

        #endregion

        #region Equality

        /// <summary>
        /// The reference check covers two nulls and the same object. The casts to object keep the
        /// null tests from calling this operator again.
        /// </summary>
        public static bool operator ==([CanBeNull] UALocalizedText first, [CanBeNull] UALocalizedText second)
        {
            if (ReferenceEquals(first, second))
                return true;
            if ((object)first == null || (object)second == null)
                return false;
            return first.Equals(second);
        }

        public static bool operator !=([CanBeNull] UALocalizedText first, [CanBeNull] UALocalizedText second)
        {
            return !(first == second);
        }

        #region Object.GetHashCode

        // ReSharper disable once AssignNullToNotNullAttribute
        public override int GetHashCode()
        {
            // Equal instances always have equal Text, because Equals requires it, so hashing only
            // the text stays consistent with Equals.
            return Text.GetHashCode();
        }

        #endregion

        #region Object.Equals

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Demands the exact runtime type rather than any assignable type, so only two
            // UALocalizedText objects can compare equal.
            if (obj.GetType() != GetType())
                return false;
            return Equals((UALocalizedText)obj);
        }

        #region public bool Equals(UALocalizedText other)

        /// <summary>
        /// Determines whether this instance is equal to other instance.
        /// </summary>
        /// <param name="other">The other instance.</param>
        /// <returns>
        /// true if the specified object is equal to this instance; otherwise, false.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public bool Equals([CanBeNull] UALocalizedText other)
        {
            if (ReferenceEquals(other, null))
                return false;
            // Both the state held by Info and the text must match. The text comparison is ordinal
            // and case-sensitive, so "Abc" and "abc" differ.
            return (base.Equals(other)) && (Text == other.Text);
        }

        #endregion

        #endregion

        #endregion

        public override object Clone()
        {
            // Returns a new object built by the copy constructor, not this instance.
            return DeepClone();
        }

        #region GetObjectData (ISerializable)

        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, "info");
            // The base class writes its own values first. The text is then added under "Text", the
            // key the deserialization constructor reads back.
            base.GetObjectData(info, context);
            // ReSharper disable once AssignNullToNotNullAttribute
            info.AddValue("Text", Text);
        }

        #endregion // GetObjectData

        #region ReadXmlElement / WriteXmlElement (IXmlSerializable)

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            base.ReadXmlElement(reader);
            // A missing Text element yields "", which satisfies the non-null rule of the setter.
            Text = reader.ReadElementContentAsStringWithDefault("Text", XmlNs, "");
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);
            // Uses the same element name, namespace and "" default as ReadXmlElement, so the
            // written form reads back to the same text.
            writer.WriteElementStringWithDefault("Text", XmlNs, Text, "");
        }

        #endregion // ReadXmlElement / WriteXmlElement

        [NotNull]
        private string XmlNs
        {
            get
            {
                Contract.Ensures(Contract.Result<string>() != null);
                // For this sealed class this is always the namespace of UALocalizedText, so reader
                // and writer agree on it.
                return this.GetType().Namespace;
            }
        }

        #region Constructors

        /// <summary>
        /// Chains to the string constructor with "", so a default instance is empty and IsEmpty
        /// returns true.
        /// </summary>
        public UALocalizedText()
            : this("")
        {
        }

        /// <summary>
        /// Copies the source's Text through the string constructor. Strings are immutable, so
        /// sharing the reference is enough for the copy to be independent.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public UALocalizedText([NotNull] UALocalizedText localizedText)
            : this(localizedText.Text)
        {
            Contract.Requires<ArgumentNullException>(localizedText != null, "localizedText");
        }

        public UALocalizedText([NotNull] string text)
        {
            Contract.Requires<ArgumentNullException>(text != null, "text");

            this.Text = text;
        }

        #endregion

        #region Deserialization constructor

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        private UALocalizedText([NotNull] SerializationInfo info, StreamingContext context)
           : base(info, context)
        {
            Contract.Requires<ArgumentNullException>(info != null, "info");
            // Writes the field directly instead of going through the Text setter and its null
            // contract.
            _text = info.GetString("Text");
        }

        #endregion

        /// <summary>
        /// Creates a copy of this instance.
        /// </summary>
        /// <returns>A copy of this instance.</returns>
        [NotNull]
        private UALocalizedText DeepClone()
        {
            Contract.Ensures(Contract.Result<UALocalizedText>() != null);
            return new UALocalizedText(this);
        }

        [ContractInvariantMethod, UsedImplicitly]
        private void ObjectInvariant()
        {
            // This is the rule every member relies on: the text is never null.
            Contract.Invariant(_text != null);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _text;
    }
}
