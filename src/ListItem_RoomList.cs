/*
 * Room list row: Set fills the room number, player count, mode name, playing or waiting status,
 * room type and map name from the room info and the map tables. A coroutine assigns the thumbnail
 * sprite one frame later. A null room returns before anything is set, including the scroll view,
 * so the row keeps its old values.
 */
using System.Collections;
using UnityEngine;

public class ListItem_RoomList : ListItemBase
{
    public UILabel m_PlayerCnt;
    public UILabel m_Mode;
    public UILabel m_Status;
    public UILabel m_Type;
    public UILabel m_MapName;
    public UISprite m_RoomImage;

    #region START PROCESS
    void Awake()
    {
        Init();
    }
    #endregion

    #region END PROCESS
    void OnDestroy()
    {
        m_PlayerCnt = null;
        m_Mode = null;
        m_Status = null;
        m_Type = null;
        m_MapName = null;
        m_RoomImage = null;
    }
    #endregion

    #region INTERFACE
    public void Set(RoomInfoData InRoomInfoData, UIScrollView InScrollView)
    {
        if (InRoomInfoData == null)
        {
            return;
        }

        SetUIScrollView(InScrollView);

        // The room number is kept in m_IntData.
        m_IntData = InRoomInfoData.nRoomNo;

        m_LabelMain.text = InRoomInfoData.nRoomNo.ToString();
        // Shows current over maximum players, so 3 of 8 gives "3/8".
        m_PlayerCnt.text = InRoomInfoData.nCurPlayerCount + "/" + InRoomInfoData.nMaxPlayerCount;
        m_Mode.text = ClassSingleton<LanguageManager>.Instance.Get(MapInfoManager.Instance.GetModeNameIndex(InRoomInfoData.nMapIndex));

        if (InRoomInfoData.bPlaying == true)
        {
            m_Status.text = ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_ROOMLIST_STATUS_PLAYING);
        }
        else
        {
            m_Status.text = ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_ROOMLIST_STATUS_WAITING);
        }

        // Private rooms and any unknown type show the private text.
        switch (InRoomInfoData.byType)
        {
            case (byte)RoomType.Private: //비공개
            default:
                m_Type.text = ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_ROOMLIST_OPEN_PRIVATE);
                break;
            case (byte)RoomType.Public: //공개
                m_Type.text = ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_ROOMLIST_OPEN_PUBLIC);
                break;
            case (byte)RoomType.Practice: //연습
                m_Type.text = ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_ROOMLIST_OPEN_PRACTICE);
                break;
        }

        // Without map data, the map name and image stay as they were.
        MapInfoData mapData = MapInfoManager.Instance.GetData(InRoomInfoData.nMapIndex);
        if (mapData != null)
        {
            if (null != m_MapName)
            {
                m_MapName.text = ClassSingleton<LanguageManager>.Instance.Get(mapData.m_MapNameIndex);
            }

            if (null != m_RoomImage)
            {
                StartCoroutine(CoLoadRoomImage(string.Format("map_{0:D2}", mapData.m_ThumbnailIndex)));
            }

            // When the map's game type is the local one, the type text is overwritten with the
            // private text, whatever byType said.
            if (ClassSingleton<GameDocument>.Instance.IsLocalGameType(mapData.m_GameType))
            {
                m_Type.text = ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_ROOMLIST_OPEN_PRIVATE);
            }
        }
    }
    #endregion

    IEnumerator CoLoadRoomImage(string InMapName)
    {
        // Waits one frame before setting the sprite name.
        yield return null;
        m_RoomImage.spriteName = InMapName;

        yield break;
    }
}
