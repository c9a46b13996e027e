/*
 * Menu buttons that load scenes by build index, some first writing a position to the PlayerPrefs
 * keys x, y and z, the same keys Stone and Track write.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Start rewrites these keys whenever the menu loads, so PlayPlayGame, which writes
        // nothing, enters scene 1 with these values.
        PlayerPrefs.SetFloat("x", -13.46f);
        PlayerPrefs.SetFloat("y", 0.97f);
        PlayerPrefs.SetFloat("z", -2.65f);
        PlayerPrefs.Save();

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void PlayGame()
    {
        SceneManager.LoadScene(1); //number 1 is section 1
    }

    public void Section2()
    {
        PlayerPrefs.SetFloat("x", 9.16f);
        PlayerPrefs.SetFloat("y", .88f);
        PlayerPrefs.SetFloat("z", 17.36f);
        PlayerPrefs.Save();
        SceneManager.LoadScene(2);

    }

    public void Section3()
    {
        PlayerPrefs.SetFloat("x", 1.01f);
        PlayerPrefs.SetFloat("y", .61f);
        PlayerPrefs.SetFloat("z", -9.84f);
        SceneManager.LoadScene(3);

    }

    public void QuitGame()
    {
        Application.Quit();
    }
}
