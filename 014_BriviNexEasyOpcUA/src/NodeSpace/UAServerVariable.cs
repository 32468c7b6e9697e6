namespace BriviNex.EasyOpc.UA.NodeSpace
{
using System;
using System.Diagnostics;
using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.NodeSpace;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.NodeSpace.Implementation;
using BriviNex.EasyOpc.UA.NodeSpace.Internal;

/// <summary>
/// OPC UA server variable.
/// </summary>
[Serializable]
[DisplayName("OPC-UA Server Variable")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.80.75.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.80.75.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[ToolboxItem(false)]
[TypeConverter(typeof(UAServerVariableConverter))]
public class UAServerVariable : UAVariableFrontEnd, IValueEquatable
{
    /// <summary>
    /// Default access levels (indicates the <see cref="AccessLevels"/> that have the default access method implementation,
    /// which depends on the API and SDK used).
    /// </summary>
    public const UAAccessLevels DefaultAccessLevels = UAAccessLevels.CurrentReadOrWrite;

    /// <summary>
    /// Default value of the property <see cref="BuiltInType" />.
    /// </summary>
    public const UABuiltInType DefaultBuiltInType = UABuiltInType.Null;

    #region Public events

    /// <summary>
    /// Raised to obtain the data for OPC read.
    /// </summary>
    [Description("Raised to obtain the data for OPC read.")]
    [DisplayName("Read")]
    [field: NonSerialized]
    public event EventHandler<UAVariableReadEventArgs> Read;

    /// <summary>
    /// Raised to provide the OPC write data.
    /// </summary>
    [Description("Raised to provide the OPC write data.")]
    [DisplayName("Write")]
    [field: NonSerialized]
    public event EventHandler<UAVariableWriteEventArgs> Write;

    #endregion

    #region Construction

    /// <summary>
    /// Initializes new instance.
    /// </summary>
    public UAServerVariable()
        :
        this("")
    {
    }

    /// <summary>
    /// Initializes new instance.
    /// </summary>
    public UAServerVariable([NotNull] UAServerVariable serverVariable)
        :
        base(Check.PassThroughNonNull(serverVariable, nameof(serverVariable)))
    {
        AccessLevels = serverVariable.AccessLevels;
        BuiltInType = serverVariable.BuiltInType;
        _readSourceTimestamp = serverVariable._readSourceTimestamp;
        _readServerTimestamp = serverVariable._readServerTimestamp;
        _readValue = serverVariable._readValue;
        _writeValue = serverVariable._writeValue;
    }

    /// <summary>
    /// Initializes new instance.
    /// </summary>
    public UAServerVariable([NotNull] string name)
        :
        this(Check.PassThroughNonNull(name, nameof(name)), UABuiltInType.Null)
    {
    }

    /// <summary>
    /// Initializes new instance.
    /// </summary>
    public UAServerVariable([NotNull] string name, UABuiltInType builtInType)
        :
        this(
            Check.PassThroughNonNull(name, nameof(name)),
            Check.PassThroughNonNull(builtInType, nameof(builtInType)), DefaultAccessLevels)
    {
    }

    /// <summary>
    /// Initializes new instance.
    /// </summary>
    public UAServerVariable([NotNull] string name, UABuiltInType builtInType, UAAccessLevels accessLevels)
        :
        base(Check.PassThroughNonNull(name, nameof(name)))
    {
        // Access levels are assigned before the built-in type; both setters only store fields
        // here, because no back-end is attached yet during construction, so the change hooks have
        // nothing to update.
        AccessLevels = accessLevels;
        BuiltInType = builtInType;
    }

    #endregion

    #region Private and protected methods

    /// <summary>
    /// Checks the <see cref="BuiltInType"/> value.
    /// </summary>
    /// <param name="builtInType">The value.</param>
    protected virtual void CheckBuiltInType(UABuiltInType builtInType)
    {
    }

    /// <summary>
    /// Checks specified <see cref="Value"/> value.
    /// </summary>
    /// <param name="value">The value.</param>
    protected virtual void CheckValue([CanBeNull] object value)
    {
    }

    [NotNull]
    protected virtual UAVariableReadEventArgs NewVariableReadEventArgs(
        [CanBeNull] object value, DateTime sourceTimestamp, DateTime serverTimestamp,
        [NotNull] UAStatusCode statusCode, int errorCode)
    {
        // Both timestamps are validated before the attribute data is built, so a rejected time
        // throws before any event handler sees the arguments.
        UAUtilities.ValidateTime(sourceTimestamp, nameof(sourceTimestamp));
        UAUtilities.ValidateTime(serverTimestamp, nameof(serverTimestamp));
        var attributeData = new UAAttributeData(value, statusCode, sourceTimestamp, serverTimestamp);
        return new UAVariableReadEventArgs(attributeData, errorCode);
    }

    [NotNull]
    protected virtual UAVariableWriteEventArgs NewVariableWriteEventArgs(
        [CanBeNull] object value, bool sourceTimestampPresent, DateTime sourceTimestamp,
        bool serverTimestampPresent, DateTime serverTimestamp, bool statusCodePresent,
        [NotNull] UAStatusCode statusCode, int errorCode)
    {
        // Timestamps are validated even when the matching "present" flag is false, so an invalid
        // time still fails here regardless of the flag.
        UAUtilities.ValidateTime(sourceTimestamp, nameof(sourceTimestamp));
        UAUtilities.ValidateTime(serverTimestamp, nameof(serverTimestamp));
        var attributeData = new UAAttributeData(value, statusCode, sourceTimestamp, serverTimestamp);
        return new UAVariableWriteEventArgs(
            attributeData, sourceTimestampPresent, serverTimestampPresent, statusCodePresent, errorCode);
    }

    /// <summary>
    /// Handlers move from the old back-end to the new one so that a variable is never subscribed to
    /// two back-ends, which would raise Read and Write twice for one request.
    /// </summary>
    protected override void OnLeafBackEndChange(ILeafBackEnd oldValue)
    {
        // The base call runs first so that LeafBackEnd already returns the new back-end when it is
        // read below.
        base.OnLeafBackEndChange(oldValue);

        // Remove event handlers from the old back-end
        if (oldValue != null)
        {
            // The old back-end must implement IUAVariableBackEnd; any other leaf back-end makes
            // this cast throw InvalidCastException.
            IUAVariableBackEnd oldBackEnd = (IUAVariableBackEnd)oldValue;
            oldBackEnd.Read -= VariableBackEndOnRead;
            oldBackEnd.Write -= VariableBackEndOnWrite;
        }

        // Establish new back-end
        IUAVariableBackEnd variableBackEnd = (IUAVariableBackEnd)LeafBackEnd;
        // A null new back-end means the variable was detached; the old handlers are already
        // removed, and nothing new is subscribed.
        if (variableBackEnd != null)
        {
            // The current access levels and built-in type are pushed before subscribing, so the
            // first read or write the back-end raises already sees matching settings.
            UpdateBackEndAccessLevels();
            UpdateBackEndBuiltInType();

            // Add event handlers to the new back-end
            variableBackEnd.Read += VariableBackEndOnRead;
            variableBackEnd.Write += VariableBackEndOnWrite;
        }
    }

    protected virtual void RaiseRead([NotNull] UAVariableReadEventArgs e)
    {
        // The delegate is copied to a local so that a handler removed on another thread between
        // the null check and the call cannot cause a NullReferenceException.
        EventHandler<UAVariableReadEventArgs> handler = Read;
        handler?.Invoke(this, e);
    }

    protected virtual void RaiseWrite([NotNull] UAVariableWriteEventArgs e)
    {
        EventHandler<UAVariableWriteEventArgs> handler = Write;
        handler?.Invoke(this, e);
    }

    /// <summary>
    /// Determines whether specified <see cref="UAServerVariable" /> is equal to the current instance
    /// in respect to comparison of their property values.
    /// </summary>
    /// <param name="other">The other object to compare to the current instance.</param>
    /// <returns>
    /// 	<c>true</c> if the specified <see cref="object" /> is equal to this instance;
    /// otherwise, <c>false</c>.
    /// </returns>
    /// <remarks>
    /// <para>
    /// This method should not be called or overridden directly.
    /// </para>
    /// </remarks>
    protected bool ValueEquals([NotNull] UAServerVariable other)
    {
        // Optimization
        if (ReferenceEquals(other, this))
        {
            return true;
        }

        // ReadValue and WriteValue are compared with Equals, so two boxed equal numbers (for
        // example two separately boxed 5s) count as equal.
        return base.ValueEquals(other) &&
            AccessLevels == other.AccessLevels &&
            BuiltInType == other.BuiltInType &&
            IsClsCompliant == other.IsClsCompliant &&
            Equals(ReadValue, other.ReadValue) &&
            Equals(WriteValue, other.WriteValue);
    }

    /// <summary>
    /// Performs a deep clone of the instance.
    /// </summary>
    /// <returns>A newly constructed deep copy of the instance.</returns>
    [return: NotNull]
    private UAServerVariable DeepClone()
    {
        return new UAServerVariable(this);
    }

    [UsedImplicitly]
    // ReSharper disable once UnusedMember.Local
    private void ObjectInvariant()
    {
    }

    private void OnAccessLevelsChange(UAAccessLevels oldValue)
    {
        UpdateBackEndAccessLevels();
    }

    private void OnBuiltInTypeChange(UABuiltInType oldValue)
    {
        UpdateBackEndBuiltInType();
    }

    private void UpdateBackEndAccessLevels()
    {
        if (LeafBackEnd != null)
        {
            LeafBackEnd.AccessLevels = _accessLevels;
        }
    }

    private void UpdateBackEndBuiltInType()
    {
        if (LeafBackEnd != null)
        {
            LeafBackEnd.BuiltInType = _builtInType;
        }
    }

    /// <summary>
    /// User handlers get a fresh argument object filled from the stored read value and timestamps,
    /// with status code 0, instead of the back-end's own object; only the resulting attribute data
    /// is handed back.
    /// </summary>
    private void VariableBackEndOnRead([NotNull] object sender, [NotNull] UAVariableReadEventArgs variableReadEventArgs)
    {
        // The event arguments may be potentially modified by the user's code.
        UAVariableReadEventArgs localVariableReadEventArgs = NewVariableReadEventArgs(
            _readValue, _readSourceTimestamp, _readServerTimestamp, (UAStatusCode)0L, variableReadEventArgs.ErrorCode);

        // Raise event to allow the user code to change these event arguments if it so desires.
        RaiseRead(localVariableReadEventArgs);

        // Copy whatever fields UAVariableReadEventArgs can hand-over to the OPC system.
        UAAttributeData localAttributeData = localVariableReadEventArgs.AttributeData;
        // Only AttributeData is copied back; the error code the user set on the local arguments
        // stays there and does not reach the back-end.
        variableReadEventArgs.AttributeData =  localAttributeData;
    }

    /// <summary>
    /// Value, timestamps, status code and the presence flags from the back-end are copied into a
    /// new argument object, so user handlers see the client's write without holding the back-end's
    /// instance.
    /// </summary>
    private void VariableBackEndOnWrite([NotNull] object sender, [NotNull] UAVariableWriteEventArgs variableWriteEventArgs)
    {
        UAVariableWriteEventArgs localVariableWriteEventArgs = NewVariableWriteEventArgs(
            variableWriteEventArgs.AttributeData.Value,
            variableWriteEventArgs.SourceTimestampPresent,
            variableWriteEventArgs.AttributeData.SourceTimestamp,
            variableWriteEventArgs.ServerTimestampPresent,
            variableWriteEventArgs.AttributeData.ServerTimestamp,
            variableWriteEventArgs.StatusCodePresent,
            variableWriteEventArgs.AttributeData.StatusCode,
            variableWriteEventArgs.ErrorCode);

        // Raise event to allow the user code to change these event arguments if it so desires.
        RaiseWrite(localVariableWriteEventArgs);

        // Copy whatever fields UAVariableWriteEventArgs can hand-over to the OPC system.
        // Copy error code.
        variableWriteEventArgs.ErrorCode = localVariableWriteEventArgs.ErrorCode;
    }

    #endregion

    // Private fields
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private UABuiltInType _builtInType;
    /// <summary>
    /// Set only by the ReadValue setter; until it runs, both read timestamps stay at
    /// default(DateTime).
    /// </summary>
    private DateTime _readSourceTimestamp;
    private DateTime _readServerTimestamp;
    [CanBeNull] [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private object _readValue;
    [CanBeNull] [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private object _writeValue;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private UAAccessLevels _accessLevels = DefaultAccessLevels;

    #region Public properties

    /// <summary>
    /// Designates the access levels of this variable.
    /// </summary>
    /// <value>
    /// The access levels.
    /// </value>

    [Description("The access levels of this variable (e.g. readable, writable).")]
    [DefaultValue(DefaultAccessLevels)]
    [DisplayName("Access Levels")]
    [PropertyBehavior(true)]
    public UAAccessLevels AccessLevels
    {
        get => _accessLevels;
        set
        {
            // The back-end is updated only when the value actually changes; setting the same
            // access levels again does nothing.
            UAAccessLevels oldValue = _accessLevels;
            _accessLevels = value;
            if (_accessLevels != oldValue)
            {
                OnAccessLevelsChange(oldValue);
            }
        }
    }

    /// <summary>
    /// The built-in type used to publish the value in the OPC interface.
    /// </summary>
    /// <value>
    /// The built-in type.
    /// </value>
    [Description("The built-in type of this variable.")]
    [DefaultValue(DefaultBuiltInType)]
    [DisplayName("Built-In Type")]
    [InvalidValueAttribute(null, typeof(ArgumentNullException))]
    [PropertyBehavior(true)]
    public UABuiltInType BuiltInType
    {
        get => _builtInType;
        set
        {
            // The check runs before the field is assigned, so an override that throws leaves the
            // previous built-in type and the back-end unchanged.
            CheckBuiltInType(value);
            UABuiltInType oldValue = _builtInType;
            _builtInType = value;
            if (_builtInType != oldValue)
            {
                OnBuiltInTypeChange(oldValue);
            }
        }
    }

    /// <summary>
    /// Determines whether the value type of the OPC variable is CLS-compliant.
    /// </summary>
    /// <value>
    /// <c>true</c> if the variable is CLS-compliant; <c>false</c> otherwise.
    /// </value>
    [Category("Classification")]
    [Description("Determines whether the value type of the OPC variable is CLS-compliant.")]
    [DisplayName("Is CLS-compliant")]
    [DefaultValue(true)]
    public virtual bool IsClsCompliant => true;

    /// <summary>
    /// The storage for simulated variable values.
    /// </summary>
    /// <value>
    /// The simulated variable storage
    /// </value>
    [Browsable(false)]
    [CanBeNull]
    [DefaultValue(null)]
    [PropertyBehavior(true)]
    public new IUAVariableBackEnd LeafBackEnd
    {
        // The cast throws InvalidCastException if the base holds a leaf back-end that is not an
        // IUAVariableBackEnd.
        get => (IUAVariableBackEnd)base.LeafBackEnd;
        set => base.LeafBackEnd = value;
    }

    /// <summary>
    /// Variable value read by the OPC client.
    /// </summary>
    /// <value>
    /// The read value.
    /// </value>
    [Category("Online")]
    [Description("The variable value seen by OPC reads.")]
    [DisplayName("Read Value")]
    [CanBeNull]
    [DefaultValue(null)]
    [PropertyBehavior(true)]
    public virtual object ReadValue
    {
        get => _readValue;
        set
        {
            // Both timestamps are taken from UtcNow on every assignment, even when the same value
            // is stored again; they are two separate calls and can differ by a tick.
            CheckValue(value);
            _readSourceTimestamp = DateTime.UtcNow;
            _readServerTimestamp = DateTime.UtcNow;
            _readValue = value;
        }
    }

    /// <summary>
    /// Variable value written by the OPC client.
    /// </summary>
    /// <value>
    /// The write value.
    /// </value>
    [Category("Online")]
    [Description("The variable value modified by OPC writes.")]
    [DisplayName("Write Value")]
    [CanBeNull]
    [DefaultValue(null)]
    [PropertyBehavior(true)]
    public virtual object WriteValue
    {
        get => _writeValue;
        set
        {
            // Unlike ReadValue, storing a write value records no timestamp.
            CheckValue(value);
            _writeValue = value;
        }
    }

    #endregion

    #region Public methods

    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    /// <returns>
    /// A string that represents the current object.
    /// </returns>
    public override string ToString()
    {
        return DeclarationString + " [" + BuiltInType + "]";
    }

    #endregion

    #region ICloneable implementation

    /// <summary>
    /// Performs a deep clone of the instance.
    /// </summary>
    /// <returns>A newly constructed deep copy of the instance.</returns>
    public override object Clone()
    {
        return DeepClone();
    }
    #endregion

    #region IValueEquatable Members

    /// <summary>
    /// Determines whether the specified <see cref="System.Object" /> is equal to the current instance
    /// in respect to property values.
    /// </summary>
    /// <param name="other">The other object to compare to the current instance.</param>
    /// <returns>
    /// 	<c>true</c> if the specified <see cref="System.Object" /> is equal to this instance;
    /// otherwise, <c>false</c>.
    /// </returns>
    /// <remarks>
    /// <para>
    /// This method should not be called or overridden directly.
    /// </para>
    /// </remarks>
    public new bool ValueEquals(object other)
    {
        if (other == null)
        {
            return false;
        }

        // Optimization
        if (ReferenceEquals(this, other))
        {
            return true;
        }

        // Values of different runtime types never compare equal, even when the types share a base
        // class.
        if (other.GetType() != GetType())
        {
            return false;
        }

        return ValueEquals((UAServerVariable)other);
    }
    #endregion
}
}
