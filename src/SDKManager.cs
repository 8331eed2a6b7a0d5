/// <summary>
/// Adds nothing to Manager: its Awake only registers it as "SDKManager".
/// </summary>
public class SDKManager : Manager {
}
