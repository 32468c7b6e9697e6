using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Reflection;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;

namespace BriviNex.BaseLib.Forms.Testing
{
    /// <summary>
    /// Provides a <see cref="PropertyDescriptor"/> for a method input parameter.
    /// </summary>
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    internal class MethodParameter
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly bool _isIn;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly bool _isOut;

        #region Private Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="MethodParameter" /> class.
        /// </summary>
        /// <param name="parameterInfo"><para>
        /// A <see cref="System.Reflection.ParameterInfo" /> from which the <see cref="ParameterInfo" /> property's value
        /// will be initialized.
        /// </para></param>
        /// <param name="setToDefaultValue"><para>
        /// A <see langword="Boolean" /> required for <see cref="MethodParameter" />.
        /// </para></param>
        /// <param name="order"><para>
        /// An <see langword="Integer" /> value returned by <see cref="ColumnOrderManager" />.
        /// </para></param>
        /// <param name="typeNameFormatInfo"><para>
        /// A <see cref="TypeNameFormatInfo"/> value, optionally containing additional formatting information
        /// for type names. Can be null.
        /// </para></param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        internal MethodParameter([NotNull] ParameterInfo parameterInfo, bool setToDefaultValue, int order,
            [CanBeNull] TypeNameFormatInfo typeNameFormatInfo)
        {
            ContractUtils.RequiresNotNull(parameterInfo, nameof(parameterInfo));

            ParameterInfo = parameterInfo;
            // The returned string is discarded; the call only fills the in and out flags, which the
            // attributes and the descriptor below read.
            parameterInfo.GetParameterString(true, TestingResource.ObjectTestbedForm_Method_ParameterDisplayName_TextFormat,
                out _isIn, out _isOut, typeNameFormatInfo);

            Attribute[] attributes = { new PropertyKindAttribute(GridItemKind.MethodParameter) };
            if (_isIn && ParameterInfo.IsOptional)
                attributes = new Attribute[] { new PropertyKindAttribute(GridItemKind.MethodParameter), new DefaultValueAttribute(ParameterInfo.DefaultValue) };

            // A parameter that is not an input is read-only; ref and out parameters are edited as
            // their element type.
            AsPropertyDescriptor = new DynamicPropertyDescriptor(new MethodParameterDisplayName(parameterInfo, typeNameFormatInfo),
                parameterInfo.ParameterType.WithoutRef(), !_isIn, attributes, order)
            {
                Value = null,
                DefaultValue = DefaultValue,
                RestrictiveType = true,
                TypeNameFormatInfo = typeNameFormatInfo,
            };

            if (setToDefaultValue)
                SetDefault();
        }

        #endregion

        #region Public and internal properties

        /// <summary>
        /// Gets the input parameter information.
        /// </summary>
        /// <value><para>
        /// A <see cref="System.Reflection.ParameterInfo" /> value; the input parameter information.
        /// </para></value>
        [NotNull]
        public ParameterInfo ParameterInfo { get; private set; }

        /// <summary>
        /// Gets a <see cref="DynamicPropertyDescriptor" /> whose property's value represents the parameter.
        /// </summary>
        /// <value><para>
        /// A <see cref="DynamicPropertyDescriptor" /> value; a <see cref="DynamicPropertyDescriptor" />
        /// whose property's value represents the parameter.
        /// </para></value>
        [NotNull]
        public DynamicPropertyDescriptor AsPropertyDescriptor { get; private set; }

        /// <summary>
        /// Whether the parameter carries a value into the call; only such parameters take a
        /// default.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public bool IsIn
        {
            get { return _isIn; }
        }

        public bool IsOut
        {
            get { return _isOut; }
        }

        [CanBeNull]
        public object DefaultValue
        {
            get
            {
                // An optional input parameter uses its declared default; otherwise the type's own
                // default is used.
                if (_isIn && ParameterInfo.IsOptional)
                    return ParameterInfo.DefaultValue;

                Type parameterType = ParameterInfo.ParameterType;
                // The input flag is passed through, so the default can differ for input and output
                // parameters of the same type.
                return parameterType.GetDefault(_isIn);
            }
        }

        #endregion

        #region Public instance methods

        public void SetDefault()
        {
            // Output-only parameters are left alone, since the call fills them in.
            if (!_isIn)
                return;
            // Assigning through Value runs the type check in SetValue and raises ValueChanged.
            AsPropertyDescriptor.Value = DefaultValue;
        }

        #endregion

        /// <summary>
        /// Checks the object invariant (as defined by the Code Contracts).
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        private void ObjectInvariant()
        {
            Contract.Invariant(ParameterInfo != null);
            // Both are set at construction and have private setters, so they stay non-null
            // afterwards.
            Contract.Invariant(AsPropertyDescriptor != null);
        }
    }
}
