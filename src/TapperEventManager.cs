/*
 * Sends analytics events to a native Android tracker and decides for each event whether it may go
 * out again. Gameplay hooks such as TapperFinishLevel or PurchaseTimesTapper compare counters from
 * InitScript with thresholds and pass event names to SendEvent. SendEvent finds the name in
 * eventlist, asks CheckNeedToSend whether the event's MarkType allows sending, writes a
 * PlayerPrefs mark with SetSendMark and then calls TrackEvent. Marks persist, so Single events go
 * out once per install and the date-keyed types once per day, while Repeat events go out on every
 * call. Start must run before TrackEvent can reach the native class.
 */
using UnityEngine;
using System.Collections.Generic;

public class TapperEventManager : Manager {
    /// <summary>
    /// This handle is created in Start, so it is null before then.
    /// </summary>
    private AndroidJavaClass AdjustTapper;
    private SDKManager m_SDKMgr;
    /// <summary>
    /// This prefix goes into every PlayerPrefs mark key, which keeps the marks apart from other
    /// saved values.
    /// </summary>
    private readonly string KEY = "/!TAPPEREVENTMANGER~/";

    /// <summary>
    /// Maps each event name used by the hooks to its mark type and the token sent to the tracker.
    /// Names must match the strings passed to SendEvent exactly, spaces included. Marks are keyed
    /// on the token, not on the name.
    /// </summary>
    private readonly Dictionary<string, TapperEventDataBase> eventlist = new Dictionary<string, TapperEventDataBase> {
        { "user_main", new TapperEventDataBase(MarkType.Single, "4xps4w") },
        { "user_game", new TapperEventDataBase(MarkType.Single, "ge0evh") },
        { "video_user", new TapperEventDataBase(MarkType.SingleAndReset, "au6tt1") },
        { "video_times", new TapperEventDataBase(MarkType.Repeat, "lwc7pl") },
        { "time_3min", new TapperEventDataBase(MarkType.RepeatAndReset, "fevgmx") },
        { "time_5min", new TapperEventDataBase(MarkType.RepeatAndReset, "41wgjz") },
        { "time_15min", new TapperEventDataBase(MarkType.RepeatAndReset, "6zj7a1") },
        { "time_30min", new TapperEventDataBase(MarkType.RepeatAndReset, "6ylpbp") },

        { "daily login_3", new TapperEventDataBase(MarkType.Repeat, "ezwg3o") },
        { "daily login_5", new TapperEventDataBase(MarkType.Repeat, "s3imd9") },
        { "daily login_7", new TapperEventDataBase(MarkType.Repeat, "nly2xv") },

        { "pass lv_1", new TapperEventDataBase(MarkType.Single, "6wazqa") },
        { "pass lv_5", new TapperEventDataBase(MarkType.Single, "gb2krd") },
        { "pass lv_10", new TapperEventDataBase(MarkType.Single, "gucm0v") },
        { "pass lv_50", new TapperEventDataBase(MarkType.Single, "lhif9a") },
        { "pass lv_100", new TapperEventDataBase(MarkType.Single, "9fovfn") },
        { "pass lv_150", new TapperEventDataBase(MarkType.Single, "nv3tm5") },
        { "pass lv_200", new TapperEventDataBase(MarkType.Single, "fyvcz4") },

        { "open shop_1", new TapperEventDataBase(MarkType.Single, "op65yp") },
        { "open shop_5", new TapperEventDataBase(MarkType.Single, "h4o1dz") },
        { "open shop_10", new TapperEventDataBase(MarkType.Single, "yc0y5l") },
        { "open shop_15", new TapperEventDataBase(MarkType.Single, "2dx2dd") },

        { "gold_100 times", new TapperEventDataBase(MarkType.Repeat, "xrvqxc") },
        { "gold_100 user", new TapperEventDataBase(MarkType.SingleAndReset, "kasdgu") },
        { "gold_525 times", new TapperEventDataBase(MarkType.Repeat, "4rz7fa") },
        { "gold_525 user", new TapperEventDataBase(MarkType.SingleAndReset, "6zmbro") },
        { "gold_1100 times", new TapperEventDataBase(MarkType.Repeat, "g9inm2") },
        { "gold_1100 user", new TapperEventDataBase(MarkType.SingleAndReset, "gyp1rr") },
        { "gold_5200 times", new TapperEventDataBase(MarkType.Repeat, "ibealp") },
        { "gold_5200 user", new TapperEventDataBase(MarkType.SingleAndReset, "grskeq") },
        { "gold_9800 times", new TapperEventDataBase(MarkType.Repeat, "5kffn8") },
        { "gold_9800 user", new TapperEventDataBase(MarkType.SingleAndReset, "3flzik") },
        { "free coins user", new TapperEventDataBase(MarkType.Repeat, "tan1ae") },

        { "buy prop coins_1", new TapperEventDataBase(MarkType.Single, "s7xmsn") },
        { "buy prop coins_3", new TapperEventDataBase(MarkType.Single, "vll8m8") },
        { "buy prop coins_6", new TapperEventDataBase(MarkType.Single, "73nkce") },
        { "buy prop coins_12", new TapperEventDataBase(MarkType.Single, "lu50ju") },

        { "pay 1_user", new TapperEventDataBase(MarkType.Single, "b51l0q") },
        { "pay 2_user", new TapperEventDataBase(MarkType.Single, "px0hns") },
        { "pay 3_user", new TapperEventDataBase(MarkType.Single, "9qh3v3") },
        { "pay 4_user", new TapperEventDataBase(MarkType.Single, "46n3ln") },
        { "pay 5_user", new TapperEventDataBase(MarkType.Single, "onkxlx") },

        { "watch time_3s", new TapperEventDataBase(MarkType.SingleAndReset, "4wosap") },
        { "watch time_10s", new TapperEventDataBase(MarkType.SingleAndReset, "j1uvx5") },
        { "watch time_17s", new TapperEventDataBase(MarkType.SingleAndReset, "vzvmki") },

        { "pay user lv20", new TapperEventDataBase(MarkType.Single, "8lifq8") },
        { "pay user lv40", new TapperEventDataBase(MarkType.Single, "jp1g5b") },
        { "pay user lv60", new TapperEventDataBase(MarkType.Single, "p7hx80") },
        { "pay user lv80", new TapperEventDataBase(MarkType.Single, "cqt1xk") },
        { "pay user lv100", new TapperEventDataBase(MarkType.Single, "oa4ii0") },

        { "gold300_lv25", new TapperEventDataBase(MarkType.Single, "4s1e7w") },
        { "gold300_lv50", new TapperEventDataBase(MarkType.Single, "cfup7q") },
        { "gold300_lv75", new TapperEventDataBase(MarkType.Single, "xc1zef") },
        { "gold300_lv100", new TapperEventDataBase(MarkType.Single, "unvfuk") },
        { "gold300_lv150", new TapperEventDataBase(MarkType.Single, "anjl0e") },

        { "daily_times", new TapperEventDataBase(MarkType.Repeat, "9r7nth") },
        { "daily_video", new TapperEventDataBase(MarkType.Repeat, "8eot5b") },

        { "continue_times", new TapperEventDataBase(MarkType.Repeat, "c8z1ko") },
        { "continue_gold", new TapperEventDataBase(MarkType.Repeat, "ie6019") },
        { "continue_video", new TapperEventDataBase(MarkType.Repeat, "71opoc") },

    };

    private void Start() {
        m_SDKMgr = AppFacade.Instance.GetManager<SDKManager>("SDKManager");
        // The tracker is reached through the named Java class by static calls.
        AdjustTapper = new AndroidJavaClass("com.unity3d.android.AdjustTapper");
    }

    /// <summary>
    /// Calls the static Java method trackEvent with the token. Any exception is logged and
    /// swallowed, including a NullReferenceException when Start has not run yet, so callers never
    /// see a failure.
    /// </summary>
    public void TrackEvent(string eventID) {
        try {
            AdjustTapper.CallStatic("trackEvent", eventID);
        } catch (System.Exception e) {
            Debug.LogError("trackEvent");
            Debug.LogError(e.Message);
        }
    }

    /// <summary>
    /// Only VideoTimes is handled here; any other value does nothing.
    /// </summary>
    public void Tapper(TapperEventType eventType) {
        switch (eventType) {
            case TapperEventType.VideoTimes:
                TapperVideoTimes();
                break;

        }
    }

    /// <summary>
    /// Takes an event name, not a token. Unknown names only log a warning. The mark is written
    /// before TrackEvent, so a native call that fails and is logged still counts as sent and is not
    /// retried.
    /// </summary>
    public void SendEvent(string eventID) {
        TapperEventDataBase e = null;
        if (eventlist.TryGetValue(eventID, out e)) {
            if (CheckNeedToSend(e.eventID, e.markType)) {
                SetSendMark(e.eventID, e.markType);
                Debug.Log("打点ID:" + e.eventID);
                TrackEvent(e.eventID);
            }
        } else {
            Debug.LogWarning(string.Format("event id {0} not found.", eventID));
        }

    }

    /// <summary>
    /// Returns true when no mark exists for the token under its type's key. Repeat always passes,
    /// and any unlisted type falls through to true.
    /// </summary>
    public bool CheckNeedToSend(string eventID, MarkType type) {
        switch (type) {
            case MarkType.Repeat:
                return true;
            case MarkType.Single:
                // A Single mark never expires, so once it is set to 1 the event stays blocked.
                return PlayerPrefs.GetInt(string.Format( "[{0}][{1}]", KEY, eventID), 0) == 0;
            case MarkType.RepeatAndReset:
            case MarkType.SingleAndReset:
                // Both reset types add today's date from ToShortDateString to the key, so each new
                // date string gives a fresh key and the event can be sent again that day. The date
                // format follows the current culture.
                return PlayerPrefs.GetInt(string.Format( "[{0}][{1}][{2}]", KEY, eventID, System.DateTime.Now.ToShortDateString()), 0) == 0;
        }

        return true;
    }

    /// <summary>
    /// This must build the same keys as CheckNeedToSend for each type, or the checks would never
    /// find the marks. Repeat writes nothing.
    /// </summary>
    private void SetSendMark(string eventID, MarkType type) {
        switch (type) {
            case MarkType.Repeat:
                break;
            case MarkType.Single:
                PlayerPrefs.SetInt(string.Format( "[{0}][{1}]", KEY, eventID), 1);
                break;
            case MarkType.RepeatAndReset:
            case MarkType.SingleAndReset:
                PlayerPrefs.SetInt(string.Format("[{0}][{1}][{2}]", KEY, eventID, System.DateTime.Now.ToShortDateString()), 1);
                break;
        }
    }

    /// <summary>
    /// "video_user" goes out only when InitScript reports exactly 1 free-coin video today, and then
    /// at most once per day. "video_times" is sent on every call.
    /// </summary>
    public void TapperVideoTimes() {
        if (InitScript.GetFreeCoinsVideoTimesSomeday(System.DateTime.Now) == 1)
            SendEvent("video_user");
        SendEvent("video_times");
    }

    /// <summary>
    /// Only the first level counts toward "user_game", which is a once-per-install event.
    /// </summary>
    public void TapperStartLevel(int level) {
        if (level == 1) {
            SendEvent("user_game");
        }
    }

    /// <summary>
    /// Thresholds add up, so one call can send several events. Level 60 sends "pass lv_1", "pass
    /// lv_5", "pass lv_10" and "pass lv_50". Each is Single, so later calls skip the ones already
    /// marked.
    /// </summary>
    public void TapperFinishLevel(int level) {
        if (level >= 1) {
            SendEvent("pass lv_1");
        }

        if (level >= 5) {
            SendEvent("pass lv_5");
        }

        if (level >= 10) {
            SendEvent("pass lv_10");
        }

        if (level >= 50) {
            SendEvent("pass lv_50");
        }

        if (level >= 100) {
            SendEvent("pass lv_100");
        }

        if (level >= 150) {
            SendEvent("pass lv_150");
        }

        if (level >= 200) {
            SendEvent("pass lv_200");
        }

        // The gold-and-level events need 300 or more coins at the moment of the call. A player who
        // first has 300 coins at level 80 gets lv25, lv50 and lv75 together.
        if (InitScript.GetCoinsCount() >= 300) {
            if (level >= 25) {
                SendEvent("gold300_lv25");
            }

            if (level >= 50) {
                SendEvent("gold300_lv50");
            }

            if (level >= 75) {
                SendEvent("gold300_lv75");
            }

            if (level >= 100) {
                SendEvent("gold300_lv100");
            }

            if (level >= 150) {
                SendEvent("gold300_lv150");
            }
        }
    }

    /// <summary>
    /// The level comes from InitScript, not from a parameter, and the events need at least one
    /// payment. Level 45 sends "pay user lv20" and "pay user lv40".
    /// </summary>
    public void PayUserFinishLevel() {
        int level = InitScript.GetCurrentLevel();

        if (InitScript.GetTotalPayTimes() > 0) {
            if (level >= 20) {
                SendEvent("pay user lv20");
            }

            if (level >= 40) {
                SendEvent("pay user lv40");
            }

            if (level >= 60) {
                SendEvent("pay user lv60");
            }

            if (level >= 80) {
                SendEvent("pay user lv80");
            }

            if (level >= 100) {
                SendEvent("pay user lv100");
            }
        }
    }

    public void TapperEnterPage(string page) {

        if (page == "home") {
            SendEvent("user_main");
        } else if (page == "shop") {
            // This count comes from InitScript, so it must be updated before this call for the
            // current visit to be counted.
            int timesOpenShop = InitScript.GetTotalPageOpenTimes("shop");
            #region 打点事件 统计进入商店次数达1,5,10,15次
            if (timesOpenShop >= 1) {
                SendEvent("open shop_1");
            }
            if (timesOpenShop >= 5) {
                SendEvent("open shop_5");
            }
            if (timesOpenShop >= 10) {
                SendEvent("open shop_10");
            }
            if (timesOpenShop >= 15) {
                SendEvent("open shop_15");
            }
            #endregion
        }
    }

    /// <summary>
    /// A streak of 7 sends all three events. They are Repeat, so they go out again on every call
    /// while the streak holds.
    /// </summary>
    public void ContinuousLoginTapper() {
        int loginDays = InitScript.GetContinuousLoginDays();

        if (loginDays >= 3) {
            SendEvent("daily login_3");
        }

        if (loginDays >= 5) {
            SendEvent("daily login_5");
        }

        if (loginDays >= 7) {
            SendEvent("daily login_7");
        }
    }

    /// <summary>
    /// Five or more payments send all five Single events, but each one goes out only the first time
    /// its threshold is reached.
    /// </summary>
    public void PurchaseTimesTapper() {
        int times = InitScript.GetTotalPayTimes();
        #region 打点事件 成功付费次数1,2,3,4,5
        if (times >= 1) {
            SendEvent("pay 1_user");
        }

        if (times >= 2) {
            SendEvent("pay 2_user");
        }

        if (times >= 3) {
            SendEvent("pay 3_user");
        }

        if (times >= 4) {
            SendEvent("pay 4_user");
        }

        if (times >= 5) {
            SendEvent("pay 5_user");
        }

        #endregion

    }

    /// <summary>
    /// Each known SKU sends a Repeat event every time and a SingleAndReset event at most once a
    /// day. An unknown SKU sends nothing.
    /// </summary>
    public void PurchaseGoldTapper(string skuid) {
        int purchseTimes = InitScript.GetPurchaseItemTimes(skuid);
        #region 打点事件 金币商品购买次数
        switch (skuid) {
            case "g7_cpbr1803002.coins.0099":
                SendEvent("gold_100 times");
                SendEvent("gold_100 user");
                break;
            case "g7_cpbr1803002.coins.0499":
                SendEvent("gold_525 times");
                SendEvent("gold_525 user");
                break;
            case "g7_cpbr1803002.coins.0999":
                SendEvent("gold_1100 times");
                SendEvent("gold_1100 user");
                break;
            case "g7_cpbr1803002.coins.3999":
                SendEvent("gold_5200 times");
                SendEvent("gold_5200 user");
                break;
            case "g7_cpbr1803002.coins.6999":
                SendEvent("gold_9800 times");
                SendEvent("gold_9800 user");
                break;
        }

        #endregion
    }

    /// <summary>
    /// This is Repeat, so it is sent on every click.
    /// </summary>
    public void FreeCoinClickTimes() {
        SendEvent("free coins user");
    }

    /// <summary>
    /// The thresholds 1, 3, 6 and 12 are cumulative, and each Single event is sent once.
    /// </summary>
    public void BuyPropTimes() {
        int times = InitScript.GetBuyPropTimes();
        #region 打点事件 道具购买次数
        if (times >= 1) {
            SendEvent("buy prop coins_1");
        }

        if (times >= 3) {
            SendEvent("buy prop coins_3");
        }

        if (times >= 6) {
            SendEvent("buy prop coins_6");
        }

        if (times >= 12) {
            SendEvent("buy prop coins_12");
        }

        #endregion
    }

    /// <summary>
    /// These are RepeatAndReset events, which are handled like SingleAndReset: at most once per day
    /// each. A call with 16 minutes sends the 3, 5 and 15 minute events, unless they were already
    /// sent today.
    /// </summary>
    public void GamePlayTimes(int min) {
        #region 打点事件 游戏在线时长
        if (min >= 3) {
            SendEvent("time_3min");
        }

        if (min >= 5) {
            SendEvent("time_5min");
        }

        if (min >= 15) {
            SendEvent("time_15min");
        }

        if (min >= 30) {
            SendEvent("time_30min");
        }

        #endregion
    }

    /// <summary>
    /// A visit of 12 seconds sends the 3 s and 10 s events, each at most once per day.
    /// </summary>
    public void OpenShopPageTimes(int seconds) {
        #region 打点事件 购物页观看时长
        if (seconds >= 3) {
            SendEvent("watch time_3s");
        }

        if (seconds >= 10) {
            SendEvent("watch time_10s");
        }

        if (seconds >= 17) {
            SendEvent("watch time_17s");
        }

        #endregion
    }
}
