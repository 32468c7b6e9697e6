using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections.Frozen;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Extensions;
using BriviNex.BaseLib.Collections.Generic.Utilities;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.BaseLib.CodeDom.Builder;

/// <summary>
/// A helper class for building code.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
[ExceptionContractAnnotation(true)]
[ExceptionContractVerification(true)]
public static class CodeBuilder
{
    /// <summary>
    /// Appends a compiler option to both external forms of a single compiler option string.
    /// </summary>
    /// <param name="compilerParameters">The <see cref="CompilerParameters" /> instance to modify.</param>
    /// <param name="compilerOptions">The compiler options to append.</param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="compilerParameters" /> is <b>null</b> (<b>Nothing</b> in Visual Basic).
    /// -or-
    /// <paramref name="compilerOptions" /> is <b>null</b> (<b>Nothing</b> in Visual Basic).
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    public static void AppendCompilerOption([NotNull] CompilerParameters compilerParameters,
        [NotNull] string compilerOptions)
    {
        Always.RequiresNotNull(compilerParameters);
        Always.RequiresNotNull(compilerOptions);
        // When no options exist yet, the new options are stored without a leading space. Otherwise
        // a single space separates the old options from the new ones.
        compilerParameters.CompilerOptions = compilerParameters.CompilerOptions == null
            ? compilerOptions
            : compilerParameters.CompilerOptions + " " + compilerOptions;
    }

    /// <summary>
    /// Builds a <see cref="CodeCastExpression" /> that actually produces a needed boxing operation
    /// for verbatim J#-generated code. Used in automatically generated ActiveX-related code.
    /// Code example: <c>(ExclusiveLevelEnum)(System.valueOf(value))</c>.
    /// </summary>
    /// <param name="castType">Type to cast to.</param>
    /// <param name="codeExpression">Cast expression.</param>
    /// <returns>
    /// <see cref="CodeCastExpression" />.
    /// </returns>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="castType" /> is <b>null</b> (<b>Nothing</b> in Visual Basic).
    /// -or-
    /// <paramref name="codeExpression" /> is <b>null</b> (<b>Nothing</b> in Visual Basic).
    /// </exception>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    public static CodeCastExpression BuildJSharpCastExpression([NotNull] Type castType,
        [NotNull] CodeExpression codeExpression)
    {
        Always.RequiresNotNull(castType);
        Always.RequiresNotNull(codeExpression);

        var result = new CodeCastExpression(castType, codeExpression);
        // The flag is stored in the cast's UserData so a code generator that reads it emits a
        // boxing cast, e.g. (ExclusiveLevelEnum)(System.valueOf(value)), instead of a plain cast.
        // The key string must match what that generator looks up.
        result.UserData.Add("CastIsBoxing", true);
        return result;
    }

    /// <summary>
    /// Creates the property set statements.
    /// </summary>
    /// <param name="targetCodeExpression">The target code expression.</param>
    /// <param name="targetPropertyName">Name of the target property.</param>
    /// <param name="destinationType">Type of the destination.</param>
    /// <param name="valueCodeExpression">The value code expression.</param>
    /// <param name="valueType">Type of the value.</param>
    /// <param name="codeBuildingContext">The code building context.</param>
    /// <param name="codeStatementCollection">The code statement collection.</param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="targetCodeExpression" /> is <b>null</b> (<b>Nothing</b> in Visual Basic).
    /// -or-
    /// <paramref name="targetPropertyName" /> is <b>null</b> (<b>Nothing</b> in Visual Basic).
    /// -or-
    /// <paramref name="destinationType" /> is <b>null</b> (<b>Nothing</b> in Visual Basic).
    /// -or-
    /// <paramref name="valueCodeExpression" /> is <b>null</b> (<b>Nothing</b> in Visual Basic).
    /// -or-
    /// <paramref name="valueType" /> is <b>null</b> (<b>Nothing</b> in Visual Basic).
    /// -or-
    /// <paramref name="codeBuildingContext" /> is <b>null</b> (<b>Nothing</b> in Visual Basic).
    /// -or-
    /// <paramref name="codeBuildingContext" />.<see cref="CodeBuildingContext.CodeDomProvider" /> is <b>null</b> (<b>Nothing</b> in Visual Basic).
    /// -or-
    /// <paramref name="codeStatementCollection" /> is <b>null</b> (<b>Nothing</b> in Visual Basic).
    /// </exception>
    /// <exception cref="CodeBuildException">
    /// Creating a property set statement is not supported.
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(CodeBuildException))]
    public static void CreatePropertySetStatements([NotNull] CodeExpression targetCodeExpression,
        [NotNull] string targetPropertyName, [NotNull] Type destinationType,
        [NotNull] CodeExpression valueCodeExpression, [NotNull] Type valueType,
        [NotNull] CodeBuildingContext codeBuildingContext, [CanBeNull] [ItemNotNull] CodeStatementCollection codeStatementCollection)
    {
        Always.RequiresNotNull(targetCodeExpression);
        Always.RequiresNotNull(targetPropertyName);
        Always.RequiresNotNull(destinationType);
        Always.RequiresNotNull(valueCodeExpression);
        Always.RequiresNotNull(valueType);
        Always.RequiresNotNull(codeBuildingContext);
        Always.RequiresNotNull(codeBuildingContext.CodeDomProvider);
        Always.RequiresNullOrAllNotNull(codeStatementCollection);

        // The arguments are validated before this check, so a null collection reports bad
        // arguments first. Only when they are valid does it fail as an unsupported property set.
        if (codeStatementCollection == null)
        {
            throw new CodeBuildException(
                "Cannot create property set statements for property '" + targetPropertyName + "' of type '" +
                destinationType.FullName + "'.").SetErrorId("BriviNex.{1FB69E68}");
        }

        // Code generation
        CodeExpression actualValueCodeExpression =
            destinationType.IsValueType
                ? (destinationType == valueType
                    ? valueCodeExpression
                    : new CodeCastExpression(destinationType, valueCodeExpression))
                : (destinationType == valueType
                    ? valueCodeExpression
                    : destinationType == typeof(string)
                        ? GenerateConvertToString(valueCodeExpression)
                        : new CodeCastExpression(destinationType, valueCodeExpression));
        // Dotted property names become a chain of property references on the target.
        var statement = new CodeAssignStatement(BuildPropertyReferenceExpression(targetCodeExpression, targetPropertyName),
            actualValueCodeExpression);

        // Set line pragma, if we have one
        statement.LinePragma = codeBuildingContext.LinePragma;

        // Add statement to the collection
        codeStatementCollection.Add(statement);
    }

    /// <summary>
    /// Generates a code expression that represents the specified value.
    /// </summary>
    /// <param name="propertyInfo">
    /// Information about the property that is being serialized, if applicable. Can be
    /// <b>null</b> (<b>Nothing</b> in Visual Basic).
    /// </param>
    /// <param name="value">The value to generate expression for. Can be <b>null</b> (<b>Nothing</b> in Visual Basic).</param>
    /// <param name="codeBuildingContext">The code building context.</param>
    /// <returns>CodeExpression.</returns>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="codeBuildingContext" /> is <b>null</b> (<b>Nothing</b> in Visual Basic).
    /// </exception>
    /// <exception cref="CodeBuildException">
    /// Expression generation for the value is not supported.
    /// </exception>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(CodeBuildException))]
    public static CodeExpression GenerateExpressionForValue([CanBeNull] PropertyInfo propertyInfo, [CanBeNull] object value,
        [NotNull] CodeBuildingContext codeBuildingContext)
    {
        // Top-level calls start at recursion level 0 and have no statement collection, so values
        // that need initialization statements fail here.
        return GenerateExpressionForValue(propertyInfo, value, null, 0, Always.PassThroughNonNull(codeBuildingContext));
    }

    /// <summary>
    /// Generates a code expression that represents the specified value.
    /// </summary>
    /// <param name="propertyInfo">
    /// Information about the property that is being serialized, if applicable. Can be
    /// <b>null</b> (<b>Nothing</b> in Visual Basic).
    /// </param>
    /// <param name="value">The value to generate expression for. Can be <b>null</b> (Nothing in Visual Basic).</param>
    /// <param name="codeStatementCollection">The collection of code statements to add statements to. Can be
    /// <b>null</b> (<b>Nothing</b> in Visual Basic).</param>
    /// <param name="level">The recursion level.</param>
    /// <param name="codeBuildingContext">The code building context.</param>
    /// <returns>CodeExpression.</returns>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="codeBuildingContext" /> is <b>null</b> (<b>Nothing</b> in Visual Basic).
    /// </exception>
    /// <exception cref="ArgumentOutOfRangeException">
    /// Value is not in the required range.
    /// -or-
    /// <paramref name="level" /> exceeds the maximum recursion level.
    /// </exception>
    /// <exception cref="CodeBuildException">
    /// Cannot get element type -or- process array value -or- get design-time description
    /// -or- initialize instance -or- find a suitable instance construction method.
    /// </exception>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    [Throws(typeof(CodeBuildException))]
    public static CodeExpression GenerateExpressionForValue([CanBeNull] PropertyInfo propertyInfo, [CanBeNull] object value,
        [CanBeNull] [ItemNotNull] CodeStatementCollection codeStatementCollection, [ValueLimits(0, Int32.MaxValue)] int level, [NotNull] CodeBuildingContext codeBuildingContext)
    {
        Always.RequiresNullOrAllNotNull(codeStatementCollection);
        Always.RequiresNotNull(codeBuildingContext);
        Always.Requires<ArgumentOutOfRangeException>(level >= 0);

        // Retrieve property descriptor, if we were given property info
        PropertyDescriptor? propertyDescriptor = null;
        if (propertyInfo != null)
        {
            // The descriptor is looked up by name on the reflected type. It is null when
            // TypeDescriptor exposes no property of that name, and then the property's converter
            // is not considered.
            propertyDescriptor = TypeDescriptor.GetProperties(propertyInfo.ReflectedType!)[propertyInfo.Name];
        }

        // In cases that we can determine quickly, do so

        // Case: null reference
        if (value == null)
        {
            // Special handling because otherwise it will be treated as a value type and default-constructed during serialization.
            return new CodePrimitiveExpression(null);
        }

        Type valueType = value.GetType();

        // Case: string
        if (valueType == typeof(string))
        {
            if (value is string stringValue)
            {
                return new CodePrimitiveExpression(stringValue);
            }
        }

        // Case: primitive types (bool, byte, int, long, float, double, char)
        if (valueType.IsPrimitive)
        {
            // CodePrimitiveExpression takes the boxed primitive directly, and the code generator
            // writes its literal.
            return new CodePrimitiveExpression(value);
        }

        // Handle enums
        if (valueType.IsEnum)
        {
            // Single bits (also the condition for unflagged enumerations)
            string? enumMemberName = Enum.GetName(valueType, value);
            if (enumMemberName != null)
            {
                return new CodeFieldReferenceExpression(new CodeTypeReferenceExpression(valueType), enumMemberName);
            }

            // Multiple bits
            Type underlyingType = Enum.GetUnderlyingType(valueType);

            if (valueType.HasCustomAttribute(typeof(FlagsAttribute)))
            {
                var codeExpressions = new List<CodeExpression>();
                string[] valueNames = Enum.GetNames(valueType);
                Array valueValues = Enum.GetValues(valueType);
                // Signed and unsigned underlying types take separate paths. Convert.ToInt64 would
                // overflow on large ulong values, and Convert.ToUInt64 throws on negative values.
                if (underlyingType.IsSignedIntegral())
                {
                    long valueToGenerate = Convert.ToInt64(value, CultureInfo.InvariantCulture);
                    for (int i = 0; i < valueNames.Length; i++)
                    {
                        long flag = Convert.ToInt64(valueValues.GetValue(i), CultureInfo.InvariantCulture);
                        // Only flag members with exactly one bit are used, so composite members
                        // such as All = A | B never appear. Example: with A = 1, B = 2 and C = 4,
                        // the value 15 yields A | B | C | (E)8. The cast at the end carries the
                        // unnamed bit 8.
                        if (flag.GetFlagsBitsCount() == 1 && ((valueToGenerate & flag) != 0L))
                        {
                            codeExpressions.Add(new CodeFieldReferenceExpression(
                                new CodeTypeReferenceExpression(valueType), valueNames[i]));
                            // The emitted bit is cleared so the remainder check below sees only
                            // bits that have no name. It also keeps a duplicate single-bit alias
                            // from being emitted twice.
                            valueToGenerate &= ~flag;
                        }
                    }
                    if (valueToGenerate != 0L)
                    {
                        // Those bits were left but not generated
                        codeExpressions.Add(new CodeCastExpression(valueType,
                            new CodePrimitiveExpression(Convert.ChangeType(valueToGenerate, underlyingType, CultureInfo.InvariantCulture))));
                    }
                }
                else
                {
                    ulong valueToGenerate = Convert.ToUInt64(value, CultureInfo.InvariantCulture);
                    for (int i = 0; i < valueNames.Length; i++)
                    {
                        ulong flag = Convert.ToUInt64(valueValues.GetValue(i), CultureInfo.InvariantCulture);
                        if (flag.GetFlagsBitsCount() == 1 && ((valueToGenerate & flag) != 0))
                        {
                            codeExpressions.Add(new CodeFieldReferenceExpression(
                                new CodeTypeReferenceExpression(valueType), valueNames[i]));
                            valueToGenerate &= ~flag;
                        }
                    }
                    if (valueToGenerate != 0)
                    {
                        // Those bits were left but not generated
                        codeExpressions.Add(new CodeCastExpression(valueType,
                            new CodePrimitiveExpression(Convert.ChangeType(valueToGenerate, underlyingType, CultureInfo.InvariantCulture))));
                    }
                }
                // Zero with no member of that value falls through to the plain cast below.
                if (codeExpressions.Count != 0)
                {
                    // The collected parts are folded left into one OR chain: ((A | B) | C) | (E)8.
                    CodeExpression result = codeExpressions[0];
                    foreach (var codeExpression in codeExpressions.Skip(1))
                    {
                        result = new CodeBinaryOperatorExpression(result, CodeBinaryOperatorType.BitwiseOr, codeExpression);
                    }
                    return result;
                }
            }

            // Unflagged enumeration, or flagged zero, with a value that has no name
            return new CodeCastExpression(valueType,
                new CodePrimitiveExpression(Convert.ChangeType(value, underlyingType, CultureInfo.InvariantCulture)));
        }

        // Special case: object type with a primitive value, as this is not required in CodeDom serialization.
        // But not if it is through a property reference.
        if ((propertyInfo == null) && (valueType == typeof(object)) && valueType.IsPrimitive)
        {
            return new CodePrimitiveExpression(value);
        }

        // Retrieve the name
        string? valueName = propertyInfo?.Name;

        // At this point, we need more complicated and slower stuff, such as type information

        if (valueType.IsArray)
        {
            // Array instance

            var arr = (Array)value;

            // Code generation
            Type? elementType = valueType.GetElementType();
            if (elementType == null)
            {
                throw (String.IsNullOrEmpty(valueName)
                    ? new CodeBuildException("The code builder could not determine element type for value of type '" + valueType.FullName + "'.").SetErrorId("BriviNex.{C4D2D9FB}")
                    : new CodeBuildException($"The code builder could not determine element type for property '{valueName}' value of type '{valueType.FullName}'.").SetErrorId("BriviNex.{50F6A252}"));
            }

            // If the array values should be initialize separately, we need to collect them as statements first.
            CodeStatementCollection initializationCodeStatementCollection = OrderInitializationStatements && codeStatementCollection is not null
                ? new CodeStatementCollection()
                : codeStatementCollection!; // Null when the caller has no collection

            // Each element is generated with no property info at the next recursion level. Element
            // statements go into the collection that is later moved to the front.
            var codeExpression = new CodeArrayCreateExpression(
                new CodeTypeReference(elementType),
                arr.Cast<object?>().Select(element => GenerateExpressionForValue(null, element,
                    initializationCodeStatementCollection, level + 1, codeBuildingContext))
                    .ToArray());

            // If the array values should be initialized separately, the statements need to be inserted before the
            // array initialization statement.
            if (OrderInitializationStatements && codeStatementCollection is not null)
            {
                // The element initializers were collected in a separate collection and are
                // inserted at index 0. That puts them ahead of every statement already in the
                // caller's collection, so variables they declare exist before the array creation
                // that uses them. Because each nested call inserts at the front of its own
                // collection, the innermost statements end up first.
                codeStatementCollection.InsertRange(0, initializationCodeStatementCollection);
            }
            return codeExpression;
        }

        if (valueType == typeof(Type))
        {
            var t = (Type)value;
            return new CodeTypeOfExpression(t);
        }

        // DBNull has a single instance, so a reference comparison is enough, and it is emitted as
        // DBNull.Value.
        if (value == DBNull.Value)
        {
            return new CodeFieldReferenceExpression(new CodeTypeReferenceExpression(typeof(DBNull)), "Value");
        }

        if (valueType == typeof(object))
        {
            // A bare object carries no state, so a new parameterless instance stands for it.
            return new CodeObjectCreateExpression(typeof(object));
        }

        // Code generation
        TypeConverter? typeConverter = new Func<TypeConverter?>[]
        {
            () => propertyDescriptor?.Converter,
            () => TypeDescriptor.GetConverter(valueType),
        }.Select(function => function()).FirstOrDefault(converter => converter?.CanConvertTo(typeof(InstanceDescriptor))
            ?? false);

        var instanceDescriptor = (InstanceDescriptor?)typeConverter?.ConvertTo(value, typeof(InstanceDescriptor));

        // Try to generate using InstanceDescriptor protocol. Will work for simple types, such as value types
        // or ones implementing the necessary protocol (e.g. System.Drawing.Pen), but not for others,
        // such as System.Drawing.Graphics, requiring created instance initialization.
        CodeExpression? instanceDescriptiorCodeExpression = null;

        // Whether an instance descriptor is complete (does not require creation instance initialization).
        bool requiresCreatedInstanceInitialization = true;

        if (instanceDescriptor != null)
        {
            // An incomplete descriptor means construction alone does not reproduce the instance,
            // so the remaining properties and collection contents must be written as statements.
            requiresCreatedInstanceInitialization = !instanceDescriptor.IsComplete;
            switch (instanceDescriptor.MemberInfo)
            {
                // Field and property references return at once and skip instance initialization,
                // even when the descriptor is incomplete.
                case FieldInfo fieldInfo:
                    return new CodeFieldReferenceExpression(
                        new CodeTypeReferenceExpression(instanceDescriptor.MemberInfo.DeclaringType!.FullName),
                        instanceDescriptor.MemberInfo.Name);

                case PropertyInfo propertyInfo1:
                    return new CodePropertyReferenceExpression(
                        new CodeTypeReferenceExpression(instanceDescriptor.MemberInfo.DeclaringType!.FullName),
                        instanceDescriptor.MemberInfo.Name);

                case MethodInfo methodInfo:
                {
                    CodeMethodInvokeExpression expression = new CodeMethodInvokeExpression(
                        new CodeTypeReferenceExpression(methodInfo.DeclaringType!.FullName),
                        methodInfo.Name, instanceDescriptor.Arguments.Cast<object?>().Select(argument =>
                                GenerateExpressionForValue(null, argument, codeStatementCollection, level + 1, codeBuildingContext))
                            .ToArray());
                    // A factory method may return a base type, so the call is cast to the exact
                    // value type to keep the generated expression's static type equal to the
                    // value's runtime type.
                    instanceDescriptiorCodeExpression = valueType == methodInfo.ReturnType
                        ? expression
                        : new CodeCastExpression(valueType, expression);
                    break;
                }

                case ConstructorInfo constructorInfo:
                    instanceDescriptiorCodeExpression = new CodeObjectCreateExpression(constructorInfo.DeclaringType!.FullName,
                        instanceDescriptor.Arguments.Cast<object?>().Select(argument =>
                                GenerateExpressionForValue(null, argument, codeStatementCollection, level + 1, codeBuildingContext))
                            .ToArray());
                    break;
            }
        }

        // If we have an expression from the instance descriptor and it does not require
        // instance initialization, we are done
        if (instanceDescriptiorCodeExpression != null)
        {
            // We have an expression. Do we need to do initialization of the instance?
            if (requiresCreatedInstanceInitialization)
            {
                // Check the template value
                object? instanceTemplate = null;

                // Initialize the instance
                CodeStatementCollection initializationCodeStatementCollection = OrderInitializationStatements && codeStatementCollection is not null
                    ? new CodeStatementCollection()
                    : codeStatementCollection!; // Null when the caller has no collection

                // The template is always null here, so each property's ShouldSerializeValue alone
                // decides which properties are written.
                instanceDescriptiorCodeExpression =
                    CreateInitializationStatements(instanceDescriptiorCodeExpression, value, valueType, instanceTemplate,
                        level, codeBuildingContext, initializationCodeStatementCollection);

                // If we are going to order the statements, insert the initialization statements before the instance creation statements
                if (OrderInitializationStatements && codeStatementCollection is not null)
                {
                    // This is the same front insertion as for arrays. Initialization statements,
                    // including any variable declaration made by MakeRootedReference, must come
                    // before statements that use the returned expression. Appending them instead
                    // would reference the variable before it is declared.
                    codeStatementCollection.InsertRange(0, initializationCodeStatementCollection);
                }
            }

            return instanceDescriptiorCodeExpression;
        }

        // If we could not serialize to InstanceDescriptior protocol, try something else
        // (Examples of expressions generated so far: "new System.Drawing.Font(...)", "new System.Drawing.Point(x, y)",
        // "System.Drawing.Color.FromArgb(a, r, g, b)")

        // Generate expression using static Parse method (parse invariant-culture-formatted values, if we were given a type converter)
        if (valueType.GetMethod("Parse", new[] { typeof(string), typeof(CultureInfo) }) != null)
        {
            var parseCodeExpression = new CodeMethodInvokeExpression(
                new CodeTypeReferenceExpression(valueType.FullName!), "Parse");
            // ReSharper disable once CanExtractXamlLocalizableStringCSharp
            string valueString = typeConverter == null ? value!.ToString()! : typeConverter.ConvertToInvariantString(value!)!;
            parseCodeExpression.Parameters.Add(new CodePrimitiveExpression(valueString));
            parseCodeExpression.Parameters.Add(new CodePropertyReferenceExpression(
                new CodeTypeReferenceExpression(typeof (CultureInfo)), "InvariantCulture"));
            return parseCodeExpression;
        }

        // Parse generating using static Parse method that has just a string parameter.
        if (valueType.GetMethod("Parse", new[] { typeof(string) }) != null)
        {
            var parseCodeExpression = new CodeMethodInvokeExpression(
                new CodeTypeReferenceExpression(valueType.FullName!), "Parse");
            parseCodeExpression.Parameters.Add(new CodePrimitiveExpression(value!.ToString()));
            return parseCodeExpression;
        }

        // This point is reached only when no descriptor, Parse(string, CultureInfo) or
        // Parse(string) path applied. The message names the property when one is known.
        throw String.IsNullOrEmpty(valueName)
            ? new CodeBuildException("The code builder could not generate expression for value of type '" + valueType.FullName + "'.").SetErrorId("BriviNex.{5CF1A468}")
            : new CodeBuildException($"The code builder could not generate expression for property '{valueName}' value of type '{valueType.FullName}'.").SetErrorId("BriviNex.{D3789A9E}"); // Give up
    }

    /// <summary>
    /// Prepends a compiler option to both external forms of a single compiler option string.
    /// </summary>
    /// <param name="compilerParameters">The <see cref="CompilerParameters" /> instance to modify.</param>
    /// <param name="compilerOptions">The compiler options to prepend.</param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="compilerParameters" /> is <b>null</b> (<b>Nothing</b> in Visual Basic).
    /// -or-
    /// <paramref name="compilerOptions" /> is <b>null</b> (<b>Nothing</b> in Visual Basic).
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    public static void PrependCompilerOption([NotNull] CompilerParameters compilerParameters,
        [NotNull] string compilerOptions)
    {
        Always.RequiresNotNull(compilerParameters);
        Always.RequiresNotNull(compilerOptions);
        // This mirrors AppendCompilerOption, but the new options go first, e.g. "/a" + existing
        // "/b" gives "/a /b".
        compilerParameters.CompilerOptions = compilerParameters.CompilerOptions == null
            ? compilerOptions
            : compilerOptions + " " + compilerParameters.CompilerOptions;
    }

    /// <summary>
    /// Builds a reference to a property represented by its name. Names such as "End.X" or "component1.End.X"are also accepted,
    /// and the method creates correct code expression for them.
    /// </summary>
    /// <param name="objectReferenceCodeExpression">Code expression providing the base object for the property.</param>
    /// <param name="propertyName">Name of the property.</param>
    /// <returns>
    /// <see cref="CodeExpression" /> referring to the property.
    /// </returns>
    /// <exception cref="CodeBuildException">
    /// Work aborted because of unspecified error in scenarios unsupported by .NET Framework.
    /// </exception>
    [NotNull]
    [Throws(typeof(CodeBuildException))]
    internal static CodeExpression BuildPropertyReferenceExpression([NotNull] CodeExpression objectReferenceCodeExpression,
        [NotNull] string propertyName)
    {
        // "component1.End.X" splits into three parts, giving target.component1.End.X. An empty
        // name yields one empty part and so one property reference with an empty name.
        string[] propertyNameArray = propertyName.Split('.');
        CodeExpression result = objectReferenceCodeExpression;
        foreach (string propertyNamePart in propertyNameArray)
        {
            result = new CodePropertyReferenceExpression(result, propertyNamePart);
        }
        return result;
    }

    /// <summary>
    /// Generates a code expression for converting a value to string by using
    /// the current culture.
    /// </summary>
    /// <param name="valueCodeExpression">The value code expression.</param>
    /// <returns>CodeDOM code expression.</returns>
    [NotNull]
    [ThrowsNothing]
    internal static CodeExpression GenerateConvertToString([NotNull] CodeExpression valueCodeExpression)
    {
        var codeMethodInvokeExpression = new CodeMethodInvokeExpression
        {
            Method =
            {
                TargetObject = new CodeTypeReferenceExpression(typeof(Convert)),
                MethodName = "ToString",
            }
        };
        // The conversion uses CurrentCulture when the generated code runs, so the produced string
        // depends on the culture at that time, not at generation time.
        codeMethodInvokeExpression.Parameters.Add(valueCodeExpression);
        codeMethodInvokeExpression.Parameters.Add(new CodePropertyReferenceExpression(
            new CodeTypeReferenceExpression(typeof(CultureInfo)), "CurrentCulture"));
        return codeMethodInvokeExpression;
    }

    /// <summary>
    /// Creates the initialization statements.
    /// </summary>
    /// <param name="targetCodeExpression">The target code expression.</param>
    /// <param name="instance">The instance.</param>
    /// <param name="instanceType">Type of the instance.</param>
    /// <param name="instanceTemplate">The instance template, that defines default values for properties. Can be <b>null</b> (<b>Nothing</b> in Visual Basic).</param>
    /// <param name="level">The recursion level.</param>
    /// <param name="codeBuildingContext">The code building context.</param>
    /// <param name="codeStatementCollection">The collection to which the initialization statements should be added.
    /// Can be <b>null</b> (<b>Nothing</b> in Visual Basic).</param>
    /// <returns>CodeExpression.</returns>
    [NotNull]
    [Throws(typeof(CodeBuildException))]
    private static CodeExpression CreateInitializationStatements([NotNull] CodeExpression targetCodeExpression,
        [NotNull] object instance, [NotNull] Type instanceType, [CanBeNull] object? instanceTemplate, int level,
        [NotNull] CodeBuildingContext codeBuildingContext,
        [CanBeNull, ItemNotNull] CodeStatementCollection? codeStatementCollection)
    {
        // Gather the properties that need to be serialized
        PropertyDescriptorCollection propertyDescriptorCollection = TypeDescriptor.GetProperties(instanceType);
        foreach (PropertyInfo propertyInfo in instanceType.GetProperties(BindingFlags.Public | BindingFlags.Instance))
        {
            DesignerSerializationVisibility designerSerializationVisibility =
                propertyInfo.GetDesignerSerializationVisibility();
            if (designerSerializationVisibility != DesignerSerializationVisibility.Hidden)
            {
                string propertyName = propertyInfo.Name;
                PropertyDescriptor? propertyDescriptor = propertyDescriptorCollection[propertyName];

                // With a template, every non-hidden property is considered and filtered below by
                // comparing it with the template. Without one, only properties whose descriptor
                // says they should be serialized are written.
                if (propertyDescriptor != null &&
                    (instanceTemplate is not null
                     || propertyDescriptor.ShouldSerializeValue(instance)))
                {
                    // Get the value of the property
                    Type valueType = propertyInfo.PropertyType;
                    object? value;
                    // A non-null result from TryGetValue means reading the property failed, and
                    // that is turned into a build error for this property.
                    if (propertyInfo.TryGetValue(instance, out value) != null)
                    {
                        throw new CodeBuildException("Error getting property value '" + propertyName + "' from an instance of type '" + instanceType.FullName + "'.").SetErrorId("BriviNex.{CD6CAF0C}");
                    }

                    // Compare the value with template in such cases, that it is the default, but given explicitly
                    object? defaultValue = null;
                    if (instanceTemplate != null)
                    {
                        if (propertyInfo.TryGetValue(instanceTemplate, out defaultValue) != null)
                        {
                            throw new CodeBuildException("Error getting property value '" + propertyName + "' from an instance template of type '" + instanceType.FullName + "'.").SetErrorId("BriviNex.{6E2AF4DC}");
                        }

                        // A property whose value equals the template's value is treated as a
                        // default and emits no statement.
                        if (ObjectUtilities.ValueEquals(value, defaultValue))
                        {
                            // Skip this property
                            continue;
                        }
                    }

                    // This runs before the first statement that needs the target. Because the
                    // target is passed by ref, a non-rooted creation expression is replaced once
                    // by a variable, and all later statements reuse that variable.
                    MakeRootedReference(instanceType, ref targetCodeExpression, codeBuildingContext, codeStatementCollection);

                    switch (designerSerializationVisibility)
                    {
                        case DesignerSerializationVisibility.Visible:
                        {
                            // Actual serialization, may be recursive
                            CodeExpression codeExpression = GenerateExpressionForValue(propertyInfo, value,
                                codeStatementCollection, level + 1, codeBuildingContext);
                            // Code generation
                            CreatePropertySetStatements(targetCodeExpression, propertyName, valueType, codeExpression,
                                valueType, codeBuildingContext, codeStatementCollection);
                            break;
                        }
                        case DesignerSerializationVisibility.Content:
                        {
                            // We need to find and serialize the properties of the inner object, and return this object
                            if (value == null)
                            {
                                throw new CodeBuildException("Cannot serialize contents of property '" + propertyName +
                                                             "' of an instance of type '" + instanceType.FullName +
                                                             "', because its value is null.").SetErrorId("BriviNex.{44A219BA}");
                            }
                            // Content properties are initialized in place through a property
                            // reference on the parent, at the same recursion level. The template's
                            // value for this property, if any, serves as the nested template.
                            CreateInitializationStatements(
                                new CodePropertyReferenceExpression(targetCodeExpression, propertyName), value,
                                valueType, defaultValue, level, codeBuildingContext, codeStatementCollection);
                            break;
                        }
                    }
                }
            }
        }

        // Code generation from collection data
        if (instanceType.ImplementsOrInheritsInterface(typeof(System.Collections.ICollection)))
        {
            // Non-generic ICollection implementors should have an 'Add' method that has 1 argument
            if (instanceType.GetMethods().Any(info => (info.Name == "Add") && (info.GetParameters().Length == 1)))
            {
                var collection = (System.Collections.ICollection)instance;
                foreach (object? value in collection)
                {
                    // First, need to make sure we have an expression to generate reference to the target object
                    // (If not, we will add a variable reference and declaration statement)
                    MakeRootedReference(instanceType, ref targetCodeExpression, codeBuildingContext, codeStatementCollection);
                    // Generate code to call the 'Add' method
                    CodeExpression codeExpression = GenerateExpressionForValue(null, value, codeStatementCollection,
                        level + 1, codeBuildingContext);
                    var addCodeExpressionStatement =
                        new CodeExpressionStatement(new CodeMethodInvokeExpression(targetCodeExpression, "Add",
                            codeExpression));
                    // The collection is not null here, because MakeRootedReference above throws
                    // when it is null and the target is not rooted. If the target is already
                    // rooted, a null collection reaches this line.
                    codeStatementCollection!.Add(addCodeExpressionStatement);
                }
                // A collection with a one-argument Add returns here, so the two-argument
                // dictionary path below is never tried for it.
                return targetCodeExpression;
            }
        }

        if (instanceType.ImplementsOrInheritsInterface(typeof(System.Collections.IEnumerable)))
        {
            // Check ICollection<> implementations
            // ICollection<> implementors should have an 'Add' method that has 2 arguments
            if (instanceType.GetMethods().Any(info => (info.Name == "Add") && (info.GetParameters().Length == 2)))
            {
                // Supposedly, it is ICollection<KeyValuePair<,>> of some KeyValuePair<TypeX,TypeY>.
                // Generate code to call the 'Add' method for every element - that element is a KeyValuePair<TypeX,TypeY>, where TypeX is the key and TypeY is the value.
                var enumerable = (System.Collections.IEnumerable)instance;
                foreach (object? value in enumerable)
                {
                    if (value == null || !KeyValuePairUtilities.IsKeyValuePair(value))
                    {
                        throw new CodeBuildException($"An element of instance type '{instanceType.FullName}' is not a KeyValuePair<,>, but rather '{value?.GetType().FullName}'.").SetErrorId("BriviNex.{FD2E1A9E}");
                    }

                    // First, need to make sure we have an expression to generate reference to the target object
                    // (If not, we will add a variable reference and declaration statement)
                    MakeRootedReference(instanceType, ref targetCodeExpression, codeBuildingContext, codeStatementCollection);

                    // Generate code to call the 'Add' method for key and for the value
                    CodeExpression keyCodeExpression = GenerateExpressionForValue(null, KeyValuePairUtilities.GetKey(value),
                        codeStatementCollection, level + 1, codeBuildingContext);
                    CodeExpression valueCodeExpression = GenerateExpressionForValue(null, KeyValuePairUtilities.GetValue(value),
                        codeStatementCollection, level + 1, codeBuildingContext);
                    var addCodeExpressionStatement =
                        new CodeExpressionStatement(new CodeMethodInvokeExpression(targetCodeExpression, "Add",
                            keyCodeExpression, valueCodeExpression));
                    codeStatementCollection!.Add(addCodeExpressionStatement);
                }
            }
        }

        return targetCodeExpression;
    }

    /// <summary>
    /// Makes the rooted reference -- i.e. a reference which can be expressible as an expression without a local variable reference.
    /// If the producing code expression is not rooted, local variable reference will be created, and
    /// variable declaration and initialization will be added to code statement collection.
    /// </summary>
    /// <param name="instanceType">Type of the instance for which a rooted reference will be created.</param>
    /// <param name="targetCodeExpression">The target code expression. Can be <b>null</b> (<b>Nothing</b> in Visual Basic).</param>
    /// <param name="codeBuildingContext">The code building context.</param>
    /// <param name="codeStatementCollection">The collection to which the declaration and initialization statements should be added,
    /// if variable reference has to be created. Can be <b>null</b> (<b>Nothing</b> in Visual Basic).</param>
    /// <exception cref="CodeBuildException">Cannot create code initialization statements for an instance of a type.
    /// -or-
    /// Code expression for a property value was not created, and variable refererence expression cannot be created either.</exception>
    [Throws(typeof(CodeBuildException))]
    private static void MakeRootedReference([NotNull] Type instanceType, [NotNull] ref CodeExpression targetCodeExpression,
        [NotNull] CodeBuildingContext codeBuildingContext, [CanBeNull, ItemNotNull] CodeStatementCollection? codeStatementCollection)
    {
        // Make sure we have an expression to generate reference to the target object
        if (!targetCodeExpression.IsRootedReference())
        {
            // A variable is needed only for a non-rooted expression, and declaring one needs
            // somewhere to put the statement. Without a collection there is no way to continue.
            if (codeStatementCollection == null)
            {
                throw new CodeBuildException("Cannot create variable initialization statements for an instance of type '" + instanceType.FullName + "'.").SetErrorId("BriviNex.{9AEA0032}");
            }

            // We will create a variable reference and add a variable declaration statement.
            string variableName = codeBuildingContext.CreateVariableName(instanceType);

            // Add the comment
            if (OrderInitializationStatements && CommentInitializationStatements)
            {
                // The comment holding the variable name goes in before the declaration, so each
                // group of statements that may be moved to the front is labelled.
                codeStatementCollection.Add(new CodeCommentStatement(variableName));
            }

            // Add the variable declaration statement
            var codeVariableDeclarationStatement = new CodeVariableDeclarationStatement(instanceType, variableName,
                targetCodeExpression);
            codeStatementCollection.Add(codeVariableDeclarationStatement);

            // Set the variable reference
            targetCodeExpression = new CodeVariableReferenceExpression(variableName);
        }
    }

    #region Private methods

    /// <summary>
    /// This is a constant switch. Together with the ordering setting, it causes a comment to be
    /// added before each generated variable declaration.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ThrowsNothing]
    private static bool CommentInitializationStatements => true;

    /// <summary>
    /// This is always true, so every initialization is collected into a fresh collection and
    /// inserted at the front. The non-null assertions on the else branches are never exercised.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ThrowsNothing]
    private static bool OrderInitializationStatements => true;

    #endregion
}
