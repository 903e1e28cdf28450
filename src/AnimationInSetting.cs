/*
 * Toggles the settings screen between two panels, Shake and Music, with DOTween scale animations.
 * Start shows Music at full height and collapses Shake to zero height. Each click handler
 * collapses the outgoing panel, grows the incoming one and enlarges the chosen tab button.
 */
using UnityEngine;
using DG.Tweening;
public class AnimationInSetting : MonoBehaviour
{
    public GameObject Shake;
    public GameObject Music;
    public GameObject BtnShake;
    public GameObject BtnMusic;

	// Use this for initialization
	void Start ()
	{
	    Shake.transform.localScale = new Vector3(1,0,1);
	    Music.transform.localScale = new Vector3(1,1,1);
	}
	public void ClickMusic ()
    {
        AnimeBtn(Shake,Music);
        SizeBtn(BtnMusic,BtnShake);

    }
    public void ClickShake()
    {
        AnimeBtn(Music, Shake);
        SizeBtn(BtnShake, BtnMusic);
       
    }

    /// <summary>
    /// Collapses g1 over 0.1 s while g2 grows back to height 1 over 0.2 s; g2 is activated and g1
    /// deactivated only once the shorter collapse finishes.
    /// </summary>
    void AnimeBtn(GameObject g1, GameObject g2)
    {
        g1.transform.DOScaleY(0, .1f).OnComplete(delegate ()
        {
            g2.SetActive(true);
            g1.SetActive(false);
        });

        g2.transform.DOScaleY(1, .2f);
        
    }

    /// <summary>
    /// Marks g1 as the selected tab by scaling it to 1.2 and resets g2 to 1.
    /// </summary>
    void SizeBtn(GameObject g1,GameObject g2)
    {
        g1.transform.localScale = new Vector3(1.2f, 1.2f, 1);
        g2.transform.localScale = new Vector3(1, 1, 1);
    }
}
