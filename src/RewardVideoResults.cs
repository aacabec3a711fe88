/// <summary>
/// Outcomes of a reward video, with Completed as the default 0.
/// </summary>
public enum RewardVideoResults
{
    Completed = 0,
    Skipped = 1,
    Failed = 2,
}
