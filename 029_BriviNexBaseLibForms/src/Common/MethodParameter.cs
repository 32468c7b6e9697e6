using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// Method parameter.
    /// </summary>
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    internal class MethodParameter
    {
        /// <summary>
        /// One parameter of a wrapped method, shown in the grid through AsPropertyDescriptor;
        /// ParameterInfo and the descriptor must never be null.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        internal MethodParameter([NotNull] ParameterInfo parameterInfo, bool setToDefaultValue,
            int order, [CanBeNull] TypeNameFormatInfo typeNameFormatInfo)
        {
            // A null parameter description is rejected before anything is read from it.
            ContractUtils.RequiresNotNull(parameterInfo, nameof(parameterInfo));

            this.ParameterInfo = parameterInfo;
            // The returned string is discarded; the call only fills the in and out flags, which the
            // attributes and the descriptor below read.
            parameterInfo.GetParameterString(true, Resource1.MethodParameter_MethodParameterDisplayName_TextFormat,
                out this._isIn, out this._isOut, typeNameFormatInfo);

            Attribute[] attributes = { new PropertyKindAttribute(GridItemKind.MethodParameter) };
            if (this._isIn && this.ParameterInfo.IsOptional)
            {
                attributes = new Attribute[] { new PropertyKindAttribute(GridItemKind.MethodParameter), new DefaultValueAttribute(this.ParameterInfo.DefaultValue) };
            }

            // A parameter that is not an input is read-only; ref and out parameters are edited as
            // their element type.
            this.AsPropertyDescriptor = new DynamicPropertyDescriptor(new MethodParameterDisplayName(parameterInfo, typeNameFormatInfo),
                parameterInfo.ParameterType.WithoutRef(), !this._isIn, attributes, order)
            {
                Value = null,
                DefaultValue = this.DefaultValue,
                RestrictiveType = true,
                TypeNameFormatInfo = typeNameFormatInfo,
            };

            if (setToDefaultValue)
            {
                this.SetDefault();
            }
        }

        #region Properties

        /// <summary>
        /// Describes the parameter.
        /// </summary>
        [NotNull]
        public ParameterInfo ParameterInfo { get; private set; }

        /// <summary>
        /// Used for displaying the parameter in a grid.
        /// </summary>
        [NotNull]
        public DynamicPropertyDescriptor AsPropertyDescriptor { get; private set; }

        /// <summary>
        /// Determines whether the parameter represents method's argument (i.e. input to the method).
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public bool IsIn => this._isIn;

        /// <summary>
        /// Determines whether the parameter represents method's argument (i.e. output from the method).
        /// </summary>
        public bool IsOut => this._isOut;

        /// <summary>
        /// Default value.
        /// </summary>
        [CanBeNull]
        public object? DefaultValue
        {
            // Only an optional input parameter uses its declared default; all other parameters
            // fall back to the default of their type.
            get
            {
                if (this._isIn && this.ParameterInfo.IsOptional)
                {
                    return this.ParameterInfo.DefaultValue;
                }

                var parameterType = this.ParameterInfo.ParameterType;
                // The flag tells GetDefault whether the parameter is an input, which may change
                // the value produced.
                return parameterType.GetDefault(this._isIn);
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Sets the parameter to its default value.
        /// </summary>
        public void SetDefault()
        {
            // Only input parameters are reset; pure output parameters keep whatever value they
            // hold.
            if (!this._isIn)
                return;

            AsPropertyDescriptor.Value = DefaultValue;
        }

        #endregion

        #region Private instance members

        #region Instance variables

        /// <summary>
        /// Kept hidden from the debugger view; the public properties expose the same flag.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly bool _isIn;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly bool _isOut;

        #endregion

        #endregion

        #region ObjectInvariant

        [global::System.Diagnostics.Contracts.ContractInvariantMethod, UsedImplicitlyAttribute]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        private void ObjectInvariant()
        {
            global::System.Diagnostics.Contracts.Contract.Invariant(ParameterInfo != null);
            global::System.Diagnostics.Contracts.Contract.Invariant(AsPropertyDescriptor != null);
        }

        #endregion
    }
}
