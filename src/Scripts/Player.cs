/*
 * Moves this object and, only while its Apuntado component is enabled, aims it at the mouse, once
 * per physics step.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    private Movimiento movimiento;
    private Apuntado apuntado;
    // Start is called before the first frame update
    void Start()
    {
        movimiento = GetComponent<Movimiento>();
        apuntado = GetComponent<Apuntado>();
    }

    void FixedUpdate()
    {
        movimiento.Move();

        if (apuntado.enabled == true)
        {
            apuntado.ApuntarMouse();
        }
    }
}
