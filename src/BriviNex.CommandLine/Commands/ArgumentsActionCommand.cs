/*
 * Builds two argument objects lazily from the factory passed in as the creation context, and moves
 * them around default handling. FromDefault sets CurrentArguments to a typed clone of Arguments,
 * ToDefault makes CurrentArguments the Arguments, and Initialize clears both created flags so the
 * next read rebuilds each from the factory.
 */
using System;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using McMaster.Extensions.CommandLineUtils;

namespace BriviNex.CommandLine.Commands
{

#region Type ArgumentsActionCommand<TArguments>

/// <summary>
/// Base for commands that use arguments supporting the <see cref="ICloneable"/> interface, and
/// use them to execute an action.
/// </summary>
/// <typeparam name="TArguments">The type of the argument.</typeparam>
public abstract class ArgumentsActionCommand<TArguments> : ActionCommand
    where TArguments : ICloneable
{

#region Constructors and Destructor

/// <summary>
/// Constructor.
/// </summary>
protected ArgumentsActionCommand(CommandLineApplication application, CommandBase parentCommand,
    int? interactiveUsage, Func<TArguments> createArgumentsFunction)
    : base(application.PassThroughNonNull("application"), parentCommand,
        Check.PassThroughNonNull(createArgumentsFunction, "createArgumentsFunction"), interactiveUsage)
{
}

#endregion

/// <summary>
/// Arguments to use.
/// </summary>
public TArguments Arguments
{
    get
    {
        if (!this._argumentsCreated)
        {
            // The constructor passes the factory as CreationContext, so this cast only holds while
            // CreationContext keeps that Func.
            var createArgumentsFunction = (Func<TArguments>)this.CreationContext;
            this._arguments = createArgumentsFunction();
            this._argumentsCreated = true;
        }

        return this._arguments;
    }
    private set
    {
        // Marking the value as created keeps the getter from replacing it with a new factory
        // result.
        value.RequiresNotNull("value");
        this._arguments = value;
        this._argumentsCreated = true;
    }
}

protected TArguments CurrentArguments
{
    get
    {
        if (!this._currentArgumentsCreated)
        {
            var createArgumentsFunction = (Func<TArguments>)this.CreationContext;
            this._currentArguments = createArgumentsFunction();
            this._currentArgumentsCreated = true;
        }

        return this._currentArguments;
    }
    set
    {
        value.RequiresNotNull("value");
        this._currentArguments = value;
        this._currentArgumentsCreated = true;
    }
}


protected override void FromDefault()
{
    base.FromDefault();
    this.CurrentArguments = this.Arguments.TypedClone();
}

#region Overrides of CommandBase

protected override void Initialize()
{
    base.Initialize();

    // Only the flags are reset, so the next read of either property calls the factory again and
    // drops the earlier value.
    this._argumentsCreated = false;
    this._currentArgumentsCreated = false;
}

protected override void ToDefault()
{
    base.ToDefault();
    // For reference types both properties then point to one instance until FromDefault clones
    // again.
    this.Arguments = this.CurrentArguments;
}

#endregion

//--------------------------------------------------------------------------
#region Implementation

#region Fields

// For Arguments.
private TArguments _arguments = default!;
private bool _argumentsCreated;
private TArguments _currentArguments = default!;
private bool _currentArgumentsCreated;

#endregion

#endregion
//--------------------------------------------------------------------------
}

#endregion
}
