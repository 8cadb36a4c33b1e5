using UnityEngine;
using UnityEngine.SceneManagement;

public class GameOverMenuController : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void CloseGame()
    {
        // Does nothing inside the editor.
        Application.Quit();
    }
    public void PlayAgain()
    {
        // Loads the gameplay scene by name, so the name must match a scene in the build settings.
        SceneManager.LoadScene("EnemySpawnTest");
    }
}
