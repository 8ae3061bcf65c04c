/*
 * Each frame, pressing Escape loads the scene named 00_MainMenu.
 */
using UnityEngine;

public class EndScript : MonoBehaviour {
	private void Update () {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            UnityEngine.SceneManagement.SceneManager.LoadScene("00_MainMenu");
        }		
	}
}
