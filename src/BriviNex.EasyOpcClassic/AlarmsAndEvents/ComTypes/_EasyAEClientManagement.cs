using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Widgets.ComTypes;
using BriviNex.EasyOpc.AlarmsAndEvents.Diagnostics;
using BriviNex.EasyOpc.AlarmsAndEvents.Engine;
using JetBrains.Annotations;
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace BriviNex.EasyOpc.AlarmsAndEvents.ComTypes
{
    /// <summary>
    /// Describes the user-visible interface of the <see cref="AlarmsAndEvents.EasyAEClientManagement"/> object.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Description("Allows static management and configuration of the EasyAEClient object.")]
    [Guid("FD09B613-84E3-4DC4-8BA8-0AB6C2A0801D")]
    [InterfaceKind(ComInterfaceKind.IndividualDual)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [MembersFrom(typeof(_Widget))]
    public interface _EasyAEClientManagement
    {
        #region Widget members

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        [NotNull]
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
        [Description("The display string for the current object.")]
        string DisplayString { get; }

        /// <summary>
        /// Can be used to distinguish otherwise equal widgets.
        /// </summary>
        [NotNull]
        [Description("Can be used to distinguish otherwise equal widgets.")]
        string CustomReference { get; [CanBeNull] set; }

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

        #endregion

        #region Properties

        // ----------------------------------------------------------------------------------------------

        [BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [Description("Contains default adaptable parameters for non-isolated clients.")]
        EasyAEAdaptableParameters AdaptableParameters
        {
            // The getter is marked never to return null, so callers may read the defaults without
            // a check.
            get;
            // Null is rejected here, so non-isolated clients always find default adaptable
            // parameters to read.
            [Throws(typeof(ArgumentNullException))]
            set;
        }

        #region EasyAEClient

        /// <summary>
        /// A default, shared instance of the client object.
        /// </summary>
        [NotNull]
        [Description("A default, shared instance of the client object.")]
        _EasyAEClient SharedInstance { get; }

        #endregion

        #region Miscellaneous

        // ----------------------------------------------------------------------------------------------

        [BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [Description("Contains parameters that influence the behavior of the component on the shared (global) level.")]
        EasyAESharedParameters SharedParameters
        {
            // Shared parameters apply to the global level, so a replacement affects every client
            // that reads them, not one instance.
            get;
            // Null is rejected with ArgumentNullException; the value is always an object.
            [Throws(typeof(ArgumentNullException))]
            set;
        }

        #endregion

        #endregion
    }
}
