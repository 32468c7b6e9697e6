/*
 * Declares the COM-visible, IUnknown-based interface to the parameters that belong to one instance
 * of the client component. These are plug-in configurations and setups, the discovery host, model
 * caching, the client mode, a standard name, and Reset. MembersFrom links its members to
 * _ComponentParameters. Clients bind by vtable slot in declaration order, so members must not be
 * reordered and the Guid must stay fixed.
 */
using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Configuration.Abstract;
using BriviNex.BaseLib.Extensibility;

namespace BriviNex.EasyOpc.UA.Engine.ComTypes;

#region Private Interface _EasyUAClientInstanceParameters
/// <summary>
/// The set of parameters that control various aspects of behavior of the AlleRoClient component that are
/// specific to this instance of the component (several instances may exist). Private interface.
/// </summary>
/// <seealso cref="EasyUAClientInstanceParameters"/>
/// <seealso cref="_IEasyUAClientComponent32.InstanceParameters"/>
[CLSCompliant(false)]
[ComVisible(true)]
[System.ComponentModel.Description("Contains parameters that influence the behavior of just this instance of the OPC-UA client component.")]
[Guid("0B31304A-2B75-4F8E-B46E-321CE71879EC")]
[InterfaceKind(ComInterfaceKind.Private)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[MembersFrom(typeof(_ComponentParameters))]
public interface _EasyUAClientInstanceParameters
{
    #region Predictable Object Methods
    /// <summary>
    /// The new modifier hides the Object member so COM clients see it as a callable vtable entry.
    /// </summary>
    [NotNull]
    [System.ComponentModel.Description("Returns a string that represents the current object.")]
    new string ToString();

    [System.ComponentModel.Description("Determines whether the specified object is equal to the current object.")]
    new bool Equals([CanBeNull] object obj);

    [System.ComponentModel.Description("Returns a hash code for the current object.")]
    new int GetHashCode();

    [CanBeNull]
    [System.ComponentModel.Description("Gets the Type of the current instance.")]
    [ThrowsNothing]
    new Type GetType();
    #endregion

    #region Predictable Object Properties
    /// <summary>
    /// DispId(0) marks the default member for COM, with its text coming through Object.ToString.
    /// </summary>
    [CanBeNull]
    [DispId(0)]
    [ImplementedThrough(typeof(Object), nameof(Object.ToString))]
    string DisplayString { [System.ComponentModel.Description("The display string for the current object.")] get; }
    #endregion

    #region Predictable Extra Methods

    [System.ComponentModel.Description("Creates a new object that is a copy of the current instance.")]
    [NotNull]
    object Clone();

    #endregion

    #region Properties - Public Methods - Actual
    #region Predictable Properties and Methods from _IEasyComponentParameters
    /// <summary>
    /// Taken from _IEasyComponentParameters. The getter is declared non-throwing and non-null,
    /// giving an empty string without a standard name, while setting accepts null but may throw
    /// ArgumentException.
    /// </summary>
    [NotNull]
    string StandardName { [System.ComponentModel.Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")] [ThrowsNothing] get; [CanBeNull] [Throws(typeof(ArgumentException))] set; }
    #endregion

    #region Predictable Properties and Methods from UAClientInstanceParameters

    /// <summary>
    /// Both plug-in collections are declared non-null with non-null items. Assigning null is
    /// recorded as raising ArgumentNullException, while their getters are declared never to throw.
    /// </summary>
    [ItemNotNull]
    [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    ConfigurationPartCollection PluginConfigurations { [System.ComponentModel.Description("Configurations of plug-ins for the client object instance.")] [ThrowsNothing] get; [Throws(typeof(ArgumentNullException))] set; }

    [ItemNotNull]
    [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    PluginSetupCollection PluginSetups { [System.ComponentModel.Description("Setups of plug-ins for the client object instance.")] [ThrowsNothing] get; [Throws(typeof(ArgumentNullException))] set; }

    /// <summary>
    /// Unlike Reset on the adaptable and engine parameter interfaces, this one is also declared
    /// ThrowsNothing.
    /// </summary>
    [System.ComponentModel.Description("Sets the object properties back to their defaults.")]
    [ThrowsNothing]
    void Reset();

    /// <summary>
    /// The annotations let the setter take null while promising a non-null getter, so readers of
    /// this property need no null check.
    /// </summary>
    [NotNull]
    string DiscoveryHost { [System.ComponentModel.Description("The name of the machine that runs the discovery server that will be used for discovery tasks.")] get; [CanBeNull] set; }

    bool EnableModelCaching { [System.ComponentModel.Description("Enables caching of the model information.")] get; set; }

    /// <summary>
    /// Declared non-null; assigning null is recorded as raising ArgumentNullException.
    /// </summary>
    [NotNull]
    [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
    EasyUAClientMode Mode { [System.ComponentModel.Description("Specifies common parameters.")] get; [Throws(typeof(ArgumentNullException))] set; }
    #endregion
    #endregion
}
#endregion
