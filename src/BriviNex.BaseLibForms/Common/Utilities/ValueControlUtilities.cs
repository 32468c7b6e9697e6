/*
 * Finds a CLR value control for an edit type by asking a Prolog engine loaded with library
 * predicates and an embedded value_control.pl resource. The public entry point picks one of two
 * lazily built engines (normal or design mode), gets a memoized ground control term from
 * satisfying_ground_value_control, then turns that term into a CLR object with clr_represent. It
 * checks that the object derives from the base type, implements IValueControl and has the
 * requested traits. Failures come back as ValueResult failures instead of exceptions, and
 * PrologException is caught too. Page id display names are gathered from static int fields of
 * registered types, starting with ControlPageIds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Algorithms.Internal;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.BaseLib.Threading;
using BriviNex.BaseLib.Threading.Extensions;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.DotProlog.Code;
using BriviNex.DotProlog.Execution;
using BriviNex.DotProlog.Execution.Extensions;
using BriviNex.DotProlog.Loading;
using BriviNex.DotProlog.Predicates.ClrInterop;
using BriviNex.DotProlog.Terms;
using BriviNex.DotProlog.Terms.Extensions;

namespace BriviNex.BaseLib.Forms.Common.Utilities;

/// <summary>
/// Provides methods that work with value controls.
/// </summary>
internal static class ValueControlUtilities
{
    /// <summary>
    /// Engine for normal use, built on first access. Lazy keeps the first result, so a failed load
    /// stays a failure and is not retried.
    /// </summary>
    [NotNull]
    private static readonly Lazy<ValueResult<IEngine>> LazyPrologEngineResult = new(() => CreatePrologEngine(false));

    /// <summary>
    /// Engine for design mode, kept apart from the normal one because it is loaded with different
    /// parallelism.
    /// </summary>
    [NotNull]
    private static readonly Lazy<ValueResult<IEngine>> LazyPrologEngineDesignResult = new(() => CreatePrologEngine(true));

    /// <summary>
    /// Caches ground control terms by every search input, including the engine and the service
    /// instances, so different service objects get separate entries.
    /// </summary>
    [NotNull]
    private static readonly MemoizedComputation<(IEngine PrologEngine, Type EditType, Type BaseType,
        int PageId, bool Nullable, bool Polymorphic, bool ReadWrite, (bool ExportedOnly,
        IGetTypeService? GetTypeService, IGetTypesService? GetTypesService)), ValueResult<Term>>
            MemoizedComputation = new(tuple =>
                InternalSatisfyingGroundValueControl(
                    tuple.PrologEngine, tuple.EditType, tuple.BaseType, tuple.PageId, tuple.Nullable, tuple.Polymorphic,
                    tuple.ReadWrite, tuple.Item8.ExportedOnly, tuple.Item8.GetTypeService, tuple.Item8.GetTypesService));

    /// <summary>
    /// Maps page ids to display names; a name may hold a read-only and a read-write form separated
    /// by '/'.
    /// </summary>
    [ElementsNotNull]
    [NotNull]
    private static readonly Dictionary<int, string> IdDisplayNameDictionary = new();

    /// <summary>
    /// Registers the built-in page ids before any display name lookup.
    /// </summary>
    static ValueControlUtilities()
    {
        RegisterPageIdProvidingType(typeof(ControlPageIds));
    }

    /// <summary>
    /// Finds the first satisfying value control and de-represents it.
    /// </summary>
    [NotNull]
    public static ValueResult FirstSatisfyingValueClrControl(
        [NotNull] Type controlType,
        [NotNull] Type editType, int pageId, bool nullable, bool polymorphic, bool readWrite, bool exportedOnly,
        [CanBeNull] IGetTypeService? getTypeService, [CanBeNull] IGetTypesService? getTypesService, bool designMode)
    {
        ValueResult objectResult = default!;
        // The control type goes in as the base type that the found object must derive from.
        objectResult = FirstSatisfyingValueClrControl2(editType, controlType, pageId, nullable, polymorphic, readWrite,
            exportedOnly, getTypeService, getTypesService, designMode);
        // A success is rewrapped around the same value, and a failure passes through unchanged.
        return objectResult.Succeeded ? ValueResult.Success(objectResult.Value) : objectResult;
    }

    /// <summary>
    /// Returns a display name from a value control id.
    /// </summary>
    [NotNull]
    public static string GetValueControlIdDisplayName(int valueControlId, bool readWrite)
    {
        // Unknown ids fall back to their decimal text, e.g. 42 gives "42".
        if (!IdDisplayNameDictionary.TryGetValue(valueControlId, out var displayName))
            return valueControlId.ToString();
        var index = readWrite ? 1 : 0;
        // For example, "Text/TextEdit" gives "TextEdit" when readWrite is true and "Text" when it
        // is false.
        var parts = displayName.Split('/');
        var length = parts.Length;
        // A name with no '/' has one part, so index 1 is out of range and the whole name is
        // returned for both modes.
        return (index >= length) ? displayName : parts[index];
    }

    /// <summary>
    /// Registers a page ID-providing type.
    /// </summary>
    public static void RegisterPageIdProvidingType([NotNull] Type idProvidingType)
    {
        // Takes public fields that are static and int-typed; other fields are ignored.
        var fieldInfos = idProvidingType.GetFields().Where(info => info.IsStatic &&
            info.FieldType.IsSameOrSubclassOf(typeof(int)));
        foreach (var fieldInfo in fieldInfos)
        {
            var pageId = (int)fieldInfo.GetValue(null, null);
            var displayName = fieldInfo.GetDisplayName();
            // A repeated page id overwrites the earlier name, so the last registration wins.
            IdDisplayNameDictionary[pageId] = displayName;
        }
    }

    /// <summary>
    /// Creates the Prolog engine.
    /// </summary>
    [NotNull]
    private static ValueResult<IEngine> CreatePrologEngine(bool designMode)
    {
        // The module's database receives all consulted predicates before the engine is handed out.
        var module = new Module();
        var engine = new Engine(new Program(module));

        // Load predicate definitions.
        var parallelism = designMode ? Parallelism.None : Parallelism.Default;
        // Design mode passes Parallelism.None instead of Parallelism.Default to the consults.
        var exception = TryConsultAll(module.Database, parallelism);
        if (exception is not null)
            return ValueResult.Failure<IEngine>(exception);

        // The engine is returned only when every consult succeeded.
        return ValueResult.Success<IEngine>(engine);
    }

    /// <summary>
    /// Turns the cached ground term into a CLR object and checks it, in order: it must exist, be a
    /// CLR object, be non-null, derive from baseType, implement IValueControl and match the four
    /// traits.
    /// </summary>
    [NotNull]
    private static ValueResult FirstSatisfyingValueClrControl([NotNull] IEngine prologEngine,
        [NotNull] Type editType, [NotNull] Type baseType, int pageId, bool nullable, bool polymorphic, bool readWrite, bool exportedOnly,
        [CanBeNull] IGetTypeService? getTypeService, [CanBeNull] IGetTypesService? getTypesService)
    {
        // A failed search is returned as is, and no representation is attempted.
        var termResult = SatisfyingGroundValueControl(prologEngine, editType, baseType,
            pageId, nullable, polymorphic, readWrite, exportedOnly, getTypeService, getTypesService);
        if (!termResult.Succeeded)
            return termResult;

        var term = termResult.Value;
        try
        {
            // The first argument of clr_represent receives the CLR object; the second is a fresh
            // variable that nothing reads.
            var variable = new DotProlog.Terms.Variable();
            var termExpression = new NTerm("clr_represent")
            {
                variable,
                new DotProlog.Terms.Variable(),
                term
            };
            // Only the first solution is used; any further solutions are never enumerated.
            var solution = prologEngine.Call((Term)termExpression, GetServiceProvider(prologEngine, getTypeService, getTypesService)).FirstOrDefault();
            if (solution is null)
                return ValueResult.Failure(new CustomException(
                    $"Failure de-representing the satisfying value control for edit type \"{editType}\".").
                    SetErrorId("BriviNex.{1390C998}"));
            // The variable may be bound to a non-CLR term, whose term type is named in the error.
            if (!variable.TryGetClrObjectValue(out var objectValue))
                return ValueResult.Failure(new CustomException(
                    $"The satisfying value control representation for edit type \"{editType}\" does not result in a CLR object, but rather '{variable.TermType}'.").
                    SetErrorId("BriviNex.{379DAD3B}"));
            if (objectValue is null)
                return ValueResult.Failure(new CustomException(
                    $"The satisfying value control representation for edit type \"{editType}\" results in a null reference.").
                    SetErrorId("BriviNex.{BD5B2A06}"));
            // Catches a control that satisfies the predicate but is not of the caller's control
            // type.
            if (!objectValue.GetType().IsSameOrSubclassOf(baseType))
                return ValueResult.Failure(new CustomException(
                    $"The satisfying value control found (\"{objectValue}\") for edit type \"{editType}\" does not derive from the base type \"{baseType}\".").
                    SetErrorId("BriviNex.{3CE169BD}"));
            if ((objectValue is not IValueControl valueControl))
                return ValueResult.Failure(new CustomException(
                    $"The satisfying value control found (\"{objectValue}\") for edit type \"{editType}\" does not implement the {nameof(IValueControl)} interface.").
                    SetErrorId("BriviNex.{62E7E834}"));
            // Page id, nullability, polymorphism and read-write mode are checked against the
            // request; exportedOnly is not compared here.
            if (valueControl.PageId != pageId || valueControl.IsNullable != nullable ||
                valueControl.IsPolymorphic != polymorphic || valueControl.IsReadWrite != readWrite)
                return ValueResult.Failure(new CustomException(
                    $"The traits of the satisfying value control found (\"{objectValue}\") for edit type \"{editType}\" differ from the requirements passed into the search.\n\n" +
                    $"Page Id: {pageId} -> {valueControl.PageId}\n" +
                    $"Nullable: {nullable.ToYesOrNoString()} -> {valueControl.IsNullable.ToYesOrNoString()}\n" +
                    $"Polymorphic: {polymorphic.ToYesOrNoString()} -> {valueControl.IsPolymorphic.ToYesOrNoString()}\n" +
                    $"Read-write: {readWrite.ToYesOrNoString()} -> {valueControl.IsReadWrite.ToYesOrNoString()} ").
                    SetErrorId("BriviNex.{35E823F7}"));
            return ValueResult.Success(objectValue);
        }
        catch (PrologException exception)
        {
            // Errors raised by the engine during representation become failures rather than
            // propagating.
            return ValueResult.Failure(exception);
        }
    }

    /// <summary>
    /// Chooses the engine for the mode and forwards to the search; an engine load failure is
    /// returned as the result.
    /// </summary>
    [NotNull]
    private static ValueResult FirstSatisfyingValueClrControl2([NotNull] Type editType, [NotNull] Type baseType, int pageId, bool nullable, bool polymorphic,
        bool readWrite, bool exportedOnly, [CanBeNull] IGetTypeService? getTypeService, [CanBeNull] IGetTypesService? getTypesService, bool designMode)
    {
        var engineResult = designMode ? PrologEngineDesignResult : PrologEngineResult;
        if (!engineResult.Succeeded)
            return engineResult;
        var prologEngine = engineResult.Value;
        return FirstSatisfyingValueClrControl(prologEngine, editType, baseType, pageId, nullable, polymorphic,
            readWrite, exportedOnly, getTypeService, getTypesService);
    }

    /// <summary>
    /// Builds a new provider for each query so the Prolog predicates resolve types through the
    /// caller's services.
    /// </summary>
    [NotNull]
    private static IServiceProvider GetServiceProvider([NotNull] IEngine prologEngine,
        [CanBeNull] IGetTypeService? getTypeService, [CanBeNull] IGetTypesService? getTypesService)
    {
        // Wraps the engine's own provider, so services that are not overridden still come from the
        // engine.
        var serviceProvider = new OverridingServiceProvider(prologEngine.ServiceProvider);
        serviceProvider.AddServiceOverride(typeof(IGetTypeService), getTypeService ?? SystemGetTypeService.Instance);
        serviceProvider.AddServiceOverride(typeof(IGetTypesService), getTypesService ?? SystemGetTypesService.Instance);
        return serviceProvider;
    }

    /// <summary>
    /// Runs satisfying_ground_value_control(EditType, PageId, Nullable, Polymorphic, ReadWrite,
    /// ExportedOnly, Control), with the booleans passed as atoms, and yields the Control term.
    /// </summary>
    [NotNull]
    private static ValueResult<Term> InternalSatisfyingGroundValueControl([NotNull] IEngine prologEngine,
        [NotNull] Type editType, [NotNull] Type baseType, int pageId, bool nullable, bool polymorphic,
        bool readWrite, bool exportedOnly, [CanBeNull] IGetTypeService? getTypeService, [CanBeNull] IGetTypesService? getTypesService)
    {
        try
        {
            var variable = new Variable();
            var termExpression = new NTerm("satisfying_ground_value_control")
            {
                new ClrObject(editType),
                (NTerm)pageId,
                ClrInteropUtilities.BooleanToAtom(nullable),
                ClrInteropUtilities.BooleanToAtom(polymorphic),
                ClrInteropUtilities.BooleanToAtom(readWrite),
                ClrInteropUtilities.BooleanToAtom(exportedOnly),
                variable
            };
            // Only the first solution counts; no solution becomes a failure that lists the search
            // inputs.
            var solution = prologEngine.Call((Term)termExpression, GetServiceProvider(prologEngine, getTypeService, getTypesService)).FirstOrDefault();
            if (solution is null)
                return ValueResult.Failure<Term>(new CustomException(
                    "No solution for satisfying value control found.\n\n" +
                    $"Edit type: {editType}\n" +
                    $"Page Id: {pageId}\n" +
                    $"Nullable: {nullable.ToYesOrNoString()}\n" +
                    $"Polymorphic: {polymorphic.ToYesOrNoString()}\n" +
                    $"Read-write: {readWrite.ToYesOrNoString()}").
                    SetErrorId("BriviNex.{8447D3E5}"));
            // The query variable itself is returned, and the caller passes it to clr_represent as
            // the control term.
            return ValueResult.Success<Term>(variable);
        }
        catch (PrologException exception)
        {
            return ValueResult.Failure<Term>(exception);
        }
    }

    /// <summary>
    /// Looks up the ground term through the memoized computation, so repeated searches with equal
    /// inputs reuse the stored result.
    /// </summary>
    [NotNull]
    private static ValueResult<Term> SatisfyingGroundValueControl([NotNull] IEngine prologEngine,
        [NotNull] Type editType, [NotNull] Type baseType, int pageId, bool nullable, bool polymorphic, bool readWrite, bool exportedOnly,
        [CanBeNull] IGetTypeService? getTypeService, [CanBeNull] IGetTypesService? getTypesService)
    {
        // The last three inputs are packed into a nested tuple, which the computation unpacks as
        // Item8.
        return MemoizedComputation.Yield((prologEngine, editType, baseType,
            pageId, nullable, polymorphic, readWrite, (exportedOnly, getTypeService, getTypesService)));
    }

    /// <summary>
    /// Tries all consults.
    /// </summary>
    [CanBeNull]
    public static Exception? TryConsultAll([NotNull] IDatabase database, [NotNull] IParallelism parallelism)
    {
        // Consults nine named libraries plus value_control.pl, an embedded resource of this
        // assembly named after this class's namespace.
        var loader = new Loader(database);
        // Each consult returns an exception or null; nulls are dropped, and what remains becomes
        // null, that single exception or an aggregate.
        return ExceptionUtilities.NoneOrSingleOrAggregate(
            parallelism.Select(
                new Func<Exception?>[]
                {
                    () => loader.TryConsultLibrary("apply"),
                    () => loader.TryConsultLibrary("clr"),
                    () => loader.TryConsultLibrary("lists"),
                    () => loader.TryConsultLibrary("pairs"),
                    () => loader.TryConsultLibrary("System.AppDomain"),
                    () => loader.TryConsultLibrary("System.Array"),
                    () => loader.TryConsultLibrary("System.Reflection.Assembly"),
                    () => loader.TryConsultLibrary("System.Reflection.MemberInfo"),
                    () => loader.TryConsultLibrary("System.Type"),
                    () => loader.TryConsultManagedResource(UriUtilities.
                        MakeNetResourceUri(typeof(ValueControlUtilities).Assembly.FullName,
                            typeof(ValueControlUtilities).Namespace + ".value_control.pl"))
                },
                func => func())
            .Where(exception => exception is not null));
    }

    /// <summary>
    /// Gets the prolog engine result.
    /// </summary>
    [NotNull]
    private static ValueResult<IEngine> PrologEngineResult => LazyPrologEngineResult.Value;

    /// <summary>
    /// Gets the Prolog engine for design-mode result.
    /// </summary>
    [NotNull]
    private static ValueResult<IEngine> PrologEngineDesignResult => LazyPrologEngineDesignResult.Value;
}
