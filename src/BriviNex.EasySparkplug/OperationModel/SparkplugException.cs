using System;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.EasySparkplug.OperationModel
{
    /// <summary>
    /// Represents an exception occured as a result of Sparkplug operation.
    /// </summary>
    /// <footnoteGroup ref="exceptionNote" />
    [ExceptionContractAnnotation(true)]
    [Serializable]
    [global::System.ComponentModel.DisplayName("Sparkplug Exception")]
    public class SparkplugException : BriviNex.BaseLib.OperationModel.OperationException
    {
        /// <summary>
        /// Creates new object of type <see cref="SparkplugException" />.
        /// </summary>
        /// <param name="message">The <see cref="P:System.Exception.Message" /> property of the exception returned by <see cref="M:System.Exception.GetBaseException" />.</param>
        /// <param name="innerException">The <see cref="P:System.Exception.InnerException" /> property of the exception. It is also returned by <see cref="M:System.Exception.GetBaseException" />.</param>
        /// <remarks>
        /// <para>
        /// You would normally not need to call this method.
        /// </para>
        /// </remarks>
        [Throws(typeof(ArgumentNullException))]
        public SparkplugException([NotNull] [LocalizationRequired] string message, [NotNull] Exception innerException)
            : base(Always.PassThroughNonNull(message, "message"), Always.PassThroughNonNull(innerException, "innerException"))
        {
            // An inner SparkplugException is rejected, so an instance never wraps another of its
            // own type directly.
            Always.Requires((!(innerException is SparkplugException)), "innerException");
        }

        /// <summary>
        /// <strong>Infrastructure.</strong> Creates new object of type <see cref="SparkplugException" />
        /// used for .NET remoting or serialization.
        /// </summary>
        /// <param name="info">The data needed to serialize or deserialize the object.</param>
        /// <param name="context">The source and destination for the object.</param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        protected SparkplugException([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, "info"), context)
        {
        }

        /// <summary>
        /// <strong>Infrastructure.</strong> Creates new exception object.
        /// </summary>
        /// <returns>Created exception object.</returns>
        /// <remarks>
        /// <para>
        /// This method is a component of the Sparkplug infrastructure. You would normally not need to call this method
        /// yourself since this is already done by the Sparkplug engine components.
        /// </para>
        /// </remarks>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        public static SparkplugException Create([NotNull] Exception innerException)
        {
            // The null check runs before MakeMessage, which dereferences innerException without
            // checking it.
            Always.RequiresNotNull(innerException, "innerException");
            // The same rule as the constructor, checked before the message is built.
            Always.Requires((!(innerException is SparkplugException)), "innerException");
            // The format takes three slots in order: error ID, source of the base exception, and
            // depth.
            return new SparkplugException(MakeMessage(innerException, "A Sparkplug operation failure with error ID '{0}' occurred, originating from '{1}' and with depth of {2}."), innerException)
                .SetErrorId("BriviNex.{BAD41120}");
        }

        /// <summary>
        /// Builds the message from the inner error's ID, origin and depth, and appends a pointer to
        /// the inner exception. With ID "X", source "Lib" and depth 2, the Create format yields
        /// "...error ID 'X' occurred, originating from 'Lib' and with depth of 2. The inner
        /// exception contains details about the problem."
        /// </summary>
        [NotNull]
        [ThrowsNothing]
        internal static string MakeMessage([NotNull] Exception innerException, [NotNull] string introFormat)
        {
            string innerErrorId = innerException.GetErrorId();
            // A null or empty ID is replaced by "??", so the message never shows an empty quoted
            // ID.
            if (String.IsNullOrEmpty(innerErrorId))
            {
                innerErrorId = "??";
            }
            // Formatting uses the current culture, so the depth number follows the user's locale.
            string result = String.Format(global::System.Globalization.CultureInfo.CurrentCulture,
                introFormat,
                innerErrorId,
                innerException.GetBaseException().Source,
                innerException.GetDepth()) + " The inner exception contains details about the problem.";
            return result;
        }
    }
}
