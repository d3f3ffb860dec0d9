/// <summary>
/// Naver GLink statistics: new-user and payment reports, one implementation per platform (GLinkStatistics.cs).
/// </summary>
public interface IGLinkStatistics
{
}
