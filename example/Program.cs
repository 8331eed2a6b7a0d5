/*
 * Drives the game's scripts in fixed steps and prints what they leave. Each section builds objects
 * through the helpers, seeds PlayerPrefs, then moves time only with Engine.RunFrame, so Start,
 * Update, timers and end-of-frame destroys land in frames Main chooses. PlayerPrefs, AppFacade and
 * EventManager.main are static, so state such as the coin count carries across sections. Loading
 * comes last because finishing a scene load destroys every live object.
 */
using System;
using System.Collections.Generic;
using FruitGarden;
using TinyTeam.UI;
using UnityEngine;
using UnityEngine.UI;

// Plays Unity's part: builds the objects a scene holds, runs frames, clicks, and prints what the scripts did.
public static class Program {
    public static T Make<T>(string name) where T : Component {
        // The new object is active, so AddComponent adds any RequireComponent types and then runs
        // the script's Awake before returning.
        return new GameObject(name).AddComponent<T>();
    }

    // the candies' objects, registered in InResources (filled while inactive, then activated, as a scene load does)
    public static InResources BuildResources() {
        var items = new List<InResInfo>();
        foreach (var name in new[] { "Item_1_0", "Item_8_0" }) {
            var candy = Make<SpriteRenderer>(name);
            candy.sprite = new Sprite { name = name };
            // ItemFactory asks for "Item/Item_{id}_{color}", so these two stand for candies 1 and
            // 8, colour 0.
            items.Add(new InResInfo(candy.gameObject, "Item"));
        }
        var go = new GameObject("InResources");
        // While the object is inactive its scripts are not woken, so InResources' Awake runs only
        // at SetActive(true), after cItems is set.
        go.SetActive(false);
        go.AddComponent<InResources>().cItems = items;
        go.SetActive(true);
        return InResources.Main;
    }

    public static TapperEventManager BuildManagers() {
        var go = new GameObject("Managers");
        go.AddComponent<SDKManager>();
        go.AddComponent<IAPManager>();
        go.AddComponent<TapperEventManager>();
        // Awake already ran in AddComponent, where Manager registered each manager by class name;
        // this frame runs Start and Update.
        Engine.RunFrame(0.1f);
        // A name other than the registered class name, or a different type, gives null.
        return AppFacade.Instance.GetManager<TapperEventManager>("TapperEventManager");
    }

    // a row of the task list, and the popup that a claim opens
    public static TaskItem BuildRow() {
        // GetPropPage's Awake hides its object; coinsText is set afterwards, and that Awake does
        // not use it.
        Make<GetPropPage>("GetPropPage").coinsText = Make<Text>("Coins");
        var row = Make<TaskItem>("TaskItem");
        row.LvText = Make<Text>("Lv");
        row.Lv = row.LvText.transform;
        row.IconImage = Make<Image>("Icon");
        row.Icon = row.IconImage.transform;
        row.complete = new GameObject("Complete").transform;
        row.claim = Make<Button>("Claim");
        row.description = Make<Text>("Description");
        row.rewardText = Make<Text>("Reward");
        row.processText = Make<Text>("Process");
        row.slider = Make<Slider>("Slider");
        row.CoinIcon = new Sprite { name = "coin", size = new Vector2(32f, 32f) };
        // The fields are set after TaskItem's Awake but before its Start, which this frame runs.
        Engine.RunFrame(0.1f);
        return row;
    }

    // a loading scene's object: LoadingSence and its slider
    public static LoadingSence BuildLoading(string sceneName) {
        var loading = Make<LoadingSence>("Loading");
        // Set by reflection, as Unity's serializer would set it, after Awake and before Start in
        // the next frame.
        Engine.SetSerializedField(loading, "m_SenceName", sceneName);
        Engine.SetSerializedField(loading, "slider", loading.gameObject.AddComponent<Slider>());
        return loading;
    }

    public static string Describe(TaskItem row) {
        // Shows the Lv text when the Lv object is active, else the icon sprite's name; claim is
        // hidden, ready if interactable, else locked.
        return string.Format("{0} [{1}] {2} slider {3:F2}, claim {4}, complete {5}", row.description.text,
            row.Lv.gameObject.activeSelf ? "Lv " + row.LvText.text : row.IconImage.overrideSprite.name,
            row.processText.text, row.slider.value,
            !row.claim.gameObject.activeSelf ? "hidden" : row.claim.interactable ? "ready" : "locked",
            row.complete.gameObject.activeSelf);
    }

    public static void Main() {
        PlayerPrefs.DeleteAll();

        Console.WriteLine("== Resources");
        var resources = BuildResources();
        Console.WriteLine("Load(\"Item/Item_1_0\") = {0}; Load(\"Item/Nothing\") is null: {1}",
            resources.Load("Item/Item_1_0").name, resources.Load("Item/Nothing") == null);

        Console.WriteLine("== Analytics: managers registered, TapperEventManager tracks Adjust tokens");
        var tapper = BuildManagers();
        // Keys use InitScript's formats, such as "PageOpenTimes[shop]" and today's video key, so
        // they match what InitScript's getters read.
        PlayerPrefs.SetInt(InitScript.KEY_CURRENT_LEVEL, 41);
        PlayerPrefs.SetInt(InitScript.KEY_TOTAL_PAY_TIMES, 2);
        PlayerPrefs.SetInt(string.Format(InitScript.KEY_PAGE_OPEN_TIMES, "shop"), 5);
        PlayerPrefs.SetInt(string.Format(InitScript.KEY_FREE_COINS_VIDEO_TIMES, DateTime.Now), 1);
        Console.WriteLine("-- home twice (Single: once ever)");
        tapper.TapperEnterPage("home");
        tapper.TapperEnterPage("home");
        Console.WriteLine("-- shop opened 5 times");
        tapper.TapperEnterPage("shop");
        Console.WriteLine("-- paid twice, level 41");
        tapper.PurchaseTimesTapper();
        tapper.PayUserFinishLevel();
        Console.WriteLine("-- first video today, twice (video_user once a day, video_times each time)");
        tapper.Tapper(TapperEventType.VideoTimes);
        tapper.Tapper(TapperEventType.VideoTimes);
        tapper.SendEvent("no such event");

        Console.WriteLine("== Task list");
        var row = BuildRow();
        PlayerPrefs.SetInt(InitScript.KEY_CURRENT_LEVEL, 11);
        // ItemDestroyCount[1_0] = 30, so candy 1 colour 0 starts with 30 counted and candy 8 with
        // none.
        PlayerPrefs.SetInt(string.Format(InitScript.KEY_ITEM_DESTROY_COUNT, ItemDestroyData.GetKey(1, 0)), 30);
        var tasks = new[] {
            new TaskData(2, TaskType.DestroyItem, 50, 20, new BaseItemData { id = 1, color = 0 }),
            new TaskData(3, TaskType.DestroyItem, 5, 20, new BaseItemData { id = 8, color = 0 }),
            new TaskData(4, TaskType.PurchaseTime, 3, 100),
            new TaskData(1, TaskType.PassLevel, 10, 50)
        };
        // One row is rebound for each task, so after the loop it shows the last one, the PassLevel
        // task, when the claims below run.
        for (int i = 0; i < tasks.Length; i++) {
            row.OnUpdate(i, row.gameObject, tasks[i]);
            Console.WriteLine("{0}: {1}", tasks[i].GetKey(), Describe(row));
        }
        for (int click = 1; click <= 2; click++) {
            // Click does nothing on a hidden or locked button; the second click tries a repeat
            // claim.
            row.claim.Click();
            // FindObjectOfType skips inactive objects, so "-" means the popup stayed hidden.
            var page = GameObject.FindObjectOfType<GetPropPage>();
            Console.WriteLine("claim click {0}: coins {1}, GetPropPage shows {2}; {3}", click, InitScript.GetCoinsCount(),
                page == null ? "-" : page.coinsText.text, Describe(row));
        }

        Console.WriteLine("== Line flash");
        var lineObject = new GameObject("Line");
        var line = lineObject.AddComponent<LineRenderer>();
        var flash = lineObject.AddComponent<LineFlashMove>();
        flash.effect = new GameObject("Effect");
        flash.effect.SetActive(false);
        flash.onStart = () => Console.WriteLine("onStart");
        flash.onFinished = () => Console.WriteLine("onFinished");
        flash.StarPos = new Vector2(0f, 0f);
        flash.EndPos = new Vector2(1f, 0f);
        flash.StartMove(0.2f);
        // EndPos changes after StartMove, so the points show whether the end was taken at the call
        // or read later.
        flash.EndPos = new Vector2(9f, 9f);
        for (int i = 0; i < 17; i++) {
            Engine.RunFrame(0.1f);
            Console.WriteLine("{0:F1}s points {1}, last {2}, effect {3} at {4}, line shown {5}", Time.time, line.positionCount,
                line.positionCount > 0 ? line.GetPosition(line.positionCount - 1).ToString() : "-",
                flash.effect.activeSelf, flash.effect.transform.position, lineObject.activeSelf);
        }

        Console.WriteLine("== Square flash");
        var square = Make<SpriteRenderer>("Square");
        // Alpha starts at 0; the next frame runs SquareLighting's Start before its shown state is
        // printed.
        square.color = new Color(1f, 1f, 1f, 0f);
        var lighting = square.gameObject.AddComponent<SquareLighting>();
        Engine.RunFrame(0.05f);
        Console.WriteLine("after Start: shown {0}", square.gameObject.activeSelf);
        lighting.DoLighting();
        for (int i = 0; i < 15; i++) {
            Engine.RunFrame(0.05f);
            Console.WriteLine("+{0:F2}s alpha {1:F2}, shown {2}", (i + 1) * 0.05f, square.color.a, square.gameObject.activeSelf);
        }

        Console.WriteLine("== Arc flight");
        var from = new GameObject("From").transform;
        var to = new GameObject("To").transform;
        to.position = new Vector3(4f, 2f, 0f);
        var arc = Make<TweenPositionArc>("Coin");
        arc.from = from;
        arc.to = to;
        // A destroyed Object equals null, so the loop ends once the script or its object is
        // destroyed at a frame's end.
        for (int i = 0; i < 14 && arc != null; i++) {
            Engine.RunFrame(0.1f);
            Console.WriteLine("{0:F1}s {1}", Time.time, arc == null ? "destroyed" : arc.transform.position.ToString());
        }

        Console.WriteLine("== Transform parents");
        var leaf = new GameObject("Leaf").transform;
        leaf.parent = to;
        to.parent = from;
        Console.WriteLine("Leaf's parents: {0}; From's: {1}", string.Join(", ", Array.ConvertAll(leaf.GetParents(), p => p.gameObject.name)),
            from.GetParents().Length);

        Console.WriteLine("== Loading scene");
        // An empty name makes LoadSceneAsync log an error and return null; the two frames show how
        // LoadingSence handles that.
        var empty = BuildLoading("");
        Engine.RunFrame(0.1f);
        Engine.RunFrame(0.1f);
        Console.WriteLine("empty scene name: slider {0:F2}", empty.GetComponent<Slider>().value);
        // Destroy takes effect at the end of the next RunFrame, so this object's scripts run one
        // more frame in the loop below.
        UnityEngine.Object.Destroy(empty.gameObject);
        var loading = BuildLoading("Main");
        var slider = loading.GetComponent<Slider>();
        // A load takes 1 s of frame time; the frame it ends queues every live object for destroy,
        // so loading turns null.
        for (int i = 0; i < 14 && loading != null; i++) {
            Engine.RunFrame(0.1f);
            Console.WriteLine("{0:F1}s slider {1:F2}{2}", Time.time, slider.value, loading == null ? ": scene changed, old objects destroyed" : "");
        }
        // Destroy only marks objects, so the kept slider can still be read; a change here could
        // come only from a handler still in EventManager.main.
        EventManager.main.Fire(null, new OnLoadingSenceProcessArgs(0.5f));
        Console.WriteLine("progress fired after the change: slider {0:F2} (unsubscribed)", slider.value);
    }
}
