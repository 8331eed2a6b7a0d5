/// <summary>
/// Registered as "IAPManager" on Awake; AddCoins adds to the saved coin total.
/// </summary>
public class IAPManager : Manager {
    public void AddCoins(int count) {
        InitScript.SetCoinsCount(InitScript.GetCoinsCount() + count);
    }
}
