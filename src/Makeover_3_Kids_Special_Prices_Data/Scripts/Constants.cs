/// <summary>
/// Game identifiers; InAppPurchases derives its purchase ID from the bundle ID.
/// </summary>
public class Constants
{
    public const string GAME_BUNDLE_ID = "com.kidsgames.makeover3kids";
    public const string GAME_NAME = "Makeover 3 Kids";
}
