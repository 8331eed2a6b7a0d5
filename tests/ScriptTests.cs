/*
 * Runs the game's scripts in xUnit tests against Engine and PlayerPrefs, which are static and
 * shared, so the assembly turns off parallel runs. Each test starts from a cleared Engine and
 * empty PlayerPrefs and builds its objects through Program's helpers. It then moves time forward
 * with Engine.RunFrame and checks component fields or the Console text caught by Output. Many
 * checks sit one frame before and one frame after a timed change.
 */
using System;
using System.IO;
using FruitGarden;
using TinyTeam.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// the scripts, joined as the example (Unity's part) joins them
public class ScriptTests {
    /// <summary>
    /// xUnit builds a new instance for each test, so this reset runs before every test and no saved
    /// key leaks from one test into the next.
    /// </summary>
    public ScriptTests() {
        Engine.Clear();
        PlayerPrefs.DeleteAll();
    }

    /// <summary>
    /// Runs count frames of deltaTime each; Frames(5, 0.1f) moves time on by half a second.
    /// </summary>
    private static void Frames(int count, float deltaTime) {
        for (int i = 0; i < count; i++) Engine.RunFrame(deltaTime);
    }

    /// <summary>
    /// Swaps Console.Out for a StringWriter while action runs and returns what was written; the
    /// finally puts the old writer back even when action throws, so later tests still print
    /// normally.
    /// </summary>
    private static string Output(Action action) {
        var old = Console.Out;
        var writer = new StringWriter();
        Console.SetOut(writer);
        try {
            action();
        } finally {
            Console.SetOut(old);
        }
        return writer.ToString();
    }

    /// <summary>
    /// Counts non-overlapping matches by splitting: "x(a)y(a)" split on "(a)" gives three pieces,
    /// so two matches.
    /// </summary>
    private static int Count(string text, string part) {
        return text.Split(new[] { part }, StringSplitOptions.None).Length - 1;
    }

    /// <summary>
    /// Item_1_0 is found after BuildResources, but Item_2_0 is not, so Load gives null for it.
    /// </summary>
    [Fact]
    public void InResourcesFindsRegisteredItemsOnly() {
        var resources = Program.BuildResources();
        Assert.Equal("Item_1_0", resources.Load("Item/Item_1_0").name);
        Assert.Null(resources.Load("Item/Item_2_0"));
    }

    /// <summary>
    /// Sends each of four events twice in a row; the counts below show which rule lets the second
    /// send through.
    /// </summary>
    [Fact]
    public void TapperTracksEachEventByItsMarkRule() {
        var tapper = Program.BuildManagers();
        string log = Output(() => {
            for (int i = 0; i < 2; i++) {
                tapper.SendEvent("user_main");   // Single
                tapper.SendEvent("video_user");  // SingleAndReset
                tapper.SendEvent("time_3min");   // RepeatAndReset
                tapper.SendEvent("video_times"); // Repeat
            }
            tapper.SendEvent("no such event");
        });
        Assert.Equal(1, Count(log, "AdjustTapper.trackEvent(4xps4w)"));
        Assert.Equal(1, Count(log, "trackEvent(au6tt1)"));
        Assert.Equal(1, Count(log, "trackEvent(fevgmx)"));
        Assert.Equal(2, Count(log, "trackEvent(lwc7pl)"));
        Assert.Contains("Warning: event id no such event not found.", log);
        // 1 + 1 + 1 + 2 = 5: only the Repeat event is sent both times, and the unknown id adds a
        // warning but no send.
        Assert.Equal(5, Count(log, "trackEvent("));
    }

    [Fact]
    public void TapperThresholdsFollowSavedStats() {
        var tapper = Program.BuildManagers();
        // Saved stats come first: five earlier shop visits, and a video count of 2 under the key
        // built from DateTime.Now.
        PlayerPrefs.SetInt(string.Format(InitScript.KEY_PAGE_OPEN_TIMES, "shop"), 5);
        PlayerPrefs.SetInt(string.Format(InitScript.KEY_FREE_COINS_VIDEO_TIMES, DateTime.Now), 2);
        string log = Output(() => {
            tapper.TapperEnterPage("shop");
            tapper.Tapper(TapperEventType.VideoTimes);
        });
        // With 5 saved visits, entering the shop sends the 1- and 5-visit events but not the
        // 10-visit one.
        Assert.Contains("(op65yp)", log);       // open shop_1
        Assert.Contains("(h4o1dz)", log);       // open shop_5
        Assert.DoesNotContain("(yc0y5l)", log); // open shop_10
        Assert.DoesNotContain("(au6tt1)", log); // video_user: only at the day's first video
        Assert.Contains("(lwc7pl)", log);       // video_times
    }

    [Fact]
    public void TaskRowShowsEachTypeFromSavedProgress() {
        Program.BuildResources();
        var row = Program.BuildRow();
        PlayerPrefs.SetInt(InitScript.KEY_CURRENT_LEVEL, 5);
        PlayerPrefs.SetInt(string.Format(InitScript.KEY_ITEM_DESTROY_COUNT, ItemDestroyData.GetKey(1, 0)), 60);
        PlayerPrefs.SetInt(InitScript.KEY_TOTAL_PAY_TIMES, 1);
        row.OnUpdate(0, row.gameObject, new TaskData(1, TaskType.PassLevel, 10, 50));
        // Saved level 5 against a target of 10 reads 4/10, one below the saved level, and the
        // slider is 4 / 10 = 0.40.
        Assert.Equal("Pass 10 Levels [Lv 10] 4/10 slider 0.40, claim locked, complete False", Program.Describe(row));
        row.OnUpdate(1, row.gameObject, new TaskData(2, TaskType.DestroyItem, 50, 20, new BaseItemData { id = 1, color = 0 }));
        // 60 destroyed against a target of 50 shows 50/50, capped at the target, and the claim
        // turns ready.
        Assert.Equal("Collect 50 Red candies [Item_1_0] 50/50 slider 1.00, claim ready, complete False", Program.Describe(row));
        row.OnUpdate(2, row.gameObject, new TaskData(3, TaskType.DestroyItem, 5, 20, new BaseItemData { id = 8, color = 0 }));
        // Nothing is saved for item 8 colour 0, so the count is 0.
        Assert.Equal("Collect 5 Colorful candy [Item_8_0] 0/5 slider 0.00, claim locked, complete False", Program.Describe(row));
        row.OnUpdate(3, row.gameObject, new TaskData(4, TaskType.PurchaseTime, 3, 100));
        // One saved payment against a target of 3 gives 1/3, shown as 0.33.
        Assert.Equal("Buy gold coin 3 times [coin] 1/3 slider 0.33, claim locked, complete False", Program.Describe(row));
        Assert.Equal("100", row.rewardText.text);
        // GetKey joins the type name with id, target and reward.
        Assert.Equal("PassLevel[1,10,50]", new TaskData(1, TaskType.PassLevel, 10, 50).GetKey());
    }

    /// <summary>
    /// A claim on an unfinished task pays nothing and opens no GetPropPage.
    /// </summary>
    [Fact]
    public void ClaimPaysOnceAndOnlyWhenComplete() {
        Program.BuildManagers();
        var row = Program.BuildRow();
        var task = new TaskData(1, TaskType.PassLevel, 10, 50);
        row.OnUpdate(0, row.gameObject, task);
        row.claim.Click();
        Assert.Equal(0, InitScript.GetCoinsCount());
        Assert.Null(GameObject.FindObjectOfType<GetPropPage>());

        // Level 11 means 10 passed, which meets the target, so the refreshed row lets the claim
        // pay the 50 reward.
        PlayerPrefs.SetInt(InitScript.KEY_CURRENT_LEVEL, 11);
        row.OnUpdate(0, row.gameObject, task);
        row.claim.Click();
        Assert.Equal(50, InitScript.GetCoinsCount());
        Assert.Equal("50", GameObject.FindObjectOfType<GetPropPage>().coinsText.text);
        Assert.Equal("Pass 10 Levels [Lv 10] 10/10 slider 1.00, claim hidden, complete True", Program.Describe(row));
        // The row now reports the claim hidden and the task complete, so a second click leaves the
        // coins at 50.
        row.claim.Click();
        Assert.Equal(50, InitScript.GetCoinsCount());
    }

    /// <summary>
    /// A scene load moves on by each frame's deltaTime and takes one second; the slider is read
    /// mid-load and after the scene has changed.
    /// </summary>
    [Fact]
    public void LoadingSenceSliderFollowsProgressUntilTheSceneChanges() {
        var loading = Program.BuildLoading("Main");
        var slider = loading.GetComponent<Slider>();
        Frames(5, 0.1f);
        // After half a second the slider reads between 0.2 and 0.4.
        Assert.InRange(slider.value, 0.2f, 0.4f);
        Frames(6, 0.1f);
        // By 1.1 s the load is done and the LoadingSence component compares equal to null, while
        // its slider keeps a value below 1.
        Assert.True(loading == null);
        Assert.InRange(slider.value, 0.7f, 0.99f);
        float last = slider.value;
        // A progress event fired now leaves the slider as it was, so nothing still listening
        // writes to it.
        EventManager.main.Fire(this, new OnLoadingSenceProcessArgs(0.5f));
        Assert.Equal(last, slider.value);
    }

    [Fact]
    public void LoadingSenceWithoutSceneNameLoadsNothing() {
        // With an empty scene name LoadSceneAsync logs an error and returns null, so twelve frames
        // later the slider is still 0 and the component is still there.
        var loading = Program.BuildLoading("");
        var slider = loading.GetComponent<Slider>();
        Frames(12, 0.1f);
        Assert.Equal(0f, slider.value);
        Assert.True(loading != null);
    }

    [Fact]
    public void LineFlashGrowsAfterTheDelayThenShowsTheEffectAndHides() {
        var go = new GameObject("Line");
        var line = go.AddComponent<LineRenderer>();
        var flash = go.AddComponent<LineFlashMove>();
        flash.effect = new GameObject("Effect");
        flash.effect.SetActive(false);
        int started = 0, finished = 0;
        flash.onStart = () => started++;
        flash.onFinished = () => finished++;
        flash.StarPos = new Vector2(0f, 0f);
        flash.EndPos = new Vector2(1f, 0f);
        // EndPos changes right after StartMove, yet the last point ends at (1, 0, 0), so the end
        // is taken when StartMove is called.
        flash.StartMove(0.25f);
        flash.EndPos = new Vector2(5f, 5f);
        Frames(3, 0.1f);
        // At 0.3 s, past the 0.25 s delay, there are still no points.
        Assert.Equal(0, line.positionCount);
        Frames(8, 0.1f);
        // By 1.1 s the line holds 8 points, but onFinished has not run yet.
        Assert.Equal(8, line.positionCount);
        Assert.True(line.GetPosition(7) == new Vector3(1f, 0f, 0f));
        Assert.Equal(0, finished);
        // After this frame onStart and onFinished have each run once, and the effect is shown at
        // the end point.
        Engine.RunFrame(0.1f);
        Assert.Equal(1, started);
        Assert.Equal(1, finished);
        Assert.True(flash.effect.activeSelf);
        Assert.True(flash.effect.transform.position == new Vector3(1f, 0f, 0f));
        // The object stays active for four more frames and is hidden on the fifth.
        Frames(4, 0.1f);
        Assert.True(go.activeSelf);
        Engine.RunFrame(0.1f);
        Assert.False(go.activeSelf);
    }

    [Fact]
    public void SquareLightingFadesInAndOutThenHides() {
        var square = Program.Make<SpriteRenderer>("Square");
        square.color = new Color(1f, 1f, 1f, 0f);
        var lighting = square.gameObject.AddComponent<SquareLighting>();
        // The first frame hides the square before any lighting starts.
        Engine.RunFrame(0.05f);
        Assert.False(square.gameObject.activeSelf);
        lighting.DoLighting();
        Frames(7, 0.05f);
        // After DoLighting the alpha reaches 0.8 at 0.35 s; the square is still shown at 0.65 s,
        // and by 0.75 s the alpha is back to 0 and the square hidden.
        Assert.Equal(0.8f, square.color.a, 2);
        Frames(6, 0.05f);
        Assert.True(square.gameObject.activeSelf);
        Frames(2, 0.05f);
        Assert.Equal(0f, square.color.a, 2);
        Assert.False(square.gameObject.activeSelf);
    }

    [Fact]
    public void TweenPositionArcArrivesInOneSecondThenIsDestroyed() {
        var from = new GameObject("From").transform;
        var to = new GameObject("To").transform;
        to.position = new Vector3(4f, 2f, 0f);
        var arc = Program.Make<TweenPositionArc>("Coin");
        arc.from = from;
        arc.to = to;
        Frames(9, 0.1f);
        Assert.False(arc.transform.position == to.position);
        Engine.RunFrame(0.1f);
        Assert.True(arc.transform.position == to.position);
        Engine.RunFrame(0.1f);
        Assert.True(arc != null);
        Engine.RunFrame(0.1f);
        Assert.True(arc == null);
    }

    [Fact]
    public void GetParentsListsTheParentsNearestFirst() {
        var root = new GameObject("Root").transform;
        var middle = new GameObject("Middle").transform;
        var leaf = new GameObject("Leaf").transform;
        middle.parent = root;
        leaf.parent = middle;
        Assert.Equal(new[] { middle, root }, leaf.GetParents());
        Assert.Empty(root.GetParents());
    }
}
