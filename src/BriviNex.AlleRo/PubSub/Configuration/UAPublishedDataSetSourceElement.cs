using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.PubSub.Configuration.ComTypes;
using BriviNex.EasyOpc.UA.PubSub.Configuration.Extensions;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration
{
    /// <summary>
    /// Represents a published dataset source element in the PubSub configuration.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComDefaultInterface(typeof(_UAPublishedDataSetSourceElement))]
    [ComVisible(false)]
    [Description("Represents a published dataset source element in the PubSub configuration.")]
    [Designable]
    [DisplayName("OPC UA Published DataSet Source Element")]
    [Guid("B0AC0B10-AD5C-4111-A36D-9DDB56A7D8FB")]
    public class UAPublishedDataSetSourceElement : Info, _UAPublishedDataSetSourceElement
    {
        /// <summary>
        /// Constructs the object.
        /// </summary>
        public UAPublishedDataSetSourceElement()
        {
        }

        /// <summary>
        /// Constructs the object by copying its values from another instance.
        /// </summary>
        /// <param name="publishedDataSetSourceElement">
        /// The published dataset source element to copy from.
        /// </param>
        public UAPublishedDataSetSourceElement([NotNull] UAPublishedDataSetSourceElement publishedDataSetSourceElement)
            : base(Always.PassThroughNonNull(publishedDataSetSourceElement, "publishedDataSetSourceElement"))
        {
        }

        #region Object Identity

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
            // Runs only after the exact-type check, so this cast can never fail.
            return Equals((UAPublishedDataSetSourceElement) obj);
        }

        /// <summary>
        /// Get the hash code of the element.
        /// </summary>
        /// <include file="PublicApiDoc.xml" path="doc/generalImpl/GetHashCode/*" />
        public override int GetHashCode()
        {
            // ReSharper disable once CustomPriorityBaseMethodCallWarning
            return base.GetHashCode();
        }

        /// <summary>
        /// Returns a value indicating whether two instances of <see cref="UAPublishedDataSetSourceElement" /> are equal.
        /// </summary>
        /// <include file="PublicApiDoc.xml" path="doc/equalityOperator/summary/*" />
        /// <param name="left">
        /// The first <see cref="UAPublishedDataSetSourceElement" />. Can be a null reference.
        /// </param>
        /// <param name="right">
        /// The second <see cref="UAPublishedDataSetSourceElement" />. Can be a null reference.
        /// </param>
        /// <returns>
        /// <c>true</c> if the instances are equal; <c>false</c> otherwise.
        /// </returns>
        public static bool operator ==([CanBeNull] UAPublishedDataSetSourceElement? left, [CanBeNull] UAPublishedDataSetSourceElement? right)
        {
            return object.Equals(left, right);
        }

        /// <summary>
        /// Returns a value indicating whether two instances of <see cref="UAPublishedDataSetSourceElement" /> are not
        /// equal.
        /// </summary>
        /// <include file="PublicApiDoc.xml" path="doc/inequalityOperator/summary/*" />
        /// <param name="left">
        /// The first <see cref="UAPublishedDataSetSourceElement" />. Can be a null reference.
        /// </param>
        /// <param name="right">
        /// The second <see cref="UAPublishedDataSetSourceElement" />. Can be a null reference.
        /// </param>
        /// <returns>
        /// <c>true</c> if the classes are not equal; <c>false</c> if they are.
        /// </returns>
        public static bool operator !=([CanBeNull] UAPublishedDataSetSourceElement? left, [CanBeNull] UAPublishedDataSetSourceElement? right)
        {
            return !object.Equals(left, right);
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// Creates a deep copy (<i>clone</i>) of the object.
        /// </summary>
        /// <include file="PublicApiDoc.xml" path="doc/returns/shallowClone/*" />
        public override object Clone()
        {
            // The copy constructor copies only base state, because this type has none of its own;
            // derived types override Clone to copy their own members.
            return DeepClone();
        }

        #endregion

        #region _UAPublishedDataSetSourceElement Members

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAPublishedDataSetSourceElement.DisplayString => ToString();

        UAPublishedDataItemsElement _UAPublishedDataSetSourceElement.AsPublishedDataItemsElement()
        {
            // Conversion is delegated to the extension class, so the COM interface and the .NET
            // extension methods behave the same way.
            return UAPublishedDataSetSourceElementExtension.AsPublishedDataItemsElement(this);
        }

        UAPublishedEventsElement _UAPublishedDataSetSourceElement.AsPublishedEventsElement()
        {
            return UAPublishedDataSetSourceElementExtension.AsPublishedEventsElement(this);
        }

        #region _PortableInfo and _Info Members

        /// <summary>
        /// Returns the type of this object instance.
        /// </summary>
        /// <include file="PublicApiDoc.xml" path="doc/returns/typeObject/*" />
        Type _UAPublishedDataSetSourceElement.GetType()
        {
            // ReSharper disable once Mvp.KeywordNotResolved
            return base.GetType();
        }

        #endregion

        #endregion

        /// <summary>
        /// Indicates whether the referenced object is equal to this object.
        /// </summary>
        /// <include file="PublicApiDoc.xml" path="doc/paramNotNull/@name[text()='other']/parent::*" />
        /// <include file="PublicApiDoc.xml" path="doc/generalImpl/Equals(T)/*" />
        protected bool Equals([NotNull] UAPublishedDataSetSourceElement other)
        {
            // The argument is checked for null and then compared on base members only.
            return base.Equals(Always.PassThroughNonNull(other, "other"));
        }

        #region Component Members

        /// <summary>
        /// Creates a deep copy (<i>clone</i>) of the object.
        /// </summary>
        /// <include file="PublicApiDoc.xml" path="doc/calledFromClone/*" />
        /// <include file="PublicApiDoc.xml" path="doc/derivedClass/*" />
        [NotNull]
        private UAPublishedDataSetSourceElement DeepClone()
        {
            return new UAPublishedDataSetSourceElement(this);
        }

        #endregion
    }
}
