/*
 * Holds three channel values kept between 0 and vidaMax. RecibirDaño lowers the chosen channels by
 * damage scaled with frame time, and the sprite shows each channel divided by vidaMax as its
 * color.
 */
using UnityEngine;

public class EnemigoHP : MonoBehaviour
{
    [SerializeField] float vidaMax;
    [Range (0,10)]
    [SerializeField] public float vidaR;
    [Range (0,10)]
    [SerializeField] public float vidaG;
    [Range (0,10)]
    [SerializeField] public float vidaB;
    SpriteRenderer spriteRend;
    private void Awake()
    {
        spriteRend = GetComponent<SpriteRenderer>();
    }

    public void Limite() 
    {
        if (vidaR < 0) vidaR = 0;
        if (vidaR > vidaMax) vidaR = vidaMax;     

        if (vidaG < 0) vidaG = 0;
        if (vidaG > vidaMax) vidaG = vidaMax;     

        if (vidaB < 0) vidaB = 0;
        if (vidaB > vidaMax) vidaB = vidaMax;     
    }

    public void VidaRGB()
    {
        // Example: with vidaMax 10 and channels 10, 5 and 0, the color is (1, 0.5, 0).
        spriteRend.color = new Color(vidaR/vidaMax, vidaG/vidaMax, vidaB/vidaMax);
    }

    public void RecibirDaño(bool red, bool green, bool blue, float daño)
    {
        // daño acts as a rate per second; Limite later clamps any value that falls below zero.
        if (red) vidaR -= Time.deltaTime * daño;
        if (green) vidaG -= Time.deltaTime * daño;
        if (blue) vidaB -= Time.deltaTime * daño;
    }
}
