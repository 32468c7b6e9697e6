using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Connectivity;
using BriviNex.BaseLib.Connectivity.Point.Internal;

namespace BriviNex.BaseLibComponents.Tests
{
    /// <summary>Arguments of an operation on a <see cref="PointSource"/> point: the value read or notified.</summary>
    public sealed class ValueArguments
    {
        [Display(ShortName = "Value", AutoGenerateField = true)]
        public object Value { get; set; }
    }

    /// <summary>Parameters of an operation on a <see cref="PointSource"/> point (none are needed).</summary>
    public sealed class ValueParameters
    {
    }

    /// <summary>
    /// Test connectivity: named points (strings) with values that the test sets; it reads them and notifies
    /// subscribers when they change.
    /// </summary>
    public sealed class PointSource : IConnectivity, IReadPointService, ISubscribePointService
    {
        public void SetValue(string point, object value)
        {
            _values[point] = value;
            foreach (var subscriber in _subscribers)
                subscriber.Notify(point, value);
        }

        public object GetService(Type serviceType) => serviceType.IsInstanceOfType(this) ? this : null;

        public bool Supports(Type pointType) => pointType == typeof(string);

        public Type GetArgumentsType(Type pointType) => typeof(ValueArguments);

        public Type GetParametersType(Type pointType) => typeof(ValueParameters);

        public bool Succeeded(object point, object arguments) => _values.ContainsKey((string)point);

        public IPointReader CreateReader() => new Actor(this);

        public IPointSubscriber CreateSubscriber()
        {
            var subscriber = new Actor(this);
            _subscribers.Add(subscriber);
            return subscriber;
        }

        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();
        private readonly List<Actor> _subscribers = new List<Actor>();

        private sealed class Actor : IPointReader, IPointSubscriber
        {
            public Actor(PointSource source) => _source = source;

            public bool IsFrozen { get; private set; }
            public void Freeze() => IsFrozen = true;
            public void Thaw() => IsFrozen = false;

            public void Read(object point, object parameters, object arguments)
            {
                if (_source._values.TryGetValue((string)point, out var value))
                    ((ValueArguments)arguments).Value = value;
            }

            public object Subscribe(object state, object point, object parameters, object arguments)
            {
                var handle = new Subscription(state, (string)point, parameters, (ValueArguments)arguments);
                _subscriptions.Add(handle);
                if (_source._values.TryGetValue(handle.Point, out var value))
                    Notify(handle, value);
                return handle;
            }

            public void Unsubscribe(object handle) => _subscriptions.Remove((Subscription)handle);

            public event EventHandler<PointChangedEventArgs> PointChanged;

            public void Notify(string point, object value)
            {
                foreach (var subscription in _subscriptions.ToArray())
                    if (subscription.Point == point)
                        Notify(subscription, value);
            }

            private void Notify(Subscription subscription, object value)
            {
                subscription.Arguments.Value = value;
                PointChanged?.Invoke(this, new PointChangedEventArgs(subscription.State, subscription.Point, subscription.Parameters, subscription.Arguments));
            }

            private readonly PointSource _source;
            private readonly List<Subscription> _subscriptions = new List<Subscription>();
        }

        private sealed class Subscription
        {
            public Subscription(object state, string point, object parameters, ValueArguments arguments)
            {
                State = state;
                Point = point;
                Parameters = parameters;
                Arguments = arguments;
            }

            public object State { get; }
            public string Point { get; }
            public object Parameters { get; }
            public ValueArguments Arguments { get; }
        }
    }
}
