// Plain stand-in for Unity's UI and events (UnityEngine.UI, UnityEngine.Events), so that the game's scripts run here.
namespace UnityEngine.Events {
    public delegate void UnityAction();

    public class UnityEvent {
        private UnityAction m_Calls;

        public void AddListener(UnityAction call) {
            m_Calls += call;
        }

        public void Invoke() {
            if (m_Calls != null) m_Calls();
        }
    }
}

namespace UnityEngine.UI {
    public class Text : MonoBehaviour {
        public string text;
    }

    public class Image : MonoBehaviour {
        public Sprite overrideSprite;

        public RectTransform rectTransform {
            get { return (RectTransform)transform; }
        }

        public void SetNativeSize() {
            if (overrideSprite != null) rectTransform.sizeDelta = overrideSprite.size;
        }
    }

    public class Button : MonoBehaviour {
        public Events.UnityEvent onClick = new Events.UnityEvent();
        public bool interactable = true;

        // a click from the host: Unity passes it on only to an active, interactable button
        public void Click() {
            if (gameObject.activeInHierarchy && interactable) onClick.Invoke();
        }
    }

    public class Slider : MonoBehaviour {
        public float value;
    }
}
