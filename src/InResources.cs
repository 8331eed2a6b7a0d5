/*
 * Looks up prefabs by a "category/name" path from a list filled in on the component. Awake turns
 * each registered entry into a dictionary entry, and Load reads that dictionary. The static Main
 * property hands out the shared instance, using the first instance that ran Awake or, failing
 * that, any instance found in the scene.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public struct InResInfo {
    public GameObject item;
    public string category;

    public InResInfo(GameObject item, string category) {
        this.item = item;
        this.category = category;
    }
}

//资源管理
public class InResources : MonoBehaviour {
    private static InResources m_Main;

    //所有需要自动寻址的资源都要在这里注册
    [HideInInspector] public List<InResInfo> cItems; //自动寻找的资源

    //实际需要查找的资源路径Map
    private readonly Dictionary<string, GameObject> m_ResourcesMap = new Dictionary<string, GameObject>();

    private void Initalized() {
        m_Main = this; //挂在主物体下
    }

    /// <summary>
    /// Only the first instance to wake becomes Main. Each entry is keyed as category, slash, object
    /// name, so category "UI" with item "Button" gives "UI/Button". Dictionary.Add throws on a
    /// repeated key, and a null item throws when its name is read.
    /// </summary>
    private void Awake() {
        if (m_Main == null) {
            Initalized();
        }
        m_ResourcesMap.Clear();
        foreach (var t in cItems)
            m_ResourcesMap.Add(string.Format("{0}/{1}", t.category, t.item.name), t.item);
    }

    private void Start() {
    }

    private void Update() {
    }

    /// <summary>
    /// Returns null when the path is not registered, rather than throwing.
    /// </summary>
    public GameObject Load(string path) {
        GameObject result = null;
        m_ResourcesMap.TryGetValue(path, out result);
        return result;
    }

    public static InResources Main {
        get {
            // This covers access before any Awake has run, or after the stored instance was
            // destroyed.
            if (m_Main == null) {
                m_Main = FindObjectOfType<InResources>();
            }
            return m_Main;
        }
    }
}
