using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Testing
{
    #region Class MethodParametersAndReturnedValue

    /// <summary>
    /// Saves values of method's parameters and possibly the returned value for the
    /// <see cref="MethodBaseWithParameters.Invoke1"/> method.
    /// </summary>
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    internal class MethodParametersAndReturnedValue
    {
        /// <summary>
        /// Asserts the object invariant.
        /// </summary>
        [ContractInvariantMethod]
        protected virtual void ObjectInvariant()
        {
            // The argument array is never null. Its length equals the number of declared
            // parameters, including the extended object of an extension method.
            Contract.Invariant(_parameters != null);
        }

        [NotNull]
        private object[] _parameters;
        /// <summary>
        /// An array of objects, corresponding to the method's parameters' actual values.
        /// </summary>
        [NotNull]
        public object[] Parameters
        {
            get
            {
                Contract.Ensures(_parameters != null);
                return _parameters;
            }
            private set
            {
                Contract.Requires(value != null);
                _parameters = value;
            }
        }

        [CanBeNull]
        private object _returnedValue;
        /// <summary>
        /// Returned value of the method.
        /// </summary>
        [CanBeNull]
        public object ReturnedValue
        {
            get { return _returnedValue; }
            // The setter is public so that Invoke1 can store the result after construction.
            set { _returnedValue = value; }
        }
    }

    #endregion
}
