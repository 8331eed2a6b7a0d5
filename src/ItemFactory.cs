/*
 * Turns a candy's id and colour into "Item/Item_{id}_{color}", so 1, 0 becomes "Item/Item_1_0",
 * and returns that object's sprite, or null if nothing is registered.
 */
using UnityEngine;

namespace FruitGarden {
    //糖果的物体在 InResources 里注册为 "Item/Item_{id}_{color}"
    public class ItemFactory {
        public static readonly ItemFactory Instance = new ItemFactory();

        public Sprite GetItemSprite(int id, int color) {
            GameObject item = InResources.Main.Load(string.Format("Item/Item_{0}_{1}", id, color));
            if (item == null) {
                return null;
            }
            return item.GetComponent<SpriteRenderer>().sprite;
        }
    }
}
