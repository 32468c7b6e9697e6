using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Xaml.Schema;

/// <summary>
/// Provides utility methods that you can use as or from within the ShouldSerialize method, DefaultCtorInvoker
/// action, or CtorDelegateInvoker function.
/// These methods may be looking into the stack and using this knowledge to determine their result.
/// </summary>
[ComVisible(false)]
public static class XamlTypeInvokerUtilities
{
    /// <summary>
    /// This heuristic method determines if the default constructor is being called by XAML deserialization.
    /// It is the responsibility of the caller to verify that it is a default constructor that is actually being
    /// called.
    /// </summary>
    /// <returns>True if the default constructor is called by XAML deserialization.</returns>
    public static bool DefaultCtorActivatedByXaml()
    {
        // The extra skipped frame hides this public wrapper, so both checks start at the caller of
        // DefaultCtorActivatedByXaml.
        return DefaultCtorActivatedByXaml1(1) || DefaultCtorActivatedByXaml2(1);
    }

    /// <summary>
    /// This heuristic method determines if it is called from a ShouldSerialize() method that's being called
    /// by a method that handles the XamlSerializer.ShouldSerializeMethodName as a part of being a "Ds/VS.Serializer"
    /// and hence uses ShouldSerializeMethodHandler for serializing.
    /// </summary>
    /// <returns>True if a ShouldSerialize() method in a type that's a "Ds/VS.Serializer" calls this method.</returns>
    public static bool ShouldSerializeCalledByXaml()
    {
        // Skipping one frame drops this method itself, so frame 0 is the caller.
        var stackTrace = new StackTrace(1, false);
        var framesCount = stackTrace.FrameCount;
        for (var frameIndex = 0; frameIndex < framesCount; frameIndex++)
        {
            var method = stackTrace.GetFrame(frameIndex)!.GetMethod();
            if (method is null)
            {
                continue;
            }

            var methodString = method.ToString();
            if (methodString is null)
            {
                continue;
            }

            // We should be in a frame within a bool ShouldSerialize....() method.
            if (methodString.StartsWith("Boolean ShouldSerialize", StringComparison.Ordinal)
                && methodString.EndsWith("()", StringComparison.Ordinal))
            {
                // We are at a ShouldSerialize call. It should have been invoked from the ShouldSerializeMethodHandler.
                return MethodAtIs(stackTrace, frameIndex + 4, "System.Xaml.Schema.ShouldSerializeResult ShouldSerializeValue(System.Object)")
                    || MethodAtIs(stackTrace, frameIndex + 5, "System.Xaml.Schema.ShouldSerializeResult ShouldSerializeValue(System.Object)");
            }
        }

        return false;
    }

    /// <summary>
    /// This heuristic method determines if it is called from XAML designer.
    /// </summary>
    /// <returns>True if called from XAML designer.</returns>
    public static bool IsCalledByWpfDesigner()
    {
        var stackTrace = new StackTrace(1, false);

        // Only the 10 nearest frames are scanned, which keeps the stack walk cheap.
        var framesCount = Math.Min(stackTrace.FrameCount, 10);
        for (var frameIndex = 0; frameIndex < framesCount; frameIndex++)
        {
            var method = stackTrace.GetFrame(frameIndex)!.GetMethod();
            if (method is null)
            {
                continue;
            }

            // .NET 4.0 WPF Designer: We are within the ShouldSerializeValue method called from the designer.
            if (string.Equals(method.Name, "WpfDesignerShouldSerializeValue"))
            {
                return true;
            }

            // .NET 4.7 WPF Designer: We are within the BuildNodeProperties method of DocumentNodePropertyBuilder.
            if (string.Equals(method.Name, "BuildNodeProperties"))
            {
                if (string.Equals(method.DeclaringType?.Name, "DocumentNodePropertyBuilder"))
                {
                    var str = method.DeclaringType?.ToString();
                    if (str is not null)
                    {
                        // Matching on the declaring type's text accepts either designer assembly
                        // family.
                        if (str.Contains("WpfDesigner") || str.Contains("WpfPlatform"))
                        {
                            return true;
                        }
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// This heuristic method determines if it is called from within a wizard-generated code, loaded from XAML.
    /// </summary>
    /// <returns>True if called from within XAML, wizard-generated code.</returns>
    public static bool IsLoadedFromXaml()
    {
        var stackTrace = new StackTrace(1, false);

        // The loading method can sit deep in the stack, so up to 70 frames are scanned.
        var framesCount = Math.Min(stackTrace.FrameCount, 70);
        for (var frameIndex = 0; frameIndex < framesCount; frameIndex++)
        {
            var method = stackTrace.GetFrame(frameIndex)!.GetMethod();
            if (method is null)
            {
                continue;
            }

            // WPF: We are within the Application.LoadComponent method.
            if (string.Equals(method.Name, "LoadComponent", StringComparison.Ordinal))
            {
                if (string.Equals(method.DeclaringType?.FullName, "System.Windows.Application", StringComparison.Ordinal))
                {
                    return true;
                }
            }
            // Visual Studio designer: We are within the TryUpdateView method of the SceneViewModel class.
            else if (string.Equals(method.Name, "TryUpdateView", StringComparison.Ordinal))
            {
                if (string.Equals(method.DeclaringType?.FullName, "Microsoft.VisualStudio.DesignTools.Designer.ViewModel.SceneViewModel", StringComparison.Ordinal))
                {
                    return true;
                }
            }
        }

        return false;
    }

    private static bool DefaultCtorActivatedByXaml1(int skipFramesExtra)
    {
        // 1 + skipFramesExtra drops this method plus any wrapper frames requested by the caller.
        var stackTrace = new StackTrace(1 + skipFramesExtra, false);
        var framesCount = stackTrace.FrameCount;
        for (var frameIndex = 0; frameIndex < framesCount; frameIndex++)
        {
            var method = stackTrace.GetFrame(frameIndex)!.GetMethod();
            // Only the first parameterless constructor found is examined; the method returns at it
            // whatever the result.
            if (method is not null && method.ToString() == "Void .ctor()")
            {
                // We are within a default constructor. Is it called from the CallCtorDelegate or InvokeDelegate?
                var nextFrameIndex = frameIndex + 1;
                // A constructor in the last captured frame has no caller to inspect.
                if (nextFrameIndex >= framesCount)
                {
                    break;
                }

                var nextMethod = stackTrace.GetFrame(nextFrameIndex)!.GetMethod();
                if (nextMethod is null)
                {
                    return false;
                }

                var nextMethodString = nextMethod.ToString();
                if (nextMethodString == "System.Object CallCtorDelegate(System.Xaml.Schema.XamlTypeInvoker)")
                {
                    return true;
                }

                if (nextMethodString == "Void InvokeDelegate(System.Action`1[System.Object], System.Object)"
                    && nextMethod.DeclaringType!.FullName == "System.Xaml.Schema.XamlTypeInvoker+DefaultCtorXamlActivator")
                {
                    return true;
                }

                return false;
            }
        }

        return false;
    }

    private static bool DefaultCtorActivatedByXaml2(int skipFramesExtra)
    {
        var stackTrace = new StackTrace(1 + skipFramesExtra, false);
        var framesCount = stackTrace.FrameCount;
        for (var frameIndex = 0; frameIndex < framesCount; frameIndex++)
        {
            var method = stackTrace.GetFrame(frameIndex)!.GetMethod();
            if (method is not null)
            {
                if (method.ToString() == "Void .ctor()")
                {
                    // We are within a default constructor. Is it called from the Activator.CreateInstance?
                    for (var nextFrameIndex = frameIndex + 7; nextFrameIndex < frameIndex + 9; nextFrameIndex++)
                    {
                        if (nextFrameIndex >= framesCount)
                        {
                            break;
                        }

                        var nextMethod = stackTrace.GetFrame(nextFrameIndex)!.GetMethod();
                        if (nextMethod is not null)
                        {
                            var nextMethodString = nextMethod.ToString();
                            if (nextMethodString == "System.Object CreateInstanceCritical(System.Type, System.Object[])"
                                && nextMethod.DeclaringType!.FullName == "System.Xaml.Schema.SafeReflectionInvoker")
                            {
                                return true;
                            }
                        }
                    }

                    return false;
                }
            }
        }

        return false;
    }

    private static bool MethodAtIs([NotNull] StackTrace stackTrace, int index, [NotNull] string methodString)
    {
        // The index can run past the end when the ShouldSerialize frame is near the top of the
        // captured stack.
        if (index >= stackTrace.FrameCount)
        {
            return false;
        }

        var method = stackTrace.GetFrame(index)!.GetMethod();
        if (method is null)
        {
            return false;
        }

        return method.ToString() == methodString;
    }
}
