/*
 * Holds one method-call request: the object node, the method node to invoke on it, and the input
 * arguments. All three are fixed at construction and read back through get-only properties.
 */
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Toolkit.Client
{
    internal class UACallEntry
    {
        #region Construction

        public UACallEntry([NotNull] UANodeDescriptor objectNodeDescriptor,
            [NotNull] UANodeDescriptor methodNodeDescriptor, [ItemCanBeNull] [NotNull] object[] inputArguments)
        {
            ObjectNodeDescriptor = objectNodeDescriptor;
            MethodNodeDescriptor = methodNodeDescriptor;
            // The array reference is stored without copying, so later changes to the caller's
            // array show through InputArguments. Individual elements may be null.
            InputArguments = inputArguments;
        }

        #endregion

        #region Public Properties

        [ItemCanBeNull]
        [NotNull]
        public object[] InputArguments { get; }
        [NotNull]
        public UANodeDescriptor MethodNodeDescriptor { get; }
        [NotNull]
        public UANodeDescriptor ObjectNodeDescriptor { get; }

        #endregion

        #region Closing

        [UsedImplicitlyAttribute]
        private void ObjectInvariant()
        {
        }

        #endregion
    }
}
