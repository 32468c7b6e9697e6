using BriviNex.BaseLib.Reflection.Extensions;

namespace BriviNex.BaseLib.ComponentModel.Linking;

/// <summary>
/// A linking target that is an extender property, i.e. implemented by <see cref="IExtenderProvider"/>.
/// </summary>
[ComVisible(false)]
[DisplayName("Extender Property Linking Target")]
[Description("A linking target that is an extender property, i.e. implemented by IExtenderProvider.")]
public sealed class ExtenderPropertyLinkingTarget : LinkingTarget
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ExtenderPropertyLinkingTarget" /> class.
    /// </summary>
    /// <param name="targetType">Type of the target.</param>
    /// <param name="targetObject">The target object.</param>
    /// <param name="extenderProvider">The extender provider that implements the property.</param>
    /// <param name="extenderPropertyName">Name of the extender property.</param>
    public ExtenderPropertyLinkingTarget([NotNull] Type targetType, [NotNull] object targetObject,
        [NotNull] IExtenderProvider extenderProvider, [NotNull] string extenderPropertyName)
        : base(targetType.PassThroughNonNull(nameof(targetType)))
    {
        // Preconditions
        targetObject.RequiresNotNull(nameof(targetObject));
        // All four arguments are required, since every get and set resolves methods through the
        // provider by name on this target object.
        extenderProvider.RequiresNotNull(nameof(extenderProvider));
        extenderPropertyName.RequiresNotNull(nameof(extenderPropertyName));

        // The object, provider and name are stored as they are, and the accessor methods are
        // looked up again on every get and set.
        this.TargetObject = targetObject;
        this.ExtenderProvider = extenderProvider;
        this.ExtenderPropertyName = extenderPropertyName;
    }

    /// <summary>
    /// The name of extender property.
    /// </summary>
    [DisplayName("Extender Property Name")]
    [Description("The name of extender property.")]
    [NotNull]
    public string ExtenderPropertyName { get; }

    /// <summary>
    /// The extender provider that implements the property.
    /// </summary>
    [DisplayName("Extender Provider")]
    [Description("The extender provider that implements the property.")]
    [NotNull]
    public IExtenderProvider ExtenderProvider { get; }

    /// <summary>
    /// The object being targeted.
    /// </summary>
    [DisplayName("Target Object")]
    [Description("The object being targeted.")]
    [NotNull]
    public object TargetObject { get; }

    /// <summary>
    /// Gets the value.
    /// </summary>
    /// <param name="dataType">The type of the target value to get.</param>
    /// <returns>
    /// The value.
    /// </returns>
    [Throws(typeof(TargetAccessException))]
    [CanBeNull]
    public override object GetValue(Type dataType)
    {
        // Preconditions
        dataType.RequiresNotNull(nameof(dataType));

        MethodInfo? getMethod;
        Type targetObjectType;

        try
        {
            // The receiver type comes from the actual target object, so the method lookup follows
            // the runtime type rather than the declared target type.
            Type extendeeValueType = this.ExtenderProvider
                .DetermineExtendeeReceiverType(this.ExtenderPropertyName, !this.CaseSensitive, this.TargetObject);
            getMethod = this.ExtenderProvider
                .DetermineGetMethod(this.ExtenderPropertyName, !this.CaseSensitive, extendeeValueType);
        }
        catch (ExtenderProviderException exception)
        {
            // Only lookup failures from the provider are wrapped here; any other exception thrown
            // during the lookup passes through unwrapped.
            throw new TargetAccessException(
                $"Cannot determine Get method for extender property '{this.ExtenderPropertyName}' of target type \"{this.TargetObject.GetType()}\".",
                    exception, this).SetErrorId("BriviNex.{020D00E9}");
        }
        // Runs outside both try blocks, so an undeterminable data type raises its own
        // TargetAccessException and is not wrapped again.
        targetObjectType = this.DetermineMemberDataType(getMethod);

        try
        {
            // Extender getters take the extended object as their single argument and are invoked
            // on the provider, not on the target.
            object? targetValue = getMethod.Invoke(this.ExtenderProvider, new [] { this.TargetObject });
            // Any failure in the converter or type conversion is caught below and reported with
            // the getter error id.
            return this.ConvertFromTarget(targetValue, targetObjectType, dataType);
        }
        catch (Exception exception)
        {
            throw new TargetAccessException(
                $"Cannot get the target value of the extender property using method '{getMethod}' of target type \"{this.TargetObject.GetType()}\".",
                    exception, this).SetErrorId("BriviNex.{A952B122}");
        }
    }

    /// <summary>
    /// Sets the value.
    /// </summary>
    /// <param name="dataType">The type of the target value to set.</param>
    /// <param name="value">The value to set.</param>
    [Throws(typeof(TargetAccessException))]
    public override void SetValue(Type dataType, object? value)
    {
        // Preconditions
        dataType.RequiresNotNull(nameof(dataType));

        MethodInfo? getMethod;
        MethodInfo? setMethod;
        Type targetObjectType;

        try
        {
            // Both methods are resolved on every call, so nothing is cached between a get and a
            // set.
            Type extendeeValueType = this.ExtenderProvider
                .DetermineExtendeeReceiverType(this.ExtenderPropertyName, !this.CaseSensitive, this.TargetObject);
            getMethod = this.ExtenderProvider
                .DetermineGetMethod(this.ExtenderPropertyName, !this.CaseSensitive, extendeeValueType);
            // The Get method is passed in so the Set method can be matched against it.
            setMethod = this.ExtenderProvider
                .DetermineSetMethod(this.ExtenderPropertyName, !this.CaseSensitive, extendeeValueType, getMethod);
        }
        catch (ExtenderProviderException exception)
        {
            throw new TargetAccessException(
                $"Cannot determine Set method for extender property '{this.ExtenderPropertyName}' of target type \"{this.TargetObject.GetType()}\".",
                    exception, this).SetErrorId("BriviNex.{C68E6FB6}");
        }
        // The value type is taken from the getter, not the setter, so a getter must exist even for
        // writing.
        targetObjectType = this.DetermineMemberDataType(getMethod);

        try
        {
            // Conversion happens inside the try, so a conversion failure is reported as a set
            // failure with the same error id.
            object? targetValue = this.ConvertToTarget(value, dataType, targetObjectType);
            // Extender setters take the extended object followed by the new value.
            setMethod.Invoke(this.ExtenderProvider, new [] { this.TargetObject, targetValue });
        }
        catch (Exception exception)
        {
            throw new TargetAccessException(
                $"Cannot set the target value of the extender property using method '{setMethod}' of target type \"{this.TargetObject.GetType()}\".",
                    exception, this).SetErrorId("BriviNex.{67FA93FC}");
        }
    }

    /// <summary>
    /// Returns a <see cref="System.String" /> that represents this instance.
    /// </summary>
    /// <returns>
    /// A <see cref="System.String" /> that represents this instance.
    /// </returns>
    public override string ToString()
    {
        return this.ExtenderPropertyName;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool CaseSensitive
    {
        // Always true, so every lookup passes ignoreCase as false and property names must match
        // exactly.
        get { return true; }
    }

    /// <summary>
    /// Determines value type of a member that can be used for value type of the linking target.
    /// </summary>
    [Throws(typeof(TargetAccessException))]
    [NotNull]
    private Type DetermineMemberDataType([NotNull] MethodInfo getMethod)
    {
        // Preconditions
        Debug.Assert(getMethod != null);

        // A null here means the getter gave no usable type, and both get and set fail with a
        // dedicated error id.
        Type? result = getMethod.GetDataType();
        if (result == null)
            throw new TargetAccessException(
                $"The linking target cannot determine the data type of the extender property '{this.ExtenderPropertyName}' of type \"{this.TargetObject.GetType()}\". The Get method has been determined to be '{getMethod}'.", this)
                    .SetErrorId("BriviNex.{019153FD}");
        return result;
    }
}
