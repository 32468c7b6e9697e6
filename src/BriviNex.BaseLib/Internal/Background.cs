using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Threading;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.InteropServices.Utilities;

namespace BriviNex.BaseLib.Internal;

/// <summary>
/// Base class for classes implementing <see cref="Lazy{T}"/>-like behavior, artificially driven
/// by forced background thread processing.
/// </summary>
/// <remarks>
/// <para>
/// The idea behind the class is to introduce a permanent warm-up of an otherwise lazily computed value.
/// The value will be eventually computed on a background, which may not be immediate on heavily loaded systems,
/// but should at least have a chance to speed things up somehow.
/// </para>
/// <para>
/// The classes derived from <see cref="Background"/> implement two distinct approaches to forced background pre-fetch of the value:
/// by using threads, or using tasks. Both approaches have their shortcomings. Therefore, you have to make a decision,
/// if you need to publish your software and make it functioning in a way accessible to a general .NET user,
/// or if your software will be used in a well-defined and well-controlled environment.
/// </para>
/// <para>
/// To be safe in terms of functionality, use only <see cref="ThreadBackground{T}"/> in a software that will be deployed generally.
/// Class <see cref="ThreadBackground{T}"/> will behave exactly like its ancestor <see cref="Lazy{T}"/>,
/// when it comes to exception handling, spawning threads, joining threads, etc.
/// </para>
/// <para>
/// Task-based background pre-fetch (<see cref="TaskBackground{T}"/> class) caches the output of the background thread and returns it even
/// if the original call to the value factory has failed, for example, due to missing COM security initialization.
/// In other words, the result of the call to the value factory running on the background thread will be returned
/// even if the value factory will never execute successfully from the main thread.
/// </para>
/// <para>
/// Due to an extra complexity involved in caching of background thread results, either inside <see cref="Lazy{T}"/> and
/// its variants (constructor with <see cref="LazyThreadSafetyMode.ExecutionAndPublication"/> and executing the value factory),
/// or in a task (completion of a parent task needs to be run by a continuation),
/// use the explicit "COM is guaranteed to be initialized" switch, only if you know, for sure, that COM security
/// has been initialized. This is the purpose of the <see cref="ComSecurityIsGuaranteedInitialized"/> static property.
/// When this property is <c>true</c> (on Windows, the default value is <c>false</c>), <c>Background.Create</c> will instantiate <see cref="TaskBackground{T}"/>, otherwise it will instantiate
/// the safe, but heavy <see cref="ThreadBackground{T}"/> class.
/// </para>
/// </remarks>
[ComVisible(false)]
[Designable(false)]
[SuppressMessage("ReSharper", "UnusedAutoPropertyAccessor.Local")]
public abstract class Background: Object2
{
    #region Construction

    /// <summary>
    /// Constructor for derived classes.
    /// </summary>
    protected Background()
    {
        // The construction stack trace is captured only under a debugger, because capturing it is
        // costly and it helps only when tracing where an instance came from.
        if (Debugger.IsAttached)
        {
            StackTrace = Environment.StackTrace;
        }
    }

    #endregion

    #region Public static methods

    /// <summary>
    /// Creates a <see cref="Background"/> instance with the specified initialization function and thread safety mode.
    /// Notice that the extra parameter <paramref name="backgroundThreadPriority"/> may not be respected when <see cref="Background.ComSecurityIsGuaranteedInitialized"/>
    /// is set to <c>true</c>.
    /// </summary>
    [NotNull]
    [SuppressMessage("ReSharper", "LocalizableElement")]
    public static IInitialize<T> Create<T>([NotNull] Func<T> valueFactory, LazyThreadSafetyMode threadSafetyMode, ThreadPriority? backgroundThreadPriority)
    {
        // The static flag is read at each call, so changing it affects only instances created
        // afterwards.
        valueFactory.RequiresNotNull(nameof(valueFactory));

        // The flag is false on Windows by default, so there the thread-based variant is chosen
        // unless a caller opts in. A null priority becomes Normal for threads, while the task
        // variant receives null and then uses the default scheduler.
        return
            !ComSecurityIsGuaranteedInitialized ?
                new ThreadBackground<T>(valueFactory, threadSafetyMode, backgroundThreadPriority.GetValueOrDefault(ThreadPriority.Normal)) :
                new TaskBackground<T>(valueFactory, threadSafetyMode, backgroundThreadPriority);
    }

    #endregion

    #region Private fields

    /// <summary>
    /// Stack trace taken during construction of the instance, if debugger is attached.
    /// </summary>
    [CanBeNull]
    [DefaultValue(null)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string StackTrace { get; }

    /// <summary>
    /// Determines whether COM security is guaranteed to be initialized.
    /// </summary>
    [DefaultValue(false)]
    [Description("Determines whether COM security is guaranteed to be initialized.")]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static bool ComSecurityIsGuaranteedInitialized = !RuntimeInformationUtilities.OSPlatformIsWindows;

    #endregion
}
