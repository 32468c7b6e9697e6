using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;
using BriviNex.EasyOpc.UA.Filtering;
using BriviNex.EasyOpc.UA.PubSub.Configuration.ComTypes;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.PubSub.Configuration.Extensions;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration
{
    /// <summary>
    /// Represents a published events element in the PubSub configuration.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComDefaultInterface(typeof(_UAPublishedEventsElement))]
    [ComVisible(true)]
    [Description("Represents a published events element in the PubSub configuration.")]
    [Designable]
    [DisplayName("OPC UA Published Events Element")]
    [Guid("DD9B75E7-AEFC-492B-9EB3-E28608767E1A")]
    public class UAPublishedEventsElement : UAPublishedDataSetSourceElement, _UAPublishedEventsElement
    {
        #region Constructors

        /// <summary>
        /// Constructs the object.
        /// </summary>
        public UAPublishedEventsElement()
        {
        }

        /// <summary>
        /// Constructs the object by copying its values from another instance.
        /// </summary>
        /// <param name="publishedEventsElement">
        /// The published events element to copy from.
        /// </param>
        public UAPublishedEventsElement([NotNull] UAPublishedEventsElement publishedEventsElement)
            : base(Always.PassThroughNonNull(publishedEventsElement, "publishedEventsElement"))
        {
            // A null filter is a valid value meaning no filter, so it is kept as null rather than
            // copied.
            ContentFilter = publishedEventsElement.ContentFilter is null ? null : new(publishedEventsElement.ContentFilter);
            _eventNotifier = new UANodeDescriptor(publishedEventsElement.EventNotifier);
            // A new collection is built from the source so the copy's field list can change
            // independently.
            _selectedFields = new UASimpleAttributeOperandCollection(publishedEventsElement.SelectedFields);
        }

        #endregion

        /// <summary>
        /// Defines the filter applied to the events.
        /// </summary>
        [DefaultValue(null)]
        [Description("Defines the filter applied to the events.")]
        [DisplayName("Content Filter")]
        [PropertyBehavior]
        public UAContentFilterElement? ContentFilter { get; set; }

        /// <summary>
        /// Defines the node Id of the object in the event notifier tree of the OPC UA server from which events are collected.
        /// </summary>
        [Description("Defines the node Id of the object in the event notifier tree of the OPC UA server from which events are collected.")]
        [DisplayName("Event Notifier")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior]
        public UANodeDescriptor EventNotifier { get => _eventNotifier; set => _eventNotifier = Always.PassThroughNonNull(value, "value"); }

        /// <summary>
        /// Defines the selection of event fields contained in the dataset generated for an event and sent through the dataset
        /// writer.
        /// </summary>
        [Description("Defines the selection of event fields contained in the dataset generated for an event and sent through the dataset writer.")]
        [DisplayName("Selected Fields")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior]
        public UASimpleAttributeOperandCollection SelectedFields { get => _selectedFields; set => _selectedFields = Always.PassThroughAllNonNull(value, "value"); }

        /// <summary>
        /// The notifier starts as the null descriptor rather than a null reference, so the property
        /// is never null.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private UANodeDescriptor _eventNotifier = UANodeDescriptor.Null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        [ItemNotNull]
        private UASimpleAttributeOperandCollection _selectedFields = new UASimpleAttributeOperandCollection();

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
            return Equals((UAPublishedEventsElement) obj);
        }

        /// <summary>
        /// Get the hash code of the element.
        /// </summary>
        /// <include file="PublicApiDoc.xml" path="doc/generalImpl/GetHashCode/*" />
        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = base.GetHashCode();
                hashCode = (hashCode*397) ^ _eventNotifier.GetHashCode();
                // The hash is taken over the elements, not the collection reference, to match the
                // order-sensitive SequenceEqual in Equals. The content filter is left out of the
                // hash but is still compared in Equals.
                hashCode = (hashCode*397) ^ _selectedFields.HashCodeOfElements();
                return hashCode;
            }
        }

        /// <summary>
        /// Provide a string representation of the object.
        /// </summary>
        /// <include file="PublicApiDoc.xml" path="doc/generalImpl/ToString/*" />
        public override string ToString()
        {
            // Only the event notifier is shown; the filter and selected fields do not appear.
            return $"Events({EventNotifier})";
        }

        /// <summary>
        /// Returns a value indicating whether two instances of <see cref="UAPublishedEventsElement" /> are equal.
        /// </summary>
        /// <include file="PublicApiDoc.xml" path="doc/equalityOperator/summary/*" />
        /// <param name="left">
        /// The first <see cref="UAPublishedEventsElement" />. Can be a null reference.
        /// </param>
        /// <param name="right">
        /// The second <see cref="UAPublishedEventsElement" />. Can be a null reference.
        /// </param>
        /// <returns>
        /// <c>true</c> if the instances are equal; <c>false</c> otherwise.
        /// </returns>
        public static bool operator ==([CanBeNull] UAPublishedEventsElement? left, [CanBeNull] UAPublishedEventsElement? right)
        {
            return object.Equals(left, right);
        }

        /// <summary>
        /// Returns a value indicating whether two instances of <see cref="UAPublishedEventsElement" /> are not equal.
        /// </summary>
        /// <include file="PublicApiDoc.xml" path="doc/inequalityOperator/summary/*" />
        /// <param name="left">
        /// The first <see cref="UAPublishedEventsElement" />. Can be a null reference.
        /// </param>
        /// <param name="right">
        /// The second <see cref="UAPublishedEventsElement" />. Can be a null reference.
        /// </param>
        /// <returns>
        /// <c>true</c> if the classes are not equal; <c>false</c> if they are.
        /// </returns>
        public static bool operator !=([CanBeNull] UAPublishedEventsElement? left, [CanBeNull] UAPublishedEventsElement? right)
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

        #region _UAPublishedEventsElement Members

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAPublishedEventsElement.DisplayString => ToString();

        UAPublishedDataItemsElement _UAPublishedEventsElement.AsPublishedDataItemsElement()
        {
            return UAPublishedDataSetSourceElementExtension.AsPublishedDataItemsElement(this);
        }
        
        UAPublishedEventsElement _UAPublishedEventsElement.AsPublishedEventsElement()
        {
            return UAPublishedDataSetSourceElementExtension.AsPublishedEventsElement(this);
        }

        #region _PortableInfo and _Info Members

        /// <summary>
        /// Returns the type of this object instance.
        /// </summary>
        /// <include file="PublicApiDoc.xml" path="doc/returns/typeObject/*" />
        Type _UAPublishedEventsElement.GetType()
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
        protected bool Equals([NotNull] UAPublishedEventsElement other)
        {
            Always.RequiresNotNull(other, "other");
            return
                base.Equals(other)
                && _eventNotifier.Equals(other._eventNotifier)
                && _selectedFields.SequenceEqual(other._selectedFields)
                && object.Equals(ContentFilter, other.ContentFilter);
        }

        #region Component Members

        /// <summary>
        /// Creates a deep copy (<i>clone</i>) of the object.
        /// </summary>
        /// <include file="PublicApiDoc.xml" path="doc/calledFromClone/*" />
        /// <include file="PublicApiDoc.xml" path="doc/derivedClass/*" />
        [NotNull]
        private UAPublishedEventsElement DeepClone()
        {
            return new UAPublishedEventsElement(this);
        }

        /// <summary>
        /// Represents the stuff that we would have in <i>class invariant</i> if we programmed in Eiffel, and if C# had the
        /// <i>class invariants</i> feature.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Debug.Assert(_eventNotifier is not null);
            Debug.Assert(_selectedFields is not null);
        }

        #region Serialization-related methods for properties that are not browsable

        private void ResetEventNotifier()
        {
            EventNotifier = UANodeDescriptor.Null;
        }

        private bool ShouldSerializeEventNotifier()
        {
            // This tests the descriptor's own IsNull flag, not a null reference, because the field
            // is never null.
            return !EventNotifier.IsNull;
        }

        private void ResetSelectedFields()
        {
            // The collection is cleared in place rather than replaced with a new one.
            SelectedFields.Clear();
        }

        private bool ShouldSerializeSelectedFields()
        {
            return SelectedFields.Count != 0;
        }

        #endregion

        #endregion
    }
}
