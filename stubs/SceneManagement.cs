// Plain stand-in for Unity's scene loading (UnityEngine.SceneManagement) and UnityEngine.Assertions, so that the
// game's scripts run here; not the real engine. A scene here holds no objects of its own.
using System;

namespace UnityEngine {
    public class AsyncOperation {
        public float progress { get; private set; }
        public bool isDone { get; private set; }

        // a scene takes one second of frame time to load here
        internal bool Advance(float deltaTime) {
            progress = Math.Min(1f, progress + deltaTime);
            isDone = progress >= 1f;
            return isDone;
        }
    }
}

namespace UnityEngine.SceneManagement {
    public static class SceneManager {
        public static AsyncOperation LoadSceneAsync(string sceneName) {
            if (string.IsNullOrEmpty(sceneName)) {
                Debug.LogError(string.Format("Scene '{0}' couldn't be loaded: it is not in the build.", sceneName));
                return null;
            }
            var operation = new AsyncOperation();
            Engine.s_Loads.Add(operation);
            return operation;
        }
    }
}

namespace UnityEngine.Assertions {
    // the scripts only name this namespace
    public static class Assert {
    }
}
