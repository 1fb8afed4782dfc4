// Plain stand-in for the Unity engine: the scene's objects, time and the frame loop that the host calls.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        /// <summary>
        /// A fixed 0.02 s step here, unlike Unity, where deltaTime measures the last frame.
        /// </summary>
        public static float deltaTime => 0.02f * timeScale;
    }

    public static class Motor
    {
        internal static readonly List<GameObject> objetos = new List<GameObject>();
        internal static readonly List<Coroutine> rutinas = new List<Coroutine>();
        internal static readonly List<GameObject> porDestruir = new List<GameObject>();

        // Un fotograma de 0.02 s escalados: Awake, Start, FixedUpdate y la física, Update, corrutinas,
        // luego lo destruido y la escena pedida.
        public static void Fotograma()
        {
            foreach (MonoBehaviour s in Scripts().Where(s => s.gameObject.activeInHierarchy && !s.despierto))
            {
                s.despierto = true;
                s.Invocar("Awake");
            }
            foreach (MonoBehaviour s in Scripts().Where(s => s.enabled && s.gameObject.activeInHierarchy && s.despierto && !s.iniciado))
            {
                s.iniciado = true;
                s.Invocar("Start");
            }
            if (Time.timeScale > 0)
            {
                // FixedUpdate runs once per frame here, unlike Unity, which runs it as many times
                // as fixed steps have elapsed.
                Llamar(Scripts(), "FixedUpdate");
                Physics2D.Paso();
            }
            Llamar(Scripts(), "Update");
            foreach (Coroutine rutina in rutinas.ToArray())
            {
                if (!rutina.dueño.gameObject.activeInHierarchy) rutinas.Remove(rutina);
                else if ((rutina.espera -= Time.deltaTime) <= 1e-4f && !rutina.Avanzar()) rutinas.Remove(rutina);
            }
            foreach (GameObject o in porDestruir) Destruir(o);
            porDestruir.Clear();
            Input.FinDeFotograma();
            if (SceneManager.pendiente != null) SceneManager.Abrir();
        }

        static MonoBehaviour[] Scripts() => objetos.SelectMany(o => o.componentes.OfType<MonoBehaviour>()).ToArray();

        // A cada script iniciado y activo del grupo.
        internal static void Llamar(IEnumerable<MonoBehaviour> scripts, string mensaje, params object[] argumentos)
        {
            foreach (MonoBehaviour s in scripts.ToArray())
                if (s.iniciado && s.enabled && s.gameObject.activeInHierarchy) s.Invocar(mensaje, argumentos);
        }

        static void Destruir(GameObject o)
        {
            o.destruido = true;
            objetos.Remove(o);
            o.transform.parent?.hijos.Remove(o.transform);
            foreach (Transform hijo in o.transform.hijos.ToArray()) Destruir(hijo.gameObject);
        }
    }
}
