/*
 * Loads assets into an in-memory cache keyed by a path tag and returns them by tag, or by tag and
 * object name. CoLoad runs as a coroutine. It reads a bundle file from the local cache folder
 * under persistentDataPath, or in its other branch a single Resources asset. It stores every
 * loaded object under the tag and advances the static loading screen's progress bar while it
 * waits. Get checks the cache first and falls back to Resources.Load when nothing is cached. The
 * instance is created on first access to Instance, and the static helpers build remote and local
 * paths.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class AssetBundleManager
{
    /// <summary>
    /// Maps each tag to its loaded objects. Get(InTag) returns the first object in the list;
    /// Get(InTag, InFile) searches the list by object name.
    /// </summary>
    Dictionary<string, List<UnityEngine.Object>> m_DicAssetBundle = new Dictionary<string, List<UnityEngine.Object>>();

    static AssetBundleManager m_Instance = null;
    /// <summary>
    /// Created on first access, with no locking.
    /// </summary>
    public static AssetBundleManager Instance
    {
        get
        {
            if (null == m_Instance)
            {
                m_Instance = new AssetBundleManager();
                if (null == m_Instance)
                    Logger.onError("failed to new AssetBundleManager");
                else
                    m_Instance.Init();
            }

            return m_Instance;
        }
    }

    public AssetBundleManager()
    {
    }

    private void Init()
    {
    }

    public void Clear()
    {
        // Drops the cached references only; the objects themselves are not destroyed here.
        m_DicAssetBundle.Clear();
    }

    #region IsEnable

    public bool IsUse()
    {
        return true;
    }

    #endregion // IsEnable

    #region Load

    // 어셋번들은 하나로 뭉쳐있어서 하위폴더별로 폴더를 지정해야 한다.
    // Common : 공용, Map : 맵별 리소스, 각 맵에서만 사용한다.
    // Manufacture : 커스터마이징 관련, Shop : 상인 관련, UI : 그외 UI관련.
    // Common에서는 InFolder가 없어도 된다 (Null)
    // Map에서는 맵이름이 InFolder에 들어간다.
    // Manufacture, Shop, UI 등도 각 폴더 이름이 들어간다.
    // InFile에는 파일이름만 들어간다.
    //
    // Common >> <fullName> 
    // Map >> Map01, Map02 등등
    // Manufacture >> Weapon, CharacterBody
    // Shop >> Weapon, CharacterBody
    // UI >> WaitProgress, Messagebox 등등

    // InDir에는 /Map/, /Manufacture/, /Shop/, /UI/ 등이 들어간다.
    // InName는 각 map, manufacture, shop, ui 이름이 들어온다
    public IEnumerator CoLoad(string InRoot, string InDir, string InName)
    {
        string fullName = InDir + InName;
        // The tag is the directory part of InDir + InName, then '/', then the file name without
        // its extension. So "Map01" and "Map01.ext" in the same folder share one tag.
        string tag = Path.GetDirectoryName(fullName) + "/" + Path.GetFileNameWithoutExtension(fullName);

        // A tag that is already cached is not loaded again, which also keeps duplicate objects out
        // of its list.
        if (m_DicAssetBundle.ContainsKey(tag))
        {
            yield break;
        }

        // The "Static" root loads nothing here; callers then get such assets through Get's
        // Resources fallback.
        if (string.Compare("Static", InRoot) == 0)
        {
            yield break;
        }
        
        if (IsUse() == true)
        {
            string localPath = "file://" + GetLocalDir(fullName) + ".sol";
            UnityEngine.Networking.UnityWebRequestAsyncOperation uwrao = null;
            UnityEngine.Networking.UnityWebRequest uwr = UnityEngine.Networking.UnityWebRequest.GetAssetBundle(localPath);
            if (null != uwr)
                uwrao = uwr.SendWebRequest();
            
            while(null != uwrao && false == uwrao.isDone)
            {
                if (null != UIManager.Instance.GetStaticLoading())
                {
                    float progress = uwrao.progress;
                    // Negative progress is clamped to 0. Bundle loading fills 0 to 0.7 of the bar,
                    // so request progress 0.5 shows 0.35.
                    if (0f > progress)
                        progress = 0f;

                    // 어셋 번들 로딩할 땐 0f ~ 0.7f 진행 단계로 표시.
                    UIManager.Instance.GetStaticLoading().SetProgressValue((progress * 0.7f));
                }
                
                yield return null;
            }

            // On a request error the coroutine ends with nothing cached, so Get falls back to
            // Resources for this tag.
            if (uwr.isNetworkError == true)
            {
                Logger.onError("[AssetBundleManager] CoLoad(" + fullName + ")" + localPath + "=" + uwr.error);
                uwr.Dispose();
                yield break;
            }

            AssetBundle ab = UnityEngine.Networking.DownloadHandlerAssetBundle.GetContent(uwr);
            if (null == ab)
            {
                Logger.onError(string.Format("[AssetBundleManager] CoLoad({0}){1} ab == null", fullName, localPath));
                uwr.Dispose();

                yield break;
            }

            // Every object in the bundle goes under the same tag in LoadAllAssets order, and
            // Get(InTag) returns the first of them.
            UnityEngine.Object[] objs = ab.LoadAllAssets();
            if (null == objs)
            {
                Logger.onError("[AssetBundleManager] CoLoad.objs.null." + tag);
            }
            else
            {
                for (int i = 0; i < objs.Length; ++i)
                {
                    if (!m_DicAssetBundle.ContainsKey(tag))
                    {
                        m_DicAssetBundle.Add(tag, new List<UnityEngine.Object>());
                    }
                    
                    m_DicAssetBundle[tag].Add(objs[i]);
                }
            }

            // Unload(false) frees the bundle but keeps the loaded objects alive, because the cache
            // still refers to them.
            ab.Unload(false);

            // UI 이미지 로딩 단계에서는 이전 단계까지 0.8f를 사용함.
            if (null != UIManager.Instance.GetStaticLoading() && "/UI/" == InDir)
                UIManager.Instance.GetStaticLoading().SetProgressValue(0.8f);

            // Waits one frame before disposing the request.
            yield return null;

            uwr.Dispose();
            uwr = null;
        }
        else
        {
            // Resources branch: the root is added in front of both the path and the cache tag, and
            // only one asset is loaded.
            fullName = InRoot + fullName;
            ResourceRequest rr = Resources.LoadAsync<UnityEngine.Object>(fullName);
            while(null != rr && false == rr.isDone)
            {
                if (null != UIManager.Instance.GetStaticLoading())
                {
                    if ("/UI/" == InDir)
                    {
                        // UI assets fill 0 to 0.3 of the bar and atlases 0.3 to 0.7, so atlas
                        // progress 0.5 shows 0.5 (0.2 + 0.3). Other folders leave the bar
                        // unchanged.
                        UIManager.Instance.GetStaticLoading().SetProgressValue(rr.progress * 0.3f);
                    }
                    else if ("/Atlas/" == InDir)
                    {
                        UIManager.Instance.GetStaticLoading().SetProgressValue((rr.progress * 0.4f) + 0.3f);
                    }
                }

                yield return null;
            }

            // A missing asset ends the coroutine quietly, with nothing cached and nothing logged.
            if (null == rr || null == rr.asset)
            {
                yield break;
            }

            tag = InRoot + tag;
            if (!m_DicAssetBundle.ContainsKey(tag))
            {
                m_DicAssetBundle.Add(tag, new List<UnityEngine.Object>());
            }

            m_DicAssetBundle[tag].Add(rr.asset);

            if (null != UIManager.Instance.GetStaticLoading())
            {
                if ("/UI/" == InDir || "/Atlas/" == InDir)
                {
                    UIManager.Instance.GetStaticLoading().SetProgressValue(0.8f);
                }
            }

            yield return null;
        }
    }

    public UnityEngine.Object Get(string InTag)
    {
        // Returns the first cached object for the tag. Otherwise it loads from Resources using the
        // tag as the path, and logs only for tags that contain "Static".
        if (m_DicAssetBundle.ContainsKey(InTag) && null != m_DicAssetBundle[InTag][0])
        {
            return m_DicAssetBundle[InTag][0];
        }

        if (InTag.Contains("Static"))
        {
            Logger.on("[AssetBundleManager] not cached (" + InTag + ")");
        }

        return Resources.Load(InTag);
    }

    public UnityEngine.Object Get(string InTag, string InFile)
    {
        // Matches on the UnityEngine.Object name, and the first object with that name wins. With
        // no match it falls back to Resources at InTag/InFile.
        if (IsUse() && m_DicAssetBundle.ContainsKey(InTag))
        {
            for (int i = 0; i < m_DicAssetBundle[InTag].Count; ++i)
            {
                if (m_DicAssetBundle[InTag][i].name == InFile)
                {
                    return m_DicAssetBundle[InTag][i];
                }
            }
        }

        return Resources.Load(InTag + "/" + InFile);
    }

    #endregion // Load

    #region Static Function

    public static string GetPatchListURL()
    {
        return GetCdnURL("PatchList.txt");
    }

    public static string GetCdnURL(string InFilePath)
    {
        // Appends InFilePath unchanged to a fixed base address.
        return "https://cdn.example/android/" + InFilePath;
    }

    public static string GetLocalDir(string InFilePath)
    {
        string baseDir = Application.persistentDataPath;
        // Cached bundle files live under persistentDataPath/CachedBundles; CoLoad adds the ".sol"
        // extension itself.
        return baseDir + "/CachedBundles/" + InFilePath;
    }

    public static string GetDumpURL()
    {
        return "http://203.0.113.34:8088/log/log_upload.php";
    }

    public static string GetUDWURL()
    {
        return "http://version.example:19000/device/version_check";
    }
    #endregion
}
