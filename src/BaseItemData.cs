/*
 * Plain data naming a candy by its id and colour.
 */
namespace FruitGarden {
    public class BaseItemData {
        public int id;
        public int color;
    }
}
