using UnityEngine;

/// <summary>
/// The bought "ITEM_MultiCoin" level, 0 to 10; PrefabInterface.getCoinListLevel compares the saved
/// level with these values.
/// </summary>
public enum MultiCoinType
{
    TYPE_ZERO = 0,
    TYPE_ONE,
    TYPE_TWO,
    TYPE_THREE,
    TYPE_FOUR,
    TYPE_FIVE,
    TYPE_SIX,
    TYPE_SEVEN,
    TYPE_EIGHT,
    TYPE_NINE,
    TYPE_TEN,
}
