using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.LiveMapping;


// ReSharper disable CheckNamespace
namespace BriviNex.EasyOpc.UA.LiveMapping
// ReSharper restore CheckNamespace
{
    /// <summary>
    /// An abstract mapping class that adds OPC-UA-specific issues.
    /// </summary>
    [ComVisible(false)]
    public abstract class UAMapping: AbstractMapping
    {
        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        /// <param name="parent">
        /// Parent mapping object, if any, or <c>null</c>.
        /// </param>
        protected UAMapping([CanBeNull] AbstractMapping parent)
            : base(parent)
        {
        }

        /// <summary>
        /// Defines the ID of the owner "transaction" if any owner is present. From this member, properties of the owning subscription /
        /// read transaction can be deduced.
        /// </summary>
        [CanBeNull]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public UAMappingSource MappingSource
        {
            // The cast assumes any source attached to a UA mapping is a UAMappingSource. The value
            // can be null before the mapping is defined.
            get { return (UAMappingSource) base.MappingSource; }
            internal set { base.MappingSource = value; }
        }

        /// <summary>
        /// These do nothing by default. Subclasses override the operations they support, so
        /// unsupported operations are silently ignored.
        /// </summary>
        internal virtual void Read([NotNull] UAClientOperationContext operationContext)
        {
        }

        internal virtual void Subscribe([NotNull] UAClientOperationContext operationContext, bool active)
        {
        }

        internal virtual void Write([NotNull] UAClientOperationContext operationContext)
        {
        }
    }
}
