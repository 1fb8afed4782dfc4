// Plain stand-in for the Unity engine: camera, screen, renderers and debug output. Nothing is drawn:
// Screen.Mostrar prints what each active object shows.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        // Un píxel de la pantalla al mundo alrededor de la cámara; orthographicSize es media altura de pantalla.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unidadesPorPixel = 2 * orthographicSize / Screen.height;
            return transform.position + new Vector3((position.x - Screen.width / 2f) * unidadesPorPixel,
                (position.y - Screen.height / 2f) * unidadesPorPixel, position.z);
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public class LineRenderer : Renderer
    {
        internal Vector3[] puntos = new Vector3[0];
        public Color startColor = Color.white, endColor = Color.white;

        public int positionCount
        {
            get => puntos.Length;
            set => puntos = new Vector3[value];
        }

        public void SetPosition(int index, Vector3 position) => puntos[index] = position;
    }

    public static class Screen
    {
        public static int width => 800;
        public static int height => 600;

        // Una línea por objeto activo que muestra algo: nombre, posición, giro y lo que muestra.
        public static void Mostrar(TextWriter salida)
        {
            foreach (GameObject o in Motor.objetos.Where(o => o.activeInHierarchy))
            {
                var partes = new List<string>();
                foreach (Component c in o.componentes)
                    switch (c)
                    {
                        case Camera: partes.Add("camera"); break;
                        case SpriteRenderer s: partes.Add("sprite " + s.color); break;
                        case LineRenderer l when l.enabled && l.positionCount > 0:
                            partes.Add($"line {string.Join(" -> ", l.puntos.Select(p => o.transform.TransformPoint(p)))} {l.startColor}"); break;
                        case TMPro.TextMeshProUGUI t when t.color.a != 0: partes.Add($"text \"{t.text}\""); break;
                        case UI.Slider s: partes.Add($"slider {s.value:F2}"); break;
                        case UI.Image i: partes.Add("image " + (i.enabled ? "on" : "off")); break;
                    }
                Vector3 arriba = o.transform.up;
                float giro = (Mathf.Atan2(-arriba.x, arriba.y) * Mathf.Rad2Deg + 360) % 360;
                if (partes.Count > 0) salida.WriteLine($"{o.name} {o.transform.position} rot {giro:F0}: {string.Join("; ", partes)}");
            }
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        // Solo dibuja en el editor de Unity.
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    // Solo dibuja en el editor de Unity.
    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawRay(Vector3 from, Vector3 direction) { }
    }
}
