/*
 * Pairs a reflected event with an optional target object and lets the event be hooked and unhooked
 * at runtime through its add and remove accessors, re-raising every firing as EventInvoked with
 * the sender and event arguments. The IsSubscribed setter drives Subscribe and UnSubscribe, and
 * the private _delegate field is the shared state: non-null means a handler is attached.
 * GetParametersAsDynamicProperties describes the event's delegate parameters for display. Its
 * formatting, image and viewer callbacks are private methods that wrap the arguments in an
 * EventWithArguments and pass them to the caller-supplied delegates.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using JetBrains.Annotations;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Reflection.Extensions;


namespace BriviNex.BaseLib.Forms.Common
{

    /// <summary>
    /// Event with instance. Used by Event Viewer.
    /// </summary>
    internal class EventWithInstance
    {

        /// <summary>
        /// Constructor.
        /// </summary>
        internal EventWithInstance([NotNull] EventInfo eventInfo, [CanBeNull] object instance,
            [CanBeNull] TypeNameFormatInfo typeNameFormatInfo)
        {
            EventInfo = eventInfo;
            // Instance is passed unchanged as the target of the accessor calls in Subscribe and
            // UnSubscribe, and it takes part in GetHashCode.
            Instance = instance;
            TypeNameFormatInfo = typeNameFormatInfo;
        }

        /// <summary>
        /// Event info.
        /// </summary>
        [NotNull]
        public EventInfo EventInfo { get; }

        /// <summary>
        /// Instance.
        /// </summary>
        [CanBeNull]
        public object Instance { get; private set; }

        /// <summary>
        /// Type-name formatting used by every ToString overload; it can be replaced after
        /// construction.
        /// </summary>
        [CanBeNull]
        public TypeNameFormatInfo TypeNameFormatInfo { get; set; }

        /// <summary>
        /// Event Arguments to String converter.
        /// </summary>
        [CanBeNull]
        public Func<EventWithArguments, string> EventArgumentsToStringConverter { get; set; }

        /// <summary>
        /// Event Value Image provider.
        /// </summary>
        [CanBeNull]
        public Func<EventWithArguments, Image> EventValueImageProvider { get; set; }

        /// <summary>
        /// Viewer provider.
        /// </summary>
        [CanBeNull]
        public Func<EventWithArguments, bool> ViewerProvider { get; set; }

        /// <summary>
        /// Gets or sets whether the event is subscribed.
        /// </summary>
        public bool IsSubscribed
        {
            get
            {
                // Subscription state is derived from the stored handler rather than kept in a
                // separate flag, so a failed Subscribe that clears _delegate also reads as
                // unsubscribed.
                return _delegate != null;
            }
            set
            {
                // Without this check, setting true twice would attach a second handler and
                // EventInvoked would fire twice per raise.
                if (value == IsSubscribed)
                    return; // No change
                if (value)
                    Subscribe();
                else
                    UnSubscribe();
            }
        }

        /// <summary>
        /// Returns whether the event can be subscribed.
        /// </summary>
        public bool CanBeSubscribed { get; private set; }

        /// <summary>
        /// Delegate to EventInvokedEventHandler method.
        /// </summary>
        [CanBeNull]
        private Delegate _delegate;

        /// <summary>
        /// Delegate to EventInvoked method that is called from the subscribed event handler.
        /// </summary>
        /// <param name="sender">A reference to the object that invoked the event.</param>
        /// <param name="args">Event arguments.</param>
        public delegate void EventInvokedEventHandler([CanBeNull] EventWithInstance sender,
            [CanBeNull, ItemCanBeNull] params object[] args);

        /// <summary>
        /// Occurs whenever the event is invoked.
        /// </summary>
        [Category("Action")]
        [Description("Occurs whenever the event is invoked.")]
        [field: NonSerialized]
        public event EventInvokedEventHandler EventInvoked;

        /// <summary>
        /// Converts the method selection method parameters to a DynamicProperties.
        /// </summary>
        [NotNull]
        public DynamicProperties GetParametersAsDynamicProperties(
            [CanBeNull, ItemCanBeNull] object[] values, [CanBeNull] TypeNameFormatInfo typeNameFormatInfo)
        {
            // Each callback here goes through a private wrapper that builds an EventWithArguments,
            // so the public delegate properties can be set or changed after the properties object
            // is built.
            var properties = new DynamicProperties()
            {
                DisplayValueAsPropertyList = true,
                DisplayValueFormatter = ArgumentsFormatter,
                ValueImageProvider = GetValueImage,
                ViewerProvider = ShowViewer,
            };

            // A null result adds no properties, and an empty DynamicProperties is returned.
            var delegateParameterTypes = EventInfo.GetDelegateParameters();
            if (delegateParameterTypes != null)
            {
                for (var index = 0; index < delegateParameterTypes.Length; index++)
                {
                    var parameter = delegateParameterTypes[index];
                    parameter.GetParameterString(true, Resource1.MethodParameter_MethodParameterDisplayName_TextFormat,
                        out var _, out _, typeNameFormatInfo);
                    // Values are matched to parameters by position, and missing ones become null:
                    // with two parameters and a one-element values array, the second property gets
                    // null.
                    var value = values != null && index < values.Length ? values[index] : null;

                    // ParameterType.WithoutRef() turns a by-reference parameter type into its
                    // element type, so the property is shown as the plain type; the index keeps
                    // the descriptor tied to its parameter position.
                    var propertyDescriptor = new DynamicPropertyDescriptor(
                        new MethodParameterDisplayName(parameter, typeNameFormatInfo),
                        parameter.ParameterType.WithoutRef(),
                        true,
                        new Attribute[]
                        {
                            new PropertyKindAttribute(GridItemKind.EventParameter),
                        },
                        index)
                    {
                        Value = value,
                        TypeNameFormatInfo = typeNameFormatInfo
                    };

                    properties.AddProperty(propertyDescriptor);
                }
            }

            return properties;
        }

        /// <summary>
        /// The method signature as a string.
        /// </summary>
        [MustUseReturnValue]
        public override string ToString()
        {
            // The boolean and format arguments are passed straight to GetMemberInfoString; the
            // signature text comes from that helper.
            return EventInfo.GetMemberInfoString(true, true, TypeNameFormatInfo, false);
        }

        /// <summary>
        /// The method signature, including modifiers, as a string.
        /// </summary>
        [NotNull]
        [LocalizationRequired(false)]
        public string ToString(bool withModifiers)
        {
            if (withModifiers)
                return EventInfo.GetModifiers() + ToString();
            return ToString();
        }

        [NotNull]
        [LocalizationRequired(false)]
        public string ToString([NotNull, LocalizationRequired] string memberWithTypeFormat)
        {
            var modifiers = EventInfo.GetModifiers();
            // The format is applied in two stages: {0} receives the modifiers, while {1} and {2}
            // are filled with the literal text "{0}" and "{1}" for GetMemberInfoString to fill
            // later. For example, "{0}{1} : {2}" with modifiers "public " becomes "public {0} :
            // {1}".
            return EventInfo.GetMemberInfoString(
                string.Format(System.Globalization.CultureInfo.CurrentCulture, memberWithTypeFormat, modifiers, "{0}", "{1}"),
                string.Format(System.Globalization.CultureInfo.CurrentCulture, memberWithTypeFormat, modifiers, "{0}", "{1}"),
                true, TypeNameFormatInfo, false);
        }

        [MustUseReturnValue]
        public override int GetHashCode()
        {
            // XOR of the event's and the instance's hash codes; without an instance, the event's
            // hash alone is used.
            if (Instance != null)
                return EventInfo.GetHashCode() ^ Instance.GetHashCode();
            return EventInfo.GetHashCode();
        }

        private void OnEventInvoked([NotNull, ItemCanBeNull] params object[] args)
        {
            EventInvoked?.Invoke(this, args);
        }

        /// <summary>
        /// This is the method Subscribe binds into the event's delegate type, so its two-parameter
        /// shape must stay compatible with the handled events; sender and e arrive in EventInvoked
        /// as a two-element args array.
        /// </summary>
        private void TestHandler([CanBeNull] object sender, [CanBeNull] EventArgs e)
        {
            OnEventInvoked(sender, e);
        }

        /// <summary>
        /// Subscribe to the event.
        /// </summary>
        private void Subscribe()
        {
            // Setting this first means every early return below leaves the event marked as not
            // subscribable.
            CanBeSubscribed = false; // Assume failure
            var eventHandlerType = EventInfo.EventHandlerType;
            var delegateParameterTypes = eventHandlerType.GetDelegateParameterTypes();
            // Only two-parameter delegate types are accepted, because TestHandler takes exactly
            // two parameters.
            if (delegateParameterTypes == null || delegateParameterTypes.Length != 2)
                return; // Not supported event type

            // The lookup is by name, so renaming TestHandler makes every Subscribe return without
            // subscribing.
            var method = typeof(EventWithInstance).GetMethod("TestHandler", BindingFlags.Instance | BindingFlags.NonPublic);
            if (method == null)
                return;
            try
            {
                // CreateDelegate throws if TestHandler cannot be bound to this delegate type, for
                // example when a parameter type is incompatible; that lands in the catch below.
                _delegate = Delegate.CreateDelegate(eventHandlerType, this, method);

                MethodInfo addMethod = EventInfo.GetAddMethod();
                object[] parameters = { _delegate };
                // The same delegate instance is kept in _delegate so that UnSubscribe can pass it
                // to the remove accessor.
                addMethod.Invoke(Instance, parameters);
            }
            catch (Exception)
            {
                // Clearing the handler keeps IsSubscribed false after a failed bind or add.
                _delegate = null;
                return;
            }
            CanBeSubscribed = true;
        }

        /// <summary>
        /// UnSubscribe from the event.
        /// </summary>
        private void UnSubscribe()
        {
            if (_delegate != null)
            {
                MethodInfo removeMethod = EventInfo.GetRemoveMethod();
                object[] parameters = { _delegate };
                removeMethod.Invoke(Instance, parameters);
                // Cleared only after the remove accessor returns, so if that call throws,
                // IsSubscribed still reports true.
                _delegate = null;
            }
        }

        [CanBeNull]
        private string ArgumentsFormatter([NotNull, ItemCanBeNull] object[] arguments)
        {
            // Returns null when no converter is set.
            return EventArgumentsToStringConverter?.Invoke(new EventWithArguments(EventInfo, arguments));
        }

        [CanBeNull]
        private Image GetValueImage([NotNull, ItemCanBeNull] object[] arguments)
        {
            return EventValueImageProvider?.Invoke(new EventWithArguments(EventInfo, arguments));
        }

        private bool ShowViewer([NotNull, ItemCanBeNull] object[] arguments)
        {
            // Returns false when no viewer provider is set.
            return ViewerProvider != null && ViewerProvider(new EventWithArguments(EventInfo, arguments));
        }

        /// <summary>
        /// Defines object invariants.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
