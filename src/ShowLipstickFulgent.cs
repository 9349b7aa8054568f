/*
 * Show toggles LipstickFulgen: an active one is hidden silently, and a hidden one is shown with a
 * finish sound and an effect created at its transform.
 */
using UnityEngine;

public class ShowLipstickFulgent : MonoBehaviour {

    public GameObject LipstickFulgen;
    public SoundEffect SoundPlay;
	public EffDoneAction effManager;
	
	// Use this for initialization
	void Start () 
	{
	 
	}
	
	// Update is called once per frame
	void Update () 
	{
	 
	}

    void Show()
    {
        if (LipstickFulgen.activeInHierarchy)
        {
            LipstickFulgen.SetActive(false);
        }
        else
        {
            LipstickFulgen.SetActive(true);
            SoundPlay.PlayAudioFinishAction();
			effManager.CreatEff(LipstickFulgen.transform);
        }
    }
}
