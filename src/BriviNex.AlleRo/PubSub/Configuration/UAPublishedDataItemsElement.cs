/*
 * Defines a published dataset source made from variable values, holding its variables in a
 * PublishedVariables collection that every instance creates for itself. The copy constructor,
 * which Clone also uses, builds a new entry for each source variable. Equality requires the same
 * runtime type, equal base state and equal collections, and the hash mixes the base hash with a
 * hash taken over the entries. A Reset/ShouldSerialize method pair, found by name through the
 * component model pattern, clears the collection and keeps an empty collection from being
 * persisted.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.PubSub.Configuration.ComTypes;
using BriviNex.EasyOpc.UA.PubSub.Configuration.Extensions;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration
{
    /// <summary>
    /// A published data items element in the PubSub configuration.
    /// </summary>
    [Description("Represents published data items element in the PubSub configuration.")]
    [Serializable]
    [DisplayName("OPC UA Published Data Items Element")]
    [Guid("71B5EB57-11E6-4557-BFF6-729422DDEB82")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_UAPublishedDataItemsElement))]
    [ComVisible(true)]
    [CLSCompliant(true)]
    [Designable]
    public class UAPublishedDataItemsElement : UAPublishedDataSetSourceElement, _UAPublishedDataItemsElement
    {
        #region Public Properties

        /// <summary>
        /// Defines the content of a dataset created from variable values and therefore the content
        /// of the dataset message sent by a dataset writer.
        /// </summary>
        [Description("Defines the content of a dataset created from variable values and therefore the content of the dataset message sent by a dataset writer.")]
        [DisplayName("Published Variables")]
        public UAPublishedVariableDataCollection PublishedVariables { get; } = new();

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor that initializes all fields to default values.
        /// </summary>
        public UAPublishedDataItemsElement()
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="publishedDataItemsElement">Element to copy from.</param>
        /// <exception cref="ArgumentNullException"><paramref name="publishedDataItemsElement"/> is a <see langword="null" />.</exception>
        public UAPublishedDataItemsElement([NotNull] UAPublishedDataItemsElement publishedDataItemsElement)
            : base(Always.PassThroughNonNull(publishedDataItemsElement))
        {
            // Each entry is built again through the UAPublishedVariableData constructor and added
            // to this element's own collection, so the copy's collection holds new entry objects
            // rather than the source's.
            publishedDataItemsElement.PublishedVariables.ForAll(
                data => PublishedVariables.Add(new UAPublishedVariableData(data)));
        }
        #endregion

        #region Other Public Members

        /// <summary>
        /// The static object.Equals handles null on either side before it calls the overridden
        /// Equals(object).
        /// </summary>
        public static bool operator ==([CanBeNull] UAPublishedDataItemsElement left, [CanBeNull] UAPublishedDataItemsElement right)
        {
            return Equals(left, right);
        }

        /// <summary>
        /// Always the negation of ==.
        /// </summary>
        public static bool operator !=([CanBeNull] UAPublishedDataItemsElement left, [CanBeNull] UAPublishedDataItemsElement right)
        {
            return !Equals(left, right);
        }

        #endregion

        #region Public Methods (overrides Object)

        /// <summary>
        /// Requires the exact same runtime type, so a derived instance never equals a base
        /// instance.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != this.GetType())
                return false;
            return Equals((UAPublishedDataItemsElement) obj);
        }

        public override int GetHashCode()
        {
            // Mixes the base hash with a hash computed over the collection's entries, using the
            // multiplier 397.
            return base.GetHashCode()*397 ^
                   PublishedVariables.HashCodeOfElements();
        }

        /// <summary>
        /// Shows only the number of variables; for example, three variables give DataItems(3).
        /// </summary>
        public override string ToString() => $"DataItems({PublishedVariables.Count})";

        #endregion

        #region IClonable members

        /// <inheritdoc />
        public override object Clone()
        {
            return DeepClone();
        }

        #endregion

        #region _UAPublishedDataItemsElement Members

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAPublishedDataItemsElement.DisplayString => ToString();

        /// <summary>
        /// Forwards to the extension method of the same name so COM clients can reach it.
        /// </summary>
        UAPublishedDataItemsElement _UAPublishedDataItemsElement.AsPublishedDataItemsElement()
            => this.AsPublishedDataItemsElement();

        UAPublishedEventsElement _UAPublishedDataItemsElement.AsPublishedEventsElement() => this.AsPublishedEventsElement();

        Type _UAPublishedDataItemsElement.GetType() => GetType();

        #endregion

        #region "Protected Methods" bucket

        protected bool Equals([NotNull] UAPublishedDataItemsElement other)
        {
            Always.RequiresNotNull(other, nameof(other));
            // Equal only when the base state matches and the collection's own Equals reports the
            // two collections as equal.
            return base.Equals(other) && PublishedVariables.Equals(other.PublishedVariables);
        }

        #endregion

        #region "DeepClone" chunk

        [NotNull]
        private UAPublishedDataItemsElement DeepClone()
        {
            return new(this);
        }

        #endregion

        #region "Private Methods" bucket

        /// <summary>
        /// Restores the default state by removing every variable from the collection.
        /// </summary>
        [UsedImplicitly]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", 
            MessageId = "Reset", Justification = "Part of a .NET pattern")]
        private void ResetPublishedVariables()
        {
            PublishedVariables.Clear();
        }

        [UsedImplicitly]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords",
            MessageId = "Reset", Justification = "Part of a .NET pattern")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "variables",
            Justification = "Great as is")]
        private bool ShouldSerializePublishedVariables()
        {
            // Returns false for an empty collection, so it is left out of persisted output.
            return PublishedVariables.Count != 0;
        }

        #endregion
    }
}
