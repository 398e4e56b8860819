// Stand-in for the third-party scene-loader component: loads the named scene at once, with no loading screen.
using UnityEngine;
using UnityEngine.SceneManagement;

public class bl_SceneLoader : MonoBehaviour
{
    public void LoadLevel(string level) => SceneManager.LoadScene(level);
}
