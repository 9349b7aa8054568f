/*
 * Gives a button press feedback. A click or tap runs Press, which scales the object to 0.8 and
 * back to 1 (ScaleIn_Out) or to 1.1 (SCaleOut), each over timeEff seconds. It then sends
 * MessageCallback to OJCallback when EnableCallback is set, and IsPress blocks new presses until
 * that sequence ends. With PressInUI, a press counts only on mouse up and only if the pointer
 * moved 0.4 world units or less since mouse down, so a drag is not taken as a press.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

[RequireComponent(typeof(AudioSource))]
public class TweenPress : MonoBehaviour {

    public bool PressInUI;
	public bool EnableCallback;
    public bool DisableCollider;
	public ScaleType scaleType;
    public enum ScaleType
    {
        ScaleIn_Out = 0,
        SCaleOut = 1
    };
	public GameObject OJCallback;
	public string MessageCallback;

	public float timeEff;
	private bool IsPress;

    public bool PlaySoundClick;
    public AudioClip audioclick;

    public GameObject myHelp;

	private Vector3 BeginTouch;
	private Vector3 EndTouch;

	// Use this for initialization
	void Start () 
	{

	}

	void OnMouseUpAsButton()
	{
		if(Time.timeScale == 0)
		{
			return;
		}

		if(!GetComponent<TweenPress>().enabled)
		{
			return;
		}

		if(!PressInUI)
		{
			Press();
		}
	}

	void OnMouseDown()
	{
		if(PressInUI)
		{
			BeginTouch = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		}
	}

	void OnMouseUp()
	{
		if(Time.timeScale == 0)
		{
			return;
		}

		if(!GetComponent<TweenPress>().enabled)
		{
			return;
		}

		if(PressInUI)
		{
			EndTouch = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			float dis = Vector3.Distance(BeginTouch,EndTouch);

			if(Mathf.Abs(dis) <= 0.4f)
			{
				Press();
			}
		}
	}

	void FinishTweenPress()
	{
		IsPress = false;
	}

    public void PlayAudio()
    {
        if (PlayerPrefs.GetInt("IsSound") == 0)
        {
            // A click sound is skipped while this source is already playing.
            if (audioclick != null && !audio.isPlaying)
            {
                audio.clip = audioclick;
                audio.volume = 1f;
                audio.loop = false;
                audio.Play();
            }
        }
    }

	public void Press()
    {
        if (DisableCollider)
        {
            // The collider is turned off even when a press is already running, and this class
            // never turns it back on.
            collider2D.enabled = false;
        }

		if(!IsPress)
		{
            if (PlaySoundClick)
			{
				PlayAudio();
			}

			IsPress = true;

            if (myHelp != null)
            {
                myHelp.SetActive(false);
            }

			//Gui lenh
			if(scaleType == ScaleType.ScaleIn_Out)
			{
				TweenParms parms = new TweenParms();
				parms.Prop("localScale", new Vector3(0.8f,0.8f,1));
				HOTween.To(transform, timeEff, parms).ApplyCallback(CallbackType.OnComplete, PressUp);
			}
			else if(scaleType == ScaleType.SCaleOut)
			{
				TweenParms parms = new TweenParms();
				parms.Prop("localScale", new Vector3(1.1f,1.1f,1));
				HOTween.To(transform, timeEff, parms).ApplyCallback(CallbackType.OnComplete, PressUp);
			}
		}
	}

	void PressUp()
	{
		if(scaleType == ScaleType.ScaleIn_Out)
		{
			TweenParms parms = new TweenParms();
			parms.Prop("localScale", new Vector3(1,1,1));
			HOTween.To(transform, timeEff, parms).ApplyCallback(CallbackType.OnComplete, CallBack);
		}
		else if(scaleType == ScaleType.SCaleOut)
		{
            // SCaleOut has no return tween: the object stays at 1.1, and the callback fires after
            // another timeEff seconds.
            Invoke("CallBack", timeEff);
		}
	}

	void CallBack()
	{
		FinishTweenPress();

        if (EnableCallback)
        {
			// OJCallback must be set whenever EnableCallback is on.
			OJCallback.SendMessage(MessageCallback,SendMessageOptions.DontRequireReceiver);
        }
	}
}
