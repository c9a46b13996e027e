/*
 * Checks the menu scripts. The main menu saves a spawn point to PlayerPrefs x, y and z and loads a
 * scene by build index. The pause menu toggles on Escape and resumes before it loads anything.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : SceneTest
{
    [Fact]
    public void MainMenuSavesEachSectionsSpawnPointAndLoadsItsScene()
    {
        MainMenu menu = new GameObject("MainMenu").AddComponent<MainMenu>();
        Host.Frame(0.1f);
        // MainMenu's start, with no button pressed, already saves the first section's spawn point.
        Assert.True(new Vector3(-13.46f, 0.97f, -2.65f) == Spawn());
        menu.PlayGame();
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);

        menu.Section2();
        Assert.True(new Vector3(9.16f, 0.88f, 17.36f) == Spawn());
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        menu.Section3();
        Assert.True(new Vector3(1.01f, 0.61f, -9.84f) == Spawn());
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
        menu.QuitGame();
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void EscapePausesAndResumesAndTheMenuButtonsResumeBeforeLoading()
    {
        var ui = new GameObject("PauseMenuUI");
        PauseMenu pause = new GameObject("PauseMenu").AddComponent<PauseMenu>();
        pause.pauseMenuUI = ui;
        pause.scene = 2;
        Host.Frame(0.1f);
        Assert.False(ui.activeSelf);

        // Pausing sets timeScale to 0 and frees the cursor. A second Escape resumes with timeScale
        // 1 and locks the cursor again.
        Host.Press(KeyCode.Escape);
        Host.Frame(0.1f);
        Assert.True(ui.activeSelf && PauseMenu.GameIsPaused);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Host.Press(KeyCode.Escape);
        Host.Frame(0.1f);
        Assert.False(ui.activeSelf || PauseMenu.GameIsPaused);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);

        pause.Pause();
        // Each button is called while paused to check that it restores timeScale 1 and clears
        // GameIsPaused before loading. Reload loads the build index held in pause.scene.
        pause.LoadMenu();
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(1, Time.timeScale);
        pause.Pause();
        pause.Reload();
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Assert.False(PauseMenu.GameIsPaused);
        pause.QuitGame();
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void LevelStartLocksTheCursor()
    {
        new GameObject("Level1").AddComponent<Level1script>();
        Host.Frame(0.1f);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
    }
}
