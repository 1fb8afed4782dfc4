/*
 * Keeps a selected index from 0 to 2 that the mouse wheel steps through with wraparound, and turns
 * it into three flags. Holding left Shift enables combining; releasing it restores the index saved
 * at press time.
 */
using TMPro;
using UnityEngine;

public class Select : MonoBehaviour
{
    [SerializeField] int selectAmmo;
    int resetAmmo;

    [SerializeField] public bool combinando;
    public void AmmoSelect()
    {
        if (Input.mouseScrollDelta.y < 0)
        {
            selectAmmo++;
        }
        if (Input.mouseScrollDelta.y > 0)
        {
            selectAmmo--;
        }
        if (selectAmmo > 2)
        {
            // Wraparound example: scrolling down at 2 gives 3, which becomes 0; scrolling up at 0
            // gives -1, which becomes 2.
            selectAmmo = 0;
        }
        if (selectAmmo < 0)
        {
            selectAmmo = 2;
        }
    }

    public void InputSystem()
    {
        if (Input.GetKeyDown(KeyCode.LeftShift))
        {
            resetAmmo = selectAmmo;
            combinando = true;
        }

        if (Input.GetKeyUp(KeyCode.LeftShift))
        {
            selectAmmo = resetAmmo;
            combinando = false;
        }
    }

    public (bool, bool, bool) FlagSelect(bool r, bool g, bool b)
    {
        if (!combinando)
        {
            // Outside combining mode exactly one flag is true.
            if (selectAmmo == 0) r = true; else r = false;
            if (selectAmmo == 1) g = true; else g = false;
            if (selectAmmo == 2) b = true; else b = false;
        }
        else 
        {
            // In combining mode, flags already true in the arguments are kept, so passing back the
            // previous result adds a channel each time the wheel moves.
            if (selectAmmo == 0) 
            {
                r = true;
            }
            if (selectAmmo == 1) 
            {
                g = true;
            }
            if (selectAmmo == 2) 
            {
                b = true;
            }
        }
        return  (r, g, b);
    }
}
