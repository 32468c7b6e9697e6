using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.ServiceModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Testing;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Composition.ComTypes;
using BriviNex.BaseLib.ComTypes;
using ComTypes_DABrowseParameters = BriviNex.BaseLib.ComTypes._Parameters;

namespace BriviNex.EasyOpc.DataAccess.ComTypes
{
    /// <summary>
    /// Contains filtering conditions for OPC Data Access node browsing.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores", Justification = "_Edbl")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I", Justification = "_Edbl")]
    [ComVisible(true)]
    [Guid("902584CE-E9E5-4F44-A419-3BDFEF5D6FE2")]
    [Description("Contains filtering conditions for OPC Data Access node browsing.")]
    [MembersFrom(typeof (ComTypes_DABrowseParameters))]
    [InterfaceKind(ComInterfaceKind.Dual)]
    [ContractClass(typeof(DABrowseParametersContract))]
    [CLSCompliant(false)]
    public interface _DABrowseParameters
    {

        /// <summary>
        /// Gets the Type of the current instance.
        /// </summary>
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate", Justification = "Being in an interface, cannot instantly convert to a property because would break binary compatibility.")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        Type GetType();

        /// <summary>
        /// The display string for the current object.
        /// </summary>
        [DispId(0)]
        [CanBeNull]
        string DisplayString { [Description("The display string for the current object.")] get; }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        [NotNull]
        [Description("Creates a new object that is a copy of the current instance.")]
        object Clone();

        /// <summary>
        /// A symbolic name of the current parameter combination if it has a
        /// standard name. 
        /// Empty otherwise. 
        /// </summary>
        [NotNull]
        string StandardName { [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")] get; [param: CanBeNull] set; }

        /// <summary>
        /// Specifies which subset of browse elements to return (branches, leaves, or both).
        /// </summary>
        DABrowseFilter BrowseFilter { [Description("Specifies which subset of browse elements to return (branches, leaves, or both).")] get; set; }

        /// <summary>
        /// A wildcard string to filter the returned element names (empty string for no filtering).
        /// </summary>
        [NotNull]
        string ElementNameFilter { [Description("A wildcard string to filter the returned element names (empty string for no filtering).")] get; [param: CanBeNull] set; }

        /// <summary>
        /// A server specific filter string (empty string for no filtering).
        /// </summary>
        [NotNull]
        string VendorFilter { [Description("A server specific filter string (empty string for no filtering).")] get; [param: CanBeNull] set; }

        /// <summary>
        /// Specifies to only return nodes of certain data type. Use Empty for no filtering.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        VarType DataTypeFilter { [Description("Specifies to only return nodes of certain data type. Use Empty for no filtering.")] get; set; }

        /// <summary>
        /// Specifies to only return nodes with certain access rights. Use None for no filtering.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        DAAccessRight AccessRightsFilter { [Description("Specifies to only return nodes with certain access rights. Use None for no filtering.")] get; set; }
    }
}
