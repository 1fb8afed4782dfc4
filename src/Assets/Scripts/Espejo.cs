/*
 * Reflects a beam that hits this mirror and passes it on to whatever the reflected ray reaches;
 * separately reflects a shadow ray that is only drawn. Reflejar moves the mirror to the hit point,
 * reflects the incoming direction about the surface normal, raycasts, and hands the colour flags
 * to an enemy, another Espejo or a Cambialuz. A ray count and a reflection count limit that chain.
 * ReflejarSombra uses the same geometry but only places a shadow collider and draws the line in a
 * given colour.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Espejo : MonoBehaviour
{
    RayoLaser rayoLaser;
    RayoController rayoController;
    LineRenderer lineRend;

    /// <summary>
    /// Start takes child 0 for the end of the reflected beam and child 1 for the end of the shadow
    /// ray, so the two children must stay in that order.
    /// </summary>
    GameObject colisionadorDelRayo;
    GameObject colisionadorSombra;

    /// <summary>
    /// Scales RayoLaser's range for rays leaving this mirror, in both Reflejar and ReflejarSombra.
    /// </summary>
    [SerializeField] float multiplicarRango = 1;

    void Start()
    {
        if (GameObject.FindGameObjectWithTag("RayoLaser") != null)
        {
            rayoLaser = GameObject.FindGameObjectWithTag("RayoLaser").GetComponent<RayoLaser>();
        }
        rayoController = GameObject.FindGameObjectWithTag("RayoControl").GetComponent<RayoController>();
        lineRend = GetComponent<LineRenderer>();
        lineRend.enabled = false;
        colisionadorDelRayo = transform.GetChild(0).gameObject;
        colisionadorSombra = transform.GetChild(1).gameObject;
    }

    public void Reflejar(Ray rayoIncidente, RaycastHit2D rayCastIncidente, int cantidadReflejos,
        bool red, bool green, bool blue, int rayosEnEscena)
    {

        // Two limits apply: the ray count against RayoLaser's maximum, then the remaining
        // reflections; either one ends the chain here without drawing.
        if (rayosEnEscena >= rayoLaser.cantidadMaxRayos)
        {
            return;
        }
        rayosEnEscena = rayosEnEscena + 1;

        if (cantidadReflejos <= 0)
        {
            return;
        }
        // Example: a beam arriving with 2 reflections left passes 1 to the next mirror, and a
        // mirror that receives 0 stops.
        cantidadReflejos--;
        Debug.Log(cantidadReflejos); //Solo para el Debugeo del Gzmm

        // The mirror itself jumps to the hit point, so the reflected ray starts near its local
        // origin.
        transform.position = rayCastIncidente.point;

        Vector2 reflejo = Vector2.Reflect(rayoIncidente.direction,rayCastIncidente.normal);
        // Vector2 multiplication works per component, so this is 1% of the unit reflected
        // direction; direction (0,1) gives (0,0.01). Starting the raycast that far past the hit
        // point keeps it clear of the surface just hit.
        Vector2 correccionSuelo = new Vector2(0.01f,0.01f) * reflejo;
        Ray rayReflejado = new Ray(rayCastIncidente.point + correccionSuelo, reflejo);

        RaycastHit2D reflejoRayCast = Physics2D.Raycast(rayReflejado.origin, rayReflejado.direction, rayoLaser.rango*multiplicarRango, rayoLaser.whatToDetect);

        Debug.DrawRay(rayCastIncidente.point+correccionSuelo, Vector2.Reflect(rayoIncidente.direction, rayCastIncidente.normal) * (rayoLaser.rango*multiplicarRango), Color.black);
        // Default end is full scaled range along the reflected direction, in world axes; it is
        // changed to local axes when drawn.
        Vector3 rayEnd = rayoLaser.rango*multiplicarRango * reflejo;

        if (reflejoRayCast.collider)
        {
            rayEnd = reflejoRayCast.distance * reflejo;

            if (reflejoRayCast.collider.CompareTag("Enemigo"))
            {
                reflejoRayCast.collider.GetComponentInChildren<RayoResultante>().NuevoRayo(red,green,blue,rayosEnEscena);
                rayoLaser.HacerDaño(reflejoRayCast,red,green,blue,rayoLaser.daño);
                // Besides taking damage, the enemy gets its EnemigoMove reducirSpeed flag set.
                reflejoRayCast.collider.GetComponent<EnemigoMove>().reducirSpeed = true;
            }

            if (reflejoRayCast.collider.CompareTag("Espejo"))
            {
                reflejoRayCast.collider.GetComponentInChildren<Espejo>().Reflejar(rayReflejado, reflejoRayCast, cantidadReflejos,red,green,blue,rayosEnEscena);
            }

            if (reflejoRayCast.collider.CompareTag("Cambialuz"))
            {
                reflejoRayCast.collider.GetComponentInChildren<Cambialuz>().Comportamiento(red, green, blue, rayosEnEscena);
            }


            colisionadorDelRayo.transform.position = reflejoRayCast.collider.transform.position;
            colisionadorDelRayo.GetComponent<CircleCollider2D>().enabled = true;
        }

        else 
        {
            // On a miss the collider is parked at the mirror and left enabled.
            colisionadorDelRayo.transform.position = transform.TransformPoint(Vector3.zero);
            colisionadorDelRayo.GetComponent<CircleCollider2D>().enabled = true;
        }

        // The origin becomes a local point and the end a local direction, so the line is drawn
        // relative to the mirror after it has moved.
        rayoController.DibujarRayo(transform.InverseTransformPoint(rayReflejado.origin),transform.InverseTransformDirection(rayEnd),rayoLaser.RayoColor(red,green,blue),lineRend);

    }
    /// <summary>
    /// Unlike Reflejar, this has no ray or reflection limit and sends nothing to what it hits; it
    /// shares the same LineRenderer.
    /// </summary>
    public void ReflejarSombra(Ray rayoSombraIncidente, RaycastHit2D rayCastSombraIncidente, Color colorDeSombra)
    {
        transform.position = rayCastSombraIncidente.point;

        Vector2 reflejoSombra = Vector2.Reflect(rayoSombraIncidente.direction, rayCastSombraIncidente.normal);
        Vector2 correccionSuelo = new Vector2(0.01f, 0.01f) * reflejoSombra;
        Ray rayReflejadoSombra = new Ray(rayCastSombraIncidente.point + correccionSuelo, reflejoSombra);

        RaycastHit2D reflejoSombraRayCast = Physics2D.Raycast(rayReflejadoSombra.origin, rayReflejadoSombra.direction, rayoLaser.rango*multiplicarRango, rayoLaser.whatToDetect);
        
        Vector3 rayEnd = rayoLaser.rango*multiplicarRango * reflejoSombra;

        if (reflejoSombraRayCast.collider) 
        {
            rayEnd = reflejoSombraRayCast.distance * reflejoSombra;

            colisionadorSombra.transform.position = reflejoSombraRayCast.collider.transform.position;
            colisionadorSombra.GetComponent<CircleCollider2D>().enabled = true;
        }

        else
        {
            colisionadorSombra.transform.position = transform.TransformPoint(Vector3.zero);
            // A miss parks the shadow collider at the mirror and disables it.
            colisionadorSombra.GetComponent<CircleCollider2D>().enabled = false;
        }

        rayoController.DibujarRayo(transform.InverseTransformPoint(rayReflejadoSombra.origin), transform.InverseTransformDirection(rayEnd),colorDeSombra,lineRend);
    }
}
