/*
 * Provides a COM-visible subscriber on top of the inherited subscriber core, adding construction
 * paths (default, copy, configuration-bound, container, deserialization), a lazily built shared
 * instance, and explicit implementations of the COM interface. Most COM members are thin adapters:
 * they check arguments, run ComMethodProlog, and then forward to inherited members or to the
 * IEasyUASubscriber extension methods. Each pull method checks its arguments before the prolog, so
 * bad input fails before any message pumping. InstanceParameters is the shared state that decides
 * whether the prolog pumps messages, and it is also what the configuration constructor fills in.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Runtime.Versioning;
using JetBrains.Annotations;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Aliasing;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections;
using BriviNex.BaseLib.Collections.ComTypes;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.Configuration;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Licensing.Extensions;
using BriviNex.BaseLib.Runtime.InteropServices.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.EasyOpc.UA.PubSub.Engine;
using BriviNex.EasyOpc.UA.PubSub.OperationModel;

namespace BriviNex.EasyOpc.UA.PubSub
{
    /// <summary>
    /// A subscriber component.
    /// </summary>
    [Serializable]
    [ComSourceInterfaces(typeof(ComTypes.DEasyUASubscriberEvents))]
    [System.Runtime.InteropServices.ComDefaultInterface(typeof(ComTypes._EasyUASubscriber))]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Description("The EasyUASubscriber object is the main object that allows simple access to OPC-UA PubSub publishers.")]
    [Designable]
    [DisplayName("AlleRo Subscriber")]
    [Guid("EDC1F10E-3FC6-4604-9BC6-4FFF579D271A")]
    [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    [ToolboxBitmap(typeof(EasyUASubscriber))]
    [System.CLSCompliant(true)]
    [Instances("BriviNex.EasyOpcFactory.UA.PubSub.EasyUASubscriberInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public sealed class EasyUASubscriber : EasyUASubscriberCore, ComTypes._EasyUASubscriber
    {
        #region Private Fields

        // Lazy<T> built this way uses its default thread-safe mode, so the factory runs at most
        // once even when several threads first read SharedInstance at the same time. The instance
        // is made with the public default constructor, so the COM licensing check in that
        // constructor runs in whichever context first touches it.
        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        static readonly Lazy<EasyUASubscriber> LazySharedInstance =
            new Lazy<EasyUASubscriber>(() => new EasyUASubscriber());

        #endregion

        #region Constructors and Destructor

        /// <summary>
        /// Creates a new instance of the object.
        /// </summary>
        public EasyUASubscriber()
        {
            // The licensing context is replaced only when Globals.ActivatedByCom reports true. In
            // that case it becomes an empty context with the COM interface type added. Otherwise
            // the context set up by the base class is left unchanged.
            if (Globals.ActivatedByCom(1))
                ((ILicensingContextHolder)this).Context = LicensingContext.Empty.AddContextType(typeof(ComTypes._EasyUASubscriber));
        }

        /// <summary>
        /// Creates a new instance of the object as a copy of another object.
        /// </summary>
        /// <param name="subscriber">
        /// Subscriber object to be copy-created.
        /// </param>
        public EasyUASubscriber([NotNull] EasyUASubscriber subscriber)
            : base(Always.PassThroughNonNull(subscriber))
        {
        }

        /// <summary>
        /// Creates a new instance of the object and uses the specified configuration section for properties.
        /// </summary>
        /// <param name="configuration">
        /// Configuration section that contains the component name and instance properties.
        /// </param>
        [CLSCompliant(false)]
        public EasyUASubscriber([NotNull] IConfiguration configuration)
        {
            // A null configuration throws here, before any section lookup or binding happens.
            Always.RequiresNotNull(configuration, nameof(configuration));
            // The section is looked up by the full type name, for example
            // "BriviNex.EasyOpc.UA.PubSub.EasyUASubscriber", so configuration files must nest the
            // instance and isolated parameters under that key.
            var componentSection = configuration.GetSectionNonNull(typeof(EasyUASubscriber).FullName ?? "");
            // ConfigurationBinder.Bind writes into the existing InstanceParameters object. Keys
            // present under "InstanceParameters" overwrite properties, and properties with no
            // matching key keep their current values. If the subsection is absent, nothing
            // changes.
            componentSection.Bind("InstanceParameters", InstanceParameters);
            // Binds the same way onto the existing IsolatedParameters object, so defaults survive
            // wherever the "IsolatedParameters" subsection is silent.
            componentSection.Bind("IsolatedParameters", IsolatedParameters);
        }

        /// <summary>
        /// Creates a new instance of the object and places it in the specified container.
        /// </summary>
        /// <param name="container">
        /// A container that will contain this object.
        /// </param>
        public EasyUASubscriber([NotNull] IContainer container)
            : base(Always.PassThroughNonNull(container))
        {
        }

        /// <summary>
        /// SerializationInfo-based constructor used for deserialization.
        /// </summary>
        private EasyUASubscriber([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info), context)
        {
        }

        /// <summary>
        /// An alternative way of creating a new instance of the object.
        /// </summary>
        [NotNull]
        public static EasyUASubscriber Create()
        {
            // Every call returns a new, independent instance, unlike SharedInstance, which returns
            // the same object each time.
            return new EasyUASubscriber();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// A default, shared instance of the subscriber object.
        /// </summary>
        [Description("A default, shared instance of the subscriber object.")]
        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public static EasyUASubscriber SharedInstance
        {
            // The first read constructs the shared instance, and later reads return that same
            // object.
            get { return LazySharedInstance.Value; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Creates a deep copy of the object.
        /// </summary>
        public override object Clone()
        {
            // Routes through DeepClone so that this override and the COM Clone both use the one
            // copy-constructor path.
            return DeepClone();
        }

        /// <summary>
        /// Creates a deep copy of the object as subscriber.
        /// </summary>
        [NotNull]
        private EasyUASubscriber DeepClone()
        {
            // The copy is made by the copy constructor, so whatever the base copy constructor
            // copies is what the clone gets. Passing this can never trip its null check.
            return new EasyUASubscriber(this);
        }

        #endregion

        #region ComTypes._EasyUASubscriber Implementation

        // COM callers get the same text as ToString, so any change to ToString also changes what
        // COM sees here.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._EasyUASubscriber.DisplayString
        {
            get { return ToString(); }
        }

        // Returns the same kind of copy as the public Clone, through the shared DeepClone path.
        object ComTypes._EasyUASubscriber.Clone()
        {
            return DeepClone();
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._EasyUASubscriber.CustomReference
        {
            [ThrowsNothing]
            get { return CustomReference; }
            // A null from a COM caller is stored as an empty string, so the inherited
            // CustomReference never receives null through this interface.
            [ThrowsNothing]
            set { CustomReference = value ?? ""; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        BriviNex.BaseLib.Aliasing.ComTypes._AliasProvider ComTypes._EasyUASubscriber.AliasProvider
        {
            // This is an explicit cast, so if the current provider does not implement the COM
            // alias interface, reading the property throws InvalidCastException.
            get { return (BriviNex.BaseLib.Aliasing.ComTypes._AliasProvider) AliasProvider; }
            // Null is rejected before the cast to IAliasProvider. A non-null object that does not
            // implement IAliasProvider fails at the cast.
            set { AliasProvider = (IAliasProvider) Always.PassThroughNonNull(value); }
        }

        // Null is refused by the setter's check rather than being stored, which matches the
        // declared InvalidValue of null with ArgumentNullException.
        [Description("Contains parameters that influence the behavior of just this instance of the component.")]
        [ValidValues(typeof(Engine.EasyUASubscriberInstanceParameters))]
        [ValidValues("BriviNex.EasyOpcFactory.UA.PubSub.Engine.EasyUASubscriberInstanceParametersInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        Engine.EasyUASubscriberInstanceParameters ComTypes._EasyUASubscriber.InstanceParameters
        {
            get { return InstanceParameters; }
            set
            {
                // The null check comes before the assignment, so a failed call leaves the previous
                // parameters in place.
                Always.RequiresNotNull(value, nameof(value));
                InstanceParameters = value;
            }
        }

        // Same contract as InstanceParameters: the setter refuses null and otherwise passes the
        // object straight to the inherited property.
        [Description("Contains parameters that influence the behavior of the component when it is isolated.")]
        [ValidValues(typeof(Engine.EasyUASubscriberAdaptableParameters))]
        [ValidValues("BriviNex.EasyOpcFactory.UA.PubSub.Engine.EasyUASubscriberAdaptableParametersInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        Engine.EasyUASubscriberAdaptableParameters ComTypes._EasyUASubscriber.IsolatedParameters
        {
            get { return IsolatedParameters; }
            set
            {
                // The check comes before the assignment, so a null value leaves the previous
                // isolated parameters untouched.
                Always.RequiresNotNull(value, nameof(value));
                IsolatedParameters = value;
            }
        }

        // Zero and any positive value are accepted. For example, 0 is stored as is, while -1
        // throws ArgumentOutOfRangeException before the inherited property changes.
        [ValueLimits(0, Int32.MaxValue)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        int ComTypes._EasyUASubscriber.PullDataSetMessageQueueCapacity
        {
            get{return PullDataSetMessageQueueCapacity;}
            // The range check runs inside the setter before the assignment, so a rejected value
            // never reaches the inherited capacity.
            [Throws(typeof(ArgumentOutOfRangeException))]
            set{ Always.Requires<ArgumentOutOfRangeException>(value >= 0, nameof(value)); PullDataSetMessageQueueCapacity = value;}
        }

        // Same non-negative rule as the data set message capacity, applied to the resolver access
        // queue.
        [ValueLimits(0, Int32.MaxValue)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        int ComTypes._EasyUASubscriber.PullResolverAccessQueueCapacity
        {
            get{return PullResolverAccessQueueCapacity;}
            [Throws(typeof(ArgumentOutOfRangeException))]
            set{ Always.Requires<ArgumentOutOfRangeException>(value >= 0, nameof(value)); PullResolverAccessQueueCapacity = value;}
        }

        // Same non-negative rule, applied to the subscription-resolved queue.
        [ValueLimits(0, Int32.MaxValue)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        int ComTypes._EasyUASubscriber.PullSubscriptionResolvedQueueCapacity
        {
            get{return PullSubscriptionResolvedQueueCapacity;}
            [Throws(typeof(ArgumentOutOfRangeException))]
            set{ Always.Requires<ArgumentOutOfRangeException>(value >= 0, nameof(value)); PullSubscriptionResolvedQueueCapacity = value;}
        }

        // A null name from COM becomes an empty string before the lookup, so the lookup never
        // receives null.
        object ComTypes._EasyUASubscriber.GetServiceByName(string serviceTypeName)
        {
            ComMethodProlog();
            return this.GetServiceByName(serviceTypeName ?? "");
        }

        // The argument arrives as object for COM. Null is rejected, and an object of any other
        // type throws InvalidCastException at the cast.
        void ComTypes._EasyUASubscriber.ChangeDataSetSubscription(object dataSetSubscriptionChangeArguments)
        {
            ComMethodProlog();
            ChangeDataSetSubscription((EasyUADataSetSubscriptionChangeArguments) Always.PassThroughNonNull(dataSetSubscriptionChangeArguments, nameof(dataSetSubscriptionChangeArguments)));
        }

        [Throws(typeof(ArgumentOutOfRangeException))]
        EasyUADataSetMessageEventArgs ComTypes._EasyUASubscriber.PullDataSetMessage([ValueLimits(-1, Int32.MaxValue)] int millisecondsTimeout)
        {
            // The timeout is checked before the prolog, so an invalid value fails without pumping
            // messages. The declared range runs from -1 to Int32.MaxValue.
            Always.Requires(TimeoutUtilities.IsValidTimeout(millisecondsTimeout), nameof(millisecondsTimeout));

            ComMethodProlog();
            // The cast to IEasyUASubscriber lets the extension method handle this call in its
            // single-item form.
            return IEasyUASubscriberExtension.PullDataSetMessage((IEasyUASubscriber)this, millisecondsTimeout);
        }

        [Throws(typeof(ArgumentOutOfRangeException))]
        _ElasticVector ComTypes._EasyUASubscriber.PullDataSetMessageList([ValueLimits(1, Int32.MaxValue)] int maximumCount, [ValueLimits(-1, Int32.MaxValue)] int millisecondsTimeout)
        {
            // A maximumCount of 0 or less is rejected. For example, 0 throws
            // ArgumentOutOfRangeException, while 1 asks for at most one item.
            Always.Requires<ArgumentOutOfRangeException>(maximumCount >= 1, nameof(maximumCount));
            Always.Requires(TimeoutUtilities.IsValidTimeout(millisecondsTimeout), nameof(millisecondsTimeout));

            ComMethodProlog();
            // The list form pulls through the same inherited batch method that
            // PullMultipleDataSetMessages uses.
            var arguments = PullMultipleDataSetMessages(maximumCount, millisecondsTimeout);
            // A null batch is passed back to COM as null rather than as an empty vector. A
            // non-null batch is wrapped as an array in an ElasticVector.
            return (arguments == null) ? null : new ElasticVector((object[]) arguments);
        }

        [Throws(typeof(ArgumentOutOfRangeException))]
        EasyUAResolverAccessEventArgs ComTypes._EasyUASubscriber.PullResolverAccess([ValueLimits(-1, Int32.MaxValue)] int millisecondsTimeout)
        {
            // Same timeout check and ordering as PullDataSetMessage, applied to resolver accesses.
            Always.Requires(TimeoutUtilities.IsValidTimeout(millisecondsTimeout), nameof(millisecondsTimeout));

            ComMethodProlog();
            return IEasyUASubscriberExtension.PullResolverAccess((IEasyUASubscriber)this, millisecondsTimeout);
        }

        // Same count and timeout rules as PullDataSetMessageList.
        [Throws(typeof(ArgumentOutOfRangeException))]
        _ElasticVector ComTypes._EasyUASubscriber.PullResolverAccessList([ValueLimits(1, Int32.MaxValue)] int maximumCount, [ValueLimits(-1, Int32.MaxValue)] int millisecondsTimeout)
        {
            Always.Requires<ArgumentOutOfRangeException>(maximumCount >= 1, nameof(maximumCount));
            Always.Requires(TimeoutUtilities.IsValidTimeout(millisecondsTimeout), nameof(millisecondsTimeout));

            ComMethodProlog();
            var arguments = PullMultipleResolverAccesses(maximumCount, millisecondsTimeout);
            // As with data set messages, a null result stays null and a non-null result becomes an
            // ElasticVector.
            return (arguments == null) ? null : new ElasticVector((object[]) arguments);
        }

        // Same timeout check and ordering, applied to subscription-resolved notifications.
        [Throws(typeof(ArgumentOutOfRangeException))]
        EasyUASubscriptionResolvedEventArgs ComTypes._EasyUASubscriber.PullSubscriptionResolved([ValueLimits(-1, Int32.MaxValue)] int millisecondsTimeout)
        {
            Always.Requires(TimeoutUtilities.IsValidTimeout(millisecondsTimeout), nameof(millisecondsTimeout));

            ComMethodProlog();
            return IEasyUASubscriberExtension.PullSubscriptionResolved((IEasyUASubscriber)this, millisecondsTimeout);
        }

        // Same count and timeout rules as the other list methods.
        [Throws(typeof(ArgumentOutOfRangeException))]
        _ElasticVector ComTypes._EasyUASubscriber.PullSubscriptionResolvedList([ValueLimits(1, Int32.MaxValue)] int maximumCount, [ValueLimits(-1, Int32.MaxValue)] int millisecondsTimeout)
        {
            Always.Requires<ArgumentOutOfRangeException>(maximumCount >= 1, nameof(maximumCount));
            Always.Requires(TimeoutUtilities.IsValidTimeout(millisecondsTimeout), nameof(millisecondsTimeout));

            ComMethodProlog();
            var arguments = PullMultipleSubscriptionResolvedNotifications(maximumCount, millisecondsTimeout);
            // A null batch stays null, and any other batch is wrapped in an ElasticVector.
            return (arguments == null) ? null : new ElasticVector((object[]) arguments);
        }

        // Unlike the list form, this returns a plain object array for COM.
        [Throws(typeof(ArgumentOutOfRangeException))]
        object[] ComTypes._EasyUASubscriber.PullMultipleDataSetMessages([ValueLimits(1, Int32.MaxValue)] int maximumCount, [ValueLimits(-1, Int32.MaxValue)] int millisecondsTimeout)
        {
            Always.Requires<ArgumentOutOfRangeException>(maximumCount >= 1, nameof(maximumCount));
            Always.Requires(TimeoutUtilities.IsValidTimeout(millisecondsTimeout), nameof(millisecondsTimeout));

            ComMethodProlog();
            // The null-conditional operator passes a null batch through as null. Otherwise
            // Cast<object>().ToArray() builds a new object[] containing the same elements.
            return PullMultipleDataSetMessages(maximumCount, millisecondsTimeout)?.Cast<object>().ToArray();
        }

        [Throws(typeof(ArgumentOutOfRangeException))]
        object[] ComTypes._EasyUASubscriber.PullMultipleResolverAccesses([ValueLimits(1, Int32.MaxValue)] int maximumCount, [ValueLimits(-1, Int32.MaxValue)] int millisecondsTimeout)
        {
            Always.Requires<ArgumentOutOfRangeException>(maximumCount >= 1, nameof(maximumCount));
            Always.Requires(TimeoutUtilities.IsValidTimeout(millisecondsTimeout), nameof(millisecondsTimeout));

            ComMethodProlog();
            // Same null pass-through and copy into a new object[] as for data set messages.
            return PullMultipleResolverAccesses(maximumCount, millisecondsTimeout)?.Cast<object>().ToArray();
        }

        [Throws(typeof(ArgumentOutOfRangeException))]
        object[] ComTypes._EasyUASubscriber.PullMultipleSubscriptionResolvedNotifications([ValueLimits(1, Int32.MaxValue)] int maximumCount, [ValueLimits(-1, Int32.MaxValue)] int millisecondsTimeout)
        {
            Always.Requires<ArgumentOutOfRangeException>(maximumCount >= 1, nameof(maximumCount));
            Always.Requires(TimeoutUtilities.IsValidTimeout(millisecondsTimeout), nameof(millisecondsTimeout));

            ComMethodProlog();
            // Same null pass-through and copy into a new object[], applied to
            // subscription-resolved notifications.
            return PullMultipleSubscriptionResolvedNotifications(maximumCount, millisecondsTimeout)?.Cast<object>().ToArray();
        }

        // The argument is typed object for COM. It must be non-null and must actually be an
        // EasyUASubscribeDataSetArguments.
        int ComTypes._EasyUASubscriber.SubscribeDataSet(object subscribeDataSetArguments)
        {
            ComMethodProlog();
            // The integer returned by the inherited SubscribeDataSet goes back to the COM caller
            // unchanged.
            return SubscribeDataSet((EasyUASubscribeDataSetArguments) Always.PassThroughNonNull(subscribeDataSetArguments, nameof(subscribeDataSetArguments)));
        }

        #endregion

        #region COM Pump

        /// <summary>
        /// Code to run at the beginning of COM-visible methods.
        /// </summary>
        private void ComMethodProlog()
        {
            // ComPumpMessages is read on every call, so changing InstanceParameters takes effect
            // on the next COM call. When it is false, the prolog does nothing.
            if (InstanceParameters.ComPumpMessages)
                Globals.ComBackgroundMessageLoop();
        }

        #endregion

        #region Explicitly Implemented Inherited Interfaces

        // Gives COM callers the GetType member declared on the interface.
        System.Type ComTypes._EasyUASubscriber.GetType()
        {
            // Returns the runtime type of this object, which is EasyUASubscriber because the class
            // is sealed.
            return base.GetType();
        }

        // Reads and writes go straight to the inherited QueueNotifications property, with no added
        // validation.
        bool ComTypes._EasyUASubscriber.QueueNotifications { get => QueueNotifications; set => QueueNotifications = value; }
        // Forwards directly to the inherited Reset, with no prolog and no extra checks.
        void ComTypes._EasyUASubscriber.Reset() => base.Reset();

        #endregion
    }
}
