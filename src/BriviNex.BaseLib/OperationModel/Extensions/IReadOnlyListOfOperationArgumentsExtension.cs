using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.OperationModel.Extensions;

/// <summary>
/// Provides extension methods for the <see cref="IReadOnlyList{OperationArguments}" /> interface.
/// </summary>
[ComVisible(false)]
public static class IReadOnlyListOfOperationArgumentsExtension
{
    #region Extension methods
    /// <summary>
    /// Performs a function that accepts an array of <see cref="OperationArguments" /> and returns an array of
    /// <see cref="OperationResult" />, merging equivalent operations so that the unique operations represented
    /// with the given arguments are only performed once and their results distributed to all the original results.
    /// </summary>
    /// <param name="argumentsList">
    /// The operation argument input list.
    /// </param>
    /// <param name="arrayOperationFunction">
    /// Function to perform.
    /// </param>
    /// <typeparam name="TArguments">
    /// Type of the arguments in the <paramref name="argumentsList" />.
    /// </typeparam>
    /// <typeparam name="TResult">
    /// Type of the results of the <paramref name="arrayOperationFunction" />.
    /// </typeparam>
    /// <returns>
    /// The results of the invocation, in order corresponding to elements of the
    /// <paramref name="argumentsList" />.
    /// </returns>
    /// <exception cref="ArgumentNullException">
    /// <para><paramref name="argumentsList" /> is <see langword="null" />.</para>
    /// <para>Or</para>
    /// <para><paramref name="arrayOperationFunction" /> is <see langword="null" />.</para>
    /// </exception>
    [NotNull]
    [ItemNotNull]
    public static TResult[] MergingPerform<TArguments, TResult>(
        [NotNull] [ItemNotNull] this IReadOnlyList<TArguments> argumentsList,
        [NotNull] Func<TArguments[], TResult[]> arrayOperationFunction)
        where TArguments : OperationArguments
        where TResult : OperationResult
    {
        // Every element has to be non-null, since each is cloned and used as a key in the
        // dictionary.
        argumentsList.RequiresAllNotNull(nameof(argumentsList));
        arrayOperationFunction.RequiresNotNull(nameof(arrayOperationFunction));

        int argumentsListCount = argumentsList.Count;
        // With zero or one argument nothing is merged and the function receives the arguments,
        // State included, unchanged.
        if (argumentsListCount <= 1)
            return arrayOperationFunction.Invoke(argumentsList.ToArray());

        // Distinguish unique operations
        var map = new Dictionary<TArguments, List<int>>();
        for (int index = 0; index < argumentsListCount; index++)
        {
            // The cloning is shallow, so the caller's objects keep their State while the
            // prototype's State is cleared.
            TArguments argumentsPrototype = (TArguments)argumentsList[index].MemberwiseClone();
            // State is cleared so that requests differing only in caller state hash and compare
            // the same, provided the type's Equals ignores or compares State.
            argumentsPrototype.State = null;
            // Deduplication depends on the Equals and GetHashCode of TArguments; with reference
            // equality, nothing is merged.
            if (!map.TryGetValue(argumentsPrototype, out List<int> indexList))
            {
                indexList = [];
                // Key order is fixed by the order of insertion, so uniqueArgsList below is paired
                // by index with uniqueResultsList.
                map.AddNew(argumentsPrototype, indexList);
            }

            // The indices keep their original order, so each duplicate gets a result back in its
            // own position.
            indexList.Add(index);
        }

        // Perform unique operations
        TArguments[] uniqueArgsList = map.Keys.ToArray();
        // The function is expected to return exactly one result per unique argument, in the same
        // order; it receives the prototypes, whose State is null.
        TResult[] uniqueResultsList = arrayOperationFunction.Invoke(uniqueArgsList);

        // Distribute the results to all original duplicates
        var resultsList = new TResult[argumentsListCount];
        for (int uniqueIndex = 0; uniqueIndex < uniqueArgsList.Length; uniqueIndex++)
        {
            TResult uniqueResult = uniqueResultsList[uniqueIndex];
            TArguments uniqueArguments = uniqueArgsList[uniqueIndex];

            List<int> indices = map[uniqueArguments];
            // A single caller takes the result object itself, with no copy.
            if (indices.Count == 1)
            {
                int index = indices[0];
                uniqueResult.State = argumentsList[index].State;
                resultsList[index] = uniqueResult;
            }
            else
            {
                foreach (int index in indices)
                {
                    // Each duplicate gets its own shallow copy, so the State can differ while
                    // Value and Exception are shared by reference.
                    var copyResult = (TResult)uniqueResult.MemberwiseClone();
                    copyResult.State = argumentsList[index].State;
                    resultsList[index] = copyResult;
                }
            }
        }

        // Every position is filled, because each index was recorded under exactly one key.
        return resultsList;
    }

    /// <summary>
    /// Performs a function that accepts an array of <see cref="OperationArguments" /> and returns an array of
    /// <see cref="OperationResult" />, preserving the <see cref="OperationArguments.State" /> from the input
    /// to the output.
    /// </summary>
    /// <param name="argumentsList">
    /// The operation argument input list.
    /// </param>
    /// <param name="arrayOperationFunction">
    /// Function to perform.
    /// </param>
    /// <typeparam name="TArguments">
    /// Type of the arguments in the <paramref name="argumentsList" />.
    /// </typeparam>
    /// <typeparam name="TResult">
    /// Type of the results of the <paramref name="arrayOperationFunction" />.
    /// </typeparam>
    /// <returns>
    /// The results of the invocation, in order corresponding to elements of the
    /// <paramref name="argumentsList" />.
    /// </returns>
    /// <exception cref="ArgumentNullException">
    /// <para><paramref name="argumentsList" /> is <see langword="null" />.</para>
    /// <para>Or</para>
    /// <para><paramref name="arrayOperationFunction" /> is <see langword="null" />.</para>
    /// </exception>
    [NotNull]
    [ItemNotNull]
    public static TResult[] PreserveStates<TArguments, TResult>(
        [NotNull] [ItemNotNull] this IReadOnlyList<TArguments> argumentsList,
        [NotNull] Func<TArguments[], TResult[]> arrayOperationFunction)
        where TArguments : OperationArguments
        where TResult : OperationResult
    {
        argumentsList.RequiresAllNotNull(nameof(argumentsList));
        arrayOperationFunction.RequiresNotNull(nameof(arrayOperationFunction));

        // The function receives the caller's own argument objects, State included.
        TArguments[] argsList = argumentsList.ToArray();
        TResult[] resultsList = arrayOperationFunction.Invoke(argsList);
        for (int index = 0; index < argsList.Length; index++)
        {
            // The results must be at least as many as the arguments and in the same order; a
            // shorter array causes an IndexOutOfRangeException.
            resultsList[index].State = argsList[index].State;
        }

        return resultsList;
    }
    #endregion
}
