/*
 * Holds three colour ammo pools kept between 0 and ammoMax. PerderAmmo drains the chosen colours
 * by velPerdida per second, and RecargarAmmo refills every colour by velRecarga per second.
 * CheckAmmo turns off any chosen colour whose pool is empty.
 */
using UnityEngine;

public class Municion : MonoBehaviour
{
    [SerializeField] public float ammoRED = 100f;
    [SerializeField] public float ammoGREEN = 100f;
    [SerializeField] public float ammoBLUE = 100f;

    float ammoMax = 100f;

    [SerializeField] float velPerdida;
    [SerializeField] float velRecarga;
    public (bool,bool,bool) CheckAmmo(bool red, bool green, bool blue)
    {

        // The exact comparison with 0 works because PerderAmmo clamps an overdrawn pool to exactly
        // 0.
        if (red && ammoRED == 0)
        {
            red = false;
        }

        if (green && ammoGREEN == 0)
        {
            green = false;
        }

        if (blue && ammoBLUE == 0)
        {
            blue = false;
        }

        return (red, green, blue);
    }
    public void PerderAmmo(bool red, bool green, bool blue)
    {
        if (red == true)
        {
            ammoRED -= Time.deltaTime * velPerdida;
        }

        // The clamp runs whether or not red was drained; e.g. 0.3 minus 0.02 s × 20 gives -0.1,
        // which becomes 0.
        if (ammoRED <= 0)
        {
            ammoRED = 0;
        }

        if (green == true)
        {
            ammoGREEN -= Time.deltaTime * velPerdida;
        }

        if (ammoGREEN <= 0)
        {
            ammoGREEN = 0;
        }

        if (blue == true)
        {
            ammoBLUE -= Time.deltaTime * velPerdida;
        }


        if (ammoBLUE <= 0)
        {
            ammoBLUE = 0;
        }
    }

    public void RecargarAmmo()
    {
        if (ammoRED < ammoMax)
        {
            ammoRED += Time.deltaTime * velRecarga;
        }

        // Catches overshoot, e.g. 99.9 plus 0.02 s × 25 gives 100.4, which becomes 100.
        if (ammoRED > ammoMax)
        {
            ammoRED = ammoMax;
        }

        // ------------------------------------------

        if (ammoGREEN < ammoMax)
        {
            ammoGREEN += Time.deltaTime * velRecarga;
        }

        if (ammoGREEN > ammoMax)
        {
            ammoGREEN = ammoMax;
        }

        // ------------------------------------------

        if (ammoBLUE < ammoMax)
        {
            ammoBLUE += Time.deltaTime * velRecarga;
        }

        if (ammoBLUE > ammoMax)
        {
            ammoBLUE = ammoMax;
        }
    }

}
