/*
 * Displays one task row in a looping scroll list and lets the player claim its coin reward. The
 * list calls OnUpdate with a TaskData, which sets the label, icon and description for the task
 * type. It then runs the matching Check method, which reads saved progress from InitScript, caps
 * it at the task's condition and sets the progress text, slider and claim/complete widgets. A
 * claim click records the task as claimed, adds the reward coins, shows the coin popup and
 * rechecks the row so it switches to the completed state.
 */
using UnityEngine;
using UnityEngine.UI;
using FruitGarden;
using LoopScrollView;
using UnityEngine.Events;

public class TaskItem : MonoBehaviour, UILoopItem {
    public Transform Lv;
    public Text LvText;

    public Transform Icon;
    public Image IconImage;

    public Transform complete;
    public Button claim;

    public Text description;
    public Text rewardText;
    public Text processText;
    public Slider slider;

    public Sprite CoinIcon;

    /// <summary>
    /// The row is reused by the scroll list, so this is replaced on every OnUpdate and is null
    /// until the first bind with a TaskData.
    /// </summary>
    private TaskData data;

    public int index { get; private set; }

    private void Start() {
        claim.onClick.AddListener(OnClaimClick);
    }

    #region Button OnClicks
    /// <summary>
    /// The saved claimed flag is checked and set before the coins are added, so a second click on
    /// the same task grants nothing.
    /// </summary>
    private void OnClaimClick() {
        if (data == null) {
            return;
        }

        if (InitScript.IsTaskRewardClaim(data.taskID)) {
            return;
        }

        InitScript.SetTaskRewardClaim(data.taskID, true);
        AppFacade.Instance.GetManager<IAPManager>("IAPManager").AddCoins(data.reward);

        TinyTeam.UI.GetPropPage.ShowGetCoinsPage(data.reward);

        UpdateSelf(data.type);
    }
    #endregion

    public void OnIndex() {
    }

    /// <summary>
    /// For DestroyItem the userdata must be a BaseItemData; a null userdata makes CheckDestoryItem
    /// return and leaves the row unchanged.
    /// </summary>
    public void UpdateSelf(TaskType type) {
        switch (type) {
            case TaskType.PassLevel:
                CheckPassLevel(data);
                break;
            case TaskType.DestroyItem:
                CheckDestoryItem(data, (BaseItemData)data.userdata);
                break;
            case TaskType.PurchaseTime:
                CheckPurchaseTime(data);
                break;
        }
    }

    /// <summary>
    /// A userdata that is not a TaskData leaves every widget showing the previous binding's
    /// contents.
    /// </summary>
    public void OnUpdate(int index, GameObject item, object userdata) {
        this.index = index;
        data = userdata as TaskData;
        if (data == null) {
            return;
        }

        switch (data.type) {
            case TaskType.PassLevel:
                Lv.gameObject.SetActive(true);
                LvText.text = data.condition.ToString();

                Icon.gameObject.SetActive(false);

                description.text = string.Format("Pass {0} Levels", data.condition);

                CheckPassLevel(data);
                break;
            case TaskType.DestroyItem:
                Lv.gameObject.SetActive(false);

                Icon.gameObject.SetActive(true);

                BaseItemData itemData = data.userdata as BaseItemData;
                if (itemData == null) {
                    break;
                }

                // The item sprite is forced to 48x48, while the coin icon in the PurchaseTime
                // branch uses its native size.
                IconImage.overrideSprite = ItemFactory.Instance.GetItemSprite(itemData.id, itemData.color);
                IconImage.rectTransform.sizeDelta = new Vector2(48f, 48f);

                // Item id 8 gets its own wording; other items are named by their colour through
                // Item.COLOR.
                description.text = itemData.id == 8 
                    ? string.Format("Collect {0} Colorful candy", data.condition)
                    : string.Format("Collect {0} {1} candies", data.condition, Item.COLOR[itemData.color]);

                CheckDestoryItem(data, itemData);
                break;
            case TaskType.PurchaseTime:
                Lv.gameObject.SetActive(false);

                Icon.gameObject.SetActive(true);
                IconImage.overrideSprite = CoinIcon;
                IconImage.SetNativeSize();

                description.text = string.Format("Buy gold coin {0} times", data.condition);

                CheckPurchaseTime(data);
                break;
        }

        rewardText.text = data.reward.ToString();
    }

    private void CheckPassLevel(TaskData data) {
        if (data == null) {
            return;
        }

        // The level count is one less than the current level. With condition 10 and current level
        // 8, progress is 7, so the row shows "7/10" with the slider at 0.7 and a visible but
        // disabled claim button. A claimed task always shows as complete, whatever the progress.
        int level = InitScript.GetCurrentLevel() - 1;
        if (level > data.condition) {
            level = data.condition;
        }

        if (InitScript.IsTaskRewardClaim(data.taskID)) {
            SetCompleteAndClaimed();
        } else {
            if (level == data.condition) {
                SetCompleteNotClaim();
            } else if (level < data.condition) {
                SetNotComplete();
            }
        }

        processText.text = string.Format("{0}/{1}", level, data.condition);
        slider.value = (float)level / data.condition;
    }

    private void CheckDestoryItem(TaskData data, BaseItemData itemData) {
        if (data == null || itemData == null) {
            return;
        }

        // Counts are stored per item id and colour combination, so each colour of an item tracks
        // separately.
        int count = InitScript.GetItemDestroyCount(ItemDestroyData.GetKey(itemData.id, itemData.color));
        if (count > data.condition) {
            count = data.condition;
        }


        if (InitScript.IsTaskRewardClaim(data.taskID)) {
            SetCompleteAndClaimed();
        } else {
            if (count == data.condition) {
                SetCompleteNotClaim();
            } else if (count < data.condition) {
                SetNotComplete();
            }
        }

        processText.text = string.Format("{0}/{1}", count, data.condition);
        slider.value = (float)count / data.condition;
    }

    private void CheckPurchaseTime(TaskData data) {
        if (data == null) {
            return;
        }

        // Uses the total number of payments made, capped at the condition the same way as the
        // other checks.
        int times = InitScript.GetTotalPayTimes();
        if (times > data.condition) {
            times = data.condition;
        }

        if (InitScript.IsTaskRewardClaim(data.taskID)) {
            SetCompleteAndClaimed();
        } else {
            if (times == data.condition) {
                SetCompleteNotClaim();
            } else if (times < data.condition) {
                SetNotComplete();
            }
        }

        processText.text = string.Format("{0}/{1}", times, data.condition);
        slider.value = (float)times / data.condition;
    }

    /// <summary>
    /// Claimed: the claim button is hidden and the complete marker is shown.
    /// </summary>
    private void SetCompleteAndClaimed() {
        claim.gameObject.SetActive(false);
        complete.gameObject.SetActive(true);
    }

    /// <summary>
    /// Reached but unclaimed: the claim button is shown and can be pressed.
    /// </summary>
    private void SetCompleteNotClaim() {
        claim.gameObject.SetActive(true);
        claim.interactable = true;
        complete.gameObject.SetActive(false);
    }

    /// <summary>
    /// In progress: the claim button stays visible but greyed out.
    /// </summary>
    private void SetNotComplete() {
        claim.gameObject.SetActive(true);
        claim.interactable = false;
        complete.gameObject.SetActive(false);
    }
}
