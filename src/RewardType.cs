/// <summary>
/// Kinds of reward, numbered from Cash 0 to Grenades 3.
/// </summary>
public enum RewardType
{
    Cash = 0,
    Gold = 1,
    Coins = 2,
    Grenades = 3,
}
