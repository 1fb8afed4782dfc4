// Plain stand-in for the Unity engine: keyboard and mouse input, fed by the host.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { Space, Escape, LeftShift, W, A, S, D, UpArrow, DownArrow, LeftArrow, RightArrow, Mouse0, Mouse1 }

    public static class Input
    {
        static readonly HashSet<KeyCode> pulsadas = new HashSet<KeyCode>();
        static HashSet<KeyCode> antes = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; set; }
        // Dura un fotograma.
        public static Vector2 mouseScrollDelta { get; set; }

        public static void Pulsar(KeyCode tecla) => pulsadas.Add(tecla);
        public static void Soltar(KeyCode tecla) => pulsadas.Remove(tecla);

        internal static void FinDeFotograma()
        {
            antes = new HashSet<KeyCode>(pulsadas);
            mouseScrollDelta = Vector2.zero;
        }

        public static bool GetKeyDown(KeyCode key) => pulsadas.Contains(key) && !antes.Contains(key);
        public static bool GetKeyUp(KeyCode key) => !pulsadas.Contains(key) && antes.Contains(key);
        public static bool GetMouseButton(int button) => pulsadas.Contains(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonUp(int button) => GetKeyUp(KeyCode.Mouse0 + button);

        /// <summary>
        /// Any other axis name reads the vertical keys here, unlike Unity, which throws for an axis
        /// not set up in the Input Manager.
        /// </summary>
        public static float GetAxisRaw(string axisName) => axisName == "Horizontal"
            ? Eje(KeyCode.D, KeyCode.RightArrow) - Eje(KeyCode.A, KeyCode.LeftArrow)
            : Eje(KeyCode.W, KeyCode.UpArrow) - Eje(KeyCode.S, KeyCode.DownArrow);

        static float Eje(KeyCode tecla, KeyCode flecha) => pulsadas.Contains(tecla) || pulsadas.Contains(flecha) ? 1 : 0;
    }
}
