// The game's scenes, as the editor would hold them: objects, tags, child order, layers and the values a designer
// sets, built from the project's scripts (private [SerializeField] fields set by reflection, as Unity's loader does).
// Placeholder art: blank sprites, coloured only where a colour says what the object is.
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds each scene from plain GameObjects. SceneManager.Abrir empties the object list before
/// calling a builder, so each builder starts from an empty scene, and objects keep the creation
/// order used here.
/// </summary>
public static class Escenas
{
    /// <summary>
    /// The laser's mask sets bits 6, 7 and 8 (64 + 128 + 256 = 448). The marker colliders sit on
    /// layer 2 (bit 4), so a raycast through that mask never hits them.
    /// </summary>
    const int CapaRayos = 2, CapaEnemigos = 6, CapaEspejos = 7, CapaCambialuz = 8;

    /// <summary>
    /// Name and colour of each enemy and bullet. The first three entries (red, green, blue) also
    /// give the tutorial enemies and the three ammo bars, in that order.
    /// </summary>
    static readonly (string nombre, Color color)[] colores =
    {
        ("Rojo", Color.red), ("Verde", Color.green), ("Azul", Color.blue), ("Amarillo", Color.yellow),
        ("Magenta", Color.magenta), ("Cian", Color.cyan), ("Blanco", Color.white),
    };

    /// <summary>
    /// Must run before the first LoadScene. SceneManager.Abrir looks the scene name up in
    /// constructores, and a name with no entry makes the dictionary throw.
    /// </summary>
    public static void Registrar()
    {
        SceneManager.constructores["Menu"] = () => new GameObject("Menu").AddComponent<MenuInicial>();
        SceneManager.constructores["Gameplay"] = Gameplay;
        SceneManager.constructores["Tutorial"] = Tutorial;
    }

    /// <summary>
    /// Oleadas receives as prefabs everything it spawns: seven moving enemies (speed 1, one per
    /// colour) and five objects, which are one mirror and one Cambialuz for each behaviour. It also
    /// gets two points, at (-6, -4) and (6, 4).
    /// </summary>
    static void Gameplay()
    {
        GameObject ui = Base();
        GameObject press = Texto(ui, "PressText", "Press Space");
        press.AddComponent<PressText>();
        GameObject oleada = Texto(ui, "OleadaText", "");
        oleada.AddComponent<OleadaText>();
        Nuevo("OleadasController", "OleadasController").Con<Oleadas>("pressText", press, "oleadaText", oleada,
            "grupoEnemigos", colores.Select(c => Prefab(NuevoEnemigo(c.nombre, c.color, false, 1f))).ToArray(),
            "grupoObjetos", new[] { NuevoEspejo(), NuevoCambialuz("reemplazar"), NuevoCambialuz("complementar"),
                NuevoCambialuz("agregar"), NuevoCambialuz("quitar") }.Select(Prefab).ToArray(),
            "puntos", new[] { Nuevo("Punto", x: -6, y: -4).transform, Nuevo("Punto", x: 6, y: 4).transform });
        // Four corner spawners at (±8, ±6). They carry a tag and a position but no Spawner
        // component, unlike the tutorial's spawner.
        foreach ((float x, float y) in new[] { (-8f, 6f), (8f, 6f), (-8f, -6f), (8f, -6f) }) Nuevo("Spawner", "Spawner", x: x, y: y);
    }

    // Tres enemigos de práctica quietos; el espejo devuelve hacia la izquierda el rayo que le llega de frente,
    // hacia el Cambialuz, que lo lanza hacia arriba, al enemigo rojo.
    static void Tutorial()
    {
        Base();
        // For i = 0, 1, 2 this places red, green and blue at x = -5, 0 and 5, y = 4, with speed 0
        // so they stay put.
        for (int i = 0; i < 3; i++) NuevoEnemigo(colores[i].nombre, colores[i].color, true, 0f).transform.position = new Vector3(i * 5 - 5, 4, 0);
        NuevoEspejo().transform.position = new Vector3(5, 0, 0);
        NuevoCambialuz("complementar").transform.position = new Vector3(-5, 0, 0);
        Nuevo("TutorialController").AddComponent<TutorialController>();
        Nuevo("Spawner", y: 7).Con<Spawner>("enemigo", Prefab(NuevoEnemigo("Blanco", Color.white, true, 0f)));
        GameObject zona = Nuevo("PlayerCheck", y: -4);
        // Trigger of radius 1 at (0, -4). The player starts at the origin with the default 0.5
        // radius, so the two circles only overlap once the player's centre is within 1.5 of this
        // point.
        zona.Con<CircleCollider2D>("radius", 1f, "isTrigger", true);
        zona.AddComponent<PlayerCheck>();
        Nuevo("Rayito", x: 8, y: -6).Con<Rayito>("rango", 5f);
    }

    // Cámara, RayoControl, jugador y el canvas con MenuPausa; devuelve la UI del juego.
    static GameObject Base()
    {
        // With orthographicSize 6 on the 800 by 600 screen, ScreenToWorldPoint gives 2 × 6 / 600 =
        // 0.02 world units per pixel, so the screen spans 16 by 12 units around the camera.
        GameObject camara = Nuevo("Main Camera", "MainCamera");
        camara.transform.position = new Vector3(0, 0, -10);
        camara.Con<Camera>("orthographicSize", 6f);
        camara.Con<CamaraFollow>("offset", new Vector3(0, 1, 0));
        Nuevo("RayoControl", "RayoControl").AddComponent<RayoController>();

        // Messages reach a GameObject's scripts in the order their components are added, so this
        // list also fixes the order of Awake, Start and Update on the player.
        GameObject jugador = Nuevo("Player", "Player");
        jugador.AddComponent<SpriteRenderer>();
        jugador.AddComponent<Rigidbody2D>();
        jugador.AddComponent<CircleCollider2D>();
        jugador.Con<Movimiento>("speed", 5f);
        jugador.AddComponent<Apuntado>();
        jugador.AddComponent<Player>();
        jugador.Con<HP>("vida", 10, "recuperacionTotal", 1f);
        jugador.AddComponent<Select>();
        jugador.AddComponent<Disparo>();
        // Seven bullet prefabs in colour order, each only a Transform and a coloured
        // SpriteRenderer. Con returns the renderer, hence the .gameObject.
        jugador.Con<Shooting>("ammoR", 10, "ammoG", 10, "ammoB", 10, "maxAmmo", 10, "tiempoRecarga", 1f,
            "balas", colores.Select(c => Prefab(Nuevo("Bala" + c.nombre).Con<SpriteRenderer>("color", c.color).gameObject)).ToArray());
        jugador.Con<Rebote>("potenciaRebote", 5f);
        GameObject laser = Nuevo("RayoLaser", "RayoLaser", jugador.transform);
        laser.Con<RayoLaser>("whatToDetect", (LayerMask)(1 << CapaEnemigos | 1 << CapaEspejos | 1 << CapaCambialuz), "daño", 5f);
        laser.AddComponent<Select>();
        laser.Con<Municion>("velPerdida", 20f, "velRecarga", 10f);
        laser.AddComponent<LineRenderer>();
        Nuevo("Indicador", padre: laser.transform, y: 0.6f).AddComponent<SpriteRenderer>();
        Colisionador(laser.transform, "ColisionadorDelRayo");
        Colisionador(laser.transform, "ColisionadorSombra");

        GameObject canvas = Nuevo("Canvas");
        GameObject ui = Nuevo("GameplayUI", padre: canvas.transform);
        // The pause text hangs off the canvas beside GameplayUI, not inside it. It starts
        // inactive, so FindObjectsOfType and Screen.Mostrar skip it until it is activated.
        GameObject pausa = Texto(canvas, "MenuPausa", "Paused: Resume, Play, Tutorial, Salir");
        pausa.SetActive(false);
        canvas.Con<MenuPausa>("gameplayUI", ui, "menuPausa", pausa);
        Texto(ui, "VidaText", "").AddComponent<VidaText>();
        for (int i = 0; i < 3; i++)
        {
            GameObject barra = Nuevo("Barra" + colores[i].nombre, padre: ui.transform);
            barra.AddComponent<Slider>();
            barra.Con<BarraAmmo>("num", i, "borde", Nuevo("Borde", padre: barra.transform).AddComponent<Image>());
        }
        return ui;
    }

    static GameObject NuevoEnemigo(string nombre, Color color, bool tutorial, float speed)
    {
        // Tagged Enemigo on layer 6, which is inside the laser's mask. The collider is a trigger,
        // so overlaps with it raise trigger messages.
        GameObject enemigo = Nuevo("Enemigo" + nombre, "Enemigo", capa: CapaEnemigos);
        enemigo.AddComponent<SpriteRenderer>();
        enemigo.Con<CircleCollider2D>("isTrigger", true);
        // Health per channel is the colour's channel times 10. For example, Magenta (1, 0, 1)
        // gives vidaR 10, vidaG 0 and vidaB 10, under a vidaMax of 10.
        enemigo.Con<EnemigoHP>("vidaMax", 10f, "vidaR", color.r * 10, "vidaG", color.g * 10, "vidaB", color.b * 10);
        enemigo.Con<EnemigoMove>("speed", speed, "reduccion", 2f);
        enemigo.Con<ColorEnemigo>("daño", 1, "tutorial", tutorial);
        enemigo.AddComponent<DetectarImpacto>();
        GameObject espalda = Nuevo("RayoResultante", padre: enemigo.transform);
        espalda.AddComponent<RayoResultante>();
        espalda.AddComponent<LineRenderer>();
        espalda.AddComponent<RotarSegunPlayer>();
        Colisionador(espalda.transform, "ColisionadorDelRayo");
        return enemigo;
    }

    static GameObject NuevoEspejo()
    {
        GameObject espejo = Nuevo("Espejo", "Espejo", capa: CapaEspejos);
        espejo.AddComponent<CircleCollider2D>();
        espejo.AddComponent<SpriteRenderer>();
        espejo.AddComponent<DetectarImpacto>();
        GameObject superficie = Nuevo("Superficie", padre: espejo.transform);
        superficie.AddComponent<Espejo>();
        superficie.AddComponent<LineRenderer>();
        Colisionador(superficie.transform, "ColisionadorDelRayo");
        Colisionador(superficie.transform, "ColisionadorSombra");
        return espejo;
    }

    /// <summary>
    /// comportamiento names a bool field of Cambialuz that is set to true. Gameplay passes each of
    /// the four names once; Tutorial passes only complementar.
    /// </summary>
    static GameObject NuevoCambialuz(string comportamiento)
    {
        GameObject cambialuz = Nuevo("Cambialuz", "Cambialuz", capa: CapaCambialuz);
        cambialuz.AddComponent<SpriteRenderer>();
        cambialuz.AddComponent<CircleCollider2D>();
        cambialuz.AddComponent<DetectarImpacto>();
        GameObject salida = Nuevo("Salida", padre: cambialuz.transform);
        salida.Con<Cambialuz>(comportamiento, true);
        salida.AddComponent<LineRenderer>();
        Colisionador(salida.transform, "ColisionadorDelRayo");
        return cambialuz;
    }

    // Marca un trigger que los rayos mueven hasta lo que tocan; apagado y fuera de la máscara de los rayos.
    static void Colisionador(Transform padre, string tag) =>
        Nuevo(tag, tag, padre, capa: CapaRayos).Con<CircleCollider2D>("radius", 0.2f, "isTrigger", true, "enabled", false);

    static GameObject Texto(GameObject padre, string nombre, string texto)
    {
        GameObject o = Nuevo(nombre, padre: padre.transform);
        o.Con<TextMeshProUGUI>("text", texto);
        return o;
    }

    static GameObject Nuevo(string nombre, string tag = "Untagged", Transform padre = null, float x = 0, float y = 0, int capa = 0)
    {
        // The GameObject constructor already puts the object in the scene list, so every call here
        // adds to the current scene, including the objects later marked as prefabs.
        var o = new GameObject(nombre) { tag = tag, layer = capa };
        o.transform.SetParent(padre);
        // Set after SetParent, so x and y are relative to the parent; for example, Indicador sits
        // 0.6 above the laser.
        o.transform.localPosition = new Vector3(x, y, 0);
        return o;
    }

    static GameObject Prefab(GameObject o)
    {
        // activeInHierarchy is false for a prefab and, through the parent check, for all its
        // children, so none of its scripts wake or update. Instantiate clears the flag on the
        // copy.
        o.esPrefab = true;
        return o;
    }

    // Agrega el componente con los valores dados: nombre de campo, valor, nombre, valor...
    static T Con<T>(this GameObject o, params object[] campos) where T : Component, new()
    {
        T componente = o.AddComponent<T>();
        // Fields are looked up on T, public or private. A wrong name makes GetField return null
        // and SetValue throw, and campos must alternate name and value with an even count.
        for (int i = 0; i < campos.Length; i += 2)
            typeof(T).GetField((string)campos[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(componente, campos[i + 1]);
        return componente;
    }
}
