/*
 * Candy colour names; a candy's color number is its index into COLOR.
 */
namespace FruitGarden {
    public class Item {
        //糖果颜色名, 下标即 color
        public static readonly string[] COLOR = { "Red", "Yellow", "Green", "Blue", "Purple", "Orange" };
    }
}
