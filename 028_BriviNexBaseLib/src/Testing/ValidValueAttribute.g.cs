using System;

namespace BriviNex.BaseLib.Testing
{
    /// <summary>
    /// An attribute targeted at using a tester with a valid value, which does not throw any exception upon use.
    /// </summary>
    /// <remarks>
    /// A target can hold multiple instances of this attribute.
    /// </remarks>
    [global::System.AttributeUsage(global::System.AttributeTargets.Property | global::System.AttributeTargets.Field | global::System.AttributeTargets.Parameter, AllowMultiple = true)]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1019:DefineAccessorsForAttributeArguments")]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public sealed class ValidValueAttribute : BriviNex.BaseLib.Annotations.ValueBaseAttribute
    {

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ValidValueAttribute" /> class.
        /// </summary>
        /// <param name="type">Type of the value.</param>
        /// <param name="value">Value as string.</param>
        public ValidValueAttribute([global::JetBrains.Annotations.NotNull] global::System.Type type,
            [global::JetBrains.Annotations.NotNull] string value)
            : base(type, value)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(type, "type");
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(value, "value");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ValidValueAttribute" /> class.
        /// </summary>
        /// <param name="value">The value.</param>
        public ValidValueAttribute(char value)
            : base(value)
        {
            // Nothing more here
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ValidValueAttribute" /> class.
        /// </summary>
        /// <param name="value">The value.</param>
        public ValidValueAttribute(byte value)
            : base(value)
        {
            // Nothing more here
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ValidValueAttribute" /> class.
        /// </summary>
        /// <param name="value">The value.</param>
        public ValidValueAttribute(short value)
            : base(value)
        {
            // Nothing more here
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ValidValueAttribute" /> class.
        /// </summary>
        /// <param name="value">The value.</param>
        public ValidValueAttribute(int value)
            : base(value)
        {
            // Nothing more here
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ValidValueAttribute" /> class.
        /// </summary>
        /// <param name="value">The value.</param>
        public ValidValueAttribute(long value)
            : base(value)
        {
            // Nothing more here
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ValidValueAttribute" /> class.
        /// </summary>
        /// <param name="value">The value.</param>
        public ValidValueAttribute(float value)
            : base(value)
        {
            // Nothing more here
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ValidValueAttribute" /> class.
        /// </summary>
        /// <param name="value">The value.</param>
        public ValidValueAttribute(double value)
            : base(value)
        {
            // Nothing more here
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ValidValueAttribute" /> class.
        /// </summary>
        /// <param name="value">The value.</param>
        public ValidValueAttribute(bool value)
            : base(value)
        {
            // Nothing more here
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ValidValueAttribute" /> class.
        /// </summary>
        /// <param name="value">The value.</param>
        public ValidValueAttribute([global::JetBrains.Annotations.CanBeNull] string value)
            : base(value)
        {
            // Nothing more here
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ValidValueAttribute" /> class.
        /// </summary>
        /// <param name="value">The value.</param>
        public ValidValueAttribute([global::JetBrains.Annotations.CanBeNull] object value)
            : base(value)
        {
            // Nothing more here
        }

        #endregion

    }
}
