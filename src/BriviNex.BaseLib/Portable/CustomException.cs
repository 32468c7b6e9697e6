using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Portable
{
    /// <summary>
    /// A custom exception.
    /// </summary>
    /// <remarks>
    /// Developers should transition into using <see cref="Exception"/>, or possibly create
    /// own custom exception.
    /// </remarks>
    [Serializable]
    [ComVisible(false)]
    [CLSCompliant(true)]
    [Tester(@"BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class CustomException : ApplicationException
    {
        /// <summary>
        /// Creates a new instance of this class.
        /// </summary>
        public CustomException()
        {
            // Nothing more to do
        }

        /// <summary>
        /// Creates a new instance of this class with the specified message.
        /// </summary>
        /// <param name="message">The message.</param>
        public CustomException([NotNull] [LocalizationRequired(true)] string message)
            : base(message.PassThroughNonNull(nameof(message)))
        {
            // Nothing more to do
        }

        /// <summary>
        /// Creates a new instance of this class with the specified message and inner exception.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="innerException">The inner exception.</param>
        public CustomException([NotNull] [LocalizationRequired(true)] string message, [CanBeNull] Exception innerException)
            : base(message.PassThroughNonNull(nameof(message)), innerException)
        {
            // Repeats the null check already made by PassThroughNonNull in the base call.
            Always.RequiresNotNull(message, nameof(message));
        }

        /// <summary>
        /// Creates a new instance of this class with the specified serialization information and streaming context.
        /// </summary>
        /// <param name="info">The serialization information.</param>
        /// <param name="context">The streaming context.</param>
        protected CustomException([NotNull] SerializationInfo info, StreamingContext context)
            : base(info.PassThroughNonNull(nameof(info)), context)
        {
            // Nothing more to do
        }
    }
}
