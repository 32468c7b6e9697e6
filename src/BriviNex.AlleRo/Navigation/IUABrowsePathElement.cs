using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.EasyOpc.UA.AddressSpace;

// ReSharper disable once CheckNamespace
namespace BriviNex.EasyOpc.UA.Navigation
{
    /// <summary>
    /// Type of a OPC-UA browse path element.
    /// </summary>
    /// <remarks><note type="inherit">When inheriting, please document only differences from the base type.</note></remarks>
    [ComVisible(true), Guid("C800A6E9-4F95-4ED4-AE0C-06765785D0C2"), Designable,
    DisplayName2("OPC-UA Browse Path Element Type")]
    [Description("The type of OPC-UA browse path element.")]
    public enum UABrowsePathElementType
    {
        /// <summary>
        /// Indicates that any hierarchical reference should be followed (<c>'/'</c>).
        /// </summary>
        [Description("Any hierarchical reference should be followed ('/'). This is the default element type.")]
        AnyHierarchical = 0,

        /// <summary>
        /// Indicates that any subtype of Aggregates reference type should be followed (<c>'.'</c>).
        /// Beware of the misleading name!
        /// </summary>
        [Description("Any subtype of Aggregates reference type should be followed ('.'). Beware of the misleading name!")]
        AnyComponent,

        /// <summary>
        /// Indicates that the forward reference identified by the browse name should be followed.
        /// </summary>
        [Description("The forward reference identified by the browse name should be followed.")]
        ForwardReference,

        /// <summary>
        /// Indicates that the inverse reference identified by the browse name should be followed.
        /// </summary>
        [Description("The inverse reference identified by the browse name should be followed.")]
        InverseReference,
    }

    /// <summary>
    /// Interface of <see cref="UABrowsePathElement"/>.
    /// </summary>
    [ComVisible(false)]
    public interface IUABrowsePathElement
    {
        /// <summary>
        /// Gets the type of this OPC-UA browse path element.
        /// </summary>
        /// <value>The type of this OPC-UA browse path element.</value>
        [Category("General"), Description("The type of this OPC-UA browse path element.")]
        UABrowsePathElementType ElementType { [ThrowsNothing] get; }

        /// <summary>
        /// Determines whether this browse path element object is configured.
        /// </summary>
        /// <value>
        /// A <see cref="bool">Boolean</see> value specifying whether this browse path element object is configured.
        /// </value>
        [Category("Classification"), Description("Determines whether this browse path element object is configured.")]
        bool IsConfigured { [ThrowsNothing] get; }

        /// <summary>
        /// Gets the name of the target node.
        /// </summary>
        /// <value>The target name.</value>
        /// <remarks>
        /// The same browse name can occur more then one time in the scope of a given <c>IUABrowsePath</c>.
        /// If the browse name occurs more then one time at a given level, the target
        /// node of theQName with the lowest numeric value of its Name
        /// part should be followed first. The order of equal Name parts is
        /// implementation-defined.
        /// </remarks>
        [Category("General"), Description("The browse name of the target node."),
        NotNull]
        UAQualifiedName TargetName { [ThrowsNothing] get; }

        /// <summary>
        /// Determines whether this browse path element object is null.
        /// </summary>
        /// <value>A <see cref="bool">Boolean</see> value specifying whether
        /// this browse path element object is null.
        /// </value>
        [Browsable(false), Category("Classification"),
        Description("Determines whether this browse path element object is null.")]
        bool IsNull { [ThrowsNothing] get; }

        /// <summary>
        /// Determines whether this browse path element object is simple,
        /// i.e. specifies a forward, any hierarchical reference.
        /// </summary>
        /// <value>
        /// A <see cref="bool">Boolean</see> value specifying whether this browse path element
        /// object is simple.
        /// </value>
        [Category("Classification"),
        Description(
            "Determines whether this browse path element object is simple, i.e. specifies a forward, any hierarchical reference."
            )]
        bool IsSimple { [ThrowsNothing] get; }

        /// <summary>
        /// Determines whether this browse path element should follow an inverse reference.
        /// </summary>
        /// <value>
        /// A <see cref="bool">Boolean</see> value specifying whether this
        /// browse path element should follow an inverse reference.
        /// </value>
        [Description("Determines whether this browse path element should follow an inverse reference.")
        ]
        bool ReferenceIsInverse { [ThrowsNothing] get; }

        /// <summary>
        /// Determines whether subtypes of the specified reference type should be followed.
        /// </summary>
        /// <value>
        /// A <see cref="bool">Boolean</see> value specifying whether subtypes of the
        /// specified reference type should be followed.
        /// </value>
        /// <remarks>
        /// <para>
        /// For the <see cref="UABrowsePathElementType.ForwardReference"/> and
        /// <see cref="UABrowsePathElementType.InverseReference"/> element types,
        /// specifying true causes the subtypes of the reference type given by the
        /// <see cref="ReferenceTypeId"/> to be seleceted.
        /// </para>
        /// <para>
        /// For the <see cref="UABrowsePathElementType.AnyComponent"/> element type,
        /// specifying true causes any reference subtype to be followed (e.g.
        /// HasProperty), whereas specifying false causes only references of the
        /// exact Aggregates type to be followed.
        /// </para>
        /// </remarks>
        [Category("General"),
        Description("Determines whether subtypes of the specified reference type should be followed.")]
        bool IncludeSubtypes { [ThrowsNothing] get; }

        /// <summary>
        /// Gets the type of reference to follow.
        /// </summary>
        /// <value>The type of reference to follow.</value>
        /// <remarks>
        /// This property is not relevant when <see cref="ReferenceTypeImplied"/> is true.
        /// </remarks>
        [Category("General"), Description("The type of reference to follow."),
        NotNull]
        UANodeId ReferenceTypeId { [ThrowsNothing] get; }

        /// <summary>
        /// Determines whether the reference type is implied in this browse path element.
        /// </summary>
        /// <value>A <see cref="bool">Boolean</see> value specifying whether
        /// the reference type is implied in this browse path element. If the reference type is
        /// implied, <see cref="ReferenceTypeId"/> is not relevant.</value>
        [Description("Determines whether the reference type is implied in this browse path element.")]
        bool ReferenceTypeImplied { [ThrowsNothing] get; }
    }
}
