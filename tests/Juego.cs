using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in keeps one scene for the whole process: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the scenes that the host builds, as the host does: Input, frames, and what the screen shows.
static class Juego
{
    static Juego()
    {
        Escenas.Registrar();
        // Registers the scenes once per process and silences error output for every test.
        Console.SetError(TextWriter.Null);
    }

    // Opens the scene with no key held and the pointer straight above the player.
    public static void Abrir(string escena)
    {
        // Releases every key so that nothing held in the previous test carries over into the
        // shared scene.
        foreach (KeyCode tecla in Enum.GetValues<KeyCode>()) Input.Soltar(tecla);
        Input.mousePosition = new Vector3(400, 550, 0);
        Time.timeScale = 1;
        Application.terminado = false;
        SceneManager.LoadScene(escena);
        // Lets the freshly loaded scene run two frames before the test acts.
        Pasos(2);
    }

    public static void Pasos(int n)
    {
        for (int i = 0; i < n; i++) Motor.Fotograma();
    }

    public static void Pulsar(KeyCode tecla)
    {
        // The key is down for exactly one frame, and one more frame lets the release be seen.
        Input.Pulsar(tecla);
        Pasos(1);
        Input.Soltar(tecla);
        Pasos(1);
    }

    public static void Disparar(int pasos)
    {
        Input.Pulsar(KeyCode.Mouse0);
        Pasos(pasos);
        // No frame follows the release, so the next Pasos is the first frame without the button.
        Input.Soltar(KeyCode.Mouse0);
    }

    // Holds Left Shift, so that the scrolled colours add up.
    public static void Combinar()
    {
        Input.Pulsar(KeyCode.LeftShift);
        Pasos(1);
    }

    public static void Rodar(float muescas)
    {
        Input.mouseScrollDelta = new Vector2(0, muescas);
        Pasos(1);
    }

    /// <summary>
    /// Throws when no object of that type exists.
    /// </summary>
    public static T Uno<T>() where T : Component => UnityEngine.Object.FindObjectsOfType<T>()[0];

    /// <summary>
    /// First throws when no object has that name.
    /// </summary>
    public static GameObject Objeto(string nombre) => UnityEngine.Object.FindObjectsOfType<Transform>().First(t => t.gameObject.name == nombre).gameObject;

    public static GameObject Jugador => GameObject.FindGameObjectWithTag("Player");
    public static GameObject Laser => GameObject.FindGameObjectWithTag("RayoLaser");
    public static Color Indicador => Laser.transform.GetChild(0).GetComponent<SpriteRenderer>().color;

    // A Gameplay prefab from Oleadas' lists, placed still at x, y.
    public static GameObject Poner(string lista, int indice, float x, float y)
    {
        GameObject o = UnityEngine.Object.Instantiate(Campo<GameObject[]>(Uno<Oleadas>(), lista)[indice], new Vector3(x, y, 0), Quaternion.identity);
        if (o.GetComponent<EnemigoMove>()) o.GetComponent<EnemigoMove>().speed = 0;
        return o;
    }

    /// <summary>
    /// A wrong field name makes GetField return null, and the call then throws.
    /// </summary>
    public static T Campo<T>(object o, string campo) =>
        (T)o.GetType().GetField(campo, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(o);

    public static void Fijar(object o, string campo, object valor) =>
        o.GetType().GetField(campo, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(o, valor);

    public static string Pantalla()
    {
        var salida = new StringWriter();
        Screen.Mostrar(salida);
        return salida.ToString();
    }

    public static (bool, bool, bool) Dañado(GameObject enemigo, float vida = 10)
    {
        var hp = enemigo.GetComponent<EnemigoHP>();
        // 10 is the starting life. A true value means that channel lost some.
        return (hp.vidaR < vida, hp.vidaG < vida, hp.vidaB < vida);
    }
}
