using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.DataAccess.ComTypes
{
    /// <summary>
    /// This structure contains information about the EngineeringUnits.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Guid("3D500236-2A8B-493A-9910-BC0797CF8542")]
    [InterfaceKind(ComInterfaceKind.DispatchOnly)]
    [ContractClass(typeof(_UAEUInformationContract))]
    [MembersFrom(typeof(BriviNex.BaseLib.ComTypes._Info))]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores",
        Justification = "Underscore prefix for the '...Class' interfaces to prevent namespace conflicts.")]
    [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "UAEU",
        Justification = "Defined by UA specification.")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I",
        Justification = "Matches the Class name.")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_EngineeringUnits",
         Justification = "Spelled as in UA specification.")]
    public interface _UAEUInformation
    {
        /// <summary>
        /// Identifies the organization (company, standards organization) that defines the EUInformation.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings",
            Justification = "Embedding definition from UA specification.")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_EUInformation",
            Justification = "Spelled as in UA specification.")]
        string NamespaceUriString { [return: NotNull] get; [param: CanBeNull] set; }

        /// <summary>
        /// Identifier for programmatic evaluation.
        /// </summary>
        int UnitId { get; set; }

        /// <summary>
        /// Contains the full name of the engineering unit such as ”hour” or ”meter per second”.
        /// </summary>
        [NotNull]
        string Description { [return: NotNull] get; [param: CanBeNull] set; }

        /// <summary>
        /// The display name of the engineering unit is typically the abbreviation of the engineering unit, e.g. ”h” for hour or ”m/s” for meter per second.
        /// </summary>
        [NotNull]
        string DisplayName { [return: NotNull] get; [param: CanBeNull] set; }
    }
}
