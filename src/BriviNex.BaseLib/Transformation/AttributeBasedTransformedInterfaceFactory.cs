using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Transformation;

/// <summary>
/// Transformed interface factory based on interface transformers with forward-only
/// (source-to-target) capabilities, and a selection mechanism based on attributes.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, " +
        "Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class AttributeBasedTransformedInterfaceFactory : ITransformedInterfaceFactory
{
    /// <summary>
    /// Default instance of this class.
    /// </summary>
    // ReSharper disable 3008
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static readonly AttributeBasedTransformedInterfaceFactory Instance = new();
    // ReSharper restore 3008

    /// <summary>
    /// Constructor.
    /// </summary>
    private AttributeBasedTransformedInterfaceFactory()
    {
    }

    /// <summary>
    /// Automatically called at the end of constructors.
    /// </summary>
    [UsedImplicitly]
    private static void ClassInvariant()
    {
    }

    /// <summary>
    /// Initializes a new instance of an interface transformer.
    /// </summary>
    /// <param name="sourceType">Source type, as a prerequisite. Use <c>null</c> to do nothing.</param>
    /// <param name="targetTypes">Target types, as a prerequisite.</param>
    /// <param name="parameterType">Parameter type, as a prerequisite. Use <c>null</c> to indicate no parameter.</param>
    /// <param name="original">Instance that implements the prerequisite interface.</param>
    /// <param name="parameter">The parameter.</param>
    /// <param name="serviceProvider">The service provider.</param>
    /// <returns>The instance, or <c>null</c> if prerequisites were not fulfilled.</returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidCastException))]
    [Throws(typeof(MemberNotFoundException))]
    [Throws(typeof(TargetInvocationException))]
    [Throws(typeof(TypeLoadException))]
    [CanBeNull]
    public object Create([NotNull] Type sourceType, [NotNull] IEnumerable<Type> targetTypes,
            [CanBeNull] Type parameterType,
            // ReSharper disable once IdentifierTypo
            [NotNull] object original, [CanBeNull] object parameter, [NotNull] IServiceProvider serviceProvider)
    {
        Always.RequiresNotNull(sourceType);
        Always.RequiresNotNull(targetTypes);
        Always.RequiresNotNull(original);
        Always.RequiresNotNull(serviceProvider);
        // A null transformer type means no attribute matched, which is reported as a null result
        // rather than an error.
        var (transformerType, withServiceProvider) = GetTransformerType(sourceType, targetTypes, parameterType);
        if (transformerType is null)
        {
            return null;
        }
        // Constructor arguments are always ordered source, then optional parameter, then optional
        // service provider; the transformer must declare a constructor with exactly that parameter
        // sequence.
        var argumentTypes = new List<Type>() { sourceType };
        var arguments = new List<object>() { original };
        if (parameterType is not null)
        {
            argumentTypes.Add(parameterType);
            arguments.Add(parameter);
        }
        if (withServiceProvider)
        {
            argumentTypes.Add(typeof(IServiceProvider));
            arguments.Add(serviceProvider);
        }
        var constructorInfo = transformerType.GetConstructor(argumentTypes.ToArray());
        if (constructorInfo is null)
        {
            throw new MemberNotFoundException(
                    $"No match finding a \"{transformerType}\" transformer constructor with parameter type \"{parameterType}\".",
                    ".ctor").SetErrorId("BriviNex.{D08E7390}");
        }
        // Exceptions thrown inside the transformer's constructor arrive wrapped in
        // TargetInvocationException.
        return constructorInfo.Invoke(arguments.ToArray());
    }

    protected virtual (Type type, bool withServiceProvider) GetTransformerType(
        // ReSharper disable once UnusedParameter.Global
        [NotNull] Type sourceType, [NotNull] IEnumerable<Type> targetTypes, [CanBeNull] Type parameterType)
    {
        Always.RequiresNotNull(sourceType);
        Always.RequiresNotNull(targetTypes);
        // Only attributes declared directly on the source type are considered, not inherited ones.
        // Every requested target must appear in the attribute's list, and the parameter type name
        // must match exactly. When parameterType is null, only attributes with a null
        // ParameterTypeName match, and the first matching attribute wins.
        var attribute = sourceType.GetCustomAttributesNotNull<InterfaceTransformerAttribute>(false)
                .FirstOrDefault(attribute =>
                        targetTypes.All(type => attribute.TargetTypeNameArray.Contains(type.AssemblyQualifiedName))
                        &&
                        attribute.ParameterTypeName == parameterType?.AssemblyQualifiedName);
        if (attribute is null)
        {
            return (null, false);
        }
        // Throws if the named transformer type cannot be loaded, instead of returning null.
        return (Type.GetType(attribute.TransformerTypeName, true), attribute.WithServiceProvider);
    }
}
