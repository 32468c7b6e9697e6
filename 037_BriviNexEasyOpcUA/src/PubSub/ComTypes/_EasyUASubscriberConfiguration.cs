namespace BriviNex.EasyOpc.UA.PubSub.ComTypes
{
    using System;
    using System.ComponentModel;
    using System.Runtime.InteropServices;

    using JetBrains.Annotations;
    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Widgets.ComTypes;

    /// <summary>
    /// Allows static configuration of the <see cref="EasyUASubscriber"/> object.
    /// </summary>
    [ComVisible(true)]
    [CLSCompliant(false)]
    [InterfaceKind(ComInterfaceKind.DefaultInterface)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("B40CCFD3-C5B2-4E9A-ADCB-075C89FFB45C")]
    [Description("Allows static configuration of the EasyUASubscriber object.")]
    [MembersFrom(typeof(_Widget))]
    public interface _EasyUASubscriberConfiguration
    {
        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        [CanBeNull]
        [Description("Returns a string that represents the current object.")]
        string ToString();

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        [Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([CanBeNull] object obj);

        /// <summary>
        /// Returns a hash code for the current object.
        /// </summary>
        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        /// <summary>
        /// Gets the Type of the current instance.
        /// </summary>
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [ThrowsNothing]
        Type GetType();

        /// <summary>
        /// The display string for the current object.
        /// </summary>
        [CanBeNull]
        [DispId(0)]
        [ImplementedThrough(typeof(object), "ToString")]
        string DisplayString
        {
            // DispId 0 makes this the default member for automation clients, so reading the object
            // itself yields this string. It is served by ToString, so both give the same text.
            [Description("The display string for the current object.")]
            get;
        }

        /// <summary>
        /// Can be used to distinguish otherwise equal widgets.
        /// </summary>
        [NotNull]
        string CustomReference
        {
            [Description("Can be used to distinguish otherwise equal widgets.")]
            get;
            // The setter accepts null, but the getter is declared never to return null. An
            // implementation must still return a non-null value after null is assigned.
            [CanBeNull]
            set;
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        [Description("Creates a new object that is a copy of the current instance.")]
        [NotNull]
        object Clone();

        /// <summary>
        /// Gets the service object of the specified type.
        /// </summary>
        [CanBeNull]
        [Description("Gets the service object of the specified type.")]
        [Throws(typeof(ArgumentNullException))]
        object GetService([NotNull] Type serviceType);

        /// <summary>
        /// Gets the service object of the specified type, given by type name.
        /// </summary>
        [CanBeNull]
        [Description("Gets the service object of the specified type, given by type name.")]
        object GetServiceByName([CanBeNull] string serviceTypeName);

        /// <summary>
        /// Determines whether this instance has the same value as a given other instance.
        /// </summary>
        [Description("Determines whether this instance has the same value as a given other instance.")]
        bool ValueEquals([CanBeNull] object other);

        /// <summary>
        /// Contains default adaptable parameters for non-isolated subscribers.
        /// </summary>
        [BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        Engine.EasyUASubscriberAdaptableParameters AdaptableParameters
        {
            [Description("Contains default adaptable parameters for non-isolated subscribers.")]
            get;
            // Assigning null is expected to throw ArgumentNullException, which keeps the getter's
            // non-null contract.
            set;
        }

        /// <summary>
        /// A default, shared instance of the subscriber object.
        /// </summary>
        [NotNull]
        EasyUASubscriber SharedInstance
        {
            // Getter only: COM clients can obtain the shared subscriber but cannot replace it with
            // their own instance.
            [Description("A default, shared instance of the subscriber object.")]
            get;
        }

        /// <summary>
        /// Contains parameters that influence the behavior of the component on the shared (global) level.
        /// </summary>
        [BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        Engine.EasyUASubscriberSharedParameters SharedParameters
        {
            [Description("Contains parameters that influence the behavior of the component on the shared (global) level.")]
            get;
            // As with AdaptableParameters, null is expected to be rejected with
            // ArgumentNullException. These settings apply on the shared level, not per subscriber.
            set;
        }
    }
}
