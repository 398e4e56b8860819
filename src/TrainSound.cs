using UnityEngine;
using UnityEngine.Audio;

public class TrainSound : MonoBehaviour
{
    // One snapshot per track sound type, in the order of Stoper.trackSoundTypes.
    public AudioMixerSnapshot[] snapshots;
    public float transitionTime = 1;

    public void changeTrainSnapshot(int snapshot, bool instant)
    {
        snapshots[snapshot].TransitionTo(instant ? 0 : transitionTime);
    }
}
