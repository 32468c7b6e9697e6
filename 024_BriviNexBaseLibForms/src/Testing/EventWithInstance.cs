/*
 * Wraps one reflected event, optionally on a specific target instance, so it can be hooked at run
 * time and its raises reported. Setting IsSubcribed to true attaches TestHandler to the target
 * event through the event's add accessor. Each raise then reaches OnEventInvoked, which passes
 * sender and event args as an object array to EventInvoked subscribers. Setting IsSubcribed to
 * false detaches that same delegate. GetParametersAsDynamicProperties turns such an argument array
 * back into named, typed property entries for display.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Reflection;
using System.Threading;
using JetBrains.Annotations;
using BriviNex.BaseLib.Extensions;

namespace BriviNex.BaseLib.Forms.Testing
{
[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
internal class EventWithInstance
{

    // Event
    public delegate void EventInvokedEventHandler([CanBeNull] EventWithInstance sender, [CanBeNull] params object[] args);

    // Private state
    private EventInfo eventInfo;
    private object instance;
    private TypeNameFormatInfo typeNameFormatInfo;
    /// <summary>
    /// Every subscribe attempt first sets this false and sets it true only after the add accessor
    /// succeeds, so it reports the outcome of the last attempt.
    /// </summary>
    private bool canBeSubsribed;
    [NonSerialized]
    private EventInvokedEventHandler eventInvokedDelegate;
    /// <summary>
    /// The handler actually attached to the target event. It is kept so UnSubscribe can pass the
    /// identical delegate to the remove accessor, and IsSubcribed reports whether it is non-null.
    /// </summary>
    [CanBeNull]
    private Delegate _delegate;

    // Private state flags
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    // ReSharper disable once InconsistentNaming
    protected bool isInvalidating;

    [NotNull]
    public EventInfo EventInfo
    {
        get
        {
            EventInfo result = this.eventInfo;
            Contract.Ensures(result != null);
            return result;
        }
        private set
        {
            Contract.Requires(value != null);
            this.eventInfo = value;
            // skipped invariant testing here, because it gets called by the constructor, before canBeSubsribed is set
        }
    }

    /// <summary>
    /// Null is passed straight to the add and remove accessors, which reflection accepts for static
    /// events.
    /// </summary>
    [CanBeNull]
    public object Instance
    {
        get
        {
            object result = this.instance;
            return result;
        }
        private set
        {
            this.instance = value;
            // skipped invariant testing here, because it gets called by the constructor, before canBeSubsribed is set
        }
    }

    [CanBeNull]
    public TypeNameFormatInfo TypeNameFormatInfo
    {
        get
        {
            TypeNameFormatInfo result = this.typeNameFormatInfo;
            return result;
        }
        set
        {
            this.typeNameFormatInfo = value;
            ObjectInvariant();
        }
    }
    /// <summary>
    /// The getter derives its value from _delegate, not canBeSubsribed. Setting true when
    /// subscription fails leaves the property false, because Subsribe clears _delegate on error.
    /// Setting the current value does nothing.
    /// </summary>
    public bool IsSubcribed
    {
        get
        {
            bool result = (this._delegate != null);
            return result;
        }
        set
        {
            bool originalIsInvalid = this.isInvalidating;
            this.isInvalidating = true;

            if (value != this.IsSubcribed)
            {
                if (value)
                    Subsribe();
                else
                    UnSubscribe();
            }

            this.isInvalidating = originalIsInvalid;
            ObjectInvariant();
        }
    }
    public bool CanBeSubsribed
    {
        get
        {
            bool result = this.canBeSubsribed;
            return result;
        }
        private set
        {
            this.canBeSubsribed = value;
            // skipped invariant testing here, because it gets called by the constructor, before canBeSubsribed is set
        }
    }

    public override string ToString()
    {
        // ReSharper disable once InvokeAsExtensionMethod
        string result = MemberInfoExtensionR.GetMemberInfoString(this.EventInfo, true, true, this.TypeNameFormatInfo, false);
        Contract.Ensures(result != null);
        return result;
    }

    [NotNull]
    [LocalizationRequired(false)]
    public string ToString(bool withModifiers)
    {
        string result;
        bool originalIsInvalid = this.isInvalidating;
        this.isInvalidating = true;

        // With modifiers, the string from GetModifiers is simply prefixed to the plain signature
        // text.
        if (!withModifiers)
            result = this.ToString();
        else
            result = this.EventInfo.GetModifiers() + this.ToString();

        Contract.Ensures(result != null);

        this.isInvalidating = originalIsInvalid;
        ObjectInvariant();
        return result;
    }

    public override int GetHashCode()
    {
        int result;
        // Bound events combine both hashes by XOR. A static event (null Instance) hashes like its
        // EventInfo alone, so two wrappers of the same static event hash alike.
        if (this.Instance != null)
            result = this.EventInfo.GetHashCode() ^ this.Instance.GetHashCode();
        else
            result = this.EventInfo.GetHashCode();
        return result;
    }

    [Category("Action"), Description("Occurs whenever the event is invoked.")]
    public event EventInvokedEventHandler EventInvoked
    {
        add
        {
            bool originalInvalidationFlag = this.isInvalidating;
            this.isInvalidating = true;

            EventInvokedEventHandler handler = this.eventInvokedDelegate;
            EventInvokedEventHandler comparand;
            // Lock-free update: combine into a new delegate and publish it only if the field still
            // holds the value read. If another thread changed the field meanwhile, CompareExchange
            // returns that newer value and the loop retries from it.
            do
            {
                comparand = handler;
                EventInvokedEventHandler newHandler = (EventInvokedEventHandler)Delegate.Combine(comparand, value);
                handler = Interlocked.CompareExchange(ref this.eventInvokedDelegate, newHandler, comparand);
            }
            while (handler != comparand);

            this.isInvalidating = originalInvalidationFlag;
            ObjectInvariant();
        }
        remove
        {
            bool originalInvalidationFlag = this.isInvalidating;
            this.isInvalidating = true;

            EventInvokedEventHandler handler = this.eventInvokedDelegate;
            EventInvokedEventHandler comparand;
            // Same retry loop as add. Delegate.Remove drops the last matching invocation list and
            // yields null when no handlers remain.
            do
            {
                comparand = handler;
                EventInvokedEventHandler newHandler = (EventInvokedEventHandler) Delegate.Remove(comparand, value);
                handler = Interlocked.CompareExchange(ref this.eventInvokedDelegate, newHandler, comparand);
            }
            while (handler != comparand);

            this.isInvalidating = originalInvalidationFlag;
            ObjectInvariant();
        }
    }
    private void OnEventInvoked([NotNull] params object[] args)
    {
        Contract.Requires<ArgumentNullException>(args != null);
        // If nobody is listening, do not call EventInvoked
        this.eventInvokedDelegate?.Invoke(this, args);
    }

    private void TestHandler([CanBeNull] object sender, [CanBeNull] EventArgs e)
    {
        // Packs the two handler arguments as [sender, e]. GetParametersAsDynamicProperties later
        // matches such an array to the delegate parameters by position.
        OnEventInvoked(new object[] { sender, e });
    }

    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    private void Subsribe()
    {
        // Cleared first so that every early return below leaves it false.
        CanBeSubsribed = false;
        Type handlerType = this.EventInfo.EventHandlerType;
        Type[] delegateParameterTypes = handlerType.GetDelegateParameterTypes();
        if (delegateParameterTypes == null)
            return;
        // Only two-parameter handler types are accepted, matching TestHandler's (object,
        // EventArgs) shape. For example, Action<int> is rejected here and nothing is attached.
        if (delegateParameterTypes.Length != 2)
            return;
        MethodInfo method = typeof(EventWithInstance).GetMethod(nameof(this.TestHandler),
            BindingFlags.NonPublic | BindingFlags.Instance);
        if (method == null)
            return;
        try
        {
            // CreateDelegate binds TestHandler to this wrapper under the event's handler type. It
            // throws if that type's parameters cannot be passed on as object and EventArgs, and
            // the catch then leaves the wrapper unsubscribed.
            this._delegate = Delegate.CreateDelegate(handlerType, this, method);
            MethodInfo eventAddMethod = this.EventInfo.GetAddMethod();
            eventAddMethod.Invoke(this.Instance, new object[] { this._delegate });
        }
        catch (Exception)
        {
            this._delegate = null;
            return;
        }
        CanBeSubsribed = true;
    }

    private void UnSubscribe()
    {
        // Does nothing when not subscribed. Otherwise it removes the exact delegate that was added
        // and forgets it.
        if (this._delegate != null)
        {
            MethodInfo eventRemoveMethod = this.EventInfo.GetRemoveMethod();
            eventRemoveMethod.Invoke(this.Instance, new object[] { this._delegate });
            this._delegate = null;
        }
    }

    [NotNull]
    public DynamicProperties GetParametersAsDynamicProperties([CanBeNull] object[] values, [CanBeNull] TypeNameFormatInfo typeNameFormatInfo)
    {
        bool originalIsInvalid = this.isInvalidating;
        this.isInvalidating = true;

        DynamicProperties dynamicProperties = new DynamicProperties
        {
            DisplayValueAsPropertyList = true
        };

        // Parameters
        ParameterInfo[] parameters = this.EventInfo.GetDelegateParameters();
        // A null parameter array gives an empty property set.
        if (parameters != null)
        {
            for (int i = 0; i < parameters.Length; i++)
            {
                Contract.Assert(parameters[i] != null);
                ParameterInfo parameterInfo = parameters[i];
                Contract.Assert(parameterInfo != null);
                bool isOut;
                bool isCollection;
                parameterInfo.GetParameterString(true,
                    TestingResource.ObjectTestbedForm_Method_ParameterDisplayName_TextFormat, out isOut,
                    out isCollection, typeNameFormatInfo);
                // Values pair with parameters by index, and missing entries become null. For
                // example, two parameters with values { sender } give the second property a null
                // value.
                object value = (values != null) && ((i < values.Length)) ? values[i] : null;
                // Each descriptor carries its index i and a PropertyKindAttribute marking it as an
                // event parameter.
                DynamicPropertyDescriptor parameter = new DynamicPropertyDescriptor(
                    new MethodParameterDisplayName(parameterInfo, typeNameFormatInfo),
                    parameterInfo.ParameterType.WithoutRef(), true,
                    new Attribute[] { new PropertyKindAttribute(GridItemKind.EventParameter) }, i)
                {
                    Value = value,
                    TypeNameFormatInfo = typeNameFormatInfo
                };
                dynamicProperties.AddProperty(parameter);
            }
        }

        DynamicProperties result = dynamicProperties;
        Contract.Ensures(result != null);

        this.isInvalidating = originalIsInvalid;
        ObjectInvariant();

        return result;
    }

    [ContractInvariantMethod]
    protected virtual void ObjectInvariant()
    {
        // Same guarded check as in the facet classes: it runs only when no operation holds the
        // flag, and only EventInfo must be non-null.
        if (!this.isInvalidating)
        {
            this.isInvalidating = true;
            try
            {
                // this.EventInfo
                Contract.Invariant(this.eventInfo != null);
            }
            finally
            {
                this.isInvalidating = false;
            }
        }
    }
}

}
