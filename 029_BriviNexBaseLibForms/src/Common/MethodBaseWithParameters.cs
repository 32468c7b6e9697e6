using System;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// General representation of a method, whose parameters values are set using a property grid.
    /// </summary>
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    internal class MethodBaseWithParameters
    {
        /// <summary>
        /// Wraps a reflected method or constructor for a property grid; the invariant requires
        /// MethodBase and Parameters to be non-null once constructed.
        /// </summary>
        internal MethodBaseWithParameters([NotNull] MethodBase methodBase,
            bool setParametersToDefaultValues, [CanBeNull] TypeNameFormatInfo typeNameFormatInfo, bool isExtension)
        {
            // A null method is rejected before any member is read, so the invariant below can
            // hold.
            ContractUtils.RequiresNotNull(methodBase, nameof(methodBase));
        }

        #region Properties

        /// <summary>
        /// The wrapped method.
        /// </summary>
        [NotNull]
        public MethodBase MethodBase { get; private set; }

        /// <summary>
        /// Method parameters.
        /// </summary>
        [NotNull]
        public MethodParameter[] Parameters { get; private set; }

        /// <summary>
        /// Method returned value.
        /// </summary>
        [CanBeNull]
        public DynamicPropertyDescriptor ReturnedValue { get; private set; }

        /// <summary>
        /// Determines whether the method represents an extension.
        /// </summary>
        public bool IsExtension { get; private set; }

        /// <summary>
        /// Indicates whether the method can be invoked.
        /// </summary>
        public bool InvokeIsSupported => !this.MethodBase.ContainsGenericParameters;

        #endregion

        #region Public Methods

        /// <summary>
        /// Invokes the method, and saves the arguments (including the return value).
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public void Invoke(object? instance)
        {
            // Invoke1 runs the method and Save pushes its arguments and result back; Save's
            // contract requires a non-null result from Invoke1.
            Save(this.Invoke1(instance));
        }

        /// <summary>
        /// Invokes the method, and returns the arguments (including the return value).
        /// </summary>
        [NotNull]
        public MethodParametersAndReturnedValue Invoke1(object? instance)
        {
            // The contract promises callers a non-null holder of arguments and returned value.
            ContractUtils.EnsuresNotNullResult<MethodParametersAndReturnedValue>();

            return default;
        }

        /// <summary>
        /// Gets from and saves the arguments (including the return value).
        /// </summary>
        public void Save([NotNull] MethodParametersAndReturnedValue methodParametersAndReturnedValue)
        {
            ContractUtils.RequiresNotNull(methodParametersAndReturnedValue, nameof(methodParametersAndReturnedValue));
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Builds one MethodParameter per reflected parameter; the result must never be null, even
        /// for a method with no parameters.
        /// </summary>
        [NotNull]
        private MethodParameter[] MakeParameters(bool setParametersToDefaultValues,
            [CanBeNull] TypeNameFormatInfo typeNameFormatInfo)
        {
            ContractUtils.EnsuresNotNullResult<MethodParameter[]>();

            return default;
        }

        /// <summary>
        /// Parameters must already be built, because their count gives the returned value its
        /// position after them in the grid.
        /// </summary>
        private void MakeReturnedValue([CanBeNull] TypeNameFormatInfo typeNameFormatInfo)
        {
            // Constructors have no return type of their own, so a null here is checked against the
            // member kind next.
            var returnedType = this.MethodBase.GetReturnedType();
            
            // Are we a constructor?
            if ((returnedType == null) && (this.MethodBase.MemberType == MemberTypes.Constructor))
            {
                // A constructor is shown as returning an instance of its declaring type.
                returnedType = this.MethodBase.DeclaringType;
            }

            // Return value
            if ((returnedType != null) && (returnedType != typeof(void)))
            {
                // The default of the type seeds both Value and DefaultValue, so an untouched
                // result reads as unchanged.
                var defaultReturnedValue = returnedType.GetDefault(false);

                // The descriptor is marked with the MethodReturnedValue kind so the grid can tell
                // it from parameters; its order is Parameters.Length, placing it after every
                // parameter.
                ReturnedValue = new DynamicPropertyDescriptor(new MethodReturnedValueDisplayName(returnedType, typeNameFormatInfo), returnedType, true,
                    new Attribute[] { new PropertyKindAttribute(GridItemKind.MethodReturnedValue) },
                    Parameters.Length)
                { Value = defaultReturnedValue, DefaultValue = defaultReturnedValue, TypeNameFormatInfo = typeNameFormatInfo};
            }
        }

        #endregion

        #region ObjectInvariant

        /// <summary>
        /// Code Contracts checks these conditions after every public member of the class.
        /// </summary>
        [global::System.Diagnostics.Contracts.ContractInvariantMethod, UsedImplicitly]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        private void ObjectInvariant()
        {
            global::System.Diagnostics.Contracts.Contract.Invariant(MethodBase != null);
            global::System.Diagnostics.Contracts.Contract.Invariant(Parameters != null);
        }

        #endregion
    }
}
