/*
 * Builds the "id_color" key: 1 and 0 give "1_0".
 */
namespace FruitGarden {
    //消除糖果的计数
    public class ItemDestroyData {
        public static string GetKey(int id, int color) {
            return string.Format("{0}_{1}", id, color);
        }
    }
}
