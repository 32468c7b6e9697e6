using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using System.Xml.Schema;
using JetBrains.Annotations;
using Annotations = JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.ComponentModel.Referencing;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Runtime.Serialization;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;

namespace BriviNex.BaseLib.LiveBinding
{
    /// <summary>
    /// Implements binder base, which is a collection of bindings.
    /// </summary>
    /// <seealso cref="BindingBase"/>
    [Serializable]
    [CLSCompliant(true)]
    [ComVisible(false)]
    [ContractClass(typeof(BinderBaseContract))]
    [SuppressMessage("Microsoft.Design", "CA1046:DoNotOverloadOperatorEqualsOnReferenceTypes")]
    [SuppressMessage("Microsoft.Usage", "CA2224:OverrideEqualsOnOverloadingOperatorEquals")]
    [SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ToolboxItem(false)]
    public abstract partial class BinderBase : AbstractBinder, IValueEquatable, IComponentNotify
    {
        #region Construction

        /// <summary>
        /// Protected constructor.
        /// </summary>
        protected BinderBase()
        {
        }

        /// <summary>
        /// Protected constructor.
        /// </summary>
        /// <param name="binderBase">The binder base to copy properties from.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected BinderBase([NotNull] BinderBase binderBase)
            : base(binderBase)
        {
            #region Contract

            ContractUtils.RequiresNotNull(binderBase, "binderBase");

            #endregion
        }

        /// <summary>
        /// Protected constructor, for use with containers.
        /// </summary>
        /// <param name="container">The container that this component object will be added to.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected BinderBase([NotNull] IContainer container)
            : base(container)
        {
            #region Contract

            ContractUtils.RequiresNotNull(container, "container");

            #endregion
        }

        #endregion

        #region Protected Construction - for Serialization

        /// <summary>
        /// Initializes a new instance of the <see cref="BinderBase"/> class
        /// with serialized data.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> that holds the serialized object data.</param>
        /// <param name="context">The <see cref="StreamingContext"/> that contains contextual information
        /// about the source or destination.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected BinderBase([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            #region Contract

            ContractUtils.RequiresNotNull(info, "info");

            #endregion
        }

        #endregion

        #region Protected Construction

        /// <summary>
        /// The group collection and the default group are produced by abstract factory methods. If
        /// this runs from a base constructor, derived fields may not be initialized yet when those
        /// overrides are called.
        /// </summary>
        protected override void Construct()
        {
            base.Construct();

            // The context of the creating thread (null when that thread has none) is where
            // Synchronize and Raise run the target and event handler code.
            _synchronizationContext = SynchronizationContext.Current;

            //
            // BindingGroups property
            //
            BindingGroups = CreateBindingGroups();

            //
            // DefaultBindingGroup property
            // 
            ResetDefaultBindingGroup();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// A collection of binding groups that define common properties for similar bindings.
        /// </summary>
        /// <seealso cref="AbstractBindingGroup"/>
        [Description("A collection of binding groups that define common properties for similar bindings.")]
        [NotNull]
        [PropertyBehavior(true)]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        public IEnumerable<AbstractBindingGroup> BindingGroups
        {
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get { return _bindingGroups; }
            // The setter is private, so the collection can be replaced only during Construct.
            private set { _bindingGroups = value; }
        }

        // ReSharper disable once ConvertToAutoProperty

        /// <summary>
        /// The binding group used with bindings that have no binding group specified.
        /// </summary>
        /// <seealso cref="AbstractBindingGroup"/>
        [Description("The binding group used with bindings that have no binding group specified.")]
        [NotNull]
        [PropertyBehavior(true)]
        [SuppressMessage("BriviNex.VSI", "CX5205:ResetRequiresPublicSetter")]
        public AbstractBindingGroup DefaultBindingGroup
        {
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get { return _defaultBindingGroup; }
            // Derived types may replace the default group, but it must stay non-null to keep the
            // object invariant.
            protected set { _defaultBindingGroup = value; }
        }

        #endregion

        #region Public Events

        /// <summary>
        /// Links or unlinks an event source and an event handler, with the latter
        /// being referenced as weak in one of the ways.
        /// </summary>
        /// <param name="link">If <b>true</b>, the event is linked; if <b>false</b>,
        /// it is unlinked.</param>
        /// <param name="eventSource">The event source.</param>
        /// <param name="eventHandler">The event handler; <see cref="Delegate.Method">Method</see>
        /// must not be null, since weak referencing on an anonymous (compiler-generated)
        /// method does not make sense.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public void LinkEventSource(
            bool link,
            [NotNull] EventSource eventSource,
            [NotNull] EventHandler eventHandler)
        {
            #region Contract

            ContractUtils.RequiresNotNull(eventSource, "eventSource");
            ContractUtils.RequiresNotNull(eventHandler, "eventHandler");
            // A delegate must reference a method here. The handler is meant to be held through a
            // weak reference, which needs that method to resolve.
            Contract.Requires<ArgumentException>(eventHandler.Method != null,
                "Event handler method must not be null when binder base links an event source.");

            #endregion

            try
            {
                // Linking failures are reported through EventLinkingFailure, not thrown, so one bad
                // event source does not stop the others from linking.
                eventSource.Link(link, eventHandler);
            }
            catch (ComponentModel.Linking.MemberLinkingException eventLinkingException)
            {
                RaiseEventLinkingFailure(new EventLinkingFailureEventArgs(eventLinkingException));
            }
        }

        /// <summary>
        /// Raised when an event linking failure occurs.
        /// </summary>
        [Description("Raised when an event linking failure occurs.")]
        [field: NonSerialized]
        public event EventHandler<EventLinkingFailureEventArgs> EventLinkingFailure;

        #endregion

        #region Public Methods

        /// <summary>
        /// Determines whether the specified <see cref="IAbstractBinding"/>
        /// is bound on this binder.
        /// This method is defined as part of the <see cref="AbstractBinder"/>.
        /// </summary>
        /// <param name="binding">The <see cref="IAbstractBinding"/> to test.</param>
        /// <returns>
        /// Returns <b>true</b> if binding is bound;
        /// otherwise it returns <b>false</b>.
        /// </returns>
        public override bool IsBound(IAbstractBinding binding)
        {
            // The binding must be a BindingBase; any other IAbstractBinding makes this cast throw
            // InvalidCastException. The result is true only when the binding is attached and this
            // binder holds it.
            return ((BindingBase)binding).CurrentBinder == this;
        }

        /// <summary>
        /// Unbinds the specified binding, by detaching it from this binder.
        /// </summary>
        /// <param name="binding">The binding to unbind; must be a <see cref="BindingBase"/>.</param>
        public override void Unbind(IAbstractBinding binding)
        {
            ContractUtils.RequiresNotNull(binding, "binding");
            DetachBinding((BindingBase)binding);
        }

        /// <summary>
        /// Gets or sets a Boolean value that controls whether the binder base
        /// is enabled for run-time activity, or offline (disabled).
        /// </summary>
        /// <note>
        /// Turning the Online property to true (enabled) may not be possible is such setting is not
        /// appropriate in a certain moment. For example, offline discovery binders.
        /// </note>
        [Browsable(false)]
        [DefaultValue(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool Online
        {
            get { return _online; }
            set
            {
                // Setting the current value again is ignored, so the hooks run only on a real
                // transition.
                if (value == _online)
                    return;

                bool oldValue = _online;
                // The changing hook has to run while _online still holds the old value, and the
                // changed hook after the assignment. Both hooks decide what to do by reading
                // Online, so moving this assignment would swap the teardown and setup paths.
                OnOnlineChanging(value);
                _online = value;
                // The argument is the new value, matching the hook's parameter name.
                OnOnlineChanged(value);
            }
        }

        /// <summary>
        /// Serializes binder base data into a serialization stream.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/>  to populate with data.</param>
        /// <param name="context">The destination for this serialization (must be passed to the caller).</param>
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            #region Contract

            // This check uses NoContract rather than ContractUtils, unlike the other argument
            // checks in this class.
            BriviNex.BaseLib.Contracts.NoContract.RequiresNotNull(info, "info");

            #endregion

            base.GetObjectData(info, context);
            // The key names here form part of the serialized format. They must stay in step with
            // whatever deserialization reads these entries.
            info.AddValue("BindingGroups", BindingGroups);
            info.AddValue("DefaultBindingGroup", DefaultBindingGroup);
        }

        // Rationale for CA1720: Questionable; obj is commonly used and not a limited (closed)
        //   explicit exact class type. Recommendation: leave as is.
        /// <summary>
        /// Indicates whether the specified <b>object</b> is the same type and has the
        /// same value as this one.
        /// </summary>
        /// <param name="other">The <b>object</b> to compare.</param>
        /// <returns>
        /// <b>True</b> if the objects are equal types and their values are equal;
        /// otherwise, <b>false</b>.
        /// </returns>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames",
            MessageId = "obj")]
        public bool ValueEquals(object other)
        {
            // A null argument is never equal to this instance.
            if (other == null)
                return false;
            // The runtime types must match exactly. Against a subclass instance this returns
            // false, and the cast to BinderBase only happens after that type check succeeds.
            return ReferenceEquals(this, other) || other.GetType() == GetType() && ValueEquals((BinderBase)other);
        }

        #endregion

        #region Protected Properties

        /// <summary>
        /// Returns a collection of attached bindings.
        /// </summary>
        [NotNull]
        protected IEnumerable<BindingBase> AttachedBindings
        {
            get
            {
                Contract.Ensures(Contract.Result<IEnumerable<BindingBase>>() != null);

                return _attachedBindings;
            }
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Returns the attached bindings that belong to any of the specified binding groups.
        /// </summary>
        /// <param name="bindingGroups">The binding groups. A <b>null</b> element stands for the
        /// <see cref="DefaultBindingGroup"/>, which also holds the bindings that have no binding group.</param>
        /// <returns>The attached bindings of the binding groups.</returns>
        [NotNull]
        protected IEnumerable<BindingBase> GetBindingsForGroups([NotNull] IEnumerable<AbstractBindingGroup> bindingGroups)
        {
            ContractUtils.RequiresNotNull(bindingGroups, "bindingGroups");

            var groupSet = new HashSet<AbstractBindingGroup>(
                bindingGroups.Select(bindingGroup => bindingGroup ?? DefaultBindingGroup),
                ReferenceEqualityComparer<AbstractBindingGroup>.Default);
            return _attachedBindings.Where(binding => groupSet.Contains(binding.BindingGroup ?? DefaultBindingGroup)).ToList();
        }

        /// <summary>
        /// Calls a function on the synchronization context of the thread that created the binder, and waits for its result.
        /// </summary>
        /// <typeparam name="T">The type of the result.</typeparam>
        /// <param name="function">The function to call.</param>
        /// <returns>The result of the function.</returns>
        /// <remarks>Without such context, or when already on it, the function is called directly.</remarks>
        protected T Synchronize<T>([NotNull] Func<T> function)
        {
            ContractUtils.RequiresNotNull(function, "function");

            SynchronizationContext synchronizationContext = _synchronizationContext;
            if (synchronizationContext == null || synchronizationContext == SynchronizationContext.Current)
                return function();

            T result = default(T);
            Exception exception = null;
            synchronizationContext.Send(_ =>
            {
                try
                {
                    result = function();
                }
                catch (Exception e)
                {
                    // Carried back to the calling thread, so the caller sees the failure.
                    exception = e;
                }
            }, null);
            if (exception != null)
                throw exception;
            return result;
        }

        /// <summary>
        /// Calls an action on the synchronization context of the thread that created the binder, and waits for it.
        /// </summary>
        /// <param name="action">The action to call.</param>
        protected void Synchronize([NotNull] Action action)
        {
            ContractUtils.RequiresNotNull(action, "action");

            Synchronize(() =>
            {
                action();
                return true;
            });
        }

        /// <summary>
        /// Attaches a binding.
        /// </summary>
        /// <param name="binding">The binding to attach.</param>
        [ContractVerification(false)]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(BindingException))]
        [Throws(typeof(InvalidOperationException))]
        protected void AttachBinding([NotNull] BindingBase binding)
        {
            #region Contract

            ContractUtils.RequiresNotNull(binding, "binding");
            // A binding belongs to at most one binder, so it must be unattached and have no
            // current binder before it is attached.
            Contract.Requires<ArgumentException>(!binding.IsAttached,
                "Binder base cannot attach a binding that is already attached.");
            Contract.Requires<ArgumentException>(binding.CurrentBinder == null,
                "Binder base cannot attach binding that has a current binder.");
            #endregion

            binding.Attach(this);
            _attachedBindings.Add(binding);
            // A binding attached while online gets its links at once; the others get them when
            // the binder goes online.
            if (Online)
                binding.MakeLinks(this, true);
        }

        /// <summary>
        /// Detaches a binding.
        /// </summary>
        /// <param name="binding">The binding to detach.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(BindingException))]
        [Throws(typeof(InvalidOperationException))]
        protected void DetachBinding([NotNull] BindingBase binding)
        {
            #region Contract

            ContractUtils.RequiresNotNull(binding, "binding");
            Contract.Requires<ArgumentException>(binding.IsAttached,
                "Binder base cannot detach a binding that is not attached.");
            // Only the binder that currently owns the binding may detach it.
            Contract.Requires<ArgumentException>(binding.CurrentBinder == this,
                "Binder base cannot detach binding that has improper current binder.");
            // While online, a grouped binding must still have an online binder on its group at the
            // moment it is detached.
            Contract.Requires(!Online || binding.BindingGroup == null || binding.BindingGroup.OnlineBinder != null);

            #endregion

            if (Online)
                binding.MakeLinks(this, false);
            _attachedBindings.Remove(binding);
            binding.Detach(this);
        }

        /// <summary>
        /// Called after the <see cref="Online"/> property has changed.
        /// </summary>
        protected virtual void OnOnlineChanged(bool newValue)
        {
            // Online already holds its new value at this point, so the setup runs only on a change
            // to true. The links are made first and the groups then receive this binder as their
            // online binder.
            if (Online)
            {
                MakeBindingsLinks(true);
                SetGroupsOnlineBinder(this);
            }
        }

        /// <summary>
        /// Called before the <see cref="Online"/> property changes.
        /// </summary>
        protected virtual void OnOnlineChanging(bool newValue)
        {
            // Online still holds its old value here, so the teardown runs only when leaving the
            // online state. The online binder is cleared from the groups before the binding links
            // are dropped, which is the reverse of the order used in OnOnlineChanged.
            if (Online)
            {
                SetGroupsOnlineBinder(null);
                MakeBindingsLinks(false);
            }
        }

        /// <summary>
        /// Reads this instance from XML.
        /// </summary>
        /// <param name="reader">The XmlReader stream from which the object is deserialized.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            base.ReadXmlElement(reader);
            // Only the default group is read from XML, and it must be present and non-null. The
            // binding groups are not persisted in XML, so they keep what Construct created.
            DefaultBindingGroup = reader.DeserializeNotNull<AbstractBindingGroup>("DefaultBindingGroup", XmlNs);
        }

        /// <summary>
        /// Writes this instance to XML.
        /// </summary>
        /// <param name="writer">The XmlWriter stream to which the object is serialized.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);
            // This element must match the name and namespace read back in ReadXmlElement.
            writer.Serialize<AbstractBindingGroup>("DefaultBindingGroup", XmlNs, DefaultBindingGroup);
        }

        /// <summary>
        /// Creates an enumerable collection of binding groups.
        /// </summary>
        /// <returns>Returns an enumerable collection of binding groups.</returns>
        [NotNull]
        protected abstract IEnumerable<AbstractBindingGroup> CreateBindingGroups();

        /// <summary>
        /// Creates a default binding group instance.
        /// </summary>
        /// <returns>Returns a default binding group instance.</returns>
        [NotNull]
        protected abstract AbstractBindingGroup CreateDefaultBindingGroup();

        #endregion

        #region Private Methods

        /// <summary>
        /// Raises an event. With <paramref name="enqueue"/> set to <b>true</b>, the handler is posted to the
        /// synchronization context of the thread that created the binder (if any) and this method returns without
        /// waiting; otherwise the handler is called on that context (or directly) before this method returns.
        /// </summary>
        void IComponentNotify.Raise<TEventArgs>(EventHandler<TEventArgs> handler, TEventArgs eventArgs, bool? enqueue)
        {
            ContractUtils.RequiresNotNull(eventArgs, "eventArgs");

            if (handler == null)
                return;

            SynchronizationContext synchronizationContext = _synchronizationContext;
            if (enqueue == true && synchronizationContext != null)
                synchronizationContext.Post(_ => handler(this, eventArgs), null);
            else
                Synchronize(() => handler(this, eventArgs));
        }

        /// <summary>
        /// Makes or breaks the links of all attached bindings.
        /// </summary>
        /// <param name="make">If <b>true</b>, the links are made; if <b>false</b>, they are broken.</param>
        private void MakeBindingsLinks(bool make)
        {
            // A snapshot, since making or breaking links may attach or detach bindings.
            foreach (BindingBase binding in _attachedBindings.ToList())
                binding.MakeLinks(this, make);
        }

        [ContractInvariantMethod]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // These three members are expected to be non-null once construction is complete. The
            // two factory methods must therefore never return null.
            Contract.Invariant(_attachedBindings != null);
            Contract.Invariant(BindingGroups != null);
            Contract.Invariant(DefaultBindingGroup != null);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        private void RaiseEventLinkingFailure(
            [NotNull] EventLinkingFailureEventArgs eventLinkingFailureEventArgs)
        {
            #region Contract

            ContractUtils.RequiresNotNull(eventLinkingFailureEventArgs, "eventLinkingFailureEventArgs");

            #endregion

            EventLinkingFailure?.Invoke(this, eventLinkingFailureEventArgs);
        }

        private void SetGroupsOnlineBinder([CanBeNull] AbstractBinder onlineBinder)
        {
            #region Contract

            // Groups may point only at this binder, or at nothing when going offline. Another
            // binder can never be installed through this method.
            Contract.Requires<ArgumentException>(onlineBinder == null || onlineBinder == this);

            #endregion

            // The default group holds the bindings that name no group; setting the online binder
            // of a group makes (or removes) its links.
            foreach (AbstractBindingGroup bindingGroup in BindingGroups.Concat(new[] { DefaultBindingGroup })
                         .Where(bindingGroup => bindingGroup != null).Distinct(ReferenceEqualityComparer<AbstractBindingGroup>.Default))
                bindingGroup.OnlineBinder = onlineBinder;
        }

        private void ResetDefaultBindingGroup()
        {
            // A fresh instance is created on every reset. The previous default group is dropped,
            // not reused.
            DefaultBindingGroup = CreateDefaultBindingGroup();
        }

        [NotNull]
        private string XmlNs => this.DataContractStaticNamespace();

        private bool ShouldSerializeDefaultBindingGroup()
        {
            // Serialization is skipped while the current default group has the same value as a
            // freshly created one. Every call creates a new group instance, so
            // CreateDefaultBindingGroup must have no side effects and must return equal values
            // each time.
            return !DefaultBindingGroup.ValueEquals(CreateDefaultBindingGroup());
        }

        #endregion

        #region Private Fields

        private IEnumerable<AbstractBindingGroup> _bindingGroups;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NonSerialized]
        [CanBeNull]
        private SynchronizationContext _synchronizationContext;
        private AbstractBindingGroup _defaultBindingGroup;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _online;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly HashSet<BindingBase> _attachedBindings
            = new HashSet<BindingBase>(ReferenceEqualityComparer<BindingBase>.Default);

        #endregion
    }

    [ContractClassFor(typeof(BinderBase))]
    internal abstract class BinderBaseContract : BinderBase
    {
        protected override IEnumerable<AbstractBindingGroup> CreateBindingGroups()
        {
            // This class only declares contracts for the abstract members. The null return value
            // here is never used as a result.
            Contract.Ensures(Contract.Result<IEnumerable<AbstractBindingGroup>>() != null);
            // ReSharper disable once AssignNullToNotNullAttribute
            return null;
        }

        protected override AbstractBindingGroup CreateDefaultBindingGroup()
        {
            Contract.Ensures(Contract.Result<AbstractBindingGroup>() != null);
            return null;
        }

        /// <summary>
        /// The null container is passed only to satisfy the base constructor signature. Instances
        /// of this contract class are not created.
        /// </summary>
        protected BinderBaseContract()
            : base((IContainer)null)
        {
        }
    }
}
