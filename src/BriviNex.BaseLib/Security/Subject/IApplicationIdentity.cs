namespace BriviNex.BaseLib.Security.Subject;

/// <summary>
/// The identity of an application (as opposed to the identity of a user), in an identity context.
/// Its string form (<see cref="object.ToString"/>) names the application.
/// </summary>
[ComVisible(false)]
[CLSCompliant(true)]
public interface IApplicationIdentity
{
}
