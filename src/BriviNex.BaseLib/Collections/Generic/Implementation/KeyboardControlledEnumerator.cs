using System;
using System.Collections;
using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.BaseLib.Console;

namespace BriviNex.BaseLib.Collections.Generic.Implementation
{
/// <summary>
/// Represents an enumerator that continues enumeration until a key is pressed on keyboard.
/// The implementation is practically a decorator for an existing enumerator.
/// </summary>
/// <typeparam name="T">The type of the items the enumerator will be used for.</typeparam>
internal class KeyboardControlledEnumerator<T> : IEnumerator<T>
{
#region Private Fields

    [NotNull]
    private readonly IEnumerator<T> _enumerator;
    /// <summary>
    /// Once false it stays false; after a stop the enumerator reports no more items even if Reset
    /// is called.
    /// </summary>
    private bool _continue = true;
#endregion

#region Construction

    /// <summary>
    /// Initializes a new <see cref='KeyboardControlledEnumerator{T}' /> instance.
    /// </summary>
    /// <param name="enumerator">The original enumerator to consult for the enumerator decision.</param>
    public KeyboardControlledEnumerator([NotNull] IEnumerator<T> enumerator)
    {
        _enumerator = enumerator;
    }

#endregion

#region IDisposable implementation

    /// <summary>
    /// Performs application-defined tasks associated with freeing, releasing, or
    /// resetting unmanaged resources.
    /// </summary>
    public void Dispose()
    {
        // Disposing this wrapper also disposes the wrapped enumerator, which this class therefore
        // owns.
        _enumerator.Dispose();
    }

#endregion

#region IEnumerator implementation

    /// <summary>
    /// Moves to the next item in the enumeration (if any) and returns a value indicating whether there was one.
    /// </summary>
    /// <remarks>
    /// <para>This method also returns false if the user requested termination of enumeration.</para>
    /// </remarks>
    /// <returns><b>true</b> if there was another item to move to, <b>false</b> otherwise.</returns>
    /// <seealso cref="IEnumerator.MoveNext"/>
    public bool MoveNext()
    {
        // The keyboard is checked before the inner MoveNext, so a stop request never advances the
        // wrapped enumerator.
        return Continue && _enumerator.MoveNext();
    }

    /// <summary>
    /// Resets the underlying enumerator.
    /// </summary>
    /// <seealso cref="IEnumerator.Reset"/>
    public void Reset()
    {
        // Only the inner enumerator is reset; the stop flag is kept.
        _enumerator.Reset();
    }

    /// <summary>
    /// The item at the current enumeration position.
    /// </summary>
    public T Current
    {
        get { return _enumerator.Current; }
    }

    object IEnumerator.Current
    {
        get { return _enumerator.Current; }
    }

#endregion

#region Private Properties

    private bool Continue
    {
        get
        {
            if (!_continue)
            {
                return false;
            }
            // Polled once per MoveNext until it first returns false, and never again after that.
            _continue = ConsoleUtilities.ShouldContinue();
            return _continue;
        }
    }
#endregion
}
}
