using UnityEngine;

public class LevelSelection : MonoBehaviour
{
    public void ResetGame()
    {
        // Brings the level selection up afresh: its level panel, the first child, is shown.
        transform.GetChild(0).gameObject.SetActive(true);
    }
}
