/// <summary>
/// Task kinds: passing levels, collecting candies, or buying coins a set number of times.
/// </summary>
public enum TaskType {
    PassLevel,
    DestroyItem,
    PurchaseTime
}
