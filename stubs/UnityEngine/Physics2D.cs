// Plain stand-in for the Unity engine: 2D physics with circles as the one shape, raycasts, triggers and bodies.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        public Vector2 offset;
        internal Vector2 centro => transform.TransformPoint(offset);
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point, normal;
        public float distance;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;

        public Vector2 position
        {
            get => transform.position;
            set => transform.position = value;
        }

        public void MovePosition(Vector2 position) => this.position = position;

        public void AddForce(Vector2 force, ForceMode2D mode) => velocity += mode == ForceMode2D.Impulse ? force : force * Time.deltaTime;
    }

    public static class Physics2D
    {
        internal static HashSet<(Collider2D, Collider2D)> contactos = new HashSet<(Collider2D, Collider2D)>();

        static List<CircleCollider2D> Colisionadores() => Object.FindObjectsOfType<CircleCollider2D>().Where(c => c.enabled).ToList();

        // El más cercano en que el rayo entra; se salta el que contiene el origen.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask = -1)
        {
            var mejor = new RaycastHit2D();
            Vector2 dir = direction.normalized;
            foreach (CircleCollider2D c in Colisionadores().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                Vector2 haciaCentro = c.centro - origin;
                float proyeccion = Vector2.Dot(haciaCentro, dir), cerca2 = Vector2.Dot(haciaCentro, haciaCentro);
                float lejania2 = cerca2 - proyeccion * proyeccion, radio2 = c.radius * c.radius;
                // By default (queriesStartInColliders), Unity instead returns such a collider at
                // distance 0.
                if (cerca2 <= radio2 || lejania2 > radio2) continue;
                float t = proyeccion - MathF.Sqrt(radio2 - lejania2);
                if (t < 0 || t > distance || (mejor.collider && t >= mejor.distance)) continue;
                Vector2 punto = origin + dir * t;
                mejor = new RaycastHit2D { collider = c, point = punto, normal = (punto - c.centro).normalized, distance = t };
            }
            return mejor;
        }

        // Tras FixedUpdate: mueve los cuerpos por su velocidad y avisa a los scripts de ambos lados de cada trigger.
        internal static void Paso()
        {
            foreach (Rigidbody2D cuerpo in Object.FindObjectsOfType<Rigidbody2D>())
                cuerpo.position += cuerpo.velocity * Time.deltaTime;
            List<CircleCollider2D> c = Colisionadores();
            var ahora = new HashSet<(Collider2D, Collider2D)>();
            // Any overlap involving a trigger counts here, even with no Rigidbody2D on either
            // side; Unity needs a Rigidbody2D on one of them. Solid circles never push each other
            // apart.
            for (int i = 0; i < c.Count; i++)
                for (int j = i + 1; j < c.Count; j++)
                    if ((c[i].isTrigger || c[j].isTrigger) && (c[i].centro - c[j].centro).magnitude < c[i].radius + c[j].radius)
                        ahora.Add((c[i], c[j]));
            foreach (var par in ahora) Avisar(par, contactos.Contains(par) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
            foreach (var par in contactos.Where(p => !ahora.Contains(p))) Avisar(par, "OnTriggerExit2D");
            contactos = ahora;
        }

        static void Avisar((Collider2D a, Collider2D b) par, string mensaje)
        {
            Motor.Llamar(par.a.gameObject.componentes.OfType<MonoBehaviour>(), mensaje, par.b);
            Motor.Llamar(par.b.gameObject.componentes.OfType<MonoBehaviour>(), mensaje, par.a);
        }
    }
}
