/*
 * Drives one enemy each frame. It clamps the enemy's three channel values and tints its sprite
 * through EnemigoHP, and turns and moves the enemy toward the Player-tagged object in the physics
 * step. While the Player's trigger overlaps it, it damages the player's HP. When the channels sum
 * to zero or less outside tutorial mode, a one-shot routine stops the enemy, counts it as defeated
 * in Oleadas and adds one to the player's vida.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ColorEnemigo : MonoBehaviour
{
    EnemigoMove eMove;
    EnemigoHP eHP;
    [SerializeField] int daño;
    Oleadas oleadas;

    bool derrotado;
    HP playerHP;
    public bool tutorial;

    // Start is called before the first frame update
    void Start()
    {
        eMove = GetComponent<EnemigoMove>();
        eHP = GetComponent<EnemigoHP>();
        if (GameObject.FindGameObjectWithTag("OleadasController") != null)
        {
            oleadas = GameObject.FindGameObjectWithTag("OleadasController").GetComponent<Oleadas>();
        }
        if (GameObject.FindGameObjectWithTag("Player") != null)
        {
            playerHP = GameObject.FindGameObjectWithTag("Player").GetComponent<HP>();
        }
    }

    // Update is called once per frame
    void Update()
    {
        eHP.Limite();
        eHP.VidaRGB();

        // The derrotado flag is set first thing in Derrotado, so the routine starts only once
        // while the sum stays at zero.
        if (!tutorial && ((eHP.vidaR + eHP.vidaG + eHP.vidaB) <= 0 && !derrotado)) StartCoroutine(Derrotado());
    }

    void FixedUpdate()
    {
        // The assignment inside the condition refreshes target every step and skips movement when
        // no Player-tagged object exists.
        if ((eMove.target = GameObject.FindGameObjectWithTag("Player")))
        {
            eMove.PointTarget();
            eMove.Movimiento();
        }
    }

    IEnumerator Derrotado()
    {
        derrotado = true;
        eMove.speed = 0;
        oleadas.enemigosDerrotados += 1;
        playerHP.vida += 1;
        yield return null;
    }

    private void OnTriggerStay2D(Collider2D collider)
    {
        if (collider.CompareTag("Player"))
        {
            eMove.tocandoJug = true;
            playerHP.TomarDaño(daño);
        }
        Debug.Log("Collider recibido: " + collider);
    }

    private void OnTriggerExit2D(Collider2D collider)
    {
        if (collider.CompareTag("Player")) eMove.tocandoJug = false;
    }
}
