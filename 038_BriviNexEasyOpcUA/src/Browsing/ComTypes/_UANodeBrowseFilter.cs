using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using Ex = BriviNex.EasyOpc.UA.Browsing.UANodeBrowseFilter;

namespace BriviNex.EasyOpc.UA.Browsing.ComTypes
{
    #region COM-registered Interface(s)

    /// <summary>
    ///   _UANodeBrowseFilter interface is the COM-visible interface for the UANodeBrowseFilter class.
    /// </summary>
    [ComVisible(true)]
    [ContractClass(typeof(_UANodeBrowseFilterContract))]
    [Description("Filter for OPC-UA node browsing.")]
    [Guid("89938C70-AB6D-4E26-9208-83A1F5E8A4AB")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [InterfaceKind(ComInterfaceKind.Incoming)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [MembersFrom(typeof(_Parameters))]
    [CLSCompliant(false)]
    public interface _UANodeBrowseFilter
    {
        /// <summary>
        /// A string describing the current instance.
        /// </summary>
        [DispId(0)]
        [CanBeNull]
        string DisplayString { [Description("The display string for the current object.")] get; }

        /// <summary>
        ///   Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        ///   A new object that is a copy of this instance.
        /// </returns>
        [Description("Creates a new object that is a copy of the current instance.")]
        [NotNull]
        object Clone();

        // Gets the Type of the current instance.
        [Description("Gets the Type of the current instance.")]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        [CanBeNull]
        Type GetType();

        /// <summary>
        /// A symbolic name of one of the standard filters.
        /// </summary>
        [NotNull]
        string StandardName
        {
            // The getter is NotNull and returns the symbolic name only when the current parameter
            // combination matches a standard filter; otherwise it yields an empty string rather
            // than null. Callers should test for the empty string, not null, to learn that the
            // settings are custom.
            [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
            get;
            // The setter accepts null even though the getter never returns it, so assigning null
            // is permitted by the annotations and reading back afterwards still gives a string.
            // Changing other parameters such as IncludeProperties can change what this getter
            // reports, because the name describes the whole current combination.
            [CanBeNull]
            set;
        }

        /// <summary>
        /// A value determining whether Property nodes will be included in browse results.
        /// </summary>
        bool IncludeProperties { [Description("Determines whether Property nodes will be included in browse results.")] get; set; }
    }

    #endregion
}
