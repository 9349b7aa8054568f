/*
 * Sound toggle button. Start shows sprite_music when PlayerPrefs IsSound is 0 and sprite_nomusic
 * otherwise. Setting flips IsSound and the sprite, and stops or starts background music on the
 * object named BG.
 */
using UnityEngine;

public class SoundSetting : MonoBehaviour {

    public Sprite sprite_music;
    public Sprite sprite_nomusic;

	private SpriteRenderer render;

	// Use this for initialization
	void Start () {
	
        render = GetComponent<SpriteRenderer>();
        if(PlayerPrefs.GetInt("IsSound") == 0)
        {
            render.sprite = sprite_music;
        }
        else
        {
            render.sprite = sprite_nomusic;
        }
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

    void Setting()
    {
        if(PlayerPrefs.GetInt("IsSound") == 0)
        {
            // The click plays before IsSound becomes 1, because Sound.PlayAudioClick is silent
            // once it is.
            if(GameObject.Find("BG") != null)
            {
                GameObject.Find("BG").GetComponent<Sound>().PlayAudioClick();
            }
             
            render.sprite = sprite_nomusic;
            PlayerPrefs.SetInt("IsSound",1);

            if(GameObject.Find("BG") != null)
            {
                GameObject.Find("BG").GetComponent<Sound>().TurnoffSoundBG();
            }
        }
        else
        {
            render.sprite = sprite_music;
            PlayerPrefs.SetInt("IsSound",0);

            if(GameObject.Find("BG") != null)
            {
                // PlayAudioBG runs only after IsSound is back to 0, which it requires.
                GameObject.Find("BG").GetComponent<Sound>().PlayAudioBG();
            }
        }
    }
}
