/*
 * Fades in patches Kemduongthe1 to Kemduongthe3 while they touch this trigger. Once three objects
 * carry the Kemduongthe tag, Update plays a finish sound, spawns eff, stops drap, and after 1.1
 * seconds enables ClearKemduongthe and activates NextItem.
 */
using UnityEngine;
using Holoville.HOTween;




public class showKemduongda : MonoBehaviour {

    public GameObject[] Help;
	public GameObject eff;
	public Transform TransformEff;
	public DrapItem drap;
	public ActiveToPlay NextItem;
	public ClearKemduongthe ClearKemduongthe;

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
			if(GameObject.FindGameObjectsWithTag("Kemduongthe").Length == 3)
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
		ClearKemduongthe.enabled = true;
		NextItem.Active();
	}



    void OnTriggerStay2D(Collider2D other)
	{
		for(int i = 1; i <= 3; i++)
		{
			if(other.gameObject.name == "Kemduongthe"+i && other.gameObject.tag != "Kemduongthe")
			{
				Check = true;
				Color myColor = other.GetComponent<SpriteRenderer>().color;
			
				// Each physics step of contact adds 0.025 alpha; a patch at alpha 0.5 becomes
				// opaque after 20 steps.
				myColor = new Color(myColor.r,myColor.g,myColor.b,myColor.a+0.025f);
				other.GetComponent<SpriteRenderer>().color = myColor;
				
				if(myColor.a >= 1)
				{
                    Help[i - 1].SetActive(false);
					// The hidden help object is handed to NextItem's DrapItem at the same index,
					// so NextItem needs a DrapItem whose Help2 has at least three entries.
					NextItem.GetComponent<DrapItem>().Help2[i-1] = Help[i-1];
					// Unlike the four-patch cream step, the name is kept; the tag alone stops the
					// patch from being faded or counted again.
					other.gameObject.tag = "Kemduongthe";
				}
			}
		}
	}
}
