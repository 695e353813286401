/// <summary>
/// The identifiers that the game hands to the store page and the feedback mail.
/// </summary>
public class AdNetworkID_Android {

	public const string PACKAGE_NAME = "com.example.game";
	public const string EMAIL_SUBJECT = "Feedback";
	public const string EMAIL_VERSION = "1.0";
}
