/*
 * Declares the COM contract for the criteria that a Global Discovery Server query uses to pick
 * applications: application name, application URI, product URI, an application type mask and the
 * required server capabilities. _UAGlobalApplicationDiscoveryQuery holds one of these through its
 * QueryApplicationsFilter property. The first six members are the common Object, DisplayString and
 * Clone members shared with the query interfaces, and the vtable-only layout makes their order
 * binding.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Discovery.ComTypes
{
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Description("A filter used to find servers that meet the specified criteria.")]
    [Guid("9C92CE87-FCB5-44C7-8AF2-6A0404806E2A")]
    [InterfaceKind(ComInterfaceKind.Object)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [MembersFrom(typeof(_Info))]
    public interface _UAQueryApplicationsFilter
    {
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
        Type GetType();

        [CanBeNull]
        [DispId(0)]
        [ImplementedThrough(typeof(object), "ToString")]
        string DisplayString
        {
            [Description("The display string for the current object.")]
            get;
        }

        [Description("Creates a new object that is a copy of the current instance.")]
        [NotNull]
        object Clone();

        /// <summary>
        /// The setter accepts null while the getter is declared non-null; the same pattern applies
        /// to ApplicationUriString and ProductUriString below.
        /// </summary>
        [NotNull]
        string ApplicationName
        {
            [Description("The ApplicationName of the Applications to return.")]
            get;
            [CanBeNull]
            set;
        }

        /// <summary>
        /// This value is described as a mask, so it selects which application types are returned
        /// rather than naming a single required type.
        /// </summary>
        UAApplicationTypes ApplicationTypes
        {
            [Description("A mask indicating what types of applications are returned.")]
            get;
            set;
        }

        [NotNull]
        string ApplicationUriString
        {
            [Description("The ApplicationUri string of the Servers to return.")]
            get;
            [CanBeNull]
            set;
        }

        [NotNull]
        string ProductUriString
        {
            [Description("The ProductUri string of the Servers to return.")]
            get;
            [CanBeNull]
            set;
        }

        /// <summary>
        /// Only records holding all of the listed capabilities are returned, so a filter naming two
        /// capabilities excludes a record that has only one of them. Assigning null is declared
        /// invalid and paired with ArgumentNullException.
        /// </summary>
        [ItemNotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        StringCollection ServerCapabilities
        {
            [Description("List of Server capability filters. Only records with all of the specified server capabilities are returned.")]
            get;
            set;
        }
    }
}
