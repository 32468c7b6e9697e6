using System;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.ComInterop;
using BriviNex.EasyOpc.UA.AddressSpace;

// ReSharper disable once CheckNamespace
namespace BriviNex.EasyOpc.UA.Filtering.ComTypes
{
    /// <summary>
    /// The interface for the UASimpleAttributeOperand class, as seen by COM clients.
    /// </summary>
    [ComVisible(true)]
    [ComCreatableFeature]
    public interface _UASimpleAttributeOperand : _UAFilterOperand
    {
        #region Public and Internal (i.e. accessible in C++/CLI as "public") Protocol

        /// <summary>
        /// The numeric identifier of the attribute of a node.
        /// </summary>
        UAAttributeId AttributeId
        {
            // The DispIds are part of the COM contract, and changing them breaks existing
            // late-bound clients.
            [DispId(1)]
            get;
            [DispId(2)]
            set;
        }

        /// <summary>
        /// The list of indexes of each array dimension.
        /// </summary>
        UAIndexRangeList IndexRangeList
        {
            [DispId(3)]
            get;
            [DispId(4)]
            set;
        }

        /// <summary>
        /// Determines whether the simple attribute operand is null, i.e. specifies no type ID.
        /// </summary>
        /// <value>
        /// If <c>true</c>, the simple attribute operand is null.
        /// </value>
        bool IsNull
        {
            [DispId(5)]
            get;
        }

        /// <summary>
        /// A string describing the simple attribute operand, normally consisting of
        /// canonicalized syntax element values in human readable form.
        /// </summary>
        string DisplayString
        {
            [DispId(6)]
            get;
        }

        /// <summary>
        /// The collection of qualified names of a chain of type definitions.
        /// </summary>
        /// <remarks>
        /// Used to specify a simple relative path to the node containing the attribute.
        /// The path is normally specified in case the node is not of the type specified in TypeId,
        /// however, with an abstract type, a hierarchical referencetype can be used to implicitly "derive"
        /// new types by referring to them, and the subject node of the relation does not need to be
        /// of the type specified in the TypeId. If there are no qualified names in the collection,
        /// TypeId specifies the node directly.
        /// </remarks>
        UAQualifiedNameCollection QualifiedNames
        {
            [DispId(7)]
            get;
            [DispId(8)]
            set;
        }

        /// <summary>
        /// The type ID, that is, the expanded node ID of a node containing the attribute.
        /// The type ID is required.
        /// </summary>
        /// <remarks>
        /// The attribute can be directly contained in the node specified by the TypeId, but if QualifiedNames
        /// is set, it can also be contained in a node in a subtype of this type.
        /// </remarks>
        UANodeDescriptor TypeId
        {
            [DispId(9)]
            get;
            [DispId(10)]
            set;
        }

        #endregion

        #region Discard Convert and Cast

        /// <summary>
        /// Gets the <see cref="System.Type"/> of this object.
        /// </summary>
        /// <returns>The <see cref="System.Type"/> of this object.</returns>
        Type GetType();

        #endregion
    }
}
