using UnityEngine;

public class headshotScript : MonoBehaviour {
	string name;
	public GameObject root;

	// Use this for initialization
	void Start () {
		// Renames this object to "Head", so the name-based check below works whatever the prefab
		// was called.
		gameObject.name =  "Head";
		name = gameObject.name;
	}
	
	// Update is called once per frame
	void Update () 
	{

	}

	public void headShotDetected () {
		// Renaming to "Bulled_Hit" after the first hit makes each head trigger the instant kill
		// only once.
		if (gameObject.name == name) {
			gameObject.name = "Bulled_Hit";
			root.gameObject.GetComponent<CharacterDamage>().headShotDieAtOnce();
		}
	}
}
