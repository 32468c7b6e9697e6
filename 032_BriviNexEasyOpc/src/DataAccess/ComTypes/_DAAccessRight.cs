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

namespace BriviNex.EasyOpc.DataAccess.ComTypes
{
    /// <summary>
    /// Indicates if the item is read only, write only or read/write.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores", Justification = "_Edbl")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I", Justification = "_Edbl")]
    [ComVisible(true)]
    [Guid("59598176-113E-4008-B99D-E98F9641E769")]
    [Description("Indicates if the item is read only, write only or read/write.")]
    [MembersFrom(typeof (_Info))]
    [InterfaceKind(ComInterfaceKind.Dual)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ContractClass(typeof(_DAAccessRightContract))]
    [CLSCompliant(false)]
    public interface _DAAccessRight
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
        /// A symbolic name of the current DAAccessRight if it has a standard
        /// name. Empty otherwise.
        /// </summary>
        /// <value>
        /// Standard name such as <c>r-w</c>, <c>-w</c> or <c>r-</c>.
        /// </value>
        /// <exception cref="ArgumentException">
        /// A non-empty string that does not specify a valid standard name was
        /// assigned to the property. 
        /// The <see cref="StandardName"/> property returns an empty string if
        /// internal access rights do not contain valid access rights.
        /// When checking the value, avoid testing for an empty string. Instead, 
        /// test internal value, e.g. if <c>accessRights.InternalValue == DAAccessRights.Write</c>.
        /// </exception>
        [InvalidValue("unk", typeof(ArgumentException))]
        [NotNull]
        string StandardName
        {
            // The getter returns an empty string whenever the internal access rights do not form a
            // standard combination, so an empty result cannot be told apart from other invalid
            // states. Callers should compare InternalValue instead of testing this string for
            // emptiness.
            [Description("A symbolic name of the current DAAccessRight if it has a standard name. Empty otherwise.")]
            [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_DAAccessRight", Justification = "Reviewed.")]
            get;
            // Null may be passed to the setter. A non-empty string that is not a standard name,
            // such as "unk", throws ArgumentException, so only the listed standard names
            // round-trip through this property.
            [param: CanBeNull] set;
        }

        /// <summary>
        /// Gets or sets the Readable indicator.
        /// </summary>
        bool AllowRead { [Description("Gets or sets the Readable indicator.")] get; set; }

        /// <summary>
        /// Gets or sets the Writable indicator.
        /// </summary>
        bool AllowWrite { [Description("Gets or sets the Writable indicator.")] get; set; }

        /// <summary>
        /// An internal value of the access rights - a combination of enumerated values.
        /// </summary>
        DAAccessRights InternalValue { [Description("An internal value of the access rights - a combination of enumerated values.")] get; set; }

        /// <summary>
        /// The numerical (integer) value of the access rights.
        /// </summary>
        int NumericalValue { [Description("The numerical (integer) value of the access rights.")] get; set; }
    }
}
