/*
 * A click hides myHelp and starts the Animator. FinishSteam then plays a finish sound, creates an
 * effect at TransformEff and activates Squeeze_Acne.
 */
using UnityEngine;

public class Steam : MonoBehaviour {
 
    public GameObject myHelp;
    public Transform TransformEff;
    public SoundEffect SoundPlay;
	public EffDoneAction effManager;
    public ActiveToPlay Squeeze_Acne;

	// Use this for initialization
	void Start () 
	{
	 
	}
	
	// Update is called once per frame
	void Update () 
	{
	 
	}

    void OnMouseDown()
    {
        // Clicks are ignored while timeScale is 0.
        if (Time.timeScale == 0)
        {
            return;
        }

        myHelp.SetActive(false);
        GetComponent<Animator>().enabled = true;
    }

	void FinishSteam()
	{
		SoundPlay.PlayAudioFinishAction();
		effManager.CreatEff(TransformEff);
        Squeeze_Acne.Active();
	}
}
