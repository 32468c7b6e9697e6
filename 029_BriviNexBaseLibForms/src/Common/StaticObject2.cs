using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// Special object to be displayed in <see cref="System.Windows.Forms.PropertyGrid"/> control, which when expanded can display
    /// all static members of the specified class.
    /// </summary>
    /// <remarks>
    /// This class is internal by intent. These are public types merely to make the type converter attached
    /// to only these public types, in order not to make its public nature "infectious".
    /// </remarks>
    [TypeConverter(typeof(ExpandableStaticObjectConverter))]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    internal class StaticObject2
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StaticObject2"/> class.
        /// </summary>
        /// <param name="type">Type to be described by this static object.</param>
        public StaticObject2([NotNull] Type type)
        {
            // A null type is rejected here, so ObjectType is set exactly once and never null.
            if (type == null) throw new ArgumentNullException("type");
            Contract.EndContractBlock();

            // The private setter means the type cannot change after construction, which keeps the
            // invariant below true.
            ObjectType = type;
        }

        /// <summary>
        /// Gets the type that is the subject of this static object.
        /// </summary>
        [NotNull]
        public Type ObjectType { get; private set; }

        /// <summary>
        /// Object invariant is in a separate method due to a CC 1.2 bug.
        /// </summary>     
        [ContractInvariantMethod]
        [UsedImplicitly]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        private void ObjectInvariant()
        {
            // The converter relies on ObjectType being non-null whenever it receives a
            // StaticObject2 instance.
            Contract.Invariant(ObjectType != null);
        }
    }
}
