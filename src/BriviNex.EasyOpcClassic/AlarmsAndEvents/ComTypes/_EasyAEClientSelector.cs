using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.EasyOpc.AlarmsAndEvents.Engine;
using JetBrains.Annotations;
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace BriviNex.EasyOpc.AlarmsAndEvents.ComTypes
{
    /// <summary>
    /// Describes the user-visible interface of the <see cref="AlarmsAndEvents.EasyAEClientSelector"/> object.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Description("Describes how to select the EasyAEClient object.")]
    [Guid("DA365255-31E9-42BC-9B01-EDDA70CA285A")]
    [InterfaceKind(ComInterfaceKind.IndividualDual)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [MembersFrom(typeof(_Parameters))]
    public interface _EasyAEClientSelector
    {
        #region Parameters members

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
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        [Description("Creates a new object that is a copy of the current instance.")]
        [NotNull]
        object Clone();

        #endregion

        #region Standard properties

        /// <summary>
        /// A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.
        /// </summary>
        [NotNull]
        [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
        string StandardName { [ThrowsNothing] get; [CanBeNull] [Throws(typeof(ArgumentException))] set; }

        #endregion

        #region Differentiator

        /// <summary>
        /// An arbitrary string that differentiates the selected object from others with the same parameters.
        /// </summary>
        [CanBeNull]
        [Description("An arbitrary string that differentiates the selected object from others with the same parameters.")]
        string Differentiator { get; set; }

        #endregion

        #region Instance parameters

        /// <summary>
        /// Instance parameters of the object that should be selected.
        /// </summary>
        [NotNull]
        [Description("Instance parameters of the object that should be selected.")]
        EasyAEInstanceParameters InstanceParameters { get; set; }
        #endregion

        #region Isolation

        /// <summary>
        /// Determines whether the object selected should operate isolated from other objects.
        /// </summary>
        [Description("Determines whether the object selected should operate isolated from other objects.")]
        bool Isolated { get; set; }

        /// <summary>
        /// Adaptable parameters of the isolated object that should be selected.
        /// </summary>
        [NotNull]
        [Description("Adaptable parameters of the isolated object that should be selected.")]
        EasyAEAdaptableParameters IsolatedParameters { get; set; }

        #endregion

        #region Reset()

        /// <summary>
        /// Sets the object properties back to their defaults.
        /// </summary>
        [Description("Sets the object properties back to their defaults.")]
        void Reset();


        #endregion
    }
}
