/*
 * Drives one ammo slider. num picks the colour: red for 0, green for 1, blue for 2. Each frame the
 * slider copies that colour's ammo from the Municion component, and borde is shown only while
 * Select reports that colour as chosen.
 */
using UnityEngine;
using UnityEngine.UI;

public class BarraAmmo : MonoBehaviour
{
    private Slider slider;
    private Municion municion;
    private Select select;
    /// <summary>
    /// Set in the Inspector; a value outside 0 to 2 matches no case, so the slider and border are
    /// never updated.
    /// </summary>
    [SerializeField]private int num;
    [SerializeField] private Image borde;
    private bool red;
    private bool green; 
    private bool blue;


    // Start is called before the first frame update
    void Start()
    {
        slider = GetComponent<Slider>();
        // Both components come from the object tagged RayoLaser, which must exist when this Start
        // runs.
        municion = GameObject.FindGameObjectWithTag("RayoLaser").GetComponent<Municion>();
        select = GameObject.FindGameObjectWithTag("RayoLaser").GetComponent<Select>();
    }

    // Update is called once per frame
    void Update()
    {
        (red, green, blue) = select.FlagSelect(red, green, blue);

        // FlagSelect receives the previous flags and returns new ones, so the red, green and blue
        // fields carry their values from one frame to the next.
        switch (num)
        {
            case 0:
                slider.value = municion.ammoRED;
                if (red)
                {
                    borde.enabled = true;
                }
                else
                {
                    borde.enabled = false;
                }
                break;
            case 1:
                slider.value = municion.ammoGREEN;
                if (green)
                {
                    borde.enabled = true;
                }
                else
                {
                    borde.enabled = false;
                }
                break;
            case 2:
                slider.value = municion.ammoBLUE;
                if (blue)
                {
                    borde.enabled = true;
                }
                else
                {
                    borde.enabled = false;
                }
                break;
        }
    }
}
