/*
 * IsNewbie is true only while the AccessTerms key is missing or 0; DoOldbie stores 1, after which
 * IsNewbie returns false.
 */
using UnityEngine;

public class AccessTermsManager : ClassSingleton<AccessTermsManager>
{
    protected override void Awake() { }
    protected override void OnDestroy() { }

    public bool IsNewbie()
    {
        bool isOld = System.Convert.ToBoolean(PlayerPrefs.GetInt(PlayerPrefsProp.AccessTerms, 0));
        return !isOld;
    }

    public void DoOldbie()
    {
        PlayerPrefs.SetInt(PlayerPrefsProp.AccessTerms, 1);
    }
}
