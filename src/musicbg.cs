using UnityEngine;

public class musicbg : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        // 1 means muted. This only mutes and never unmutes.
        if (PlayerPrefs.GetInt(PP.musicPreference) == 1)
            GetComponent<AudioSource>().mute = true;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
