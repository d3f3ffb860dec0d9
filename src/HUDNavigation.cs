/*
 * Draws the in-match minimap and chooses between two marker sets by game type. In ZombieAttack
 * games the markers follow every zombie from the zombie manager, while other games show teammates
 * found through network host IDs. Both modes share the same world-to-map conversion, the map shift
 * opposite to the player and the yaw rotation. SetNavigationData supplies the scale factors and
 * sets the marker tint for the current game type. Update does nothing outside a loaded KickOff
 * scene.
 */
using UnityEngine;
using System.Collections.Generic;
using Nettention.Proud;
using Vector3 = UnityEngine.Vector3;

public class HUDNavigation : UIBase
{
    [SerializeField]
    GameObject m_NavigationObj = null;

    [SerializeField]
    UITexture m_TextureNavigation = null;

    [SerializeField]
    UISprite[] m_SpriteFriends = null;

    /// <summary>MM data</summary>
    private Vector3 m_MinimapCenter = Vector3.zero;
    private float m_MinimapRate = 5.75438f;
    private Vector3 m_MinimapTXScale = Vector3.one * 3;
    private Vector3 m_Trim = Vector3.zero;

    /// <summary>
    /// With zoom 0 the conversion factor is 5.75438 / 3 ≈ 1.918 when the default scale is used.
    /// </summary>
    private float m_Zoom = 0.0f;
    /// <summary>MM data</summary>

    void OnDestroy()
    {
        m_TextureNavigation = null;
        Util.DestroyArray(ref m_SpriteFriends);
    }

    public void SetNavigationTexture(RenderTexture InTexture)
    {
        if (null != m_TextureNavigation)
        {
            m_TextureNavigation.mainTexture = InTexture;
        }
    }

    public void SetNavigationTexture(Texture InTexture)
    {
        if (null != m_TextureNavigation)
        {
            m_TextureNavigation.mainTexture = InTexture;
        }
    }

    /// <summary>
    /// The scale's x component becomes the divisor of every position conversion, so it must not be
    /// zero.
    /// </summary>
    public void SetNavigationData(Vector3 InCenter, float InMMrate, Vector3 InMMTXScale)
    {
        m_MinimapCenter = InCenter;
        m_MinimapRate   = InMMrate;
        m_MinimapTXScale = InMMTXScale;

        if (null != m_TextureNavigation)
        {
            m_TextureNavigation.gameObject.transform.localScale = m_MinimapTXScale;
        }

        // Markers are tinted red in zombie games and white otherwise; UpdateZombie changes the
        // tint again per zombie.
        if (null != m_SpriteFriends)
        {
            for (int i = 0, iNum = m_SpriteFriends.Length; i < iNum; ++i)
            {
                if (null == m_SpriteFriends[i])
                    continue;

                if (GameDocument.Instance.IsLocalGameType(GameType.ZombieAttack))
                {
                    m_SpriteFriends[i].color = Color.red;
                }
                else
                {
                    m_SpriteFriends[i].color = Color.white;
                }
            }
        }
    }

    /// <summary>
    /// 정상 경기 모드의 미니맵 표시
    /// </summary>
    private void UpdateNormal()
    {
        if (null != m_NavigationObj &&
             null != m_TextureNavigation)
        {
            // 자신의 위치 정보.
            Player controlplayer = GameDocument.Instance.GetPlayer();
            if (null == controlplayer)
            {
                return;
            }
            Vector3 pv3Position = controlplayer.GetWorldPosition();
            // A player at x = 10 with the defaults maps to about 19.18 map units.
            pv3Position *= (m_MinimapRate + m_Zoom) / m_MinimapTXScale.x;

            Vector3 rvtrim = Vector3.zero;
            // The texture moves opposite to the player, so the player's spot stays at the holder's
            // origin plus center and trim; world z drives UI y.
            rvtrim.x = -pv3Position.x + m_Trim.x + m_MinimapCenter.x;
            rvtrim.y = -pv3Position.z + m_Trim.z + m_MinimapCenter.z;
            m_TextureNavigation.gameObject.transform.localPosition = rvtrim;

            // Only the camera's yaw, applied as a z roll, turns the map holder.
            Quaternion pv4Quaternion = controlplayer.GetCameraManager().GetWorldRotation();
            Vector3 pv3Euler = pv4Quaternion.eulerAngles;
            Vector3 v3QuatEuler = Vector3.zero;
            v3QuatEuler.z = pv3Euler.y;
            var am4Quaternion = Quaternion.identity;
            am4Quaternion.eulerAngles = v3QuatEuler;
            m_NavigationObj.transform.localRotation = am4Quaternion;

            // 자신을 제외하고, 채널 내에 존재하는 다른 유저들의 정보.
            if (m_SpriteFriends != null)
            {
                HostID[] rIDs = MultiManager.Instance.GetOtherHostID();
                if (rIDs != null)
                {
                    // Markers get the opposite roll of the map holder.
                    v3QuatEuler = Vector3.zero;
                    v3QuatEuler.z = -pv3Euler.y;
                    am4Quaternion = Quaternion.identity;
                    am4Quaternion.eulerAngles = v3QuatEuler;

                    Vector3 v3 = Vector3.zero;
                    Vector3 rv3Spritetrim = Vector3.zero;
                    // i counts filled slots and j walks the ids; neither skip check advances i.
                    int i = 0;
                    for (int iNum = rIDs.Length, j = 0; j < iNum; ++j)
                    {
                        if (i >= m_SpriteFriends.Length)
                            continue;

                        if (null == m_SpriteFriends[i])
                            continue;

                        Character c = MultiManager.Instance.GetCharacterByHostID((int)rIDs[j]);
                        // Only characters on the local team are drawn.
                        if (null != c &&
                            GameDocument.Instance.GetTeamType() == c.TeamType)
                        {
                            v3 = c.GetWorldPosition();
                            v3 *= (m_MinimapRate + m_Zoom) / m_MinimapTXScale.x;

                            rv3Spritetrim = Vector3.zero;
                            rv3Spritetrim.x = -v3.x + m_MinimapCenter.x;
                            rv3Spritetrim.y = -v3.z + m_MinimapCenter.z;

                            // The center cancels out, so a marker sits at (friend − player) ×
                            // factor + trim, for example 4 units east gives about 7.67.
                            m_SpriteFriends[i].transform.localPosition = rvtrim - rv3Spritetrim;
                            m_SpriteFriends[i].transform.localRotation = am4Quaternion;
                            m_SpriteFriends[i].enabled = true;

                            // Death wins; otherwise more than 1.5 units above or below the player
                            // selects the upper or under icon.
                            if (c.IsInDead())
                            {
                                m_SpriteFriends[i].spriteName = "minimap_diecompanion";
                            }
                            else if (controlplayer.GetWorldPosition().y + 1.5f < c.GetWorldPosition().y)
                            {
                                m_SpriteFriends[i].spriteName = "minimap_uppercompanion";
                            }
                            else if (controlplayer.GetWorldPosition().y - 1.5f > c.GetWorldPosition().y)
                            {
                                m_SpriteFriends[i].spriteName = "minimap_undercompanion";
                            }
                            else
                            {
                                m_SpriteFriends[i].spriteName = "minimap_companion";
                            }

                            ++i;
                        }
                    }

                    // Slots from i through index 6 are hidden so stale markers disappear.
                    for (int jNum = i; jNum < 7; ++jNum)
                    {
                        if (jNum >= m_SpriteFriends.Length)
                            continue;

                        if (null == m_SpriteFriends[jNum])
                            continue;

                        m_SpriteFriends[jNum].enabled = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 좀비 경기 모드의 미니맵 표시
    /// </summary>
    private void UpdateZombie()
    {
        // Unlike the normal view, a missing marker array skips the whole update, including the map
        // shift.
        if (null == m_NavigationObj ||
            null == m_TextureNavigation ||
            null == m_SpriteFriends)
        {
            return;
        }

        // 자신의 위치 정보.
        Player controlplayer = GameDocument.Instance.GetPlayer();
        if (null == controlplayer)
        {
            return;
        }
        Vector3 pv3Position = controlplayer.GetWorldPosition();
        pv3Position *= (m_MinimapRate + m_Zoom) / m_MinimapTXScale.x;

        Vector3 rvtrim = Vector3.zero;
        rvtrim.x = -pv3Position.x + m_Trim.x + m_MinimapCenter.x;
        rvtrim.y = -pv3Position.z + m_Trim.z + m_MinimapCenter.z;
        m_TextureNavigation.gameObject.transform.localPosition = rvtrim;

        Quaternion pv4Quaternion = controlplayer.GetCameraManager().GetWorldRotation();
        Vector3 pv3Euler = pv4Quaternion.eulerAngles;
        Vector3 v3QuatEuler = Vector3.zero;
        v3QuatEuler.z = pv3Euler.y;
        var am4Quaternion = Quaternion.identity;
        am4Quaternion.eulerAngles = v3QuatEuler;
        m_NavigationObj.transform.localRotation = am4Quaternion;

        List<Zombie> pZombie = ClassSingleton<ZombieManager>.Instance.GetListZombies();
        // An empty or missing zombie list hides the first seven markers and leaves the map placed
        // for this frame.
        if (null == pZombie ||
            0 >= pZombie.Count)
        {
            for (int jNum = 0; jNum < 7 && jNum < m_SpriteFriends.Length; ++jNum)
            {
                if (null != m_SpriteFriends[jNum])
                    m_SpriteFriends[jNum].enabled = false;
            }
            return;
        }

        v3QuatEuler = Vector3.zero;
        v3QuatEuler.z = -pv3Euler.y;
        am4Quaternion = Quaternion.identity;
        am4Quaternion.eulerAngles = v3QuatEuler;

        Vector3 v3 = Vector3.zero;
        Vector3 rv3Spritetrim = Vector3.zero;
        int i = 0;
        // Every zombie is drawn with no team filter, up to the number of sprite slots.
        for (int iNum = pZombie.Count, j = 0; j < iNum; ++j)
        {
            if (i >= m_SpriteFriends.Length)
                continue;

            if (null == m_SpriteFriends[i])
                continue;

            v3 = pZombie[j].GetWorldPosition();
            v3.y += 1.1f;
            v3 *= (m_MinimapRate + m_Zoom) / m_MinimapTXScale.x;

            rv3Spritetrim = Vector3.zero;
            rv3Spritetrim.x = -v3.x + m_MinimapCenter.x;
            rv3Spritetrim.y = -v3.z + m_MinimapCenter.z;
            m_SpriteFriends[i].transform.localPosition = rvtrim - rv3Spritetrim;
            m_SpriteFriends[i].transform.localRotation = am4Quaternion;
            m_SpriteFriends[i].enabled = true;
            // Living zombies are red; a dead zombie is switched back to white with the death icon
            // below.
            m_SpriteFriends[i].color = Color.red;

            if (pZombie[j].IsInDead())
            {
                m_SpriteFriends[i].spriteName = "minimap_diecompanion";
                m_SpriteFriends[i].color = Color.white;
            }
            else if (controlplayer.GetWorldPosition().y + 1.5f < pZombie[j].GetWorldPosition().y)
            {
                m_SpriteFriends[i].spriteName = "minimap_uppercompanion";
            }
            else if (controlplayer.GetWorldPosition().y - 1.5f > pZombie[j].GetWorldPosition().y)
            {
                m_SpriteFriends[i].spriteName = "minimap_undercompanion";
            }
            else
            {
                m_SpriteFriends[i].spriteName = "minimap_companion";
            }

            ++i;
        }

        // Unused slots through index 6 are hidden.
        for (int jNum = i; jNum < 7; ++jNum)
        {
            if (jNum >= m_SpriteFriends.Length)
                continue;

            if (null == m_SpriteFriends[jNum])
                continue;

            m_SpriteFriends[jNum].enabled = false;
        }
    }

    void Update()
    {

        if (null == GameDocument.Instance.GetScene() ||
            false == GameDocument.Instance.GetScene().isLoadedUI ||
            SceneBase.SceneSteps.KickOff != GameDocument.Instance.GetScene().GetSceneStep())
        {
            return;
        }

        // The game type is checked every frame, so the chosen mode follows the local game type.
        if (GameDocument.Instance.IsLocalGameType(GameType.ZombieAttack))
        {
            UpdateZombie();
        }
        else
        {
            UpdateNormal();
        }
    }
}
