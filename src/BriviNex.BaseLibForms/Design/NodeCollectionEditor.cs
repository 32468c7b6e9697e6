#region Using directives

using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.NodeSpace;
using BriviNex.BaseLib.Testing;

#endregion

namespace BriviNex.BaseLib.Forms.Design
{
    /// <summary>
    /// A <strong>CollectionEditor</strong> class that supports node collections (<see cref="NodeCollection"/>).
    /// </summary>
    /// <remarks>
    /// Some node collection component will cause this editor to be invoked
    /// when the developer wants to edit the value of the membership property.
    /// </remarks>
#if !BASELIB
    [ComVisible(false)]
#endif
    [ExcludeFromCodeCoverage]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib")]
    public class NodeCollectionEditor : CollectionEditor2
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public NodeCollectionEditor()
            : this(typeof(NodeCollection))
        {
            Parameters.ShowEventsTab = true;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="type">The type of the collection items.</param>
        public NodeCollectionEditor([NotNull] Type type)
            : base(Always.PassThroughNonNull(type, nameof(type)))
        {
            Parameters.BatchInitialize = true;
            Parameters.SizeFactorName = "Large";
            Parameters.SupportOrdering = false;
        }

        /// <summary>
        /// Creates a new instance of specified data type.
        /// </summary>
        /// <param name="itemType"></param>
        protected override object CreateInstance(Type itemType)
        {
            Always.RequiresNotNull(itemType, nameof(itemType));

            var result = base.CreateInstance(itemType);
            if (!ReferenceEquals(result, null))
                ModifyNewInstance(result);
            return result;
        } // CreateInstance

        /// <summary>
        /// Enables querying types based on what the node collection
        /// member will accept.
        /// </summary>
        /// <returns>An array of types that the collection editor
        /// will display when a user wants to add a type to a node collection.
        /// </returns>
        [ItemNotNull]
        protected override Type[] CreateNewItemTypes()
        {
            var collection = (NodeCollection)ValueBeingEdited;
            if (ReferenceEquals(collection, null))
            {
                return Array.Empty<Type>();
            }

            return collection.ValidBranchTypeList.Concat(collection.ValidLeafTypeList).ToArray();
        } // CreateNewItemTypes

        /// <summary>
        /// Returns a string that is used to display the given element in the node collection.
        /// </summary>
        /// <param name="value"></param>
        [NotNull]
        protected override string GetDisplayText([CanBeNull] object value)
        {
            if (ReferenceEquals(value, null))
            {
                return string.Empty;
            }

            if (value is Node node && !string.IsNullOrEmpty(node.Name))
            {
                return node.DeclarationString;
            }

            var properties = TypeDescriptor.GetProperties(value,
                new Attribute[] { new ParenthesizePropertyNameAttribute(true) });
            var descriptor = properties["Name"];
            if (descriptor != null && descriptor.PropertyType == typeof(string))
            {
                var name = (string)descriptor.GetValue(value);
                if (!string.IsNullOrEmpty(name))
                {
                    return name.Parenthesize();
                }
            }
            return base.GetDisplayText(value).Parenthesize();
        } // GetDisplayText

        /// <summary>
        /// Returns a new name to use when a new instance of a branch is created.
        /// This is only used when we add a new instance of a node using the membership property.
        /// The default is to use the namebase defined by the component owner and then adding a number
        /// that increases for every new branch added.
        /// </summary>
        /// <param name="nodeFrontEnd">Node front-end instance that is about to be created.</param>
        /// <returns></returns>
        /// <remarks>
        /// Derived classes may override this.
        /// </remarks>
        [NotNull]
#if !BASELIB
        [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly")]
#endif
        protected virtual string MakeNewBranchName([NotNull] NodeFrontEnd nodeFrontEnd)
        {
            Always.RequiresNotNull(nodeFrontEnd, nameof(nodeFrontEnd));
            Always.Requires(nodeFrontEnd.IsBranch, nameof(nodeFrontEnd));

            var collection = (NodeCollection)ValueBeingEdited;
            var nameBase = collection?.Owner.GetNewNodeNameBase(nodeFrontEnd.GetType()) ?? "Branch";

            string name;
            do
            {
                _lastBranchNumber++;
                name = string.Format(CultureInfo.InvariantCulture, "{0}{1}", nameBase, _lastBranchNumber);
            }
            while (!(collection is null) && collection.Any(
                node => node.IsBranch && node.Name.ToUpperInvariant() == name.ToUpperInvariant()));

            return name;
        } // MakeNewBranchName

        /// <summary>
        /// Returns a new name to use when a new instance of a leaf is created.
        /// This is only used when we add a new instance of a node using the membership property.
        /// The default is to use the namebase defined by the component owner and then adding a number
        /// that increases for every new leaf added.
        /// </summary>
        /// <param name="nodeFrontEnd">Node front-end instance that is about to be created.</param>
        /// <remarks>
        /// Derived classes may override this.
        /// </remarks>
        [NotNull]
        protected virtual string MakeNewLeafName([NotNull] NodeFrontEnd nodeFrontEnd)
        {
            Always.RequiresNotNull(nodeFrontEnd, nameof(nodeFrontEnd));
            Always.Requires(nodeFrontEnd.IsLeaf, nameof(nodeFrontEnd));

            var collection = (NodeCollection)ValueBeingEdited;
            var nameBase = collection?.Owner.GetNewNodeNameBase(nodeFrontEnd.GetType()) ?? "Leaf";

            string name;
            do
            {
                _lastLeafNumber++;
                name = string.Format(CultureInfo.InvariantCulture, "{0}{1}", nameBase, _lastLeafNumber);
            }
            while (!(collection is null) &&
                   collection.Any(node => node.IsLeaf && node.Name.ToUpperInvariant() == name.ToUpperInvariant()));

            return name;
        } // MakeNewLeafName

        /// <summary>
        /// Modifies a new instance.
        /// </summary>
        /// <param name="instance">The instane that was just created.</param>
        /// <remarks>
        /// This method is only called when an item is added to the collection through the
        /// "Members" property.
        /// </remarks>
        protected virtual void ModifyNewInstance([NotNull] object instance)
        {
            Always.RequiresNotNull(instance, nameof(instance));

            var nodeFrontEnd = instance as NodeFrontEnd;
            if (!(nodeFrontEnd is null))
            {
                if (nodeFrontEnd.IsLeaf)
                {
                    nodeFrontEnd.Name = MakeNewLeafName(nodeFrontEnd);
                    return;
                }

                if (nodeFrontEnd.IsBranch)
                {
                    nodeFrontEnd.Name = MakeNewBranchName(nodeFrontEnd);
                    return;
                }
            }
        } // ModifyNewInstance

        /// <summary>
        /// The number part of subsequent branch names.
        /// </summary>
        private int _lastBranchNumber;

        /// <summary>
        /// The number part of subsequent leaf names.
        /// </summary>
        private int _lastLeafNumber;
    }
}
