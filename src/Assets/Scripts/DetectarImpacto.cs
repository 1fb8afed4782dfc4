/*
 * Turns this object's child line renderer on while a ColisionadorDelRayo-tagged collider overlaps
 * it, or, on Espejo-tagged objects, a ColisionadorSombra-tagged one, and turns it off when that
 * overlap ends. When the overlap ends, it also moves the grandchild collider back to this object's
 * origin and disables its circle collider. On Enemigo-tagged objects it also clears
 * EnemigoMove.reducirSpeed.
 */
using UnityEngine;

public class DetectarImpacto : MonoBehaviour
{
    LineRenderer lineRend;
    GameObject colisionadorDelRayo;
    void Start()
    {
        lineRend = GetComponentInChildren<LineRenderer>();
        // Requires the first child to have a child of its own; that grandchild is the object whose
        // circle collider gets reset on exit.
        colisionadorDelRayo = transform.GetChild(0).gameObject.transform.GetChild(0).gameObject;
    }

    private void OnTriggerEnter2D(Collider2D collider) //Hasta la frame que lo AFECTO el rayo
    {
        if (collider.gameObject.tag == "ColisionadorDelRayo") 
        {
            lineRend.enabled = true;
        }

        if (gameObject.CompareTag("Espejo") && collider.gameObject.CompareTag("ColisionadorSombra"))
        {
            lineRend.enabled = true;
        }
    }

    private void OnTriggerStay2D(Collider2D collider) //Hasta la frame que lo AFECTO el rayo
    {
        // Repeats the enter checks every physics step of the overlap, so the line is shown again
        // if something else hid it meanwhile.
        if (collider.gameObject.tag == "ColisionadorDelRayo")
        {
            lineRend.enabled = true;
        }

        if (gameObject.CompareTag("Espejo") && collider.gameObject.CompareTag("ColisionadorSombra"))
        {
            lineRend.enabled = true;
        }
    }

    private void OnTriggerExit2D(Collider2D collider) //Hasta la frame que DEJA de afectarlo el rayo
    {
        if (collider.gameObject.CompareTag("ColisionadorDelRayo"))
        {
            lineRend.enabled = false;

            // TransformPoint(Vector3.zero) gives this object's own world position.
            colisionadorDelRayo.transform.position = transform.TransformPoint(Vector3.zero);
            colisionadorDelRayo.GetComponent<CircleCollider2D>().enabled = false;

            if (gameObject.CompareTag("Enemigo"))
            {
                gameObject.GetComponent<EnemigoMove>().reducirSpeed = false;
                return;
            }
        }

        if (gameObject.CompareTag("Espejo") && collider.gameObject.CompareTag("ColisionadorSombra"))
        {
            lineRend.enabled = false;

            colisionadorDelRayo.transform.position = transform.TransformPoint(Vector3.zero);
            colisionadorDelRayo.GetComponent<CircleCollider2D>().enabled = false;
        }
    }
}
