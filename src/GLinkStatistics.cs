using UnityEngine;

public class GLinkStatistics
{
	public const string kCurrencyNone   = "NONE";
	public const string kCurrencyWon    = "WON";
	public const string kCurrencyDollar = "DOLLAR";
	
	public const string kMarketNone   = "NONE";
	public const string kMarketOne    = "ONE";
	public const string kMarketGoogle = "GOOGLE";
	public const string kMarketApple  = "APPLE";
	
    private static IGLinkStatistics glinkStatistics = null;
    public static IGLinkStatistics sharedInstance()
    {
        if (glinkStatistics == null)
        {
#if UNITY_IPHONE
			glinkStatistics = new GLinkStatisticsiOS();
#elif UNITY_ANDROID
			glinkStatistics = new GLinkStatisticsAndroid();
#endif
        }

        return glinkStatistics;
    }
}


public class GLinkStatisticsiOS : IGLinkStatistics{
	
	public GLinkStatisticsiOS() {

	}
    
	/*
	 * 신규가입자
	 * gameUserId : 유저 아이디
	 * market : 마켓
	 */
	public void sendNewUser(string gameUserId, string market) {
	}
	

	
	/*
	 * 유저결재
	 * gameUserId : 유저 아이디
	 * pay : 결제금액
	 * productCode : 상품코드
	 * currency : 화폐정보
	 * market : 마켓
	 */
	public void sendPayUser( string gameUserId, double pay, string productCode, string currency, string market ) {
	}
		
}

public class GLinkStatisticsAndroid : IGLinkStatistics	{

	public GLinkStatisticsAndroid() {
	}
	
	/*
	 * 신규가입자
	 * gameUserId : 유저 아이디
	 * market : 마켓
	 */
	public void sendNewUser(string gameUserId, string market) {
		
		AndroidJavaClass cls_GLinkStatistics = new AndroidJavaClass("com.naver.glink.android.sdk.Statistics");
		cls_GLinkStatistics.CallStatic("sendNewUser", gameUserId, market );
		
	}
	
	/*
	 * 유저결재
	 * gameUserId : 유저 아이디
	 * pay : 결제금액
	 * productCode : 상품코드
	 * currency : 화폐정보
	 * market : 마켓
	 */
	public void sendPayUser(string gameUserId, double pay, string productCode, string currency, string market ) {
		AndroidJavaClass cls_GLinkStatistics = new AndroidJavaClass("com.naver.glink.android.sdk.Statistics");
		cls_GLinkStatistics.CallStatic("sendPayUser", gameUserId, pay, productCode, currency, market );
	}
	
}
