/*
 * Menu button handlers that load the Gameplay or Tutorial scene by name, or quit the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuInicial : MonoBehaviour
{
    public void Play()
    {
        SceneManager.LoadScene("Gameplay");
    }

    public void Tutorial()
    {
        SceneManager.LoadScene("Tutorial");
    }

    public void Salir()
    {
        Debug.Log("Cerrando Juego");
        Application.Quit();
    }
}
