using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Signal that switches its four lamps to the red state for twenty seconds and shows a random sign
/// texture on the shared material.
/// </summary>
public class redLight : MonoBehaviour
{
    public GameObject[] lights; // 0 1 for stok
    public Material[] materialsOn, materialsOff;// 0,1 st_ 2, 3 red 
    public Texture[] textures;
    public Material _material;
    bool once;



    // Start is called before the first frame update
    void Start()
    {
        Debug.Log("0");
        
        //at the start of the game, activates materials with lights turned off
        once = false;
        // Lamps 0 and 1 start dark and lamps 2 and 3 start lit; the coroutine swaps these and
        // restores this same layout at the end.
        lights[0].GetComponent<Renderer>().material = materialsOff[0];
        lights[1].GetComponent<Renderer>().material = materialsOff[0];
        lights[2].GetComponent<Renderer>().material = materialsOn[1];
        lights[3].GetComponent<Renderer>().material = materialsOn[1];
    }
    public void startRedLight()
    {
        // The once flag is never cleared, so the signal fires a single time per object lifetime.
        if (!once)
        {
            // Random.Range with int arguments excludes the upper bound, so every index in textures
            // can be picked; an empty array would fail here.
            _material.mainTexture = textures[Random.Range(0, textures.Length)];
            Debug.Log(_material.mainTexture.name);
            StartCoroutine(_RedLight());
            once = true;
        }
    }
    public IEnumerator _RedLight()
    {
        yield return new WaitForSeconds(.1f);
        Debug.Log("1");
        //enables materials with lights turned on and turns off the rest
        lights[0].GetComponent<Renderer>().material = materialsOn[0];
        lights[1].GetComponent<Renderer>().material = materialsOn[0];
        lights[2].GetComponent<Renderer>().material = materialsOff[1];
        lights[3].GetComponent<Renderer>().material = materialsOff[1];
        // After twenty seconds the lamps go back to the idle layout set in Start.
        yield return new WaitForSeconds(20);
        lights[0].GetComponent<Renderer>().material = materialsOff[0];
        lights[1].GetComponent<Renderer>().material = materialsOff[0];
        lights[2].GetComponent<Renderer>().material = materialsOn[1];
        lights[3].GetComponent<Renderer>().material = materialsOn[1];

    }
}
