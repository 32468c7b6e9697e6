/*
 * Server engine type whose two protected constructors both end at the base engine constructor. The
 * parameterless one passes the shared null service provider instance, and the other rejects a null
 * provider before passing it on.
 */
using System;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Security.Subject;

namespace BriviNex.EasyOpc.UA.Toolkit.Server
{
    internal class UAServerEngine : UAServerEngineBase
    {
        #region Construction and Destruction

        /// <summary>
        /// Lets subclasses build an engine without supplying services by chaining to the checked
        /// constructor.
        /// </summary>
        protected UAServerEngine()
            : this(BaseLib.Internal.NullServiceProvider.Instance)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAServerEngine" /> class.
        /// </summary>
        /// <param name="serviceProvider">The service provider.</param>
        protected UAServerEngine([NotNull] IServiceProvider serviceProvider)
            : base(Check.PassThroughNonNull(serviceProvider, nameof(serviceProvider)))
        {
        }

        #endregion
    }
}
