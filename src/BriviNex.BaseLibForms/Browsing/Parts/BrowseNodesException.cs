using System;
using System.Runtime.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    /// <summary>
    /// Contains <see cref="BrowseErrorMessage">BrowseErrorMessage</see> causing the error and its associated information.
    /// </summary>
    /// <threadsafety static="true" instance="false"/>
    /// <seealso href="@/BaseLibTopics/PT_Browsing.html">Browsing Tasks</seealso>
    [Serializable]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    internal class BrowseNodesException : Exception
    {
        #region Construction

        /// <summary>
        /// Standard constructor.
        /// </summary>
        public BrowseNodesException([NotNull] BrowseErrorMessage browseErrorMessage)
            : base(Check.PassThroughNonNull(browseErrorMessage, "browseErrorMessage").Message, browseErrorMessage.Exception)
        {
        }

        /// <summary>
        /// Standard constructor.
        /// </summary>
        public BrowseNodesException()
        {
        }

        /// <summary>
        /// Standard constructor.
        /// </summary>
        public BrowseNodesException([NotNull, LocalizationRequired] string message)
            : base(Check.PassThroughNonNull(message, "message"))
        {
        }

        /// <summary>
        /// Standard constructor.
        /// </summary>
        public BrowseNodesException([NotNull, LocalizationRequired] string message, [CanBeNull] Exception innerException)
            : base(Check.PassThroughNonNull(message, "message"), innerException)
        {
        }

        /// <summary>
        /// Standard deserialization constructor.
        /// </summary>
        protected BrowseNodesException([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, "info"), context)
        {
        }

        #endregion // Construction
    }
}
