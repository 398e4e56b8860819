/*
 * Reacts to this train part's collisions. When the touched object's root has a Stoper not yet
 * flagged, it switches the train's sound snapshot to that Stoper's track sound type. Contacts with
 * objects tagged Left_track or Right_track end track-change mode when their root is the
 * TrackChanger's doulTrack.
 */
using UnityEngine;

public class removeTag : MonoBehaviour
{
    GameObject closestLefttrack;
    GameObject closestRighttrack;

    public static float engineSpeed;
    TrackChanger _trackChanger;
    GameObject oldObject;
    Stoper _stoper;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    private void OnCollisionEnter(Collision collision)
    {
        // Each contact takes the Stoper of the touched piece's root at once.
        _stoper = collision.transform.root.GetComponent<Stoper>();
        if (_stoper != null)
        {
            // Setting the flag means each Stoper changes the sound only once, however many
            // contacts follow.
            if (!_stoper.soundUpdated)
            {
                _stoper.soundUpdated = true;
                // The TrainSound must sit on the first child of this object's root.
                transform.root.GetChild(0).GetComponent<TrainSound>().changeTrainSnapshot((int)_stoper.trackSoundType, false);
            }
        }

        if (collision.gameObject.tag == "Left_track")
        {

            if (_trackChanger == null)
            {
                // The scene search runs only on the first track contact; later contacts reuse the
                // cached reference.
                _trackChanger = (TrackChanger)FindObjectOfType(typeof(TrackChanger));
            }

            if (_trackChanger.doulTrack == collision.transform.root.gameObject)
            {
                _trackChanger.TrackChangeMode(false);
            }
        }
        if (collision.gameObject.tag == "Right_track")
        {
            if (_trackChanger == null)
            {
                _trackChanger = (TrackChanger)FindObjectOfType(typeof(TrackChanger));
            }

            if (_trackChanger.doulTrack == collision.transform.root.gameObject)
            {
                _trackChanger.TrackChangeMode(false);
            }

        }
    }

}
