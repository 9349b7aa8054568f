/*
 * Fades in four patches named Kemduongmat1 to Kemduongmat4 while they touch this trigger, then
 * ends the step. OnTriggerStay2D raises their alpha and sets Check, and Update then counts the
 * objects tagged Kemduongmat. At four, it plays a finish sound, spawns eff, stops drap and runs
 * NextGroup after 1.1 seconds.
 */
using UnityEngine;
using Holoville.HOTween;




public class ShowKem : MonoBehaviour {

    public GameObject[] Help;
	public GameObject eff;
	public Transform TransformEff;
	public DrapItem drap;
	public GameObject NextItem;
	public ClearKemduong ClearKemduongDa;

	private bool Check;


	void Start ()
	{
	
	}
	

	void Update ()
	{
		if(Time.timeScale == 0)
		{
			return;
		}
	
		if(Check)
		{
			if(GameObject.FindGameObjectsWithTag("Kemduongmat").Length == 4)
            {
                if (GameObject.Find("BGScreen") != null)
                {
                    GameObject.Find("BGScreen").GetComponent<SoundEffect>().PlayAudioFinishAction();
                }
				Check = false;
				if(eff != null)
				{
					Instantiate(eff,TransformEff.position,Quaternion.identity);
				}

				drap.StopMove();
				drap.SetPosDefault_MoveEff(false);

				Invoke("NextGroup", 1.1f);
			}
		}
	
	}

	void NextGroup()
	{
		ClearKemduongDa.enabled = true;
		NextItem.GetComponent<ActiveToPlay>().Active();
	}



    void OnTriggerStay2D(Collider2D other)
	{
		for(int i = 1; i <= 4; i++)
		{
			if(other.gameObject.name == "Kemduongmat"+i)
			{
				Check = true;
				Color myColor = other.GetComponent<SpriteRenderer>().color;
			
				// Each physics step of contact adds 0.025 alpha, so a patch starting at alpha 0
				// becomes opaque after 40 steps.
				myColor = new Color(myColor.r,myColor.g,myColor.b,myColor.a+0.025f);
				other.GetComponent<SpriteRenderer>().color = myColor;
				
				if(myColor.a >= 1)
				{
                    if (Help[i - 1] != null)
                    {
                        Destroy(Help[i - 1]);
                    }
					// Renaming breaks the name match, so the patch is never faded again, and the
					// tag makes Update count it.
					other.gameObject.tag = "Kemduongmat";
					other.gameObject.name = "Kemduongmat";
				}
			}
		}
	}
}
