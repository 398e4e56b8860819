using UnityEngine;

/// <summary>
/// Sits on a track piece's root: the sound type of the track, played once when a car first touches it.
/// </summary>
public class Stoper : MonoBehaviour
{
    public enum trackSoundTypes
    {
        plain,
        bridge,
        tunnel
    }
    public trackSoundTypes trackSoundType;
    public bool soundUpdated;
}
