/*
 * Menu button handlers: StartGame loads build scene 2, ShowCredits loads scene 3, and QuitGame
 * exits the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{

    public Scene MainGame;
    public Scene Credits;

    public void StartGame()
    {
        SceneManager.LoadScene(2);
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    public void ShowCredits()
    {
        Application.LoadLevel(3);
    }
}
