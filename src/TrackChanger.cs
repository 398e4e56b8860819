using UnityEngine;

public class TrackChanger : MonoBehaviour
{
    public GameObject doulTrack;

    public void TrackChangeMode(bool on)
    {
        // The track-change control, the first child, shows while the mode is on.
        transform.GetChild(0).gameObject.SetActive(on);
    }
}
