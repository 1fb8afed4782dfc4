// Plain stand-in for the Unity engine: scene loading and quitting, for the host's scene builders.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // El host registra aquí cómo se arma cada escena.
        public static readonly Dictionary<string, Action> constructores = new Dictionary<string, Action>();
        public static string escenaActual { get; private set; }
        internal static string pendiente;

        // Al final del fotograma.
        public static void LoadScene(string sceneName) => pendiente = sceneName;

        internal static void Abrir()
        {
            foreach (GameObject o in Motor.objetos) o.destruido = true;
            Motor.objetos.Clear();
            Motor.rutinas.Clear();
            Physics2D.contactos.Clear();
            escenaActual = pendiente;
            pendiente = null;
            constructores[escenaActual]();
        }
    }
}

namespace UnityEngine
{
    public static class Application
    {
        // El host termina cuando es true.
        public static bool terminado;
        public static void Quit() => terminado = true;
    }
}
