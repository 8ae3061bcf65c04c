/*
 * Scene selector. Number keys 1 to 9 load scenes[0] to scenes[8] by name, key 0 loads scenes[9],
 * and Escape quits the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PrezComponent : MonoBehaviour
{
    public string[] scenes;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            // Each key reads a fixed index, so the array needs an entry for every key used. With
            // seven names, pressing 8 reads scenes[7] and throws IndexOutOfRangeException.
            SceneManager.LoadScene(scenes[0]);
            
        }
        if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            SceneManager.LoadScene(scenes[1]);

        }
        if (Input.GetKeyDown(KeyCode.Alpha3))
        {
            SceneManager.LoadScene(scenes[2]);

        }
        if (Input.GetKeyDown(KeyCode.Alpha4))
        {
            SceneManager.LoadScene(scenes[3]);

        }
        if (Input.GetKeyDown(KeyCode.Alpha5))
        {
            SceneManager.LoadScene(scenes[4]);

        }
        if (Input.GetKeyDown(KeyCode.Alpha6))
        {
            SceneManager.LoadScene(scenes[5]);

        }
        if (Input.GetKeyDown(KeyCode.Alpha7))
        {
            SceneManager.LoadScene(scenes[6]);

        }
        if (Input.GetKeyDown(KeyCode.Alpha8))
        {
            SceneManager.LoadScene(scenes[7]);

        }
        if (Input.GetKeyDown(KeyCode.Alpha9))
        {
            SceneManager.LoadScene(scenes[8]);

        }
        if (Input.GetKeyDown(KeyCode.Alpha0))
        {
            SceneManager.LoadScene(scenes[9]);

        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Application.Quit has no effect in the editor; it closes only a built player.
            Application.Quit();
        }

    }
}
