/*
 * Declares the COM-visible default interface for communication parameters shared by OPC UA
 * publishers and subscribers. It covers dataset field content, maximum network message size,
 * security mode, and the security group and security key server settings used to obtain keys.
 * StandardName gives a symbolic name when the current combination of settings is a standard one.
 * The message size is exposed twice, once as a 64-bit value and once as a 32-bit value, for
 * callers marked as unable to use 64-bit integers. Members are also declared as drawn from
 * _Parameters.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.PubSub.Configuration;
using DispIdAttribute = System.Runtime.InteropServices.DispIdAttribute;

namespace BriviNex.EasyOpc.UA.PubSub.ComTypes
{
    #region _UAPubSubCommunicationParameters interface

    [CLSCompliant(false)]
    [ComVisible(true)]
    [Guid("D78C7E17-0E17-4081-A467-032E66AEC298")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [InterfaceKind(ComInterfaceKind.Default)]
    [MembersFrom(typeof(_Parameters))]
    [Description("Represents communication parameters for OPC UA publisher or subscriber.")]
    public interface _UAPubSubCommunicationParameters
    {
        #region Methods (Object)

        [NotNull]
        [Description("Returns a string that represents the current object.")]
        string ToString();

        [Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([CanBeNull] object obj);

        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [ThrowsNothing]
        new System.Type GetType();

        #endregion

        #region Properties (Object)

        [CanBeNull]
        [DispId(0)]
        [ImplementedThrough(typeof(object), nameof(ToString))]
        string DisplayString
        {
            [Description("The display string for the current object.")]
            get;
        }

        #endregion

        #region Other methods

        [Description("Creates a new object that is a copy of the current instance.")]
        [NotNull]
        object Clone();
        #endregion // Other methods

        #region Other properties

        /// <summary>
        /// Reading is declared never to throw. The setter accepts null by annotation but is
        /// declared to throw ArgumentException, so assigning a name is a checked operation.
        /// </summary>
        [NotNull]
        string StandardName
        {
            [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
            [ThrowsNothing]
            get;
            [CanBeNull]
            [Throws(typeof(System.ArgumentException))]
            set;
        }

        /// <summary>
        /// This is an enum mask, so several DataValue fields can be selected at once.
        /// </summary>
        UADataSetFieldContentMask DataSetFieldContentMask
        {
            [Description("Indicates the fields of a DataValue included in the dataset messages.")]
            get;
            set;
        }

        [CanBeNull]
        BriviNex.BaseLib.Security.KeyManagement.Configuration.ManagedSecurityGroupParameters ManagedSecurityGroupParameters
        {
            [Description("Parameters of managed security groups used to retrieve security keys.")]
            get;
            set;
        }

        /// <summary>
        /// A long is needed to hold the declared range of 0 to uint.MaxValue (4294967295), which
        /// int cannot. Marked as unusable from VBScript and VB6, and values out of range are
        /// declared to raise ArgumentOutOfRangeException.
        /// </summary>
        [ValueLimits(0, uint.MaxValue)]
        [VBScriptCompatible(false)]
        [VB6Compatible(false)]
        long MaximumNetworkMessageSize
        {
            [Description("Indicates the maximum size in bytes for network messages.")]
            get;
            [Throws(typeof(System.ArgumentOutOfRangeException))]
            set;
        }

        /// <summary>
        /// The range is 0 to int.MaxValue (2147483647). A size such as 3000000000 is valid for
        /// MaximumNetworkMessageSize but falls outside this property's range.
        /// </summary>
        [ValueLimits(0, int.MaxValue)]
        int MaximumNetworkMessageSizeInt32
        {
            [Description("Indicates the maximum size in bytes for network messages, as 32-bit signed integer.")]
            get;
            [Throws(typeof(System.ArgumentOutOfRangeException))]
            set;
        }

        /// <summary>
        /// The setter accepts null while the getter is annotated never to return null.
        /// </summary>
        [NotNull]
        string SecurityGroupId
        {
            [Description("The identifier for a security group in the security key server (SKS).")]
            get;
            [CanBeNull]
            set;
        }

        /// <summary>
        /// Both the collection and each endpoint in it are annotated non-null.
        /// SecurityKeyServiceTemplate supplies whatever these entries leave out, so changing one
        /// can affect how the other is used.
        /// </summary>
        [ItemNotNull]
        [NotNull]
        UAEndpointDescriptorCollection SecurityKeyServices
        {
            [Description("Defines one or more security key servers (SKS) that manage the security keys.")]
            get;
            set;
        }

        [NotNull]
        UAEndpointDescriptor SecurityKeyServiceTemplate
        {
            [Description("The template used to fill in information missing from SecurityKeyServices.")]
            get;
            set;
        }

        /// <summary>
        /// None does not mean no security here: it leaves the level to be inferred.
        /// </summary>
        UAMessageSecurityModes SecurityMode
        {
            [Description("Indicates the level of security applied to the network messages (or None for the level to be inferred).")]
            get;
            set;
        }

        #endregion // Other properties
    }

    #endregion // UAPubSubCommunicationParameters interface
}
