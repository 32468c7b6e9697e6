using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Widgets;
using BriviNex.EasyOpc.AlarmsAndEvents.Engine;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    /// <summary>
    /// Allows static configuration of the <see cref="EasyAEClient"/> object.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [ContractClass(typeof(EasyAEClientConfigurationContract))]
    [Guid("FD09B613-84E3-4DC4-8BA8-0AB6C2A0801D")]
    [InterfaceKind(ComInterfaceKind.DualInterface)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [MembersFrom(typeof(_Widget))]
    [Description("Allows static configuration of the EasyAEClient object.")]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_EasyAEClient")]
// ReSharper disable once InconsistentNaming
    public interface _EasyAEClientConfiguration //NOSONAR: Naming as by .NET framework technique to have underscore-prefixed names.
    {
        #region _EasyAEClientConfiguration methods
        /// <summary>
        /// Gets the <see cref="T:System.Type"/> of the current instance.
        /// </summary>
        /// <returns>
        /// The exact runtime type of the current instance.
        /// </returns>
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        [Description("Gets the Type of the current instance.")]
        new Type GetType();
        #endregion

        #region Widget members
        /// <summary>
        /// Gets the display string for the current object.
        /// </summary>
        [DispId(0)]
        [CanBeNull]
        string DisplayString
        {
            // The display string is marked CanBeNull, so callers must handle a null result.
            [Description("The display string for the current object.")]
            get;
        }

        /// <summary>
        /// Gets or sets a custom reference that can be used to distinguish otherwise equal widgets.
        /// </summary>
        [NotNull]
        string CustomReference
        {
            // The getter is marked NotNull, so a null assignment must still leave a non-null value
            // to read.
            [Description("Can be used to distinguish otherwise equal widgets.")]
            get;
            // Null is accepted on assignment, unlike the value that the getter returns.
            [CanBeNull]
            set;
        }
        #endregion

        /// <summary>
        /// Gets the <see cref="P:BriviNex.EasyOpc.AlarmsAndEvents.Engine.EasyAEClientConfiguration.AdaptableParameters"/> property of the specified instance of the <see cref="EasyAEClient"/> object.
        /// </summary>
        /// <value>
        /// The value of the property.
        /// </value>
        /// <exception cref="ArgumentNullException">The value is <see langword="null"/>.</exception>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        EasyAEAdaptableParameters AdaptableParameters
        {
            // These are the defaults used by clients that are not isolated; isolated clients use
            // their own IsolatedParameters instead.
            [Description("Contains default adaptable parameters for non-isolated clients.")]
            get;
            // A null value must raise ArgumentNullException.
            set;
        }

        /// <summary>
        /// Gets the <see cref="P:BriviNex.EasyOpc.AlarmsAndEvents.Engine.EasyAEClientConfiguration.SharedInstance"/> property of the specified instance of the <see cref="EasyAEClient"/> object.
        /// </summary>
        /// <value>
        /// The value of the property.
        /// </value>
        [NotNull]
        EasyAEClient SharedInstance
        {
            // The shared instance is read-only and never null.
            [Description("A default, shared instance of the client object.")]
            get;
        }

        /// <summary>
        /// Gets the <see cref="P:BriviNex.EasyOpc.AlarmsAndEvents.Engine.EasyAEClientConfiguration.SharedParameters"/> property of the specified instance of the <see cref="EasyAEClient"/> object.
        /// </summary>
        /// <value>
        /// The value of the property.
        /// </value>
        /// <exception cref="ArgumentNullException">The value is <see langword="null"/>.</exception>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        EasyAESharedParameters SharedParameters
        {
            // These parameters apply at the shared (global) level, across client instances.
            [Description("Contains parameters that influence the behavior of the component on the shared (global) level.")]
            get;
            // A null value must raise ArgumentNullException.
            set;
        }
    }
}
