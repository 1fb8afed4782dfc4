/*
 * Continues a chain of coloured rays from an enemy. When hit, the enemy lets through only the
 * colours whose matching health has reached zero, and re-fires them along its own up direction.
 * The new ray repeats RayoLaser's tag handling, recursing into further enemies, mirrors and colour
 * changers. A count carried through the calls stops the chain at RayoLaser.cantidadMaxRayos.
 */
using UnityEngine;

public class RayoResultante : MonoBehaviour
{
    RaycastHit2D hit;
    Ray rayoEspalda;
    EnemigoHP enemigoHP;
    RayoLaser rayoLaser;
    RayoController rayoController;
    LineRenderer lineRend;
    GameObject colisionadorDelRayo;
    // Start is called before the first frame update
    void Start()
    {
        // Health is read from a parent object, so this component sits on a child of the enemy.
        enemigoHP = GetComponentInParent<EnemigoHP>();
        if (GameObject.FindGameObjectWithTag("RayoLaser") != null)
        {
            rayoLaser = GameObject.FindGameObjectWithTag("RayoLaser").GetComponent<RayoLaser>();
        }
        
        rayoController = GameObject.FindGameObjectWithTag("RayoControl").GetComponent<RayoController>();

        lineRend = GetComponent<LineRenderer>();

        lineRend.enabled = false;

        colisionadorDelRayo = transform.GetChild(0).gameObject;
    }

    public void Hablar(RaycastHit2D hit2D)
    {
        Debug.Log("Hola");
        Debug.Log("Me pegaron con este rayo: " + hit2D.ToString());
    }

    public void NuevoRayo(bool redAnterior, bool greenAnterior, bool blueAnterior, int rayosEnEscena)
    {
        // Stops the recursion. With a cap of 10, a call carrying count 10 casts and draws nothing,
        // which also ends loops between enemies facing each other.
        if (rayosEnEscena >= rayoLaser.cantidadMaxRayos) return;

        (bool red, bool green, bool blue) = NuevasBanderas(redAnterior, greenAnterior, blueAnterior);

        // If every channel is blocked, no ray is cast or drawn in this call.
        if (red || green || blue)
        {
            rayoEspalda = new Ray(transform.position, transform.up);
            hit = Physics2D.Raycast(rayoEspalda.origin, rayoEspalda.direction, rayoLaser.rango, rayoLaser.whatToDetect);
            // The count rises before recursing, so each enemy further along the chain receives one
            // more than the last.
            rayosEnEscena++;
            Debug.Log("RayoResultante: " + rayosEnEscena);
            
            Color rayoColor = rayoLaser.RayoColor(red, green, blue);
            Debug.DrawRay(rayoEspalda.origin, transform.TransformDirection(Vector3.up) * rayoLaser.rango, Color.black);   

            Vector3 rayoArriba = new Vector3(0, rayoLaser.rango, 0);

            if (hit.collider) 
        {
            rayoArriba = new Vector3(0, hit.distance, 0);
            if (hit.collider.CompareTag("Enemigo"))
            {
                // As in RayoLaser, the next enemy filters colours before this ray's damage is
                // applied to it.
                hit.collider.GetComponentInChildren<RayoResultante>().NuevoRayo(red, green, blue, rayosEnEscena);
                rayoLaser.HacerDaño(hit, red, green, blue, rayoLaser.daño);
            }
            if (hit.collider.CompareTag("Espejo"))
            {
                hit.collider.GetComponentInChildren<Espejo>().Reflejar(rayoEspalda, hit, rayoLaser.reflejos, red, green, blue, rayosEnEscena);
            }
            if (hit.collider.CompareTag("Cambialuz"))
            {
                hit.collider.GetComponentInChildren<Cambialuz>().Comportamiento(red, green, blue, rayosEnEscena);
            }
            colisionadorDelRayo.transform.position = hit.collider.transform.position;
            colisionadorDelRayo.GetComponent<CircleCollider2D>().enabled = true;
        }
        else
        {
            colisionadorDelRayo.transform.position = transform.TransformPoint(Vector3.zero);
            colisionadorDelRayo.GetComponent<CircleCollider2D>().enabled = false;
        }
        // The length is divided by 1.5 only at the end, matching RayoLaser's scaling: a hit at
        // distance 30 draws 20 units.
        rayoArriba /=1.5f;
        rayoController.DibujarRayo(transform.InverseTransformPoint(rayoEspalda.origin), 
                                           rayoArriba, rayoColor, lineRend);
        }
    }

    private (bool red, bool green, bool blue) NuevasBanderas(bool redAnterior, bool greenAnterior, bool blueAnterior)
    {
        bool red = redAnterior;
        bool green = greenAnterior;
        bool blue = blueAnterior;
        // A channel passes only when its health is zero or below. For example, incoming red and
        // blue with vidaR 0 and vidaB 5 leaves only red, so the new ray is red.
        if (red && enemigoHP.vidaR > 0) red = false;
        if (green && enemigoHP.vidaG > 0) green = false;
        if (blue && enemigoHP.vidaB > 0) blue = false;

        return (red, green, blue);
    }
}
