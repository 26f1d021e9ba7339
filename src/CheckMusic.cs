/*
 * Keeps the attached AudioSource matching the saved "playsound" preference at wake and on every
 * frame: 0 disables it, while any other value, or no saved value, enables it.
 */
using UnityEngine;

public class CheckMusic : MonoBehaviour
{
    private void Awake()
    {
        if (PlayerPrefs.GetInt("playsound", 1) == 0)
        {
            GetComponent<AudioSource>().enabled = false;
        }
        else
        {
            GetComponent<AudioSource>().enabled = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (PlayerPrefs.GetInt("playsound", 1) == 0)
        {
            GetComponent<AudioSource>().enabled = false;
        }
        else
        {
            GetComponent<AudioSource>().enabled = true;
        }
    }
}
