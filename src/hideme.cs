using UnityEngine;

public class hideme : MonoBehaviour
{

	public float time;
	// Use this for initialization
	void Start ()
	{
		// Hides the object after 0.8 s; the repeat interval only matters if the object is shown
		// again.
		InvokeRepeating("destroyText" , 0.8f,time);
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	void destroyText ()
	{
		gameObject.SetActive(false);
	}
}
