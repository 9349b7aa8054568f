/*
 * Each time IsDestroy is set, the object shrinks by 0.01 on x and y in the next unpaused frame.
 * The flag then clears, so it must be set again for every step. At x of 0.6 or less the object is
 * destroyed, which from scale 1 takes about 40 steps.
 */
using UnityEngine;

public class SoapDestroy : MonoBehaviour {

    public bool IsDestroy;

    private ParticleSystem par;

	// Use this for initialization
	void Start () 
	{
        par = GetComponent<ParticleSystem>();
	}
	
	// Update is called once per frame
	void Update () 
	{
	    if(Time.timeScale == 0)
		{
			return;
		}

        if (IsDestroy)
        {
            IsDestroy = false;

            transform.localScale = new Vector3(transform.localScale.x - 0.01f, transform.localScale.y - 0.01f, 1f);
            if (transform.localScale.x <= 0.6f)
            {
                KillParticles();
            }
        }
	}

    void KillParticles()
    {
        Destroy(gameObject);
    }

}
