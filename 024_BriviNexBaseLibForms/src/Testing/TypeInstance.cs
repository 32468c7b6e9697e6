using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Xml.Schema;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Testing
{
    #region Class TypeInstance

    /// <summary>
    /// Encapsulates instance of a type.
    /// </summary>
    [ComVisible(false)]
    public class TypeInstance
    {
        /// <summary>
        /// Asserts the object invariant.
        /// </summary>
        [ContractInvariantMethod]
        protected virtual void ObjectInvariant()
        {
            // Both invariants hold after construction, so callers may read BaseInstanceType and
            // CurrentInstanceType without null checks.
            Contract.Invariant(_baseInstanceType != null);
            Contract.Invariant(CurrentInstanceType != null);
        }

        [NotNull]
        private Type _baseInstanceType;
        /// <summary>
        /// Determines the base (non-derived) instance type. Required.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public Type BaseInstanceType
        {
            get
            {
                Contract.Ensures(_baseInstanceType != null);
                return _baseInstanceType;
            }
            set
            {
                // Null is rejected by contract, which keeps CurrentInstanceType non-null when
                // Instance is null.
                Contract.Requires(value != null);
                _baseInstanceType = value;
            }
        }


        [CanBeNull]
        private object _instance;
        /// <summary>
        /// Determines actual instance; has to be null or an instance of BaseType or a derived type.
        /// </summary>
        [CanBeNull]
        public object Instance
        {
            get
            {
                return _instance;
            }
            // No type check is made here. Keeping Instance of BaseInstanceType or a derived type
            // is the caller's job.
            set
            {
                _instance = value;
            }
        }

        /// <summary>
        /// Derived instance type; first choice is type of the Instance property; second choice is BaseInstanceType.
        /// </summary>
        [NotNull]
        public Type CurrentInstanceType
        {
            get
            {
                Contract.Ensures(Contract.Result<Type>() != null);

                Type returnValue;
                // A set Instance wins, so a derived object reports its runtime type rather than
                // the base type. With no instance it falls back to BaseInstanceType, so the result
                // is never null.
                if (Instance != null)
                    returnValue = Instance.GetType();
                else
                    returnValue = BaseInstanceType;
                return returnValue;
            }
        }
    }

    #endregion
}
