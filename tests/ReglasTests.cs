/*
 * Checks the finer rules of Gameplay: each test opens the scene through Juego, places prefabs or
 * sets fields, and drives scroll, keys and frames. It then compares health channels, ammunition,
 * colours and screen text with fixed values. Fields that are not public are reached by reflection,
 * so renaming one breaks a test only when it runs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The rules and branches that the jobs rest on, related cases grouped.
public class ReglasTests
{
    // A red ray into each kind of Cambialuz, whose ray goes up into a white enemy.
    [Fact]
    public void Cambialuz_reemplaza_complementa_agrega_o_quita_colores()
    {
        // Each pass reopens Gameplay, so health and placed objects start fresh; indices 1 to 4 of
        // grupoObjetos are taken as the four Cambialuz kinds.
        for (int tipo = 1; tipo <= 4; tipo++)
        {
            Juego.Abrir("Gameplay");
            GameObject cambialuz = Juego.Poner("grupoObjetos", tipo, 0, 3);
            GameObject blanco = Juego.Poner("grupoEnemigos", 6, 0, 6);
            Juego.Disparar(25);
            Cambialuz script = cambialuz.GetComponentInChildren<Cambialuz>();
            (bool r, bool g, bool b) implicado = (Juego.Campo<bool>(script, "redImplicado"), Juego.Campo<bool>(script, "greenImplicado"), Juego.Campo<bool>(script, "blueImplicado"));
            (bool, bool, bool) esperado = tipo switch
            {
                1 => implicado,
                2 => (false, true, true),
                3 => (true, implicado.g, implicado.b),
                _ => (!implicado.r, false, false),
            };
            // The expected channels by kind: 1 passes the incoming flags, 2 always gives green and
            // blue, 3 forces red on and keeps green and blue, and 4 gives only the opposite of
            // red. With incoming (true, false, false), kind 3 expects (true, false, false) and
            // kind 4 expects (false, false, false), which leaves the enemy untouched.
            Assert.Equal(esperado, Juego.Dañado(blanco));
            Color color = Juego.Laser.GetComponent<RayoLaser>().RayoColor(esperado.Item1, esperado.Item2, esperado.Item3);
            Assert.Equal(color, script.GetComponent<LineRenderer>().startColor);
            if (tipo != 2) Assert.Equal(Juego.Laser.GetComponent<RayoLaser>().RayoColor(implicado.r, implicado.g, implicado.b), cambialuz.GetComponent<SpriteRenderer>().color);
            // For kinds 3 and 4, exactly one incoming flag may be set.
            if (tipo >= 3) Assert.Equal(1, new[] { implicado.r, implicado.g, implicado.b }.Count(c => c));
        }
    }

    [Fact]
    public void RayoResultante_pasa_solo_los_canales_sin_vida_y_respeta_cantidadMaxRayos()
    {
        Juego.Abrir("Gameplay");
        GameObject rojo = Juego.Poner("grupoEnemigos", 0, 0, 3);
        GameObject blanco = Juego.Poner("grupoEnemigos", 6, 0, 6);
        // Shift plus two notches down adds green and then blue to red, so the laser fires white.
        Juego.Combinar();
        Juego.Rodar(-1);
        Juego.Rodar(-1);
        Juego.Disparar(25);
        Assert.True(rojo.GetComponent<EnemigoHP>().vidaR < 10);
        // Past the red enemy only green and blue go on, so the white enemy keeps its red.
        Assert.Equal((false, true, true), Juego.Dañado(blanco));

        // With one ray allowed, the ray must stop at the first enemy; green and blue are refilled
        // so that any hit beyond it would show.
        Juego.Laser.GetComponent<RayoLaser>().cantidadMaxRayos = 1;
        EnemigoHP vida = blanco.GetComponent<EnemigoHP>();
        vida.vidaG = vida.vidaB = 10;
        Juego.Disparar(25);
        Assert.Equal((false, false, false), Juego.Dañado(blanco));
    }

    [Fact]
    public void Select_con_Shift_suma_colores_y_al_soltar_vuelve_al_de_antes()
    {
        Juego.Abrir("Gameplay");
        // Green is chosen before Shift, so the sums start from green: adding blue gives cyan, and
        // adding red then gives white.
        Juego.Rodar(-1);
        Juego.Combinar();
        Juego.Rodar(-1);
        Assert.Equal(Color.cyan, Juego.Indicador);
        Juego.Rodar(-1);
        Assert.Equal(Color.white, Juego.Indicador);
        Assert.True(Juego.Jugador.GetComponent<Select>().combinando);
        // After the release and one frame, the selection must return to green alone, both in the
        // indicator and in Disparo's flags.
        Input.Soltar(KeyCode.LeftShift);
        Juego.Pasos(1);
        Assert.Equal(Color.green, Juego.Indicador);
        Disparo disparo = Juego.Jugador.GetComponent<Disparo>();
        Assert.Equal((false, true, false), (disparo.r, disparo.g, disparo.b));
    }

    [Fact]
    public void Municion_vacia_sale_del_laser_y_queda_entre_0_y_100()
    {
        Juego.Abrir("Gameplay");
        Municion municion = Juego.Laser.GetComponent<Municion>();
        // At the 0.4 a frame that J08 measures, 250 frames empty 100, so 260 frames must stop at
        // exactly 0.
        Juego.Disparar(260);
        Assert.Equal(0f, municion.ammoRED);
        Assert.Equal(Color.black, Juego.Indicador);
        Assert.Equal(Color.black, Juego.Laser.GetComponent<LineRenderer>().startColor);
        // At 0.2 a frame, 500 idle frames refill 100; 600 frames check the cap at 100 and the
        // indicator's return to red.
        Juego.Pasos(600);
        Assert.Equal(100f, municion.ammoRED);
        Assert.Equal(Color.red, Juego.Indicador);
    }

    [Fact]
    public void HP_recibe_un_golpe_por_ventana_aunque_toquen_varios_y_no_pasa_de_la_vida_inicial()
    {
        Juego.Abrir("Gameplay");
        HP hp = Juego.Jugador.GetComponent<HP>();
        // A value above the starting 10 must be cut back within one frame.
        hp.vida = 15;
        Juego.Pasos(1);
        Assert.Equal(10, hp.vida);
        Juego.Poner("grupoEnemigos", 0, 0, 0.8f);
        Juego.Poner("grupoEnemigos", 1, 0, -0.8f);
        // Two enemies touch from above and below, yet 40 frames cost only one point, and the next
        // 20 frames cost one more.
        Juego.Pasos(40);
        Assert.Equal(9, hp.vida);
        Juego.Pasos(20);
        Assert.Equal(8, hp.vida);
    }

    [Fact]
    public void Oleadas_Space_no_hace_nada_antes_de_los_derrotados_pedidos_y_al_llegar_limpia_y_empieza()
    {
        Juego.Abrir("Gameplay");
        Oleadas oleadas = Juego.Uno<Oleadas>();
        // Wave 2 with 4 defeated is one short, so Space leaves the leftover enemy alive and the
        // wave off.
        oleadas.numOleada = 2;
        oleadas.enemigosDerrotados = 4;
        GameObject resto = Juego.Poner("grupoEnemigos", 0, 5, 5);
        Juego.Pulsar(KeyCode.Space);
        Assert.True(resto);
        Assert.False(Juego.Campo<bool>(oleadas, "oleadaActiva"));
        Assert.Contains("Press Space", Juego.Pantalla());

        // At 5 defeated, Space must destroy the leftover enemy, which then tests false, and start
        // wave 2.
        oleadas.enemigosDerrotados = 5;
        Juego.Pulsar(KeyCode.Space);
        Assert.False(resto);
        Assert.True(Juego.Campo<bool>(oleadas, "oleadaActiva"));
        Assert.Contains("text \"Wave: 2\"", Juego.Pantalla());
    }

    [Fact]
    public void Shooting_no_gasta_nada_si_falta_un_color_de_la_bala()
    {
        Juego.Abrir("Gameplay");
        Shooting shooting = Juego.Jugador.GetComponent<Shooting>();
        Juego.Fijar(shooting, "ammoB", 0);
        // One notch up selects blue, and Shift with another notch up adds a colour to it. Neither
        // bullet may fire while blue ammo is 0, and red and green stay at 10.
        Juego.Rodar(1);
        Juego.Pulsar(KeyCode.Mouse1);
        Juego.Combinar();
        Juego.Rodar(1);
        Juego.Pulsar(KeyCode.Mouse1);
        Assert.DoesNotContain(Object.FindObjectsOfType<SpriteRenderer>(), s => s.gameObject.name.StartsWith("Bala"));
        Assert.Equal((10, 10, 0), (Juego.Campo<int>(shooting, "ammoR"), Juego.Campo<int>(shooting, "ammoG"), Juego.Campo<int>(shooting, "ammoB")));
    }
}
