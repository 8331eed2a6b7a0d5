/*
 * The last instance to wake becomes the shared popup and hides itself; ShowGetCoinsPage shows it
 * with the count and needs that Awake to have run first.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TinyTeam.UI {
    //获得道具的弹窗, 场景里常驻, 平时隐藏
    public class GetPropPage : MonoBehaviour {
        private static GetPropPage m_Page;

        public Text coinsText;

        private void Awake() {
            m_Page = this;
            gameObject.SetActive(false);
        }

        public static void ShowGetCoinsPage(int coins) {
            m_Page.gameObject.SetActive(true);
            m_Page.coinsText.text = coins.ToString();
        }
    }
}
