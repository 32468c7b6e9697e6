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
    /// Contains extension members for the <see cref="System.CodeDom.Compiler.ICodeGenerator"/> interface.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    [ExceptionContractAnnotation(true)]
    [ExceptionContractVerification(true)]
    public static class ICodeGeneratorExtension
    {
        /// <summary>
        /// Generates the code for the statement using the code generator.
        /// </summary>
        /// <param name="codeGenerator">This value.</param>
        /// <param name="stmts">The statement collection.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="codeGenerator"/> is <c>null</c>.</exception>
        /// <exception cref="System.ArgumentNullException"><paramref name="stmts"/> is <c>null</c>.</exception>
        /// <exception cref="System.NotImplementedException">Missing implementation details.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(NotImplementedException))]
        public static void GenerateStatements([NotNull] this ICodeGenerator codeGenerator,
            [NotNull] [ItemNotNull] CodeStatementCollection stmts)
        {
            Always.RequiresNotNull(codeGenerator, nameof(codeGenerator));
            Always.RequiresAllNotNull(stmts, nameof(stmts));

            // Only a non-public instance method named GenerateStatements is looked up, which the
            // generator types are not required to have.
            var method = codeGenerator.GetType().GetMethod("GenerateStatements",
                System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            // A missing method is reported as NotImplementedException carrying an error id, so
            // callers can treat it as an unsupported operation.
            if (method == null)
                throw ExceptionExtension.SetErrorId(new NotImplementedException("Not implemented: " +
                    "'GenerateStatements' method not found."), "BriviNex.{F9F9B557}");

            // The collection is wrapped in an object array as the single argument of the reflected
            // call.
            method.Invoke(codeGenerator, new object[] { stmts });
        }

        /// <summary>
        /// Sets the options used by the generator.
        /// </summary>
        /// <param name="codeGenerator">This value.</param>
        /// <param name="value">The options value.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="codeGenerator"/> is <c>null</c>.</exception>
        /// <exception cref="System.NotImplementedException">Missing implementation details.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(NotImplementedException))]
        public static void SetOptions([NotNull] this ICodeGenerator codeGenerator, [CanBeNull] CodeGeneratorOptions value)
        {
            Always.RequiresNotNull(codeGenerator, nameof(codeGenerator));

            // The field is searched on the concrete type first, then on the CodeGenerator base
            // type in case it is declared there.
            var field = codeGenerator.GetType().GetField67("options") ??
                typeof(CodeGenerator).GetField67("options");
            if (field == null)
                throw ExceptionExtension.SetErrorId(new NotImplementedException("Not implemented: " +
                    "'options' field not found."), "BriviNex.{77784461}");

            // Null is stored as given; no check is made on the value.
            field.SetValue(codeGenerator, value);
        }

        /// <summary>
        /// Sets the text writer to write the output code to.
        /// </summary>
        /// <param name="codeGenerator">This value.</param>
        /// <param name="value">The text writer.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="codeGenerator"/> is <c>null</c>.</exception>
        /// <exception cref="System.NotImplementedException">Missing implementation details.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(NotImplementedException))]
        public static void SetOutput([NotNull] this ICodeGenerator codeGenerator, [CanBeNull] TextWriter value)
        {
            Always.RequiresNotNull(codeGenerator, nameof(codeGenerator));

            // The same two-step lookup as for options, by the field name output.
            var field = codeGenerator.GetType().GetField67("output") ??
                typeof(CodeGenerator).GetField67("output");
            if (field == null)
                throw ExceptionExtension.SetErrorId(new NotImplementedException("Not implemented: " +
                    "'output' field not found."), "BriviNex.{D3C1B34D}");

            // When the field has the ExposedTabStringIndentedTextWriter type, an instance of that
            // type must be stored, because a plain IndentedTextWriter would not match the field
            // type.
            if (string.Equals(field.FieldType.Name, "ExposedTabStringIndentedTextWriter"))
            {
                // Four spaces are passed as the indent string; if no matching constructor exists,
                // null is stored in the field.
                var instance = field.FieldType.GetConstructor(new[] { typeof(TextWriter), typeof(string) })
                    ?.Invoke(new object[] { value, "    " });
                field.SetValue(codeGenerator, instance);
            }
            else
            {
                // Otherwise the writer is wrapped in an IndentedTextWriter so the generator's
                // indentation applies.
                field.SetValue(codeGenerator, new IndentedTextWriter(value));
            }
        }
    }
}
