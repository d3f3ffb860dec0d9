public enum EPERMISSIONPLUGIN_ERRORCODE
{
	NONE = 0,
}

public delegate void PermissionNoticeResult(string[] permissions);
public delegate void PermissionCompleteResult();
public delegate void PermissionFailResult();

/// <summary>
/// Delegates the permission plugin answers through.
/// </summary>
public class EventResponseFromPermissionPlugin
{
	public PermissionNoticeResult	delegateNoticePermission;
	public PermissionCompleteResult	delegatePermissionCheckComplete;
	public PermissionFailResult		delegatePermissionCheckFail;
}

/// <summary>
/// Runtime permission checks. Where no device plugin answers there is no permission to ask for,
/// so a check completes at once.
/// </summary>
public class PermissionPlugin : ClassSingleton<PermissionPlugin>
{
	public EventResponseFromPermissionPlugin callbackEvent = new EventResponseFromPermissionPlugin();

	public EPERMISSIONPLUGIN_ERRORCODE Initialize()
	{
		return EPERMISSIONPLUGIN_ERRORCODE.NONE;
	}

	public void InitPermission()
	{
		CheckComplete();
	}

	public void OnRequestPermission()
	{
		CheckComplete();
	}

	public void RefreshPermission()
	{
	}

	private void CheckComplete()
	{
		if (null != callbackEvent.delegatePermissionCheckComplete)
			callbackEvent.delegatePermissionCheckComplete();
	}
}
