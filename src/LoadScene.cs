/*
 * Public hooks to load a scene by name and to quit the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadScene : MonoBehaviour
{
    public void LoadTheScene(string scene)
    {
        SceneManager.LoadScene(scene);
    }
    
    public void Quit()
    {
        Application.Quit();
    }
}
