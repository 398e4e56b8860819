using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Splash : MonoBehaviour
{
    public bl_SceneLoader loader;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(Wait());
    }

    IEnumerator Wait()
    {
        // Shows the splash for 3.5 seconds before loading. "MainMenu" must match a scene name the
        // loader can find.
        yield return new WaitForSeconds(3.5f);
        loader.LoadLevel("MainMenu");
        
    }
}
