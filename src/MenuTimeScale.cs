using UnityEngine;

public class MenuTimeScale : MonoBehaviour
{

    // Use this for initialization
    void Awake()
    {
        Time.timeScale = 1f;
    }
}
