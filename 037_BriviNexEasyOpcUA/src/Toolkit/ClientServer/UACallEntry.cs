/*
 * Holds, as read-only properties, the object node, the method node and the argument array for one
 * method call; the constructor stores each reference exactly as passed.
 */
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.Toolkit.ClientServer
{
    internal class UACallEntry
    {
        public UACallEntry([NotNull] UANodeDescriptor objectNodeDescriptor, [NotNull] UANodeDescriptor methodNodeDescriptor,
            [NotNull][ElementsCanBeNull] object[] inputArguments)
        {
            ObjectNodeDescriptor = objectNodeDescriptor;
            MethodNodeDescriptor = methodNodeDescriptor;
            // The array itself is not copied, so later changes the caller makes to its elements
            // show through InputArguments.
            InputArguments = inputArguments;
        }

        [NotNull]
        [ElementsCanBeNull]
        public object[] InputArguments { get; }

        [NotNull]
        public UANodeDescriptor MethodNodeDescriptor { get; }

        [NotNull]
        public UANodeDescriptor ObjectNodeDescriptor { get; }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
