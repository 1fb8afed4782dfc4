/*
 * Escape toggles pause. Pause sets timeScale to 0 and swaps the gameplay UI for the pause menu,
 * and Resume undoes both. The scene-loading handlers reset timeScale to 1, because that value
 * carries over across scene loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuPausa : MonoBehaviour
{
    [SerializeField]private GameObject gameplayUI;
    [SerializeField]private GameObject menuPausa;

    private bool pausado = false;

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Debug.Log("ESCAPE");
            if (pausado)
            {
                Resume();
                pausado = false;
            }
            else
            {
                Pause();
                pausado = true;
            }
        }
    }

    void Pause()
    {
        Time.timeScale = 0f;
        gameplayUI.SetActive(false);
        menuPausa.SetActive(true);
    }

    public void Resume()
    {
        Time.timeScale = 1f;
        gameplayUI.SetActive(true);
        menuPausa.SetActive(false);
        // Resume clears pausado itself, so a click on a Resume button keeps the Escape toggle in
        // step.
        pausado = false;
    }

    public void Play()
    {
        SceneManager.LoadScene("Gameplay");
        Time.timeScale = 1f;
    }

    public void Tutorial()
    {
        SceneManager.LoadScene("Tutorial");
        Time.timeScale = 1f;
    }

    public void Salir()
    {
        Debug.Log("Cerrando juego");
        Application.Quit();
    }
}
