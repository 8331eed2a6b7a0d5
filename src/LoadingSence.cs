/*
 * Loads a configured scene asynchronously and shows its progress on a slider through the event
 * manager. Start resets the state, begins the load and subscribes OnLoadingSence to the progress
 * event. While the load runs, Update fires that event at most once per m_FireInterval seconds with
 * the operation's progress. The handler copies the progress into the slider, and OnDestroy removes
 * the subscription.
 */
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class OnLoadingSenceProcessArgs : BaseEventArgs {
    private float m_Process;
    /// <summary>
    /// The id is the hash code of the type, so every instance of this argument class shares one id
    /// for subscribing and firing.
    /// </summary>
    public static readonly int EventId = typeof(OnLoadingSenceProcessArgs).GetHashCode();

    public OnLoadingSenceProcessArgs(float process) {
        m_Process = process;
    }

    public override int Id {
        get { return EventId; }
    }

    public float Process {
        get { return m_Process; }
    }
}

public class LoadingSence : MonoBehaviour {
    [SerializeField] private string m_SenceName;

    private bool loading;
    private AsyncOperation m_AsyncOperation;
    /// <summary>
    /// This starts at 0, so the first Update after the load begins fires at once; with the default
    /// 0.2 s interval, later updates fire about five times a second.
    /// </summary>
    private float m_NextFire = 0;
    [SerializeField] private float m_FireInterval = 0.2f;

    [SerializeField] private Slider slider;

    // Use this for initialization
    private void Start() {
        loading = false;
        m_NextFire = 0;
        slider.value = 0;
        LoadSenceAsync();

        EventManager.main.Subscribe(OnLoadingSenceProcessArgs.EventId, OnLoadingSence);
    }

    // Update is called once per frame
    private void Update() {
        // Polling stops for good once the operation is missing or done, because loading is only
        // set true again by LoadSenceAsync.
        if (loading) {
            if (m_AsyncOperation == null) {
                loading = false;
                return;
            }

            if (m_AsyncOperation.isDone) {
                loading = false;
                return;
            }

            if (Time.time > m_NextFire) {
                m_NextFire = Time.time + m_FireInterval;
                //通知当前进度
                EventManager.main.Fire(this, new OnLoadingSenceProcessArgs(m_AsyncOperation.progress));
            }
        }
    }

    private void ResetState() {
        loading = false;
    }

    private void LoadSenceAsync() {
        m_AsyncOperation = SceneManager.LoadSceneAsync(m_SenceName);
        loading = true;
    }

    private void OnLoadingSence(object sender, BaseEventArgs args) {
        // Any other argument type is logged and ignored, so the slider is left as it is.
        var e = (args as OnLoadingSenceProcessArgs);
        if (e == null) {
            Debug.LogError("EventArgs is not type of [OnLoadingSenceProcessArgs]");
            return;
        }

        slider.value = e.Process;
    }

    private void OnDestroy() {
        EventManager.main.UnSubscribe(OnLoadingSenceProcessArgs.EventId, OnLoadingSence);
    }
}
