/*
 * Keeps two one-time flags in PlayerPrefs: Oldbie, set by DoOldbie, and PadGuide, set by
 * DoPadGuide. IsNewbie is true only when a player record exists, its EXP is 0 and the Oldbie flag
 * has never been stored.
 */
using System;

////////////////////////////////////////////////////////////////////////////////////////////////////

public class PracticeManager : ClassSingleton<PracticeManager>
{
	public PracticeManager()
	{ }

	protected override void Awake()
	{ }

	protected override void OnDestroy()
	{ }	

	public bool IsNewbie()
	{
		PlayerDB pDB = ClassSingleton<GameDocument>.Instance.GetPlayerDB();
		if ( pDB != null ) {
			if ( pDB.GetEXP() == 0 ) {
				if( !Convert.ToBoolean( UnityEngine.PlayerPrefs.GetInt( PlayerPrefsProp.Oldbie, 0 ) ) ) {
					return true;
				}
			}
		}
		return false;
	}

	public void DoOldbie()
	{
		UnityEngine.PlayerPrefs.SetInt( PlayerPrefsProp.Oldbie, 1 );
	}


	public bool IsPadGuide()
	{ return Convert.ToBoolean( UnityEngine.PlayerPrefs.GetInt( PlayerPrefsProp.PadGuide, 0 ) ); }

	public void DoPadGuide()
	{
		UnityEngine.PlayerPrefs.SetInt( PlayerPrefsProp.PadGuide, 1 );
	}
}
