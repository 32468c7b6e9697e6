using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Testing
{
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    internal class MethodParametersAndReturnedValue
    {
        // Parameters.
        // This class is intended to be used from IronPy-based environment.
        // So don't attempt to create a strongly typed constructor; It needs to remain an "object" because of the support
        // of programming environments without static typing.;
        [NotNull]
        public object[] Parameters { get; private set; }


        // Returned value.
        [CanBeNull]
        public object ReturnedValue { get; set; }


        /// <summary>
        /// Each slot stays null until it is filled, so a count of zero gives an empty array, never
        /// a null one.
        /// </summary>
        public MethodParametersAndReturnedValue(int parametersCount)
        {
            Parameters = new object[parametersCount];
        }


        [ContractInvariantMethod]
        [UsedImplicitly]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        private void ObjectInvariant()
        {
            Contract.Invariant(Parameters != null);
        }
    }
}
