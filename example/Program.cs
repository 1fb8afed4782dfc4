// Console host: does the Unity editor's and player's part. Builds the game's scenes (Escenas.cs), opens "Menu"
// and plays it from typed commands, one a line (see README.md).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Runs the scenes from console input, one command per line. Only press, scroll, wait and click
/// advance time through Motor.Fotograma.
/// </summary>
public static class Program
{
    public static int Main()
    {
        Escenas.Registrar();
        SceneManager.LoadScene("Menu");
        // LoadScene only marks Menu as pending, so this first frame runs an empty scene and builds
        // Menu at its end. Menu's Awake and Start come with the next frame a command runs.
        Motor.Fotograma();
        string linea;
        while (!Application.terminado && (linea = Console.ReadLine()) != null)
        {
            string error = Ejecutar(linea.Split(' ', StringSplitOptions.RemoveEmptyEntries));
            if (error != null) Console.WriteLine("error: " + error);
        }
        return 0;
    }

    // null si se pudo; si no, por qué.
    static string Ejecutar(string[] orden)
    {
        if (orden.Length == 0) return null;
        string argumento = orden.Length > 1 ? orden[1] : "";
        // A key must be a KeyCode name, matched case-sensitively. The digit check rejects numbers
        // such as "1", which Enum.TryParse accepts and IsDefined allows (as Escape). An empty
        // argument fails TryParse before argumento[0] is read.
        bool tecla = Enum.TryParse(argumento, out KeyCode clave) && Enum.IsDefined(clave) && !char.IsDigit(argumento[0]);
        bool numero = float.TryParse(argumento, NumberStyles.Float, CultureInfo.InvariantCulture, out float n);
        switch (orden[0])
        {
            case "hold" or "release" or "press" when !tecla:
                return "unknown key '" + argumento + "'";
            case "hold":
                Input.Pulsar(clave);
                break;
            case "release":
                Input.Soltar(clave);
                break;
            // Held for exactly one frame: GetKeyDown is true in that frame, and GetKeyUp in the
            // next frame a command runs.
            case "press":
                Input.Pulsar(clave);
                Motor.Fotograma();
                Input.Soltar(clave);
                break;
            case "mouse" when numero && orden.Length > 2 && float.TryParse(orden[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float y):
                Input.mousePosition = new Vector3(n, y, 0);
                break;
            case "scroll" when numero:
                Input.mouseScrollDelta = new Vector2(0, n);
                Motor.Fotograma();
                break;
            // Fractional counts round up: wait 2.5 runs a frame for i = 0, 1 and 2, three frames
            // of 0.02 s times timeScale.
            case "wait" when numero && n >= 0:
                for (int i = 0; i < n; i++) Motor.Fotograma();
                break;
            case "click":
                // Takes the first enabled script on an active object whose own type declares a
                // public parameterless method of that name; inherited methods do not count.
                MonoBehaviour script = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().FirstOrDefault(s => s.enabled && Boton(s, argumento) != null);
                if (script == null) return "no script answers '" + argumento + "'";
                Boton(script, argumento).Invoke(script, null);
                Motor.Fotograma();
                break;
            case "show":
                Console.WriteLine($"scene {SceneManager.escenaActual} timeScale {Time.timeScale}");
                Screen.Mostrar(Console.Out);
                break;
            // Reached only when a number check above failed, for example a negative wait or a
            // mouse command with one coordinate.
            case "mouse" or "scroll" or "wait":
                return "bad number in '" + string.Join(' ', orden) + "'";
            default:
                return "unknown command '" + orden[0] + "'";
        }
        return null;
    }

    static MethodInfo Boton(MonoBehaviour script, string metodo) =>
        script.GetType().GetMethod(metodo, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, Type.EmptyTypes);
}
