using UnityEngine;

//管理器基类: Awake 时以类名注册到 AppFacade
public class Manager : MonoBehaviour {
    protected virtual void Awake() {
        AppFacade.Instance.AddManager(GetType().Name, this);
    }
}
