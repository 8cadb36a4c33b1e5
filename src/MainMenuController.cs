using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenuController : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void PlayGame()
    {
        // All scene names here must match scenes in the build settings exactly.
        SceneManager.LoadScene("EnemySpawnTest");
    }
    public void ShowInstructions()
    {
        SceneManager.LoadScene("InstructionsPageOne");
    }
    public void CloseGame()
    {
        // Does nothing inside the editor.
        Application.Quit();
    }
    public void ShowMainMenu()
    {
        SceneManager.LoadScene("MainMenu");
    }
}
