/*
 * Draws a minimap in the top-right menu that follows the local player and marks living, dead,
 * higher and lower teammates. The texture and scale factors are pushed in from outside through
 * SetNavigationTexture and SetNavigationData. Each frame, once the scene is in KickOff with its UI
 * loaded, Update shifts the map texture opposite to the player's world position, turns the map
 * holder by the camera's yaw, and places one sprite per teammate found through the network host
 * IDs. Sprites that were not used this frame are hidden.
 */
using UnityEngine;
using Nettention.Proud;
using Vector3 = UnityEngine.Vector3;

public class HUDMenuTopRight : UIBase
{
    [SerializeField]
    GameObject m_NavigationObj = null;

    [SerializeField]
    UITexture m_TextureNavigation = null;

    [SerializeField]
    UISprite[] m_SpriteFriends = null;

    /// <summary>MM data</summary>
    private Vector3 m_MinimapCenter = Vector3.zero;
    /// <summary>
    /// Scale factor added to m_Zoom and divided by m_MinimapTXScale.x to turn world units into
    /// minimap units.
    /// </summary>
    private float m_MinimapRate = 5.75438f;
    private Vector3 m_MinimapTXScale = Vector3.one * 3;
    private Vector3 m_Trim = Vector3.zero;
    private float m_Zoom = 1f;
    /// <summary>MM data</summary>

    void OnDestroy()
    {
        m_TextureNavigation = null;
        Util.DestroyArray(ref m_SpriteFriends);
    }

    /// <summary>
    /// Both overloads do the same work and do nothing while no texture is assigned.
    /// </summary>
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
    /// The scale is applied to the texture at once, and its x component is the divisor in every
    /// later position conversion, so it must not be zero.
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
     }

    void Update()
    {
        // Updates run only while a scene exists, its UI is loaded and it is in the KickOff step,
        // so no map work happens in other steps.
        if (null == GameDocument.Instance.GetScene() ||
            false == GameDocument.Instance.GetScene().isLoadedUI ||
            SceneBase.SceneSteps.KickOff != GameDocument.Instance.GetScene().GetSceneStep())
        {
            return;
        }

        if (null != m_NavigationObj &&
            null != m_TextureNavigation )
        {
            Player controlplayer = GameDocument.Instance.GetPlayer();
            if (null == controlplayer)
            {
                return;
            }

            Vector3 pv3Position = controlplayer.GetWorldPosition();
            // World units become map units: with the defaults (5.75438 + 1) / 3 ≈ 2.2515, so a
            // player at x = 10 maps to about 22.51.
            pv3Position *= (m_MinimapRate + m_Zoom) / m_MinimapTXScale.x;

            // The texture moves opposite to the player, which keeps the player's spot at the
            // holder's origin, offset by the center and trim; the world z axis drives UI y.
            Vector3 rvtrim = Vector3.zero;
            rvtrim.x = -pv3Position.x + m_Trim.x + m_MinimapCenter.x;
            rvtrim.y = -pv3Position.z + m_Trim.z + m_MinimapCenter.z;
            m_TextureNavigation.gameObject.transform.localPosition = rvtrim;

            // Only the camera's yaw is used, applied as a z roll, so the map turns with the view.
            Quaternion pv4Quaternion = controlplayer.GetCameraManager().GetWorldRotation();
            Vector3 pv3Euler = pv4Quaternion.eulerAngles;
            Vector3 v3QuatEuler = Vector3.zero;
            v3QuatEuler.z = pv3Euler.y;
            var am4Quaternion = Quaternion.identity;
            am4Quaternion.eulerAngles = v3QuatEuler;
            m_NavigationObj.transform.localRotation = am4Quaternion;


            if (m_SpriteFriends != null)
            {
                HostID[] rIDs = MultiManager.Instance.GetOtherHostID();
                if (rIDs != null)
                {
                    // Teammate sprites get the opposite roll of the map holder.
                    v3QuatEuler = Vector3.zero;
                    v3QuatEuler.z = -pv3Euler.y;
                    am4Quaternion = Quaternion.identity;
                    am4Quaternion.eulerAngles = v3QuatEuler;

                    Vector3 v3 = Vector3.zero;
                    Vector3 rv3Spritetrim = Vector3.zero;
                    // i counts filled sprite slots and j walks the host IDs, so skipped characters
                    // do not leave gaps in the sprites.
                    int i = 0;
                    for (int iNum = rIDs.Length, j = 0; j < iNum; ++j)
                    {
                        // Neither check advances i, so ids that arrive after all slots are filled,
                        // or while slot i is null, are not drawn.
                        if (i >= m_SpriteFriends.Length)
                            continue;
                        if (null == m_SpriteFriends[i])
                            continue;

                        Character c = MultiManager.Instance.GetCharacterByHostID((int)rIDs[j]);
                        // Only characters on the local player's team are drawn.
                        if (null != c &&
                            GameDocument.Instance.GetTeamType() == c.TeamType)
                        {
                            v3 = c.GetWorldPosition();
                            v3 *= (m_MinimapRate + m_Zoom) / m_MinimapTXScale.x;

                            rv3Spritetrim = Vector3.zero;
                            rv3Spritetrim.x = -v3.x + m_MinimapCenter.x;
                            rv3Spritetrim.y = -v3.z + m_MinimapCenter.z;

                            // The center cancels out, leaving (friend − player) × factor + trim: a
                            // friend 4 units east of the player lands about 9.01 map units from
                            // the player's spot.
                            m_SpriteFriends[i].transform.localPosition = rvtrim - rv3Spritetrim;
                            m_SpriteFriends[i].transform.localRotation = am4Quaternion;
                            m_SpriteFriends[i].enabled = true;

                            // Being dead takes priority; otherwise a vertical gap of more than 1.5
                            // picks the upper or under icon, so a player at y 0 sees a friend at y
                            // 2 as upper.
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

                    // Every slot from the first unused one through index 6 is hidden, which clears
                    // markers for teammates who left or died.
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
}
