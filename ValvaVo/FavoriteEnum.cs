/*
 * A two-value flag whose members stand for the integers 0 and 1.
 */
namespace ValvaVo
{
    /// <summary>
    /// เป็นรายการโปรดหรือไม่
    /// </summary>
    public enum FavoriteEnum
    {
        False0 = 0,
        True1 = 1
    }
}
