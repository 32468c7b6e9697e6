using System;
using System.ComponentModel;
using DataAnnotations = System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.PubSub.Configuration.ComTypes;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration
{
    /// <summary>
    /// Represents a PubSub component element in the PubSub configuration.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComDefaultInterface(typeof(_UAPubSubComponentElement))]
    [ComVisible(false)]
    [Description("Represents a PubSub component element in the PubSub configuration.")]
    [Designable]
    [DisplayName("OPC UA PubSub Component Element")]
    [Guid("8338365F-33FD-4C1E-9437-F5FE66D6A50E")]
    public class UAPubSubComponentElement : UAPubSubObjectElement, _UAPubSubComponentElement
    {
        #region Constructors

        /// <summary>
        /// Constructs the object.
        /// </summary>
        public UAPubSubComponentElement()
        {
        }

        /// <summary>
        /// Constructs the object.
        /// </summary>
        /// <param name="name">
        /// The name of the element.
        /// </param>
        internal UAPubSubComponentElement([NotNull] string name) : base(Check.PassThroughNonNull(name, "name"))
        {
        }

        /// <summary>
        /// Constructs the object by copying its values from another instance.
        /// </summary>
        /// <param name="pubSubComponentElement">
        /// The PubSub component element to copy from.
        /// </param>
        internal UAPubSubComponentElement([NotNull] UAPubSubComponentElement pubSubComponentElement)
            : base(Check.PassThroughNonNull(pubSubComponentElement, "pubSubComponentElement"))
        {
            // Enabled is the only member this class adds, so it is the only thing copied here;
            // everything else comes through the base copy constructor.
            Enabled = pubSubComponentElement.Enabled;
        }

        #endregion

        /// <summary>
        /// The enabled state of the PubSub component.
        /// </summary>
        /// <remarks>
        /// When enabled, a PubSub component is configured to participate in PubSub communication. When disabled, the PubSub
        /// component will not be considered actively configured.
        /// </remarks>
        [DataAnnotations.Display(AutoGenerateField = true, Order = 101, ShortName = "Enabled")]
        [Description("The enabled state of the PubSub component.")]
        [DefaultValue(false)]
        [DisplayName("Enabled")]
        [PropertyBehavior]
        public bool Enabled
        {
            get;
            set;
        }

        /// <summary>
        /// Check if this object is equal to another object.
        /// </summary>
        /// <include file="PublicApiDoc.xml" path="doc/generalImpl/Equals(object)/*" />
        public override bool Equals(object? obj)
        {
            if (obj is null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            return Equals((UAPubSubComponentElement) obj);
        }

        /// <summary>
        /// Get the hash code of the element.
        /// </summary>
        /// <include file="PublicApiDoc.xml" path="doc/generalImpl/GetHashCode/*" />
        public override int GetHashCode()
        {
            // The base hash is combined with Enabled so that elements differing only in enabled
            // state usually hash differently. Without unchecked, this relies on the project's
            // default overflow setting.
            return base.GetHashCode()*397 ^ Enabled.GetHashCode();
        }

        /// <summary>
        /// Returns a value indicating whether two instances of <see cref="UAPubSubComponentElement" /> are equal.
        /// </summary>
        /// <include file="PublicApiDoc.xml" path="doc/equalityOperator/summary/*" />
        /// <param name="left">
        /// The first <see cref="UAPubSubComponentElement" />. Can be a null reference.
        /// </param>
        /// <param name="right">
        /// The second <see cref="UAPubSubComponentElement" />. Can be a null reference.
        /// </param>
        /// <returns>
        /// <c>true</c> if the instances are equal; <c>false</c> otherwise.
        /// </returns>
        public static bool operator ==([CanBeNull] UAPubSubComponentElement? left, [CanBeNull] UAPubSubComponentElement? right)
        {
            return object.Equals(left, right);
        }

        /// <summary>
        /// Returns a value indicating whether two instances of <see cref="UAPubSubComponentElement" /> are not equal.
        /// </summary>
        /// <include file="PublicApiDoc.xml" path="doc/inequalityOperator/summary/*" />
        /// <param name="left">
        /// The first <see cref="UAPubSubComponentElement" />. Can be a null reference.
        /// </param>
        /// <param name="right">
        /// The second <see cref="UAPubSubComponentElement" />. Can be a null reference.
        /// </param>
        /// <returns>
        /// <c>true</c> if the classes are not equal; <c>false</c> if they are.
        /// </returns>
        public static bool operator !=([CanBeNull] UAPubSubComponentElement? left, [CanBeNull] UAPubSubComponentElement? right)
        {
            return !object.Equals(left, right);
        }

        #region ICloneable Members

        /// <summary>
        /// Creates a deep copy (<i>clone</i>) of the object.
        /// </summary>
        /// <include file="PublicApiDoc.xml" path="doc/returns/shallowClone/*" />
        public override object Clone()
        {
            return DeepClone();
        }

        #endregion

        /// <summary>
        /// Provide a string representation of the object.
        /// </summary>
        /// <include file="PublicApiDoc.xml" path="doc/generalImpl/ToString/*" />
        public override string ToString(string? format, IFormatProvider? formatProvider)
        {
            // A disabled component keeps the base text and adds a " (disabled)" suffix, so it can
            // be told apart in displays; an enabled one shows the base text unchanged.
            if (!Enabled)
                return base.ToString(format, formatProvider) + " (disabled)";
            return base.ToString(format, formatProvider);
        }

        #region _UAPubSubComponentElement Members

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAPubSubComponentElement.DisplayString => ToString();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAPubSubComponentElement.Name { get => Name; set => Name = value ?? ""; }

        /// <summary>
        /// Returns the type of this object instance.
        /// </summary>
        Type _UAPubSubComponentElement.GetType()
        {
            return base.GetType();
        }

        #endregion

        /// <summary>
        /// Indicates whether the referenced object is equal to this object.
        /// </summary>
        /// <include file="PublicApiDoc.xml" path="doc/paramNotNull/@name[text()='other']/parent::*" />
        /// <include file="PublicApiDoc.xml" path="doc/generalImpl/Equals(T)/*" />
        protected bool Equals([NotNull] UAPubSubComponentElement other)
        {
            Always.RequiresNotNull(other, "other");
            // Equal components must match on base members and on Enabled, in line with
            // GetHashCode.
            return
                base.Equals(other)
                && Enabled.Equals(other.Enabled);
        }

        #region Component Members

        /// <summary>
        /// Creates a deep copy (<i>clone</i>) of the object.
        /// </summary>
        /// <include file="PublicApiDoc.xml" path="doc/calledFromClone/*" />
        /// <include file="PublicApiDoc.xml" path="doc/derivedClass/*" />
        [NotNull]
        private UAPubSubComponentElement DeepClone()
        {
            // Uses the internal copy constructor, so cloning is how outside code gets a copy.
            return new UAPubSubComponentElement(this);
        }

        #endregion
    }
}
