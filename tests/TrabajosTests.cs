using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// One test a job of ../shared/JOBS.md, through the scenes and the frame loop as the host joins them.
public class TrabajosTests
{
    [Fact]
    public void J01_el_juego_abre_en_el_menu_y_sus_botones_cargan_las_escenas_o_salen()
    {
        Juego.Abrir("Menu");
        // The console is redirected so that Main reads the commands and its output is kept; it is
        // restored before any assertion, so a failure cannot leave it redirected.
        TextReader entrada = Console.In;
        TextWriter pantalla = Console.Out;
        var salida = new StringWriter();
        Console.SetIn(new StringReader("show\nclick Tutorial\nshow\nclick Nada\n"));
        Console.SetOut(salida);
        Assert.Equal(0, Program.Main());
        Console.SetIn(new StringReader("click Play\nshow\nclick Salir\nshow\n"));
        Assert.Equal(0, Program.Main());
        Console.SetIn(entrada);
        Console.SetOut(pantalla);

        // Only scene and error lines are kept, which drops the object lines that show prints.
        string[] escenas = salida.ToString().Split('\n').Where(l => l.StartsWith("scene") || l.StartsWith("error")).ToArray();
        // Three shows and one unknown button give four lines; the second run starts with click
        // Play, and the show after Salir prints none.
        Assert.Equal(new[] { "scene Menu timeScale 1", "scene Tutorial timeScale 1", "error: no script answers 'Nada'", "scene Gameplay timeScale 1" }, escenas);
        Assert.True(Application.terminado);
    }

    [Fact]
    public void J02_WASD_mueve_al_jugador_a_su_velocidad_con_diagonales_normalizadas_y_nada_en_pausa()
    {
        Juego.Abrir("Gameplay");
        Input.Pulsar(KeyCode.D);
        Input.Pulsar(KeyCode.W);
        // Holding D and W together for 51 frames must end on the diagonal at distance 5, so the
        // combined direction is normalised.
        Juego.Pasos(51);
        Vector3 p = Juego.Jugador.transform.position;
        Assert.Equal(p.x, p.y, 3);
        Assert.Equal(5f, p.magnitude, 2);

        // Escape pauses; with D and W still held, 20 frames must leave the player where it was.
        Juego.Pulsar(KeyCode.Escape);
        p = Juego.Jugador.transform.position;
        Juego.Pasos(20);
        Assert.Equal(p, Juego.Jugador.transform.position);
    }

    [Fact]
    public void J03_el_jugador_apunta_su_arriba_al_punto_del_raton()
    {
        Juego.Abrir("Gameplay");
        // The pointer is 250 px right of centre at mid-height; the expected (5, 1) direction
        // includes the 1 unit by which the camera sits above the player (J04).
        Input.mousePosition = new Vector3(650, 300, 0);
        Juego.Pasos(2);
        Vector3 arriba = Juego.Jugador.transform.up, hacia = new Vector3(5, 1, 0).normalized;
        Assert.Equal(hacia.x, arriba.x, 3);
        Assert.Equal(hacia.y, arriba.y, 3);
    }

    [Fact]
    public void J04_la_camara_sigue_al_jugador_con_su_offset_y_su_propia_z()
    {
        Juego.Abrir("Gameplay");
        Input.Pulsar(KeyCode.LeftArrow);
        // 30 frames of the left arrow must carry the player past x -2; two frames after the
        // release, the camera sits at the player plus (0, 1) with z -10.
        Juego.Pasos(30);
        Input.Soltar(KeyCode.LeftArrow);
        Juego.Pasos(2);
        Vector3 jugador = Juego.Jugador.transform.position;
        Assert.True(jugador.x < -2);
        Assert.Equal(jugador + new Vector3(0, 1, -10), GameObject.FindGameObjectWithTag("MainCamera").transform.position);
    }

    [Fact]
    public void J05_la_rueda_cicla_rojo_verde_azul_y_el_indicador_y_los_bordes_lo_muestran()
    {
        Juego.Abrir("Gameplay");
        Assert.Equal(Color.red, Juego.Indicador);
        // Each notch down steps red, green, blue, red, and a notch up steps back.
        Juego.Rodar(-1);
        Assert.Equal(Color.green, Juego.Indicador);
        Juego.Rodar(-1);
        Assert.Equal(Color.blue, Juego.Indicador);
        // With blue chosen, only the third BarraAmmo's borde is on, in the order the objects are
        // found.
        Assert.Equal(new[] { false, false, true }, UnityEngine.Object.FindObjectsOfType<BarraAmmo>().Select(b => Juego.Campo<Image>(b, "borde").enabled));
        Juego.Rodar(-1);
        Assert.Equal(Color.red, Juego.Indicador);
        Juego.Rodar(1);
        Assert.Equal(Color.blue, Juego.Indicador);
    }

    [Fact]
    public void J06_el_laser_dibuja_hasta_el_enemigo_y_le_quita_vida_en_su_color_hasta_cero()
    {
        Juego.Abrir("Gameplay");
        // Abrir's pointer aims straight up, at the green enemy 4 units above.
        GameObject verde = Juego.Poner("grupoEnemigos", 1, 0, 4);
        Juego.Rodar(-1);
        Juego.Disparar(50);
        // 50 frames of green fire take 5 of 10; the sprite's green channel shows the rest as a
        // fraction, 5 / 10 = 0.5.
        Assert.Equal(5f, verde.GetComponent<EnemigoHP>().vidaG, 0);
        Assert.Equal(new Color(0, verde.GetComponent<EnemigoHP>().vidaG / 10, 0), verde.GetComponent<SpriteRenderer>().color);
        LineRenderer linea = Juego.Laser.GetComponent<LineRenderer>();
        Assert.Equal(Color.green, linea.startColor);
        // The line runs from the laser's origin to y 2.33, short of the enemy's centre at 4.
        Assert.Contains("RayoLaser (0.00, 0.00, 0.00) rot 0: line (0.00, 0.00, 0.00) -> (0.00, 2.33, 0.00) RGBA(0.00, 1.00, 0.00, 1.00)", Juego.Pantalla());

        Juego.Disparar(100);
        // 100 more frames would take 10, yet health stops at 0 and the sprite turns black.
        Assert.Equal(0f, verde.GetComponent<EnemigoHP>().vidaG);
        Assert.Equal(Color.black, verde.GetComponent<SpriteRenderer>().color);
    }

    [Fact]
    public void J07_sin_disparar_una_sombra_del_color_elegido_muestra_el_camino_reflejado()
    {
        Juego.Abrir("Tutorial");
        Input.mousePosition = new Vector3(650, 250, 0);
        // No button is held, so only the preview runs: red at half alpha, drawn again from the
        // Superficie at x 4.5 across to -4.49, while the red enemy keeps all 10.
        Juego.Pasos(5);
        var sombra = new Color(1, 0, 0, 0.5f);
        Assert.Equal(sombra, Juego.Laser.GetComponent<LineRenderer>().startColor);
        Assert.Contains("Superficie (4.50, 0.00, 0.00) rot 0: line (4.49, 0.00, 0.00) -> (-4.49, 0.00, 0.00) " + sombra, Juego.Pantalla());
        Assert.Equal(10f, Juego.Objeto("EnemigoRojo").GetComponent<EnemigoHP>().vidaR);
    }

    [Fact]
    public void J08_disparar_gasta_la_municion_del_color_y_sin_disparar_se_recarga()
    {
        Juego.Abrir("Gameplay");
        Juego.Disparar(50);
        Municion municion = Juego.Laser.GetComponent<Municion>();
        // 50 frames of fire cost 20 of red's 100, 0.4 a frame; 50 idle frames give back 10, 0.2 a
        // frame.
        Assert.Equal(80f, municion.ammoRED, 1);
        Assert.Equal(100f, municion.ammoGREEN);
        Juego.Pasos(50);
        Assert.Equal(90f, municion.ammoRED, 1);
        // The sliders show red, green and blue ammunition in that order.
        Assert.Equal(new[] { municion.ammoRED, 100, 100 }, UnityEngine.Object.FindObjectsOfType<Slider>().Select(s => s.value));
    }

    [Fact]
    public void J09_el_espejo_refleja_el_rayo_y_el_enemigo_que_toca_sufre_y_se_frena_mientras_dura()
    {
        Juego.Abrir("Gameplay");
        GameObject espejo = Juego.Poner("grupoObjetos", 0, 5, 0);
        // The mirror is at x 5 and a red enemy at x -4 on the player's row; the pointer aims at
        // the mirror, so only the reflected ray can reach the enemy.
        GameObject enemigo = Juego.Poner("grupoEnemigos", 0, -4, 0);
        Input.mousePosition = new Vector3(650, 250, 0);
        Juego.Disparar(25);
        Assert.True(enemigo.GetComponent<EnemigoHP>().vidaR < 10);
        Assert.True(enemigo.GetComponent<EnemigoMove>().reducirSpeed);
        Assert.True(espejo.GetComponentInChildren<LineRenderer>().enabled);
        Assert.True(enemigo.GetComponentInChildren<LineRenderer>().enabled);

        // Five frames after the release, the slow-down and the enemy's line are both off.
        Juego.Pasos(5);
        Assert.False(enemigo.GetComponent<EnemigoMove>().reducirSpeed);
        Assert.False(enemigo.GetComponentInChildren<LineRenderer>().enabled);
    }

    [Fact]
    public void J10_el_cambialuz_saca_el_rayo_por_su_arriba_en_otro_color()
    {
        Juego.Abrir("Tutorial");
        Juego.Rodar(1);
        Input.mousePosition = new Vector3(650, 250, 0);
        // Blue sent into the Tutorial's Cambialuz must leave its Salida child as yellow, and the
        // red enemy must lose red.
        Juego.Disparar(25);
        Assert.Equal(Color.yellow, Juego.Objeto("Salida").GetComponent<LineRenderer>().startColor);
        Assert.True(Juego.Objeto("EnemigoRojo").GetComponent<EnemigoHP>().vidaR < 10);
    }

    [Fact]
    public void J11_el_rayo_sigue_por_la_espalda_del_enemigo_con_los_canales_en_que_no_tiene_vida()
    {
        Juego.Abrir("Gameplay");
        GameObject rojo = Juego.Poner("grupoEnemigos", 0, 0, 3);
        GameObject azul = Juego.Poner("grupoEnemigos", 2, 0, 6);
        Juego.Rodar(1);
        Juego.Disparar(25);
        // Blue leaves the red enemy's red health whole, carries on through its child line, and
        // hurts the blue enemy behind it.
        Assert.Equal(10f, rojo.GetComponent<EnemigoHP>().vidaR);
        Assert.True(azul.GetComponent<EnemigoHP>().vidaB < 10);
        Assert.Equal(Color.blue, rojo.GetComponentInChildren<LineRenderer>().startColor);
    }

    [Fact]
    public void J12_los_enemigos_persiguen_al_jugador_se_paran_al_tocarlo_y_sin_el()
    {
        Juego.Abrir("Gameplay");
        GameObject enemigo = Juego.Poner("grupoEnemigos", 0, 0, 5);
        EnemigoMove mover = enemigo.GetComponent<EnemigoMove>();
        mover.speed = 1;
        // At speed 1, 50 frames move 1 unit (5 to 4) while the enemy faces down towards the
        // player; with reducirSpeed set, the next 50 frames move half as far.
        Juego.Pasos(50);
        Assert.Equal(4f, enemigo.transform.position.y, 2);
        Assert.Equal(-1f, enemigo.transform.up.y, 3);
        mover.reducirSpeed = true;
        Juego.Pasos(50);
        Assert.Equal(3.5f, enemigo.transform.position.y, 2);

        mover.reducirSpeed = false;
        // 250 more frames reach the player and stop the enemy at y 0.9 to 1, where it stays; with
        // the player inactive, tocandoJug clears and the enemy still does not move.
        Juego.Pasos(250);
        float y = enemigo.transform.position.y;
        Assert.True(mover.tocandoJug);
        Assert.InRange(y, 0.9f, 1f);
        Juego.Pasos(20);
        Assert.Equal(y, enemigo.transform.position.y);

        Juego.Jugador.SetActive(false);
        Juego.Pasos(20);
        Assert.False(mover.tocandoJug);
        Assert.Equal(y, enemigo.transform.position.y);
    }

    [Fact]
    public void J13_un_enemigo_que_toca_quita_su_daño_una_vez_por_recuperacion_y_a_cero_el_jugador_se_apaga()
    {
        Juego.Abrir("Gameplay");
        Juego.Poner("grupoEnemigos", 0, 0, 0.8f);
        Juego.Pasos(2);
        HP hp = Juego.Jugador.GetComponent<HP>();
        // Contact from the start costs one point within two frames; the player's sprite shows
        // black and the HP text updates.
        Assert.Equal(9, hp.vida);
        Assert.Equal(Color.black, Juego.Jugador.GetComponent<SpriteRenderer>().color);
        Assert.Contains("text \"HP: 9\"", Juego.Pantalla());
        // The next point is lost between 45 and 55 frames later, one loss per recovery window.
        Juego.Pasos(45);
        Assert.Equal(9, hp.vida);
        Juego.Pasos(10);
        Assert.Equal(8, hp.vida);

        // 450 more frames take health to exactly 0; the player is then inactive, and the tag
        // search finds no player.
        Juego.Pasos(450);
        Assert.Equal(0, hp.vida);
        Assert.False(Juego.Jugador);
        Assert.False(hp.gameObject.activeSelf);
    }

    [Fact]
    public void J14_un_enemigo_sin_vida_se_para_cuenta_para_las_oleadas_y_devuelve_una_vida()
    {
        Juego.Abrir("Gameplay");
        GameObject enemigo = Juego.Poner("grupoEnemigos", 0, 0, 3);
        enemigo.GetComponent<EnemigoMove>().speed = 1;
        HP hp = Juego.Jugador.GetComponent<HP>();
        // Health starts at 5 so the returned point shows; 110 frames of red fire exceed the 100
        // that empty 10 at J06's rate.
        hp.vida = 5;
        Juego.Disparar(110);
        Assert.Equal(0, enemigo.GetComponent<EnemigoMove>().speed);
        Assert.Equal(1, Juego.Uno<Oleadas>().enemigosDerrotados);
        Assert.Equal(6, hp.vida);
    }

    [Fact]
    public void J15_Space_empieza_la_oleada_sus_enemigos_salen_de_los_spawners_y_desde_la_5_hay_objetos()
    {
        Juego.Abrir("Gameplay");
        Oleadas oleadas = Juego.Uno<Oleadas>();
        Vector3[] spawners = GameObject.FindGameObjectsWithTag("Spawner").Select(s => s.transform.position).ToArray();
        // The press takes two frames; no enemy exists 47 frames later, and exactly one exists two
        // frames after that, at a recorded spawner position.
        Juego.Pulsar(KeyCode.Space);
        Assert.DoesNotContain("Press Space", Juego.Pantalla());
        Assert.Contains("text \"Wave: 1\"", Juego.Pantalla());
        Juego.Pasos(47);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Enemigo"));
        Juego.Pasos(2);
        GameObject primero = Assert.Single(GameObject.FindGameObjectsWithTag("Enemigo"));
        Assert.Contains(spawners, s => (s - primero.transform.position).magnitude < 0.1f);

        // Within 375 more frames, wave 1 has put out five red, green or blue clones, and wave 2
        // waits for Space.
        Juego.Pasos(375);
        GameObject[] enemigos = GameObject.FindGameObjectsWithTag("Enemigo");
        Assert.Equal(5, enemigos.Length);
        Assert.All(enemigos, e => Assert.Matches("^Enemigo(Rojo|Verde|Azul)\\(Clone\\)$", e.name));
        Assert.Equal(2, oleadas.numOleada);
        Assert.Contains("Press Space", Juego.Pantalla());

        // From wave 5, with enough enemies defeated, one Espejo appears within x -6 to 6 and y -4
        // to 4.
        oleadas.numOleada = 5;
        oleadas.enemigosDerrotados = 30;
        Juego.Pulsar(KeyCode.Space);
        Vector3 espejo = Assert.Single(GameObject.FindGameObjectsWithTag("Espejo")).transform.position;
        Assert.InRange(espejo.x, -6, 6);
        Assert.InRange(espejo.y, -4, 4);
        Assert.Contains("text \"Wave: 5\"", Juego.Pantalla());
    }

    [Fact]
    public void J16_Escape_pausa_y_reanuda_y_los_botones_del_menu_de_pausa_funcionan()
    {
        Juego.Abrir("Gameplay");
        MenuPausa pausa = Juego.Uno<MenuPausa>();
        GameObject ui = Juego.Campo<GameObject>(pausa, "gameplayUI"), menu = Juego.Campo<GameObject>(pausa, "menuPausa");
        // Escape toggles timeScale between 0 and 1 and swaps the gameplay UI with the pause menu.
        Juego.Pulsar(KeyCode.Escape);
        Assert.Equal(0, Time.timeScale);
        Assert.False(ui.activeSelf);
        Assert.True(menu.activeSelf);
        Juego.Pulsar(KeyCode.Escape);
        Assert.Equal(1, Time.timeScale);
        Assert.True(ui.activeSelf);
        Assert.False(menu.activeSelf);

        Juego.Pulsar(KeyCode.Escape);
        pausa.Resume();
        Juego.Pasos(1);
        Assert.Equal(1, Time.timeScale);
        Juego.Pulsar(KeyCode.Escape);
        Assert.Equal(0, Time.timeScale);

        // Scene loads take effect at the end of a frame and rebuild every object, so MenuPausa is
        // looked up again after each load; both loads reset timeScale to 1.
        Juego.Uno<MenuPausa>().Tutorial();
        Juego.Pasos(1);
        Assert.Equal(("Tutorial", 1f), (SceneManager.escenaActual, Time.timeScale));
        Juego.Pulsar(KeyCode.Escape);
        Juego.Uno<MenuPausa>().Play();
        Juego.Pasos(1);
        Assert.Equal(("Gameplay", 1f), (SceneManager.escenaActual, Time.timeScale));
        // Salir quits at once, without a frame.
        Juego.Uno<MenuPausa>().Salir();
        Assert.True(Application.terminado);
    }

    [Fact]
    public void J17_en_el_tutorial_los_enemigos_no_mueren_Space_los_rellena_y_genera_otro_y_PlayerCheck_ve_al_jugador()
    {
        Juego.Abrir("Tutorial");
        Juego.Rodar(-1);
        GameObject verde = Juego.Objeto("EnemigoVerde");
        // 150 frames of green fire would take more than 10, yet in the Tutorial green stops at 0
        // and the enemy is not marked derrotado.
        Juego.Disparar(150);
        Assert.Equal(0f, verde.GetComponent<EnemigoHP>().vidaG);
        Assert.False(Juego.Campo<bool>(verde.GetComponent<ColorEnemigo>(), "derrotado"));

        // Space refills all three enemies and spawns a white enemy clone at y 7, within x -10 to
        // 10.
        Juego.Pulsar(KeyCode.Space);
        Assert.All(new[] { "EnemigoRojo", "EnemigoVerde", "EnemigoAzul" }.Select(n => Juego.Objeto(n).GetComponent<EnemigoHP>()),
            hp => Assert.Equal((10f, 10f, 10f), (hp.vidaR, hp.vidaG, hp.vidaB)));
        Vector3 nuevo = Juego.Objeto("EnemigoBlanco(Clone)").transform.position;
        Assert.InRange(nuevo.x, -10, 10);
        Assert.Equal(7, nuevo.y);

        PlayerCheck zona = Juego.Uno<PlayerCheck>();
        Assert.False(zona.contacto);
        // 45 frames moving down bring the player into the PlayerCheck zone, and 45 frames moving
        // up take it out.
        Input.Pulsar(KeyCode.S);
        Juego.Pasos(45);
        Input.Soltar(KeyCode.S);
        Assert.True(zona.contacto);
        Input.Pulsar(KeyCode.W);
        Juego.Pasos(45);
        Assert.False(zona.contacto);
    }

    [Fact]
    public void J18_soltar_el_boton_derecho_dispara_una_bala_del_color_elegido_y_gasta_y_recarga_municion()
    {
        Juego.Abrir("Gameplay");
        Shooting shooting = Juego.Jugador.GetComponent<Shooting>();
        Juego.Pulsar(KeyCode.Mouse1);
        // Releasing the right button puts a red bullet at the player's position.
        Assert.Equal(Juego.Jugador.transform.position, Juego.Objeto("BalaRojo(Clone)").transform.position);
        Juego.Combinar();
        Juego.Rodar(-1);
        // Shift and a notch down add green to red, giving a yellow bullet; each bullet costs 1 of
        // each colour it holds, so 10 becomes R 8, G 9, B 10.
        Juego.Pulsar(KeyCode.Mouse1);
        Assert.NotNull(Juego.Objeto("BalaAmarillo(Clone)"));
        Assert.Equal((8, 9, 10), (Juego.Campo<int>(shooting, "ammoR"), Juego.Campo<int>(shooting, "ammoG"), Juego.Campo<int>(shooting, "ammoB")));
        // 50 idle frames give back one of each spent colour: R 9, G 10.
        Juego.Pasos(50);
        Assert.Equal((9, 10), (Juego.Campo<int>(shooting, "ammoR"), Juego.Campo<int>(shooting, "ammoG")));
    }
}
