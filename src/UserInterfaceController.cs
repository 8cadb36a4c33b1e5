/*
 * Shows a static score in a text label every frame and can load the MainMenu scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class UserInterfaceController : MonoBehaviour
{
    /// <summary>
    /// Static, so every instance shares it; Start resets it to zero.
    /// </summary>
    public static int score;

    public TextMeshProUGUI scoreText;

    

    void Start()
    {
        score = 0;

    }

    void Update()
    {
        scoreText.text = "Score: " + score.ToString();

    }

    public void ShowMainMenu()
    {
        SceneManager.LoadScene("MainMenu");
    }
}
