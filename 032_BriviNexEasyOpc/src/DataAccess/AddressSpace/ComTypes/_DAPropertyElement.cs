using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.ServiceModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using System.Diagnostics.Contracts;
using BriviNex.EasyOpc.DataAccess.AddressSpace;
using AddressSpace_DAPropertyElement = BriviNex.EasyOpc.DataAccess.AddressSpace.DAPropertyElement;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Composition.ComTypes;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.DataAccess.AddressSpace.ComTypes
{
    /// <summary>
    /// Contains information gathered about an OPC property.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores", Justification = "_Edbl")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I", Justification = "_Edbl")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ProgID", Justification = "Reviewed.")]
    [ComVisible(true)]
    [Guid("2D7C4394-02A6-4488-8859-E4F1B69FC457")]
    [Description("Contains information gathered about an OPC property.")]
    [MembersFrom(typeof(_Info))]
    [InterfaceKind(ComInterfaceKind.Dual)]
    [ContractClass(typeof(DAPropertyElementContract))]
    [CLSCompliant(false)]
    public interface _DAPropertyElement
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
        /// The canonical data type of this property.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        VarType DataType { [Description("The canonical data type of this property.")] get; set; }

        /// <summary>
        /// A non-localized text description of the property.
        /// </summary>
        [NotNull]
        string Description { [Description("A non-localized text description of the property.")] get; [param: CanBeNull] set; }

        /// <summary>
        /// A fully qualified Item Id that can be used to access this property.
        /// </summary>
        [NotNull]
        string ItemId { [Description("A fully qualified Item Id that can be used to access this property.")] get; [param: CanBeNull] set; }

        /// <summary>
        /// A string identifier of the property, for pre-defined properties.
        /// An empty string if the property is not known.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        string Name { [Description("A string identifier of the property, for pre-defined properties. An empty string if the property is not known.")] get; }

        /// <summary>
        /// Contains node path (empty string for the root, null reference if unknown). Only used with OPC XML.
        /// </summary>
        [NotNull]
        string ItemPath { [Description("Contains node path (empty string for the root, null reference if unknown). Only used with OPC XML.")] get; [param: CanBeNull] set; }

        /// <summary>
        /// The Property ID for this property.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        DAPropertyId PropertyId { [Description("The Property ID for this property.")] get; set; }

        /// <summary>
        /// The string form of the qualified name for this property (used with OPC XML-DA).
        /// </summary>
        [NotNull]
        string QualifiedNameString { [Description("The string form of the qualified name for this property (used with OPC XML-DA).")] get; [param: CanBeNull] set; }
    }
}
