using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseMenu : MonoBehaviour
{

    /// <summary>
    /// Static, so the paused flag outlives this object and is shared across scenes.
    /// </summary>
    public static bool GameIsPaused = false;
    public GameObject pauseMenuUI;
    public GameObject Player;
    public int scene;
    // Start is called before the first frame update
    void Start()
    {
        pauseMenuUI.SetActive(false);
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (GameIsPaused)
            {
                Resume();
            }
            else
            {
                Pause();
            }
        }
    }

    public void Resume()
    {
        pauseMenuUI.SetActive(false);
        // Timescale must be reset before scene loads too, otherwise the next scene starts frozen.
        Time.timeScale = 1f;
        GameIsPaused = false;
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = true;
        print("resume");
    }
    public void Pause()
    {
        pauseMenuUI.SetActive(true);
        Time.timeScale = 0f;         //stops time in the actual game
        GameIsPaused = true;         //to make sure the current game is paused while playing in this menu
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
        print("pause");
    }

    public void LoadMenu()
    {
        // Resume restores time and the flag first; the cursor is then unlocked again for the menu.
        Resume();
        Cursor.lockState = CursorLockMode.None;
        print("load");
        SceneManager.LoadScene(0);
    }

    public void QuitGame()
    {
        print("quit");
        Application.Quit();
    }

    public void Reload()
    {
        Resume();
        // scene is the build index set in the Inspector, reloading from the saved spawn point.
        SceneManager.LoadScene(scene);
    }
}
