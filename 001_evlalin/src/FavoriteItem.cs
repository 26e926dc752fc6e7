/*
 * Settable pair of integers, FavoriteCategoryID and LineNumber, without behavior.
 */
namespace evlalin
{
    public class FavoriteItem
    {
        public int FavoriteCategoryID { get; set; }

        public int LineNumber { get; set; }

        public FavoriteItem()
        {
        }
    }
}
