/*
 * Rows get their position, object and data through OnUpdate; the data is untyped.
 */
using UnityEngine;

namespace LoopScrollView {
    //循环列表的一行
    public interface UILoopItem {
        int index { get; }

        void OnIndex();

        void OnUpdate(int index, GameObject item, object userdata);
    }
}
