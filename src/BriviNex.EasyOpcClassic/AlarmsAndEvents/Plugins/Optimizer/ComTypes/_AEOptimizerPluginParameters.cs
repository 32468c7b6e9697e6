/*
 * Declares the COM-visible interface for the parameters of the OPC-A&E Optimizer plug-in: a
 * copyable parameter set with a StandardName and an EnableServerDatabase switch. Members of
 * System.Object and of the general parameters interface are repeated directly. Their order defines
 * the interface's IUnknown vtable layout, so reordering breaks COM clients built against it.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using Object = System.Object;
using String = System.String;
using Type = System.Type;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Plugins.Optimizer.ComTypes
{
    [PublicAPI]
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Description("Contains parameters for OPC-A&E Optimizer plug-in.")]
    [Guid("B1FBBABF-10D6-49C8-BC61-4C713BE0A299")]
    [InterfaceKind(ComInterfaceKind.Class)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [MembersFrom(typeof(_Parameters))]
    public interface _AEOptimizerPluginParameters
    {
        #region Selected members of System.Object
        [Description("Returns a string that represents the current object.")]
        [CanBeNull]
        new String ToString();

        [Description("Determines whether the specified object is equal to the current object.")]
        new Boolean Equals([CanBeNull] Object obj);

        [Description("Returns a hash code for the current object.")]
        new Int32 GetHashCode();

        [Description("Gets the Type of the current instance.")]
        [CanBeNull]
        [ThrowsNothing]
        new Type GetType();
        #endregion

        #region Informative members inherited from System.Object

        /// <summary>
        /// DispId 0 makes DisplayString the object's default member for COM clients.
        /// </summary>
        [DispId(0)]
        [ImplementedThrough(typeof(Object), nameof(ToString))]
        [CanBeNull]
        String DisplayString { [Description("The display string for the current object.")] get; }
        #endregion

        #region Selected members of BriviNex.BaseLib.ComTypes._Parameters
        /// <summary>
        /// Clone returns a plain Object, so COM callers must cast it back to the parameters type.
        /// </summary>
        [Description("Creates a new object that is a copy of the current instance.")]
        [NotNull]
        Object Clone();
        #endregion


        #region Selected members of BriviNex.EasyOpc.AlarmsAndEvents.Plugins.Optimizer.ComTypes._AEOptimizerPluginParameters
        /// <summary>
        /// StandardName is NotNull on read but its setter is CanBeNull, so null may be assigned
        /// while reads still promise a string; per the description, empty means the combination has
        /// no standard name.
        /// </summary>
        [NotNull]
        String StandardName { [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")] get; [CanBeNull] set; }

        Boolean EnableServerDatabase { [Description("Determines whether ProgID database is enabled.")] get; set; }

        #endregion
    }
}
