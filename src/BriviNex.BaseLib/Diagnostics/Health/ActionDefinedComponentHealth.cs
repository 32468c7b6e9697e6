using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Diagnostics.Health
{
    /// <summary>
    /// Represents an instance of <see cref="IComponentHealth"/>, where the <see cref="TestHealth"/> method delegates to an action
    /// provided as a constructor parameter.
    /// </summary>
    [ComVisible(false)]
    [ExceptionContractAnnotation(true)]
    [ExceptionContractVerification(true)]
    public class ActionDefinedComponentHealth : IComponentHealth
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly Action _testHealthAction;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of this class with the specified action to use as <see cref="TestHealth"/> method.
        /// </summary>
        /// <param name="testHealthAction">
        /// Action that is called when <see cref="TestHealth"/> method is called.
        /// </param>
        [Throws(typeof(ArgumentNullException))]
        public ActionDefinedComponentHealth([NotNull] Action testHealthAction)
        {
            // Rejects a null action at construction, so TestHealth can always invoke it without a
            // null check.
            _testHealthAction = Always.PassThroughNonNull(testHealthAction, nameof(testHealthAction));
        }

        #endregion

        /// <summary>
        /// Tests whether the component instance is in a healthy state; to be used for eliminating incorrectly working or leaking instances from a pool or from an IoC container.
        /// </summary>
        /// <exception cref="Exception">
        /// Unhealthy state was detected.
        /// </exception>
        [Throws(typeof(Exception))]
        public void TestHealth()
        {
            // Any exception from the action reaches the caller unchanged and marks the component
            // as unhealthy.
            _testHealthAction();
        }
    }
}
