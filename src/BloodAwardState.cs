/// <summary>
/// Claim state of a reward tier (PActBlood.state). Received is the highest value, so an ascending
/// sort puts claimed tiers last.
/// </summary>
public enum BloodAwardState
{
    Cannotget = 0,
    Canget = 1,
    Received = 2,
}
