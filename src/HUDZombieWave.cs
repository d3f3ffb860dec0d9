/*
 * Plays a banner that slides the wave number across the screen. SetWave fills the labels, puts the
 * pivot back at the right edge and starts CoWave. CoWave moves the pivot quickly to near the
 * centre, holds it there, drifts it off the left edge and then deactivates the whole object. The
 * object must be active again before the next SetWave, because Unity cannot start a coroutine on
 * an inactive object.
 */
using UnityEngine;
using System.Collections;

public class HUDZombieWave : UIBase
{
    [SerializeField]
    private GameObject  m_Pivot         = null;
    [SerializeField]
    private UILabel     m_LabelWave     = null;
    [SerializeField]
    private UILabel     m_LabelLastWave = null;

    private Vector3     m_BeginPos      = Vector3.zero;
    private Vector3     m_EndPos        = Vector3.zero;

	// Use this for initialization
	void Awake ()
    {
        m_BeginPos  = new Vector3(Screen.width * 0.5f, 50.0f, 0.0f);
        m_EndPos    = new Vector3(-Screen.width * 0.5f, 50.0f, 0.0f);

        if(null != m_Pivot)
        {
            m_Pivot.transform.localPosition = m_BeginPos;
        }
	}

    void OnDestroy()
    {
        m_LabelWave     = null;
        m_LabelLastWave = null;
    }

    public void SetWave(int InWave, int InLastWave)
    {
        if(null != m_LabelWave)
        {
            m_LabelWave.text    = InWave.ToString();
        }

        if (null != m_LabelLastWave)
        {
            m_LabelLastWave.text = "/" + InLastWave.ToString();
        }

        if (null != m_Pivot)
        {
            m_Pivot.transform.localPosition = m_BeginPos;
        }

        StartCoroutine(CoWave());
    }

    private IEnumerator CoWave()
    {
        if(null == m_Pivot)
        {
            yield break;
        }

        Vector3     _pos    = m_Pivot.transform.localPosition;

        while(-100.0f < _pos.x)
        {
            // Moves at 2000 units per second: on a 1280-wide screen the pivot starts at x 640 and
            // passes -100 in about 0.37 seconds.
            _pos.x  -= Time.deltaTime*2000.0f;

            m_Pivot.transform.localPosition = _pos;

            yield return null;
        }

        yield return new WaitForSeconds(1.3f);

        while (-Screen.width*0.5f - 300.0f < _pos.x)
        {
            _pos.x -= Time.deltaTime*1000.0f;

            m_Pivot.transform.localPosition = _pos;

            yield return null;
        }

        gameObject.SetActive(false);
    }
}
