/*
 * Rotates this object about Z so it faces the mouse cursor; the Player script calls ApuntarMouse
 * once per physics step.
 */
using UnityEngine;

public class Apuntado : MonoBehaviour
{
    private Camera camara;
    private Vector3 mouse;
    private Vector3 rotacion;
    private float offset = -90f;
    private float ejeZ;
    // Start is called before the first frame update
    void Start()
    {
        camara = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
    }

    public void ApuntarMouse()
    {
        mouse = camara.ScreenToWorldPoint(Input.mousePosition);
        rotacion = mouse - transform.position;
        ejeZ = Mathf.Atan2(rotacion.y, rotacion.x) * Mathf.Rad2Deg;
        // Atan2 gives 0 degrees when the cursor is straight to the right, so the -90 offset turns
        // the object's up axis toward it.
        transform.rotation = Quaternion.Euler(0, 0, ejeZ + offset);
    }
}
