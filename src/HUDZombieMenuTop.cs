/*
 * Shows the wave counter and a running clock in the top HUD. Update adds frame time to m_Time,
 * which begins at 5 seconds, and prints its whole seconds in the score label.
 */
using UnityEngine;

public class HUDZombieMenuTop : UIBase
{
    [SerializeField]
    private UILabel         m_LabelWave     = null;
    [SerializeField]
    private UILabel         m_LabelScore    = null;

    private float           m_Time          = 5.0f;

    void OnDestroy()
    {
        m_LabelWave     = null;
        m_LabelScore    = null;
    }

	// Update is called once per frame
	void Update ()
    {
        m_Time  += Time.deltaTime;

        if(null != m_LabelScore)
        {
            m_LabelScore.text = Util.GetStringTime((int)(m_Time));
        }
	}

    public void SetWave(int InWave, int InLastWave)
    {
        if(null != m_LabelWave)
        {
            // For example, wave 3 of 20 reads "WAVE 3/20".
            m_LabelWave.text    = "WAVE " + InWave + "/" + InLastWave;
        }
    }

    public void SetScore(int InScore)
    {
    }
}
