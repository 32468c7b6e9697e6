using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Reflection;
using JetBrains.Annotations;
using BriviNex.BaseLib.Extensions;

namespace BriviNex.BaseLib.Forms.Testing
{
    #region Class MethodParameter

    /// <summary>
    /// Encapsulates a method parameter.
    /// </summary>
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    internal class MethodParameter
    {
        /// <summary>
        /// Gets a default value for the parameter.
        /// </summary>
        [CanBeNull]
        public object DefaultValue
        {
            get
            {
                // An optional input parameter starts at its declared default. Any other parameter
                // gets the default of its type, chosen according to _isIn.
                if (_isIn && ParameterInfo.IsOptional)
                    return ParameterInfo.DefaultValue;

                return ParameterInfo.ParameterType.GetDefault(_isIn);
            }
        }

        [NotNull]
        private ParameterInfo _parameterInfo;
        /// <summary>
        /// ParameterInfo object representing this parameter.
        /// </summary>
        [NotNull]
        public ParameterInfo ParameterInfo
        {
            get
            {
                Contract.Ensures(_parameterInfo != null);
                return _parameterInfo;
            }
            private set
            {
                Contract.Requires(value != null);
                _parameterInfo = value;
            }
        }


        [NotNull]
        private DynamicPropertyDescriptor _asPropertyDescriptor;
        /// <summary>
        /// PropertyDescriptor object for this parameter.
        /// </summary>
        [NotNull]
        public DynamicPropertyDescriptor AsPropertyDescriptor
        {
            get
            {
                Contract.Ensures(_asPropertyDescriptor != null);
                return _asPropertyDescriptor;
            }
            private set
            {
                Contract.Requires(value != null);
                _asPropertyDescriptor = value;
            }
        }


        /// <summary>
        /// Both direction flags are readonly, so they cannot change after construction.
        /// </summary>
        private readonly bool _isIn;
        /// <summary>Gets a value indicating whether this is an 'In' parameter.</summary>
        /// <value><c>true</c> if this parameter is an 'In' parameter; otherwise, <c>false</c>.</value>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public bool IsIn
        {
            get { return _isIn; }
        }

        private readonly bool _isOut;
        /// <summary>Gets a value indicating whether this is an 'Out' parameter.</summary>
        /// <value><c>true</c> if this parameter is an 'Out' parameter; otherwise, <c>false</c>.</value>
        public bool IsOut
        {
            get { return _isOut; }
        }

        /// <summary>
        /// Sets the parameter to its default value.
        /// </summary>
        public void SetDefault()
        {
            // Out-only parameters are left alone, so they keep the value last written back by an
            // invocation.
            if (!_isIn)
                return;
            AsPropertyDescriptor.Value = DefaultValue;
        }

        [ContractInvariantMethod]
        protected virtual void ObjectInvariant()
        {
            Contract.Invariant(_parameterInfo != null);
            Contract.Invariant(_asPropertyDescriptor != null);
        }
    }

    #endregion
}
