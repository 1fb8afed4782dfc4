/*
 * Drives a player-held laser each frame. Ammo selection and checks decide which of the red, green
 * and blue channels are active, and the mouse button chooses between a firing beam and a
 * half-transparent aiming preview. Both cast a 2D ray along the object's up direction, draw it
 * through the shared RayoController, and park one of two child colliders on whatever was hit. The
 * firing beam passes its colour flags and a ray count of 1 to enemies, mirrors and colour
 * changers, which carry the chain on.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class RayoLaser : MonoBehaviour
{
    Ray ray;
    RaycastHit2D hit;
    LineRenderer lineRend;
    public LayerMask whatToDetect;
    public float rango = 100f;
    RayoController rayoController;
    /// <summary>
    /// Cap on chained rays, read by RayoResultante. With the default 10, an enemy reached by ray
    /// number 10 emits no further ray.
    /// </summary>
    public int cantidadMaxRayos = 10;
    bool red = false;
    bool green = false;
    bool blue = false;
    Select select;
    GameObject colorCheck;
    EnemigoHP eHP;
    public int reflejos = 50;
    private bool disparando;

    public float daño;
    GameObject colisionadorDelRayo;

    Municion municion;

    Ray rayoSombra;
    RaycastHit2D hitSombra;

    GameObject colisionadorSombra;
    
    void Start()
    {

        select = GetComponent<Select>();
        // Child order is fixed: child 0 shows the current colour, child 1 is the collider that
        // follows the beam's hit, and child 2 is the one that follows the preview's hit.
        colorCheck = transform.GetChild(0).gameObject;

        municion = GetComponent<Municion>();

        colisionadorDelRayo = transform.GetChild(1).gameObject;
        colisionadorSombra = transform.GetChild(2).gameObject;

        lineRend = GetComponent<LineRenderer>();
        rayoController = GameObject.FindGameObjectWithTag("RayoControl").GetComponent<RayoController>();
    }

    void Update()
    {
        // Selección de munición
        select.AmmoSelect();
        select.InputSystem();

        (red, green, blue) = select.FlagSelect(red, green, blue);
        (red, green, blue) = municion.CheckAmmo(red, green, blue);
 
        // Color actual
        colorCheck.GetComponent<SpriteRenderer>().color = RayoColor(red, green, blue);     

        // Disparo Laser
        if (Input.GetMouseButton(0))
        {
            // While the left button is held, the real beam fires and spends ammo every frame. The
            // preview's collider is sent back to the origin and disabled, so only one of the two
            // colliders stays active.
            Rayo();
            municion.PerderAmmo(red, green, blue);
            disparando = true;

            lineRend.enabled = true;
            colisionadorSombra.transform.position = transform.TransformPoint(Vector3.zero);
            colisionadorSombra.GetComponent<CircleCollider2D>().enabled = false;
        }
        else
        {
            // When the button is released, the preview ray runs instead, ammo recharges and the
            // beam collider is reset.
            RayoSombra();
            municion.RecargarAmmo();
            disparando = false;

            colisionadorDelRayo.transform.position = transform.TransformPoint(Vector3.zero);
            colisionadorDelRayo.GetComponent<CircleCollider2D>().enabled = false;
        }

        
    }
    /// <summary>
    /// rayosEnEscena counts this beam as ray 1 of the chain.
    /// </summary>
    void Rayo(int rayosEnEscena = 1)
    {
        ray = new Ray(transform.position, transform.up);
        hit = Physics2D.Raycast(ray.origin, ray.direction, rango, whatToDetect);
        // Drawn length is the distance divided by 1.5. With no hit and rango 100 the line spans
        // about 66.7 local units; with a hit at distance 30 it spans 20.
        Vector3 rayoArriba = new Vector3(0, rango/1.5f, 0);

        if (hit.collider) 
        {
            rayoArriba = new Vector3(0, hit.distance/1.5f, 0);
            if (hit.collider.CompareTag("Enemigo"))
            {
                // NuevoRayo runs before HacerDaño, so the enemy decides which colours pass through
                // using its health before this frame's damage.
                hit.collider.GetComponentInChildren<RayoResultante>().NuevoRayo(red, green, blue, rayosEnEscena);
                HacerDaño(hit, red, green, blue, daño);
            }
            if (hit.collider.CompareTag("Espejo"))
            {
                hit.collider.GetComponentInChildren<Espejo>().Reflejar(ray, hit, reflejos, red, green, blue, rayosEnEscena);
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

            
        // The origin becomes this object's local pivot, so the line starts at local zero and
        // extends along local up.
        rayoController.DibujarRayo(transform.InverseTransformPoint(ray.origin), rayoArriba, RayoColor(red, green, blue), lineRend);
    }

    /// <summary>
    /// Aiming preview that uses the same cast as Rayo. It only follows mirrors, through
    /// ReflejarSombra, deals no damage, starts no chain and draws at half alpha.
    /// </summary>
    void RayoSombra()
    {
        rayoSombra = new Ray(transform.position, transform.up);
        hitSombra = Physics2D.Raycast(rayoSombra.origin, rayoSombra.direction, rango, whatToDetect);
        Vector3 rayoArriba = new Vector3(0, rango/1.5f, 0);

        Color sombraColor = RayoColor(red, green, blue);
        sombraColor = new Color(sombraColor.r, sombraColor.g, sombraColor.b, 0.5f);

        if (hitSombra.collider) 
        {
            rayoArriba = new Vector3(0, hitSombra.distance/1.5f, 0);
            if (hitSombra.collider.CompareTag("Espejo"))
            {
                hitSombra.collider.GetComponentInChildren<Espejo>().ReflejarSombra(rayoSombra, hitSombra, sombraColor);
            }

            colisionadorSombra.transform.position = hitSombra.collider.transform.position;
            colisionadorSombra.GetComponent<CircleCollider2D>().enabled = true;
        }
        else
        {
            colisionadorSombra.transform.position = transform.TransformPoint(Vector3.zero);
            colisionadorSombra.GetComponent<CircleCollider2D>().enabled = false;
        }
        rayoController.DibujarRayo(transform.InverseTransformPoint(rayoSombra.origin), rayoArriba, sombraColor, lineRend);
    }

    public void HacerDaño(RaycastHit2D hit, bool red, bool green, bool blue, float daño)
    {
        hit.collider.GetComponent<EnemigoHP>().RecibirDaño(red, green, blue, daño);
    }
    public Color RayoColor(bool red, bool green, bool blue)
    {
        Color rayoColor = Color.black;

        if (red) rayoColor = Color.red;
        if (green) rayoColor = Color.green;
        if (blue) rayoColor = Color.blue;
        // Checks run from single colours to mixes, and each later match overrides the earlier one.
        // Red plus blue ends as magenta, all three as white, and no flag gives black.
        if (red & green) rayoColor = Color.yellow;
        if (red & blue) rayoColor = Color.magenta;
        if (green & blue) rayoColor = Color.cyan;
        if (red & green & blue) rayoColor = Color.white;

        return rayoColor;
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.black;
        if (disparando)
        {
            Gizmos.DrawRay(transform.position, transform.up * rango);
        }
    }
}
