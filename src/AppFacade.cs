/*
 * A lazily created singleton holds managers by name; adding a name again replaces the entry, and
 * GetManager gives null for an unknown name or a different type.
 */
using System.Collections.Generic;

//管理器的入口
public class AppFacade {
    private static AppFacade m_Instance;
    private readonly Dictionary<string, Manager> m_Managers = new Dictionary<string, Manager>();

    public static AppFacade Instance {
        get {
            if (m_Instance == null) {
                m_Instance = new AppFacade();
            }
            return m_Instance;
        }
    }

    public void AddManager(string name, Manager manager) {
        m_Managers[name] = manager;
    }

    public T GetManager<T>(string name) where T : Manager {
        Manager manager = null;
        m_Managers.TryGetValue(name, out manager);
        return manager as T;
    }
}
