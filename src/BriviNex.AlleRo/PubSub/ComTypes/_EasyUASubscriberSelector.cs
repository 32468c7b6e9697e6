#region Using Directives

using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.ComTypes;
using BriviNex.EasyOpc.UA.PubSub.Engine;

#endregion

// ReSharper disable once CheckNamespace
namespace BriviNex.EasyOpc.UA.PubSub.ComTypes
{
    #region _EasyUASubscriberSelector Interface

    /// <summary>
    /// Describes how to select the <see cref="IEasyUASubscriber"/> object.
    /// </summary>
    /// <seealso cref="IEasyUASubscriber"/>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Guid("1A47BBB1-9F4D-4CFE-A3E6-E17A38121CAA")]
    [InterfaceKind(ComInterfaceKind.ClassLike)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [MembersFrom(typeof(_Parameters))]
    [Description("Describes how to select the EasyUASubscriber object.")]
    public interface _EasyUASubscriberSelector
    {
        //// Method from Object --------------------------------------------------

        [NotNull]
        [Description("Returns a string that represents the current object.")]
        string ToString();

        /// <summary>
        /// Equality for COM callers goes through this member, so two selectors with the same
        /// parameters can compare as equal even when they are different instances.
        /// </summary>
        [Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([CanBeNull]object obj);

        /// <summary>
        /// The hash code should stay consistent with Equals, so that selectors that compare equal
        /// also hash equal when used as keys.
        /// </summary>
        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        /// <summary>
        /// Declared again on the COM interface so that script clients can query the runtime type;
        /// the contract marks it as throwing nothing.
        /// </summary>
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [ThrowsNothing]
        Type GetType();

        //// Properties ----------------------------------------------------------

        #region Property DisplayString

        [CanBeNull]
        [DispId(0)]
        [ImplementedThrough(typeof(object), "ToString")]
        string DisplayString { [Description("The display string for the current object.")] get; }

        #endregion

        //// Methods -------------------------------------------------------------

        #region Method Clone

        [NotNull]
        [Description("Creates a new object that is a copy of the current instance.")]
        object Clone();

        #endregion

        //// ---------------------------------------------------------------------

        #region Property StandardName (Read/Write/Modify)

        /// <summary>
        /// A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.
        /// </summary>
        [NotNull]
        string StandardName
        {
            // The getter never throws and never yields null; when the current parameter
            // combination has no standard name it yields an empty string rather than null.
            [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
            [ThrowsNothing]
            get;
            // A null value is allowed here, but a name that is not recognized raises
            // ArgumentException, so assigning a standard name may also change the other parameters
            // to match it.
            [CanBeNull]
            [Throws(typeof(ArgumentException))]
            set;
        }

        #endregion

        #region Property Differentiator (Read/Write/Modify)

        /// <summary>
        /// An arbitrary string that differentiates the selected object from others with the same parameters.
        /// </summary>
        [CanBeNull]
        string Differentiator
        {
            // Two selectors whose parameters are otherwise equal differ only through this string,
            // which lets a caller ask for separate objects on purpose; null is allowed.
            [Description("An arbitrary string that differentiates the selected object from others with the same parameters.")]
            get;
            // Setting this changes how the selector compares, so a selector used as a key should
            // not be changed afterwards.
            set;
        }

        #endregion

        #region Property InstanceParameters (Read/Write/Modify)

        /// <summary>
        /// Instance parameters of the object that should be selected.
        /// </summary>
        [NotNull]
        EasyUASubscriberInstanceParameters InstanceParameters { [Description("Instance parameters of the object that should be selected.")] get; set; }

        #endregion

        #region Property Isolated (Read/Write/Modify)

        /// <summary>
        /// Determines whether the object selected should operate isolated from other objects.
        /// </summary>
        bool Isolated { [Description("Determines whether the object selected should operate isolated from other objects.")] get; set; }

        #endregion

        #region Property IsolatedParameters

        /// <summary>
        /// Adaptable parameters of the isolated object that should be selected.
        /// </summary>
        [NotNull]
        EasyUASubscriberAdaptableParameters IsolatedParameters { [Description("Adaptable parameters of the isolated object that should be selected.")] get; set; }

        #endregion

        //// ---------------------------------------------------------------------

        #region Method Reset

        /// <summary>
        /// Sets the object properties back to their defaults.
        /// </summary>
        [Description("Sets the object properties back to their defaults.")]
        void Reset();

        #endregion
    }

    #endregion
}
