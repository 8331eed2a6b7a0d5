using UnityEngine;
using UnityEngine.UI;


public class LoadingPage2 : MonoBehaviour {
    private Slider m_Slider;
    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }
}
