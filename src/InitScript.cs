/*
 * Wraps PlayerPrefs integers under fixed keys. Keys with a placeholder are filled by
 * string.Format, so each page, product, candy, day or task keeps its own count. Getters fall back
 * to 0, except the level, which starts at 1.
 */
using System;
using UnityEngine;

//玩家存档数据 (PlayerPrefs), 每个键只在这里写
public static class InitScript {
    public const string KEY_COINS = "Coins";
    public const string KEY_CURRENT_LEVEL = "CurrentLevel";
    public const string KEY_TOTAL_PAY_TIMES = "TotalPayTimes";
    public const string KEY_CONTINUOUS_LOGIN_DAYS = "ContinuousLoginDays";
    public const string KEY_BUY_PROP_TIMES = "BuyPropTimes";
    /// <summary>
    /// For example, "shop" gives "PageOpenTimes[shop]".
    /// </summary>
    public const string KEY_PAGE_OPEN_TIMES = "PageOpenTimes[{0}]";
    public const string KEY_PURCHASE_ITEM_TIMES = "PurchaseItemTimes[{0}]";
    /// <summary>
    /// Takes ItemDestroyData.GetKey's text, so candy 1 colour 0 reads "ItemDestroyCount[1_0]".
    /// </summary>
    public const string KEY_ITEM_DESTROY_COUNT = "ItemDestroyCount[{0}]";
    /// <summary>
    /// Formats a DateTime as its date only, so every time on one day shares a key and a new day
    /// starts from 0.
    /// </summary>
    public const string KEY_FREE_COINS_VIDEO_TIMES = "FreeCoinsVideoTimes[{0:yyyy-MM-dd}]";
    public const string KEY_TASK_REWARD_CLAIM = "TaskRewardClaim[{0}]";

    public static int GetCoinsCount() {
        return PlayerPrefs.GetInt(KEY_COINS, 0);
    }

    public static void SetCoinsCount(int coins) {
        PlayerPrefs.SetInt(KEY_COINS, coins);
    }

    public static int GetCurrentLevel() {
        return PlayerPrefs.GetInt(KEY_CURRENT_LEVEL, 1);
    }

    public static int GetTotalPayTimes() {
        return PlayerPrefs.GetInt(KEY_TOTAL_PAY_TIMES, 0);
    }

    public static int GetContinuousLoginDays() {
        return PlayerPrefs.GetInt(KEY_CONTINUOUS_LOGIN_DAYS, 0);
    }

    public static int GetBuyPropTimes() {
        return PlayerPrefs.GetInt(KEY_BUY_PROP_TIMES, 0);
    }

    public static int GetTotalPageOpenTimes(string page) {
        return PlayerPrefs.GetInt(string.Format(KEY_PAGE_OPEN_TIMES, page), 0);
    }

    public static int GetPurchaseItemTimes(string skuid) {
        return PlayerPrefs.GetInt(string.Format(KEY_PURCHASE_ITEM_TIMES, skuid), 0);
    }

    public static int GetItemDestroyCount(string key) {
        return PlayerPrefs.GetInt(string.Format(KEY_ITEM_DESTROY_COUNT, key), 0);
    }

    //某天看免费金币视频的次数
    public static int GetFreeCoinsVideoTimesSomeday(DateTime day) {
        return PlayerPrefs.GetInt(string.Format(KEY_FREE_COINS_VIDEO_TIMES, day), 0);
    }

    public static bool IsTaskRewardClaim(int taskID) {
        // Stored as 1 or 0; any other saved number reads as not claimed.
        return PlayerPrefs.GetInt(string.Format(KEY_TASK_REWARD_CLAIM, taskID), 0) == 1;
    }

    public static void SetTaskRewardClaim(int taskID, bool claim) {
        PlayerPrefs.SetInt(string.Format(KEY_TASK_REWARD_CLAIM, taskID), claim ? 1 : 0);
    }
}
