using UnityEngine;

public delegate void UtilBundleVersion(string InVersion);
public delegate void UtilBundleVersionCode(string InVersionCode);

/// <summary>
/// Delegates the util plugin answers through; callers assign them before asking.
/// </summary>
public class EventResponseFromUtilPlugin
{
	public UtilBundleVersion		delegateBundleVersion;
	public UtilBundleVersionCode	delegateBundleVersionCode;
}

/// <summary>
/// Device utilities (bundle version, wifi strength). Where no device plugin answers, the version
/// comes from Application.version, the version code is empty (callers fall back) and wifi is 0.
/// </summary>
public class UtilPlugin : ClassSingleton<UtilPlugin>
{
	public EventResponseFromUtilPlugin callbackEvent = new EventResponseFromUtilPlugin();

	public void Initialize()
	{
		Logger.on("[UtilPlugin] Initialize");
	}

	/// <summary>
	/// Answers at once through both delegates, version first.
	/// </summary>
	public void GetBundleVersion()
	{
		if (null != callbackEvent.delegateBundleVersion)
			callbackEvent.delegateBundleVersion(Application.version);

		if (null != callbackEvent.delegateBundleVersionCode)
			callbackEvent.delegateBundleVersionCode(string.Empty);
	}

	public int GetWifiSensitivity()
	{
		return 0;
	}
}
