using System;
using System.Drawing.Design;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.ComponentModel.Design;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Hosting;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Design
{
    /// <summary>
    /// Base component designer class for the <b>Framework</b> component&#160;suite.
    /// </summary>
    /// <remarks>
    /// <para>This class serves as a basis for a designer class for a specific (or a set of) Framework component.</para>
    /// <para>This class inherits from <see cref="CommonComponentDesigner"/>, adding a few extensions.</para>
    /// <para>You should always inherit your designer class from either this class
    /// or <see cref="Design.CommonComponentDesigner"/> so that your designer class does not have to be updated when the
    /// base class is extended in new versions of the library.</para>
    /// </remarks>
    /// <threadsafety static="true" instance="false" />
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class FormsComponentDesigner : CommonComponentDesigner
    {
        /// <summary>
        /// Handles an unexpected exception in the derived class.
        /// </summary>
        /// <param name="exception">The exception.</param>
        /// <param name="methodName">The name of the method in which the exception was caught.</param>
        /// <remarks>
        /// <para>This method can be overridden in a derived class.</para>
        /// </remarks>
        protected override void OnUnexpectedError(Exception exception, [CanBeNull] string methodName = null)
        {
            // The exception is required; a null one fails here before any error text is built.
            Always.RequiresNotNull(exception, nameof(exception));

            // The method name may be null, in which case the quotes around it in the title are
            // left empty.
            ShowUnexpectedError($@"Unexpected error in component designer ""{GetType()}"" method '{methodName}'.", exception);
        }
    
        /// <summary>
        /// Handles an unexpected error from the command verb menu command.
        /// </summary>
        /// <param name="exception">The exception.</param>
        /// <param name="methodName">Name of the method in which the error occurred.</param>
        /// <param name="commandVerb">The command verb.</param>
        /// <remarks>
        /// <para>This method can be overridden in a derived class.</para>
        /// </remarks>
        protected override void OnCommandVerbUnexpectedError(Exception exception, [CanBeNull] string methodName,
            [CanBeNull] CommandVerb commandVerb)
        {
            Always.RequiresNotNull(exception, nameof(exception));
            // The parameter is marked as nullable, yet the check requires it, because its Text and
            // CommandID are read when the title is built below.
            Always.RequiresNotNull(commandVerb, nameof(commandVerb));

            ShowUnexpectedError($@"Unexpected error in component designer ""{GetType()}"" command verb ""{commandVerb.Text} : {commandVerb.CommandID}"" method '{methodName}'.", exception);
        }

        /// <summary>
        /// Both designer error paths funnel through here so the title, annotation and diagnostic
        /// tag stay the same for each of them.
        /// </summary>
        private void ShowUnexpectedError([NotNull] string title, [NotNull] Exception exception)
        {
            var titleBuilder = title;
            var unexpectedErrorAnnotation = StaticHost.GetUnexpectedErrorAnnotation(exception);
            // The annotation is appended only when the host supplies a non-empty one, so an empty
            // result leaves the title unchanged.
            if (!string.IsNullOrEmpty(unexpectedErrorAnnotation))
            {
                // The annotation goes on its own line, prefixed with "+ ", below the title.
                titleBuilder += "\n+ " + unexpectedErrorAnnotation;
            }

            // The site may be null when the component is not sited; the null is passed through to
            // ShowError as is.
            DesignUtilities.ShowError(Component?.Site, exception, titleBuilder, "BriviNex.{F6B3F99C}");
        }
    }
}
