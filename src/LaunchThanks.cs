/*
 * Loads the 12_Thanks scene by name, so that scene must be in the build.
 */
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine;

public class LaunchThanks : MonoBehaviour {

    public void LoadThanks()
    {
        SceneManager.LoadScene("12_Thanks");
    }
}
