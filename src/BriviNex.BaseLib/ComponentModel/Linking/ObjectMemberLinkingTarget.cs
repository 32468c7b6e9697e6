using BriviNex.BaseLib.Reflection.Extensions;

namespace BriviNex.BaseLib.ComponentModel.Linking;

/// <summary>
/// A linking target that is a member of CLR (.NET) object.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
[DisplayName("Object Member Linking Target")]
[Description("A linking target that is a member of CLR (.NET) object.")]
public sealed class ObjectMemberLinkingTarget : LinkingTarget
{
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="targetObject">Object being targeted</param>
    /// <param name="memberInfo">Member (field, property, etc.) being targeted</param>
    public ObjectMemberLinkingTarget([NotNull] Type targetType, [NotNull] object targetObject, [NotNull] MemberInfo memberInfo)
        : base(targetType.PassThroughNonNull(nameof(targetType)))
    {
        // Checked here as well as in the base call, so a null target object or member fails at
        // construction and never later inside GetValue or SetValue.
        targetObject.RequiresNotNull(nameof(targetObject));
        memberInfo.RequiresNotNull(nameof(memberInfo));

        TargetObject = targetObject;
        MemberInfo = memberInfo;
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="targetType">Type of the object</param>
    /// <param name="targetObject">Object being targeted</param>
    /// <param name="memberName">Name of the member (field, property, etc.) being targeted</param>
    [SuppressMessage("CodeQuality", "IDE0079:Remove unnecessary suppression")]
    [SuppressMessage("Usage", "CA2201:Do not raise reserved exception types")]
    public ObjectMemberLinkingTarget([NotNull] Type targetType, [NotNull] object targetObject, [NotNull] string memberName)
        : base(targetType.PassThroughNonNull(nameof(targetType)))
    {
        targetObject.RequiresNotNull(nameof(targetObject));
        memberName.RequiresNotNull(nameof(memberName));

        // The member is looked up on targetType, not on targetObject's runtime type, so a member
        // that only a derived type declares is not found.
        var memberInfo = targetType.GetSingleMember(memberName);

        TargetObject = targetObject;
        // A name that GetSingleMember does not resolve to a member fails at construction, so
        // MemberInfo is never null afterwards.
        MemberInfo = memberInfo ?? throw new MemberNotFoundException(memberName).SetErrorId("BriviNex.{BF5C67DB}");
    }


    /// <summary>
    /// The object being targeted.
    /// </summary>
    [Description("The object being targeted.")]
    [DisplayName("Target Object")]
    [NotNull]
    public object TargetObject { get; }

    /// <summary>
    /// The member being targeted.
    /// </summary>
    [Description("The member being targeted.")]
    [DisplayName("Member Info")]
    [NotNull]
    public MemberInfo MemberInfo { get; }


    /// <summary>
    /// Gets the value of the member in a format specified by the target type.
    /// </summary>
    /// <param name="dataType">Data type (Type object) that should be ideally not lost when converting the target value</param>
    /// <returns>Value.</returns>
    /// <exception cref="TargetAccessException">Thrown when getting the target value raised an exception.</exception>
    public override object? GetValue(Type dataType)
    {
        dataType.RequiresNotNull(nameof(dataType));

        // Resolved before the try block, so a failure here leaves as its own TargetAccessException
        // and is not wrapped by the catch below.
        var memberDataType = DetermineMemberDataType(false);
        try
        {
            object? value = MemberInfo.GetValue(TargetObject, null);
            return ConvertFromTarget(value, memberDataType, dataType);
        }
        catch (Exception exception)
        {
            throw new TargetAccessException(
                $"Cannot get the target value from the {"object member"} '{MemberInfo}' " +
                $"of target type \"{TargetObject.GetType()}\".", exception, this)
                .SetErrorId("BriviNex.{3B35DA19}");
        }
    }

    /// <summary>
    /// Sets the value of the member in a format specified by the target type.
    /// </summary>
    /// <param name="dataType">Data type (Type object) that should be ideally not lost when converting the target value</param>
    /// <param name="value">Value.</param>
    /// <exception cref="TargetAccessException">Thrown when the target data type cannot be determined, or
    /// setting the target value raised an exception.</exception>
    public override void SetValue(Type dataType, object? value)
    {
        dataType.RequiresNotNull(nameof(dataType));

        // An event has no value to store, so for an event member a set means firing the event with
        // the value packed into event arguments.
        if (MemberInfo.MemberType == MemberTypes.Event)
        {
            // We need to raise an event here
            try
            {
                // The flags are handed to FireEvent together with the event name, the target
                // object and the event arguments.
                TargetType.FireEvent(MemberInfo.Name, TargetObject, CreateEventArgs(dataType, TargetType, value, TargetObject),
                    BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic);
            }
            catch (Exception exception)
            {
                throw new TargetAccessException($"Cannot fire event to the target object member '{MemberInfo}' of type \"{TargetObject.GetType()}\".", exception, this).SetErrorId("BriviNex.{2FCB07A1}");
            }
            // Returns early so that the event path never reaches DetermineMemberDataType, which is
            // asked for an input data type.
            return;
        }

        // True asks for the type the member accepts as input (GetInputDataType) rather than the
        // type it yields, because here the value flows into the member.
        var memberDataType = DetermineMemberDataType(true);

        try
        {
            var targetValue = ConvertToTarget(value, dataType, memberDataType);
            MemberInfo.SetValue(TargetObject, targetValue, null);
        }
        catch (Exception exception)
        {
            throw new TargetAccessException(
                $"Cannot set the target value to the {"object member"} '{MemberInfo}' " +
                $"of target type \"{TargetObject.GetType()}\".", exception, this)
                .SetErrorId("BriviNex.{A5594C7D}");
        }
    }

    /// <summary>
    /// Returns a string representation of this instance.
    /// </summary>
    /// <returns>
    /// A string that represents this instance.
    /// </returns>
    [SuppressMessage("Usage", "CA1062:Validate arguments of public methods")]
    [SuppressMessage("CodeQuality", "IDE0079:Remove unnecessary suppression")]
    [SuppressMessage("ReSharper", "AssignNullToNotNullAttribute")]
    [SuppressMessage("ReSharper", "PossibleNullReferenceException")]
    public override string ToString()
    {
        return MemberInfo.Name;
    }


    /// <summary>
    /// Determines the data type of the member.
    /// </summary>
    /// <param name="input">Indication whether we need the variable to be itself input, or output</param>
    /// <returns>The Type object of the member on success; otherwise throws an exception.</returns>
    /// <exception cref="TargetAccessException">When the data type could not be determined.</exception>
    [Throws(typeof(TargetAccessException))]
    [SuppressMessage("CodeQuality", "IDE0079:Remove unnecessary suppression")]
    [SuppressMessage("Usage", "CA2201:Do not raise reserved exception types")]
    [NotNull]
    private Type DetermineMemberDataType(bool input)
    {
        // With input true, GetInputDataType is asked; with input false, GetDataType. Either may
        // return null, which becomes a TargetAccessException here.
        var dataType = input ? MemberInfo.GetInputDataType() : MemberInfo.GetDataType();
        if (dataType == null)
        {
            var exception = new TargetAccessException(
                $"The linking target cannot determine the data type of the {"object member"} '{MemberInfo}' " +
                $"of type \"{TargetObject.GetType()}\".", this)
                .SetErrorId("BriviNex.{062E3BC6}");
            throw exception;
        }
        return dataType;
    }
}
