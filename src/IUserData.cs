/// <summary>
/// Declares an empty abstract class with no members or behaviour of its own.
/// </summary>
public abstract class IUserData {

}
