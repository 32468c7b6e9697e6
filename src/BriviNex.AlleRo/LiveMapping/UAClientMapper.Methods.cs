using System;
using System.Collections.Generic;
using System.Linq;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Widgets.Licensing;
using BriviNex.Easy.Internal;
using BriviNex.EasyOpc.UA.OperationModel;
using JetBrains.Annotations;

#nullable enable

namespace BriviNex.EasyOpc.UA.LiveMapping
{
    #region Class UAClientMapper - Methods

    partial class UAClientMapper
    {
        #region IDeepCloneable Members

        /// <summary>
        /// Returns a deep clone of this instance.
        /// </summary>
        /// <returns>A deep clone of this instance.</returns>
        public override object Clone()
        {
            // Returns a new UAClientMapper through the copy constructor, so it has the same client
            // but no subscribed count.
            return DeepClone();
        }
        #endregion

        /// <summary>
        /// Reads the node values which are mapped to target objects.
        /// </summary>
        /// <exception cref="LicensingException">Failed to obtain a license for a needed capability.</exception>
        [Throws(typeof(LicensingException))]
        public void Read()
        {
            // Uses every mapping this mapper has created.
            Read(Mappings);
        }

        /// <summary>
        /// Reads the node values which are mapped to target objects, specifying mappings explicitly.
        /// </summary>
        /// <param name="mappings">Mapping to apply the reading to. All mappings must have been created using this
        /// particular mapper, otherwise an exception is thrown.</param>
        /// <exception cref="ArgumentNullException"><paramref name="mappings"/> is null.</exception>
        /// <exception cref="ArgumentException"><paramref name="mappings"/>contain unacceptable value.</exception>
        /// <exception cref="LicensingException">Failed to obtain a license for a needed capability.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(LicensingException))]
        public void Read(
            [NotNull] IEnumerable<UAMapping> mappings)
        {
            // Enumerates mappings to check for nulls and again for Any, so a lazy sequence is
            // enumerated several times and must yield the same items each time.
            Always.RequiresAllNotNull(mappings, nameof(mappings));
            // An empty set returns without calling ExecuteOperation, so no license check or client
            // call happens.
            if (!mappings.Any())
                return;
            // The work is deferred into a delegate so the base class controls how the operation
            // runs.
            ExecuteOperation(() => InternalRead(mappings));
        }

        /// <summary>
        /// Two phases: each mapping first registers its source in the context, then one batched
        /// ReadMultiple covers all of them.
        /// </summary>
        [Throws(typeof(LicensingException))]
        private void InternalRead(
            [NotNull] IEnumerable<UAMapping> mappings)
        {
            // Create a new operation context.
            var operationContext = new UAClientOperationContext(this);

            // Read the mappings (builds ReadDataDictionary)
            mappings.ForAll(mapping => mapping.Read(operationContext));

            // Make operations calls
            ProcessReads(operationContext);
        }

        /// <summary>
        /// Subscribes to data change events which update the mapped target object.
        /// </summary>
        /// <param name="active">Whether the subscription should become active immediately and fire events.</param>
        /// <exception cref="LicensingException">Failed to obtain a license for a needed capability.</exception>
        [Throws(typeof(LicensingException))]
        public void Subscribe(
            bool active)
        {
            // All the mappings, regardless of whether they are subscribed or unsubscribed currently.
            Subscribe(active, Mappings);
        }

        /// <summary>
        /// Subscribes to data change events which update the mapped target object, specifying mappings explicitly.
        /// </summary>
        /// <param name="active">Whether the subscription should become active immediately and fire events.</param>
        /// <param name="mappings">Mapping to apply the subscribe operation to. All mappings must have been created using this
        /// particular mapper, otherwise an exception is thrown.</param>
        /// <exception cref="ArgumentNullException"><paramref name="mappings"/> is null.</exception>
        /// <exception cref="ArgumentException"><paramref name="mappings"/>contain unacceptable value.</exception>
        /// <exception cref="LicensingException">Failed to obtain a license for a needed capability.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(LicensingException))]
        public void Subscribe(
            bool active, [NotNull] IEnumerable<UAMapping> mappings)
        {
            // Same validation and empty short-circuit as Read.
            Always.RequiresAllNotNull(mappings, nameof(mappings));
            if (!mappings.Any())
                return;
            // One code path handles both directions; active selects subscribe or unsubscribe.
            ExecuteOperation(() => InternalSubscribe(active, mappings));
        }

        /// <summary>
        /// Mappings add to the subscribe or unsubscribe dictionary based on active, and only the
        /// matching dictionary is then processed.
        /// </summary>
        [Throws(typeof(LicensingException))]
        private void InternalSubscribe(
            bool active, [NotNull] IEnumerable<UAMapping> mappings)
        {
            // Create a new operation context.
            var operationContext = new UAClientOperationContext(this);

            // Subscribe/unsubscribe the mappings (builds SubscribeDataDictionary or UnsubscribeDataDictionary)
            mappings.ForAll(mapping => mapping.Subscribe(operationContext, active));

            // Make operations calls
            if (active)
                ProcessSubscribes(operationContext);
            else
                ProcessUnsubscribes(operationContext);
        }

        /// <summary>
        /// Determines whether the given mapper is equal in value to this instance.
        /// </summary>
        /// <param name="other">The mapper to compare with.</param>
        /// <returns>True if the mappers are equal in value; otherwise, false.</returns>
        public bool ValueEquals([CanBeNull] UAClientMapper? other)
        {
            // Compares the client by Equals and the deferred function by delegate equality. The
            // subscribed count is not compared, so a clone compares equal to its source.
            if (other is null)
                return false;
            if (ReferenceEquals(other, this))
                return true;
            return base.ValueEquals(other) &&
                   _client.Equals(other._client) &&
                   object.Equals(DeferredMapNodeFunction, other.DeferredMapNodeFunction) &&
                   FastestSamplingInterval == other.FastestSamplingInterval;
        }

        /// <summary>
        /// Determines whether the given object is equal in value to this instance.
        /// </summary>
        /// <param name="other">The object to compare with.</param>
        /// <returns>True if the objects are equal in value; otherwise, false.</returns>
        public bool ValueEquals(object? other)
        {
            if (other == null)
                return false;
            if (ReferenceEquals(this, other))
                return true;
            // Exact type match, so a derived type never equals this one even when it holds the
            // same values.
            if (other.GetType() != GetType())
                return false;
            return ValueEquals((UAClientMapper)other);
        }

        /// <summary>
        /// Writes values from target object(s) to the mapped nodes.
        /// </summary>
        /// <exception cref="LicensingException">Failed to obtain a license for a needed capability.</exception>
        [Throws(typeof(LicensingException))]
        public void Write()
        {
            Write(Mappings);
        }

        /// <summary>
        /// Writes values from target object(s) to the mapped nodes, specifying mappings explicitly.
        /// </summary>
        /// <param name="mappings">Mapping to apply the writing to. All mappings must have been created using this
        /// particular mapper, otherwise an exception is thrown.</param>
        /// <exception cref="ArgumentNullException"><paramref name="mappings"/> is null.</exception>
        /// <exception cref="ArgumentException"><paramref name="mappings"/>contain unacceptable value.</exception>
        /// <exception cref="LicensingException">Failed to obtain a license for a needed capability.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(LicensingException))]
        public void Write(
            [NotNull] IEnumerable<UAMapping> mappings)
        {
            // Same validation and empty short-circuit as Read.
            Always.RequiresAllNotNull(mappings, nameof(mappings));
            if (!mappings.Any())
                return;
            ExecuteOperation(() => InternalWrite(mappings));
        }

        /// <summary>
        /// Each mapping registers its source and kind in the context; ProcessWrites then groups
        /// them per source.
        /// </summary>
        [Throws(typeof(LicensingException))]
        private void InternalWrite(
            [NotNull] IEnumerable<UAMapping> mappings)
        {
            // Create a new operation context.
            var operationContext = new UAClientOperationContext(this);

            // Write the mappings (builds WriteDataDictionary)
            mappings.ForAll(mapping => mapping.Write(operationContext));

            // Make operations calls
            ProcessWrites(operationContext);
        }
    }
    #endregion
}
