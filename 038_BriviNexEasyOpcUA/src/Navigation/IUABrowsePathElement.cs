using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.EasyOpc.UA.AddressSpace;

namespace BriviNex.EasyOpc.UA.Navigation
{
    /// <summary>
    ///   OPC-UA browse path element
    /// </summary>
    [ComVisible(false)]
    [ContractClass(typeof(IUABrowsePathElementContract))]
    public interface IUABrowsePathElement
    {
        #region Properties

        /// <summary>
        ///   The type of this OPC-UA browse path element.
        /// </summary>
        [Category("General")]
        [Description("The type of this OPC-UA browse path element.")]
        UABrowsePathElementType ElementType { get; }

        /// <summary>
        ///   Determines whether subtypes of the specified reference type should be followed.
        /// </summary>
        [Category("General")]
        [Description("Determines whether subtypes of the specified reference type should be followed.")]
        bool IncludeSubtypes { get; }

        /// <summary>
        ///   Determines whether this browse path element object is configured.
        /// </summary>
        [Description("Determines whether this browse path element object is configured.")]
        [Category("Classification")]
        bool IsConfigured { get; }

        /// <summary>
        ///   Determines whether this browse path element object is null.
        /// </summary>
        [Browsable(false)]
        [Description("Determines whether this browse path element object is null.")]
        [Category("Classification")]
        bool IsNull { get; }

        /// <summary>
        ///   Determines whether this browse path element object is simple, i.e. specifies a forward, any hierarchical
        ///   reference.
        /// </summary>
        [Description(
            "Determines whether this browse path element object is simple, i.e. specifies a forward, any hierarchical " +
            "reference.")]
        [Category("Classification")]
        bool IsSimple { get; }

        /// <summary>
        ///   Determines whether this browse path element should follow an inverse reference.
        /// </summary>
        [Description("Determines whether this browse path element should follow an inverse reference.")]
        bool ReferenceIsInverse { get; }

        /// <summary>
        ///   Determines whether the reference type is implied in this browse path element.
        /// </summary>
        [Description("Determines whether the reference type is implied in this browse path element.")]
        bool ReferenceTypeImplied { get; }

        /// <summary>
        ///   The type of reference to follow.
        /// </summary>
        [Category("General")]
        [Description("The type of reference to follow.")]
        [NotNull]
        UANodeId ReferenceTypeId { get; }

        /// <summary>
        ///   The browse name of the target node.
        /// </summary>
        [Category("General")]
        [Description("The browse name of the target node.")]
        [NotNull]
        UAQualifiedName TargetName { get; }

        #endregion
    }
}
