/// <summary>
/// Naver GLink statistics: new-user and payment reports, one implementation per platform (GLinkStatistics.cs).
/// </summary>
public interface IGLinkStatistics
{
	void sendNewUser(string gameUserId, string market);
	void sendPayUser(string gameUserId, double pay, string productCode, string currency, string market);
}
