/*
 * Tracks health for an object with a sprite. TomarDaño subtracts damage and starts a recovery
 * window. During that window Update paints the sprite black, and further hits are ignored. When
 * the window's time runs out, the original color comes back. Health at or below zero deactivates
 * the object, and health above its starting value is clamped back down.
 */
using UnityEngine;

public class HP : MonoBehaviour
{
    public int vida;
    private int maxVida;

    //Color de avatar
    private SpriteRenderer spriteRend;
    private Color colorOriginal;

    //Tiempo de cambio de color 
    private bool golpeado = false;
    [SerializeField]private float recuperacionTotal;
    [SerializeField] private float recuperacionRestante;

    private ColorEnemigo enemy;

    // Start is called before the first frame update
    void Start()
    {
        spriteRend = GetComponent<SpriteRenderer>();
        colorOriginal = spriteRend.color;
        recuperacionRestante = recuperacionTotal;
        // The ceiling is whatever vida holds when Start runs, so a value of 5 set in the Inspector
        // caps health at 5.
        maxVida = vida;
    }

    // Update is called once per frame
    void Update()
    {
        if(vida <= 0)
        {
            transform.gameObject.SetActive(false);
        }

        if(vida > maxVida)
        {
            vida = maxVida;
        }

        if(golpeado)
        {
            RecibirGolpe();
        }
        else
        {
            spriteRend.color = colorOriginal;
            recuperacionRestante = recuperacionTotal;
        }

    }

    public void TomarDaño(int daño)
    {
        if (!golpeado)
        {
            vida -= daño;
            golpeado = true;
        }
    }

    private void RecibirGolpe()
    {
        spriteRend.color = Color.black;
        recuperacionRestante -= Time.deltaTime;
        if (recuperacionRestante <= 0)
        {
            golpeado = false;
            recuperacionRestante = recuperacionTotal;
        }
    }
}
