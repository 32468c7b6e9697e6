using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.IO;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.BaseLib.CodeDom.Compiler
{
    /// <summary>
    /// Contains extension members for the <see cref="System.CodeDom.Compiler.CodeDomProvider"/> class.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    [ExceptionContractAnnotation(true)]
    [ExceptionContractVerification(true)]
    public static class CodeDomProviderExtension
    {
        /// <summary>
        /// Generates code from a statement collection to a specified text writer, using specified options.
        /// </summary>
        /// <param name="codeDomProvider">This value.</param>
        /// <param name="codeStatementCollection">The statement collection.</param>
        /// <param name="textWriter">The text writer.</param>
        /// <param name="codeGeneratorOptions">The code generator options, or <c>null</c>.</param>
        /// <exception cref="System.ArgumentNullException">
        /// One or more arguments is <c>null</c> when not expected to be.
        /// </exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(System.NotImplementedException))]
        public static void GenerateCodeFromStatements(
            [NotNull] this System.CodeDom.Compiler.CodeDomProvider codeDomProvider,
            [NotNull] [ItemNotNull] CodeStatementCollection codeStatementCollection,
            [NotNull] TextWriter textWriter, [CanBeNull] CodeGeneratorOptions codeGeneratorOptions)
        {
            // The statement items are checked as well as the collection, because a null item would
            // only surface later inside the generator.
            Always.RequiresNotNull(codeDomProvider, nameof(codeDomProvider));
            Always.RequiresAllNotNull(codeStatementCollection, nameof(codeStatementCollection));
            Always.RequiresNotNull(textWriter, nameof(textWriter));

            // The generator is created for the writer, but output and options are still set
            // explicitly through the reflection helpers, which reach the generator's own fields.
            ICodeGenerator codeGenerator = codeDomProvider.CreateGenerator(textWriter);
            // Output must be set before statements are generated, since generation writes to this
            // field.
            codeGenerator.SetOutput(textWriter);
            // Null options are replaced by default options, so the generator's field never holds null.
            codeGenerator.SetOptions(codeGeneratorOptions ?? new CodeGeneratorOptions());
            // Statements are generated through a non-public method found by reflection, so a
            // provider whose generator lacks it makes this throw NotImplementedException.
            codeGenerator.GenerateStatements(codeStatementCollection);
        }

        /// <summary>
        /// Tries to create a valid identifier for the language, and returns an exception if it cannot be done.
        /// </summary>
        /// <param name="codeDomProvider">This value.</param>
        /// <param name="value">The identifier to convert into a valid language identifier.</param>
        /// <param name="result">Result, or <c>null</c> if failed.</param>
        /// <returns>
        /// The exception, if the operation fails; otherwise, <c>null</c>.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">
        /// One or more arguments is <c>null</c> when not expected to be.
        /// </exception>
        [CanBeNull]
        [Throws(typeof(ArgumentNullException))]
        public static Exception TryCreateValidIdentifier(
            [NotNull] this System.CodeDom.Compiler.CodeDomProvider codeDomProvider,
            [NotNull] string value, [CanBeNull] out string result)
        {
            Always.RequiresNotNull(codeDomProvider, nameof(codeDomProvider));
            Always.RequiresNotNull(value, nameof(value));

            // Result is cleared first so it stays null whenever the exception path is taken.
            result = null;
            try
            {
                // Only NotImplementedException is turned into a returned error; any other
                // exception from the provider still propagates to the caller.
                result = codeDomProvider.CreateValidIdentifier(value);
            }
            catch (NotImplementedException exception)
            {
                return (exception);
            }
            return (null);
        }

        /// <summary>
        /// Tries to generate code from an expression and returns an exception if it cannot be done.
        /// </summary>
        /// <param name="codeDomProvider">This value.</param>
        /// <param name="codeExpression">The expression.</param>
        /// <param name="textWriter">The text writer.</param>
        /// <param name="codeGeneratorOptions">The code generator options, or <c>null</c>.</param>
        /// <returns>
        /// The exception, if the generation fails; otherwise, <c>null</c>.
        /// </returns>
        /// <remarks>
        /// This method can be used to test whether the provider supports expression generation.
        /// </remarks>
        /// <exception cref="System.ArgumentNullException">
        /// One or more arguments is <c>null</c> when not expected to be.
        /// </exception>
        [CanBeNull]
        [Throws(typeof(ArgumentNullException))]
        public static Exception TryGenerateCodeFromExpression(
            [NotNull] this System.CodeDom.Compiler.CodeDomProvider codeDomProvider,
            [NotNull] CodeExpression codeExpression,
            [NotNull] TextWriter textWriter, [CanBeNull] CodeGeneratorOptions codeGeneratorOptions)
        {
            Always.RequiresNotNull(codeDomProvider, nameof(codeDomProvider));
            Always.RequiresNotNull(codeExpression, nameof(codeExpression));
            Always.RequiresNotNull(textWriter, nameof(textWriter));

            try
            {
                // Catching NotImplementedException lets a caller test whether the provider
                // supports expression generation without a try block of its own.
                codeDomProvider.GenerateCodeFromExpression(codeExpression, textWriter, codeGeneratorOptions);
            }
            catch (NotImplementedException exception)
            {
                return (exception);
            }
            return (null);

        }

        /// <summary>
        /// Tries to generate code from a statement collection to a specified text writer using specified options,
        /// and returns an exception if it cannot be done.
        /// </summary>
        /// <param name="codeDomProvider">This value.</param>
        /// <param name="codeStatementCollection">The statement collection.</param>
        /// <param name="textWriter">The text writer.</param>
        /// <param name="codeGeneratorOptions">The code generator options, or <c>null</c>.</param>
        /// <remarks>
        /// This method can be used to test whether the provider supports statement generation.
        /// </remarks>
        /// <returns>
        /// The exception, if the generation fails; otherwise, <c>null</c>.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">
        /// One or more arguments is <c>null</c> when not expected to be.
        /// </exception>
        [CanBeNull]
        [Throws(typeof(ArgumentNullException))]
        public static Exception TryGenerateCodeFromStatements(
            [NotNull] this System.CodeDom.Compiler.CodeDomProvider codeDomProvider,
            [NotNull] [ItemNotNull] CodeStatementCollection codeStatementCollection,
            [NotNull] TextWriter textWriter, [CanBeNull] CodeGeneratorOptions codeGeneratorOptions)
        {
            Always.RequiresNotNull(codeDomProvider, nameof(codeDomProvider));
            Always.RequiresAllNotNull(codeStatementCollection, nameof(codeStatementCollection));
            Always.RequiresNotNull(textWriter, nameof(textWriter));

            try
            {
                // Unlike GenerateCodeFromStatements, this goes through the provider's public
                // method, and only NotImplementedException is returned instead of thrown.
                codeDomProvider.GenerateCodeFromStatements(codeStatementCollection, textWriter, codeGeneratorOptions);
            }
            catch (NotImplementedException exception)
            {
                return (exception);
            }
            return (null);
        }
    }
}
