// Plain stand-in for the Unity engine: objects, components, scripts and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destruido;

        public static implicit operator bool(Object objeto) => objeto != null && !objeto.destruido;

        public override string ToString() => $"{name} ({GetType().Name})";

        // Copia toda la jerarquía con cada componente y sus valores; la copia recibe su propio Awake y Start.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // Awake and Start wait for the next Fotograma in this stub, unlike Unity, which calls
            // Awake on an active copy before Instantiate returns.
            GameObject copia = Copiar(original, null);
            copia.name = original.name + "(Clone)";
            copia.transform.position = position;
            copia.transform.rotation = rotation;
            return copia;
        }

        static GameObject Copiar(GameObject original, Transform padre)
        {
            var copia = (GameObject)original.MemberwiseClone();
            copia.esPrefab = false;
            // Components are copied field by field, so a field pointing to another object of the
            // original hierarchy still points there. Unity instead redirects such references to
            // the copy.
            copia.componentes = original.componentes.Select(c => c.MemberwiseClone()).Cast<Component>().ToList();
            foreach (Component c in copia.componentes)
            {
                c.gameObject = copia;
                if (c is MonoBehaviour script) script.despierto = script.iniciado = false;
            }
            copia.transform = copia.GetComponent<Transform>();
            copia.transform.hijos = new List<Transform>();
            copia.transform.parent = padre;
            padre?.hijos.Add(copia.transform);
            foreach (Transform hijo in original.transform.hijos) Copiar(hijo.gameObject, copia.transform);
            Motor.objetos.Add(copia);
            return copia;
        }

        // Se quita, con sus hijos, al final del fotograma.
        public static void Destroy(GameObject obj) => Motor.porDestruir.Add(obj);

        // Los de los objetos activos de la escena.
        public static T[] FindObjectsOfType<T>() where T : Component =>
            Motor.objetos.Where(o => o.activeInHierarchy).SelectMany(o => o.componentes.OfType<T>()).ToArray();
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public Transform transform;
        // Un prefab queda fuera de la escena: no corre, no choca ni se encuentra por tag; solo se copia.
        public bool esPrefab;
        bool activo = true;
        internal List<Component> componentes = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Motor.objetos.Add(this);
        }

        public bool activeSelf => activo;
        public bool activeInHierarchy => activo && !esPrefab && !destruido && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => activo = value;

        public T AddComponent<T>() where T : Component, new()
        {
            // Awake waits for the next Fotograma here, unlike Unity, which calls it inside
            // AddComponent on an active object.
            var componente = new T { gameObject = this };
            componentes.Add(componente);
            return componente;
        }

        public T GetComponent<T>() where T : Component => componentes.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>() where T : Component
        {
            if (!activeInHierarchy) return null;
            return GetComponent<T>() ?? transform.hijos.Select(h => h.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
        }

        public T GetComponentInParent<T>() where T : Component => GetComponent<T>() ?? transform.parent?.gameObject.GetComponentInParent<T>();

        public bool CompareTag(string tag) => this.tag == tag;

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        public static GameObject[] FindGameObjectsWithTag(string tag) => Motor.objetos.Where(o => o.activeInHierarchy && o.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() where T : Component => gameObject.GetComponentInChildren<T>();
        public T GetComponentInParent<T>() where T : Component => gameObject.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool despierto, iniciado;
        static readonly Dictionary<(Type, string), MethodInfo> mensajes = new Dictionary<(Type, string), MethodInfo>();

        // Como Unity: el mensaje se busca por nombre, privado o público; una excepción se anota y el juego sigue.
        internal void Invocar(string mensaje, params object[] argumentos)
        {
            var clave = (GetType(), mensaje);
            if (!mensajes.TryGetValue(clave, out MethodInfo metodo))
                mensajes[clave] = metodo = GetType().GetMethod(mensaje, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try { metodo?.Invoke(this, argumentos); }
            catch (TargetInvocationException e) { Debug.Log(e.InnerException); }
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var rutina = new Coroutine { dueño = this, pasos = routine };
            if (rutina.Avanzar()) Motor.rutinas.Add(rutina);
            return rutina;
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour dueño;
        internal IEnumerator pasos;
        internal float espera;

        // Corre hasta el próximo yield; false cuando la rutina termina.
        internal bool Avanzar()
        {
            if (!pasos.MoveNext()) return false;
            // Any other yielded value, a Coroutine included, resumes on the next frame here. Unity
            // instead waits for a yielded Coroutine to finish.
            espera = pasos.Current is WaitForSeconds w ? w.segundos : 0;
            return true;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float segundos;
        public WaitForSeconds(float seconds) => segundos = seconds;
    }
}
