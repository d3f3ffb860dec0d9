/*
 * Loads the logo scene, checks its startup state (registered as current scene, background running
 * on, progress indicator hidden, permission callback set, no exceptions), then starts its center
 * logo menu and expects the download scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void SceneLogoStartsAndMovesOnToTheDownload()
	{
		SceneLogo scene = LoadScene<SceneLogo>();

		Assert.Same(scene, ClassSingleton<GameDocument>.Instance.GetScene());
		Assert.True(Application.runInBackground);
		Assert.False(WaitProgress.Instance.gameObject.activeSelf);
		Assert.NotNull(PermissionPlugin.Instance.callbackEvent.delegatePermissionCheckComplete);
		Assert.Empty(Exceptions);

		UIManager.Instance.GetMenuLogoCenter().DoStart();
		// The active scene name is checked after Frames(), not right after DoStart().
		Frames();
		Assert.Equal("SceneDownload", SceneManager.GetActiveScene().name);
	}
}
