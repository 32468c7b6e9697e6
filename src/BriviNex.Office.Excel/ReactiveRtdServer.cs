namespace BriviNex.Office.Excel
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Runtime.InteropServices;

    using BriviNex.BaseLib.Diagnostics;
    using BriviNex.BaseLib.Portable;
    using BriviNex.BaseLib.Reactive;

    using BriviNex.BaseLib.Extensions.Internal;

    /// <summary>
    /// A reactive RTD server.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    public abstract class ReactiveRtdServer<TValue> : RtdServerBase<ReactiveRtdTopic<TValue>>
    {
        // The regulated topic limit of this reactive server.
        private int _regulatedTopicCountLimit = int.MaxValue;

        // A number of the bounded topics.
        private int _boundedTopicCount = 0;

        /// <summary>
        /// Is a subscription to a topic regulated?
        /// </summary>
        /// <param name="identifiers">Strings that together identify the topic.</param>
        protected virtual bool IsRegulatedTopic(IReadOnlyList<string> identifiers)
        {
            Always.RequiresAllNotNull(identifiers, "identifiers");

            // By default every topic counts against RegulatedTopicCountLimit.
            return true;
        }

        /// <summary>
        /// Creates an observable.
        /// </summary>
        protected abstract IObservable<TValue> CreateObservable(IReadOnlyList<string> identifiers);

        /// <summary>
        /// Gets or sets the limit to the number of regulated topics.
        /// </summary>
        [DefaultValue(int.MaxValue)]
        public int RegulatedTopicCountLimit
        {
            get { return _regulatedTopicCountLimit; }
            set
            {
                // Negative limits are rejected. Zero gives every regulated topic the error
                // observable.
                Always.Requires<ArgumentOutOfRangeException>(value >= 0, "value");

                _regulatedTopicCountLimit = value;
            }
        }

        /// <summary>
        /// Create a topic.
        /// </summary>
        protected override ReactiveRtdTopic<TValue> CreateTopic(IReadOnlyList<string> identifiers)
        {
            Always.RequiresAllNotNull(identifiers, "identifiers");

            // ---

            bool regulatedTopic = IsRegulatedTopic(identifiers);
            // Unregulated topics never take a slot. Example: with a limit of 2 and two bounded
            // topics alive, a third regulated topic is not bounded and gets the error.
            bool boundedTopic = regulatedTopic && (_boundedTopicCount < _regulatedTopicCountLimit);
            if (boundedTopic)
                _boundedTopicCount += 1;

            // Create the point observable
            IObservable<TValue> observable;
            if (!regulatedTopic || boundedTopic)
            {
                observable = GetObservable(identifiers);
            }
            else
            {
                // If we fall down here, it's because we've run out of bounded topics.
                Exception exception() => new CustomException($"Maximum regulated topic count ({_regulatedTopicCountLimit}) exceeded in reactive RTD server" +
                    $" for '{typeof(TValue)}' values.").SetErrorId("BriviNex.{D2875153}");
                // The message shows the limit in force when the topic is created.
                observable = new ErrorObservable<TValue>(exception);
            }

            // The topic subscribes as soon as it is created, so values may flow before it is
            // returned.
            var topic = new ReactiveRtdTopic<TValue>(this, observable, boundedTopic);
            topic.Subscribe();
            return topic;
        }

        /// <summary>
        /// Destroys a topic.
        /// </summary>
        protected override void DestroyTopic(ReactiveRtdTopic<TValue> topic)
        {
            Always.RequiresNotNull(topic, "topic");

            topic.Unsubscribe();
            // Only bounded topics took a slot, so only they give one back.
            if (topic.IsBounded)
            {
                _boundedTopicCount -= 1;
            }
        }

        /// <summary>
        /// Gets the error value.
        /// </summary>
        protected virtual object GetErrorValue(Exception exception)
        {
            Always.RequiresNotNull(exception, "exception");

            // The prefix sets errors apart from ordinary string values in the cell.
            return "*** Error: " + exception.Message;
        }

        internal void ErrorUpdate(ReactiveRtdTopic<TValue> reactiveRtdTopic, Exception error)
        {
            object value = GetErrorValue(error);
            // An error reaches the cell through the same Update path as an ordinary value.
            Update(reactiveRtdTopic, value);
        }

        internal void NextUpdate(ReactiveRtdTopic<TValue> reactiveRtdTopic, TValue value)
        {
            Update(reactiveRtdTopic, value);
        }

        IObservable<TValue> GetObservable(IReadOnlyList<string> identifiers)
        {
            return this.CreateObservable(identifiers);
        }

        void ObjectInvariant()
        {
        }
    }
}
