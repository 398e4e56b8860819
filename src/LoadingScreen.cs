using UnityEngine;

public class LoadingScreen : MonoBehaviour
{
    public Texture loadingTexture;
    // Use this for initialization
    private void Awake()
    {
        // Keeps this object alive across scene loads.
        DontDestroyOnLoad(gameObject);
        // These flags are reset to 0 each time this object wakes.
        PlayerPrefs.SetInt("UINumber", 0);
        PlayerPrefs.SetInt("FirstLogin", 0);

    }

    // Update is called once per frame
    void Update()
    {

    }
}
