/*
 * Moves the object between its starting local position, captured in Awake, and posNew with a
 * HOTween tween lasting TimeMove seconds. A sound can play with each move, and the object can be
 * destroyed when the move completes. Both move methods store the destroy flag that Kill reads on
 * completion, so a second move started before the first ends decides whether the object is
 * destroyed.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

[RequireComponent(typeof(AudioSource))]
public class TweenManager : MonoBehaviour {

    public Vector3 posNew;
    /// <summary>
    /// Holds the local position from Awake, or from the last SavePositionDefault call;
    /// MoveBackPositionDefault and SetPositionDefault both return to it.
    /// </summary>
    private Vector3 posDf;

    public float TimeMove;
    public EaseType easeType;

    public bool PlaySoundMoveTo;
    public bool PlaySoundMoveBack;
    public AudioClip audio_moveto;
    public AudioClip audio_moveback;

    bool destroy;

    // Use this for initialization
    void Awake()
    {
        posDf = transform.localPosition;
    }

    void Start () 
    {

    }
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    public void PlaySoundMoveToEffect()
    {
        if (PlayerPrefs.GetInt("IsSound") == 0)
        {
            if (audio_moveto != null)
            {
                audio.clip = audio_moveto;
                audio.volume = 1f;
                audio.loop = false;
                audio.Play();
            }
        }
    }

    public void PlaySoundMoveBackEffect()
    {
        if (PlayerPrefs.GetInt("IsSound") == 0)
        {
            if (audio_moveback != null)
            {
                audio.clip = audio_moveback;
                audio.volume = 1f;
                audio.loop = false;
                audio.Play();
            }
        }
    }

    public void MoveToNewPosition(bool des)
    {
        if (PlaySoundMoveTo)
        {
            PlaySoundMoveToEffect();
        }

        destroy = des;

        TweenParms parms = new TweenParms();
        parms.Prop("localPosition", posNew);
        parms.Ease(easeType);
        HOTween.To(transform, TimeMove, parms).ApplyCallback(CallbackType.OnComplete, Kill);
    }

    public void MoveBackPositionDefault(bool des)
    {
        if (PlaySoundMoveBack)
        {
            PlaySoundMoveBackEffect();
        }

        destroy = des;

        TweenParms parms = new TweenParms();
        parms.Prop("localPosition", posDf);
        // No ease is set here, so easeType affects only MoveToNewPosition and this move uses
        // HOTween's default ease.
        HOTween.To(transform, TimeMove, parms).ApplyCallback(CallbackType.OnComplete, Kill);
    }

    void Kill()
    {
        if (destroy)
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Makes where the object stands now the default that MoveBackPositionDefault returns to.
    /// </summary>
    public void SavePositionDefault()
    {
        posDf = transform.localPosition;
    }

    /// <summary>
    /// Jumps to the default position at once, with no tween, sound or destroy.
    /// </summary>
    public void SetPositionDefault()
    {
        transform.localPosition = posDf;
    }
}
