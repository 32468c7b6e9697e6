/*
 * Declares the COM-visible dual interface for subscriber parameters that are shared by every
 * instance of the subscriber component. It is the counterpart of
 * _EasyUASubscriberInstanceParameters, with the same members in the same order, but a different
 * Guid and description. The plug-in collections, Clone, Reset and the object methods therefore
 * behave as declared there. Its Guid and member order are the binary contract with COM clients, so
 * both must stay stable.
 */
using System;
using System.ComponentModel;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Configuration.Abstract;
using BriviNex.BaseLib.Extensibility;
using BriviNex.BaseLib.Testing;
using JetBrains.Annotations;
using System.Runtime.InteropServices;


namespace BriviNex.EasyOpc.UA.PubSub.Engine.ComTypes;


[CLSCompliant(false)]
[ComVisible(true), Guid("F9C726A7-D353-4FF5-AD98-FDC507E10B68")]
[Description("Parameters that are always shared by all instances of the OPC-UA subscriber component.")]
[InterfaceKind(ComInterfaceKind.Dual)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[MembersFrom(typeof(_ComponentParameters))]
public interface _EasyUASubscriberSharedParameters
{
    #region Object
    #region CLR interface

    [CanBeNull]
    [Description("Returns a string that represents the current object.")]
    new string ToString();

    #endregion
    #endregion
    #region IUASubscriberSharedParameters

    #region Public Properties

    #region Public Properties - Main

    /// <summary>
    /// Null is the declared invalid value: the setter is declared to throw ArgumentNullException
    /// for it, items must not be null, and the getter is declared never to throw.
    /// </summary>
    [ItemNotNull]
    [InvalidValue((string)null, typeof(ArgumentNullException))]
    [NotNull]
    ConfigurationPartCollection PluginConfigurations { [Description("Configurations of plug-ins for the client object instance.")]
                                                       [ThrowsNothing] get;
                                                       [Throws(typeof(ArgumentNullException))] set; }

    /// <summary>
    /// Follows the same null rules as PluginConfigurations.
    /// </summary>
    [ItemNotNull]
    [InvalidValue((string)null, typeof(ArgumentNullException))]
    [NotNull]
    PluginSetupCollection PluginSetups { [Description("Setups of plug-ins for the client object instance.")]
                                         [ThrowsNothing] get;
                                         [Throws(typeof(ArgumentNullException))] set; }

    #endregion
    #region Public Properties - Aliases

    [CanBeNull]
    [DispId(0)]
    [ImplementedThrough(typeof(object), "ToString")]
    string DisplayString { [Description("The display string for the current object.")] get; }

    /// <summary>
    /// The getter is declared never to return null or throw, giving an empty string when the
    /// combination has no standard name; the setter is declared to throw ArgumentException.
    /// </summary>
    [NotNull]
    string StandardName { [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
                          [ThrowsNothing] get;
                          [CanBeNull]
                          [Throws(typeof(ArgumentException))] set; }

    #endregion

    #endregion
    #region Public Methods

    #region Public Methods - Non trivial

    [Description("Creates a new object that is a copy of the current instance.")]
    [NotNull]
    object Clone();

    #endregion
    #region Public Methods - Trivial

    /// <summary>
    /// Marked ThrowsNothing, like its instance counterpart.
    /// </summary>
    [Description("Sets the object properties back to their defaults.")]
    [ThrowsNothing]
    void Reset();
    #endregion
    #region Object - Methods overriding

    /// <summary>
    /// Equals, GetHashCode and GetType are redeclared with new so that they are reachable from COM
    /// through this interface.
    /// </summary>
    [Description("Determines whether the specified object is equal to the current object.")]
    new bool Equals([CanBeNull] object obj);

    [Description("Returns a hash code for the current object.")]
    new int GetHashCode();

    [CanBeNull]
    [Description("Gets the Type of the current instance.")]
    [ThrowsNothing]
    new Type GetType();

    #endregion

    #endregion

    #endregion
}
