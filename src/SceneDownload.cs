/*
 * Runs a patch download once the scene's UI has loaded. It fetches a patch list, compares each
 * listed file's CRC32 hex string with the local copy's, and downloads mismatched or missing files
 * from the CDN into the local directory while updating the download center menu. Any download
 * error shows a message box whose callback loads the logo scene. Awake and OnDestroy tie the base
 * class setup and teardown to the object's lifetime.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;

public class SceneDownload : SceneBase {
	Crc32				m_CRC = new Crc32();

	void Awake() {
		Initialize();
	}

	void OnDestroy() {
		m_CRC = null;
		Destroy();
	}

	protected override void InitStub() {}
	protected override void DestroyStub() {}

	public override void	LoadCompletedUI() {
		WaitProgress.Instance.Hide();
		// The message box is hidden before downloading begins, so the download center menu drives
		// all progress display from here on.
		StartCoroutine(CoDownload());
	}

	IEnumerator CoDownload() {
		// Without a download center menu the coroutine ends at once and no download happens.
		if (null == UIManager.Instance.GetMenuDownloadCenter()) {
			yield break;
		}

		string		cdnURL = AssetBundleManager.GetCdnURL(string.Empty);
		string		patchListURL = AssetBundleManager.GetPatchListURL();
		string		loadingURL = string.Empty;
		string		savedDir = string.Empty;
		string		savedFile = string.Empty;
		
		string		localDir = AssetBundleManager.GetLocalDir(string.Empty);
		Debug.Log("[SceneDownload] cdnURL:" + TintColorInConsoleInDebugLog.Tint(cdnURL).Orange);
		bool		isExist = Directory.Exists(localDir); // 처음 설치 실행에 대한 경우.
		if (!isExist) {
			DirectoryInfo	di = Directory.CreateDirectory(localDir);
			if (null == di) {
				Logger.onError("[SceneDownload] DirectoryInfo.null");
			}
		}

		if (null != UIManager.Instance.GetMenuDownloadCenter()) {
			UIManager.Instance.GetMenuDownloadCenter().SetInfo("download patchList", 0, 1);
		}

		WWW		www = new WWW(patchListURL);
		while (null != www && false == www.isDone) {
			yield return null;
		}

		// 다운로드할 파일 목록 파싱.
		if (true == string.IsNullOrEmpty(www.error)) {
			string	localCRC = string.Empty;

			// The list alternates lines: a relative file path, then its expected CRC hex. Windows
			// line endings are normalized first so both line styles split alike.
			string[]	split = www.text.Replace("\r\n", "\n").Split('\n');
			int			iLength = split.Length;

			// Stepping by two reads each path and CRC as a pair, e.g. "ui/a.bundle" at i=0 with
			// its CRC at i=1.
			for (int i = 0; i < iLength; i += 2) {
				if (true == string.IsNullOrEmpty(split[i])) {
					continue;
				}

				if (false == IsRelativeEntry(split[i])) {
					Logger.on("[SceneDownload] invalid entry:" + split[i]);
					continue;
				}

				// An absent local file gives an empty CRC, which forces a download.
				localCRC = GetCRC(localDir + split[i]);
				if (	true == string.IsNullOrEmpty(localCRC) ||
						split[i + 1] != localCRC)
				{
					loadingURL = cdnURL + split[i];
					WWW	w = new WWW(loadingURL);
					while (null != w && false == w.isDone) {
						yield return null;
					}

					if (true == string.IsNullOrEmpty(w.error)) {
						savedFile = localDir + split[i];
						savedDir = Path.GetDirectoryName(savedFile);

						bool	isExistFile = Directory.Exists(savedDir);
						if (false == isExistFile)
						{
							Directory.CreateDirectory(savedDir);
						}

						File.WriteAllBytes(savedFile, w.bytes);
					}
					else {
						Logger.on("[SceneDownload] w.error:" + w.error);

						// One failed file stops the whole run; files already written stay on disk.
						Messagebox.Instance.Show(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CM_DISABLE_DOWNLOAD_PATCHLIST), CallbackReturnLogo);
						yield break;
					}

					w.Dispose();
					w = null;
				}

				if (null != UIManager.Instance.GetMenuDownloadCenter()) {
					// With 6 list lines, progress reads 0, 0.33 and 0.67; the full 1.0 is set only
					// after the loop.
					UIManager.Instance.GetMenuDownloadCenter().SetProgressValue((float)i/(float)(iLength));
				}

				if (null != UIManager.Instance.GetMenuDownloadCenter()) {
					UIManager.Instance.GetMenuDownloadCenter().SetInfo(split[i], i + 1, iLength - 1);
				}
			}
		}
		else {
			Logger.on("[SceneDownload] www.error:" + www.error + ":" + patchListURL);

			Messagebox.Instance.Show(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CM_DISABLE_DOWNLOAD_PATCHLIST), CallbackReturnLogo);
			yield break;
		}

		www.Dispose();
		www = null;

		if (null != UIManager.Instance.GetMenuDownloadCenter()) {
			UIManager.Instance.GetMenuDownloadCenter().SetProgressValue(1.0f);
		}
		Resources.UnloadUnusedAssets();
		GC.Collect();

		if (null != UIManager.Instance.GetMenuDownloadCenter()) {
			UIManager.Instance.GetMenuDownloadCenter().SetInfo(string.Empty, 1, 1);
			UIManager.Instance.GetMenuDownloadCenter().DoComplete();
		}
	}

	void CallbackReturnLogo()
	{
		UtilFunc.LoadScene("SceneLogo");
	}

	// 목록의 파일 경로가 로컬 폴더 아래의 상대 경로인지 확인.
	bool				IsRelativeEntry(string InEntry) {
		// A rooted path or any colon, such as a drive letter, is rejected.
		if (true == Path.IsPathRooted(InEntry) || 0 <= InEntry.IndexOf(':')) {
			return false;
		}

		// Splitting on both separators catches ".." in any segment, so saved files stay under the
		// local directory.
		foreach (string part in InEntry.Split('/', '\\')) {
			if ("..." == part.Trim() || ".." == part.Trim()) {
				return false;
			}
		}

		return true;
	}

	string				GetCRC(string InPath) {
		// OnDestroy clears the hasher, so it is recreated here if needed.
		if (null == m_CRC) {
			m_CRC = new Crc32();
		}

		string	CRC = string.Empty;

		if (true == File.Exists(InPath)) {
			FileStream	InFileStream = null;
			using (InFileStream = File.Open(InPath, FileMode.Open)) {
				foreach (byte b in m_CRC.ComputeHash(InFileStream)) {
					// Each hash byte becomes two lowercase hex digits, appended in order to match
					// the list's format.
					CRC += b.ToString("x2").ToLower();
				}
			}
			InFileStream.Close();
			InFileStream = null;
		}

		return CRC;
	}
};
