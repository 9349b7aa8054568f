/*
 * In Awake, optionally sets the renderer's sorting order to layer and its sorting layer to
 * layerName, or to Particle when layerName is empty. It can also schedule the object's destruction
 * after timeLife seconds.
 */
using UnityEngine;

public class SortingLayer : MonoBehaviour {

    public bool IsSortLayer;
    public string layerName;

    public bool IsDestroy;
    public int layer;

    public float timeLife;
 
    // Use this for initialization
    void Awake () 
    {
        if (IsSortLayer)
        {
            renderer.sortingOrder = layer;
            if (layerName == string.Empty)
            {
                renderer.sortingLayerName = "Particle";
            }
            else
            {
                renderer.sortingLayerName = layerName;
            }
        }

        if (IsDestroy)
        {
            // Scheduled from Awake, so the countdown starts when the object is created.
            Invoke("Kill",timeLife);
        }
	}	

    void Kill()
    {
        Destroy(gameObject);
    }

	// Use this for initialization
	void Start () 
	{
 
	}
	
	// Update is called once per frame
	void Update () 
	{
	 
	}
}
