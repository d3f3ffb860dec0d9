/*
 * Holds the local player's identity and three record structs (user, multi and cash), and exposes
 * each stat through a getter that reads a single field. SetPlayer stores the user number and
 * nickname and also copies them into the GameDocument singleton. Each Set*Record method replaces a
 * whole record at once, so the getters reflect whichever record was set last. The multi-record
 * getters come in three groups: totals, death match and round match.
 */
using UnityEngine;

public class PlayerDB
{
    private string      m_Nickname                  = string.Empty;	                                //플레이어의 닉네임

    private int                     m_UserNo;
    private ShareType.S_USER_RECORD m_UserRecord;
    private ShareType.S_MULTI_RECORD m_MultiRecord;
    private ShareType.S_CASH_RECORD m_CashRecord;

    public PlayerDB() 
    {
    }

    public void SetPlayer(int nUserNo, string strNick)
    {
        m_UserNo = nUserNo;
        m_Nickname = strNick;

        // The user number is stored in GameDocument as its decimal string, so 1234 becomes "1234".
        GameDocument.Instance.UniqueID = m_UserNo.ToString();
        GameDocument.Instance.Nickname = m_Nickname;
    }

    public void SetUserRecord(ShareType.S_USER_RECORD InRecord)
    {
        m_UserRecord = InRecord;
    }

    public void SetMultiRecord(ShareType.S_MULTI_RECORD InRecord)
    {
        m_MultiRecord = InRecord;
    }

    public void SetCashRecord(ShareType.S_CASH_RECORD InRecord)
    {
        m_CashRecord = InRecord;
    }

    //Player User No를 저장하고 있는다.
    public int GetUserNo()
    {
        return m_UserNo;
    }

    //Player Nickname 정보를 갖고 있다.
    public void SetNickname( string InNickname )
    {
        // Changes only the local copy. Unlike SetPlayer, it does not update GameDocument.Nickname,
        // so the two can differ afterwards.
        m_Nickname = InNickname;
    }

    public string GetNickname()
    {
        return m_Nickname;
    }

    public string GetClanName()
    {
        // Always returns the localized no-clan text, whatever the player's data.
        return LanguageManager.Instance.Get(ETextCode.CN_LOBBY_USERINFO_NOCLAN);
    }

    public int GetLevel()
    {
        // Level is read from a byte field, so it ranges from 0 to 255.
        return m_UserRecord.byLevel;
    }
    
    public byte GetClass()
    {
        return m_UserRecord.byClass;
    }

    public long GetEXP()
    {
        // Experience is a 64-bit value, unlike the int stats around it.
        return m_UserRecord.llExp;
    }

    public int GetRank()
    {
        return m_UserRecord.nRank;
    }

    public int GetAddRank()
    {
        return m_UserRecord.nAddRank;
    }

    /// <summary>
    /// The Dia and Coin counts come from the cash record, not the user record.
    /// </summary>
    public int GetDia()
    {
        return m_CashRecord.nDiaCount;
    }    

    public int GetCoin()
    {
        return m_CashRecord.nCoinCount;
    }

    /// <summary>
    /// These Total getters read the general fields of the multi record. The DeathMatch and
    /// RoundMatch getters below read their own fields of the same struct.
    /// </summary>
    public int GetTotalWin()
    {
        return m_MultiRecord.nWin;
    }

    public int GetTotalLose()
    {
        return m_MultiRecord.nLose;
    }

    public int GetTotalKill()
    {
        return m_MultiRecord.nKill;
    }

    public int GetTotalDeath()
    {
        return m_MultiRecord.nDeath;
    }

    /// <summary>
    /// The Conti getters return the fields stored as maximum streaks, for wins, kills and head
    /// shots.
    /// </summary>
    public int GetTotalContiWin()
    {
        return m_MultiRecord.nMaxContinueWin;
    }

    public int GetTotalContiKill()
    {
        return m_MultiRecord.nMaxContinueKill;
    }

    public int GetTotalContiHead()
    {
        return m_MultiRecord.nMaxContinueHeadShot;
    }

    public int GetDeathMatchWin()
    {
        return m_MultiRecord.nDeathMatchWin;
    }

    public int GetDeathMatchLose()
    {
        return m_MultiRecord.nDeathMatchLose;
    }

    public int GetDeathMatchKill()
    {
        return m_MultiRecord.nDeathMatchKill;
    }

    public int GetDeathMatchDeath()
    {
        return m_MultiRecord.nDeathMatchDeath;
    }

    public int GetDeathMatchContiWin()
    {
        return m_MultiRecord.nDeathMatchMaxContinueWin;
    }

    public int GetDeathMatchContiKill()
    {
        return m_MultiRecord.nDeathMatchMaxContinueKill;
    }

    public int GetDeathMatchContiHead()
    {
        return m_MultiRecord.nDeathMatchMaxContinueHeadShot;
    }

    public int GetRoundMatchWin()
    {
        return m_MultiRecord.nRoundMatchWin;
    }

    public int GetRoundMatchLose()
    {
        return m_MultiRecord.nRoundMatchLose;
    }

    public int GetRoundMatchKill()
    {
        return m_MultiRecord.nRoundMatchKill;
    }

    public int GetRoundMatchDeath()
    {
        return m_MultiRecord.nRoundMatchDeath;
    }

    public int GetRoundMatchContiWin()
    {
        return m_MultiRecord.nRoundMatchMaxContinueWin;
    }

    public int GetRoundMatchContiKill()
    {
        return m_MultiRecord.nRoundMatchMaxContinueKill;
    }

    public int GetRoundMatchContiHead()
    {
        return m_MultiRecord.nRoundMatchMaxContinueHeadShot;
    }
}
