/*
 * Recolours a laser beam that reaches this object and sends it onward along the object's local up
 * axis. Start picks random colour flags (unless the object complements) and tints the sprite to
 * match. Comportamiento is then called by another Cambialuz or an Espejo whose ray hits this one:
 * it turns the incoming red/green/blue flags into new ones, raycasts, and passes the result to
 * whatever Cambialuz, enemy or Espejo it hits. A ray count passed along each call ends the chain
 * at the limit held by RayoLaser, which also supplies range, layer mask, damage and the colour
 * lookup.
 */
using System;
using UnityEngine;


public class Cambialuz : MonoBehaviour
{
    RayoLaser rayoLaser;
    RayoController rayoController;
    LineRenderer lineRend;
    /// <summary>
    /// Child 0 of this object: it is moved onto whatever the outgoing ray hits with its
    /// CircleCollider2D enabled, or parked at this object's origin and disabled on a miss.
    /// </summary>
    GameObject colisionadorDelRayo;
    SpriteRenderer spriteRenderer;
    [Header("Comportamientos")]
    [SerializeField] bool reemplazar;
    [SerializeField] bool complementar;
    [SerializeField] bool agregar;
    [SerializeField] bool quitar;
    [Header("Colores Implicados")]
    [SerializeField] bool redImplicado;
    [SerializeField] bool greenImplicado;
    [SerializeField] bool blueImplicado;
    void Start()
    {
        // rayoLaser is only assigned when an object tagged RayoLaser exists; Comportamiento reads
        // its fields on every call.
        if (GameObject.FindGameObjectWithTag("RayoLaser") != null) 
        {
            rayoLaser = GameObject.FindGameObjectWithTag("RayoLaser").GetComponent<RayoLaser>();
        }
        rayoController = GameObject.FindGameObjectWithTag("RayoControl").GetComponent<RayoController>();
        lineRend = GetComponent<LineRenderer>();
        colisionadorDelRayo = transform.GetChild(0).gameObject;
        // GetComponentInParent also searches this object, so the tint goes on the nearest
        // SpriteRenderer going upward.
        spriteRenderer = GetComponentInParent<SpriteRenderer>();

        // A complementing object has no colour of its own, so it gets no random flags and its
        // sprite keeps its current tint.
        if (!complementar)
        {
            if (reemplazar)
            {
                // The int overload of Random.Range excludes the upper bound, so this picks case 0
                // to 6, any of the seven non-black combinations.
                ElegirBanderas(0,7);
            }
            else
            {
                // With the upper bound 3 excluded, only cases 0 to 2 occur: a single primary
                // colour.
                ElegirBanderas(0,3);
            }
            ElegirColor();
        }
        
    }


    //La lógica es:
    //red =100, green =010, blue  =001, redGreen   =110, redBlue   =101, greenBlue =011, redGreenBlue    =111

    void ElegirBanderas(int min, int max)
    {
        int i = UnityEngine.Random.Range(min, max);
        switch (i)
        {
            case 0:
                redImplicado = true;
                greenImplicado = false;
                blueImplicado = false;
                break;

            case 1:
                redImplicado = false;
                greenImplicado = true;
                blueImplicado = false;
                break;

            case 2:
                redImplicado = false;
                greenImplicado = false;
                blueImplicado = true;
                break;

            case 3:
                redImplicado = true;
                greenImplicado = true;
                blueImplicado = false;
                break;

            case 4:
                redImplicado = true;
                greenImplicado = false;
                blueImplicado = true;
                break;

            case 5:
                redImplicado = false;
                greenImplicado = true;
                blueImplicado = true;
                break;

            case 6:
                redImplicado = true;
                greenImplicado = true;
                blueImplicado = true;
                break;
        }
    }

    /// <summary>
    /// The conditions are mutually exclusive, so at most one assignment runs; all three flags false
    /// would leave the tint unchanged.
    /// </summary>
    void ElegirColor()
    {
        if (redImplicado && !greenImplicado && !blueImplicado)
        {
            spriteRenderer.color = Color.red;
        }

        if (!redImplicado && greenImplicado && !blueImplicado)
        {
            spriteRenderer.color = Color.green;
        }

        if (!redImplicado && !greenImplicado && blueImplicado)
        {
            spriteRenderer.color = Color.blue;
        }

        if (redImplicado && greenImplicado && !blueImplicado)
        {
            // Red plus green: pure yellow written as components, with alpha defaulting to 1.
            spriteRenderer.color = new Color(1f, 1f, 0f);
        }

        if (redImplicado && !greenImplicado && blueImplicado)
        {
            spriteRenderer.color = Color.magenta;
        }

        if(!redImplicado && greenImplicado && blueImplicado)
        {
            spriteRenderer.color = Color.cyan;
        }

        if (redImplicado && greenImplicado && blueImplicado)
        {
            spriteRenderer.color = Color.white;
        }
    }

    /// <summary>
    /// Recurses into the next Cambialuz or Espejo it hits, so a whole chain is processed inside the
    /// first caller's call, bounded by the ray count.
    /// </summary>
    public void Comportamiento(bool red, bool green, bool blue, int rayosEnEscena)
    {
        // Example: with cantidadMaxRayos 3, a call arriving with 2 continues and passes 3 onward;
        // the next object returns here without raycasting or drawing.
        if (rayosEnEscena >= rayoLaser.cantidadMaxRayos)
        {
            return;
        }
        // Only this local copy is incremented, so each onward call gets the count of its own path.
        rayosEnEscena = rayosEnEscena + 1;

        Debug.Log("Cambialuz: "+rayosEnEscena);

        // A single raycast from this object's position along transform.up serves every behaviour
        // branch below.
        Ray rayo = new Ray(transform.position,transform.up);
        RaycastHit2D rayCast = Physics2D.Raycast(rayo.origin,rayo.direction, rayoLaser.rango, rayoLaser.whatToDetect);

        // Fallbacks if no behaviour is ticked: a black line of full range.
        Color color = new Color(0, 0, 0);
        // The end point is in local space along the y axis, matching the raycast along
        // transform.up.
        Vector3 rayEnd = new Vector3(0, rayoLaser.rango, 0);

        if (reemplazar)
        {
            (bool redR,bool greenR, bool blueR) = Reemplazar();

            // The incoming flags are ignored here: the beam leaves with this object's own colour.
            color = rayoLaser.RayoColor(redR,greenR,blueR);

            Debug.DrawRay(rayo.origin, rayo.direction * rayoLaser.rango, Color.black);

            if (rayCast.collider)
            {
                // A hit shortens the drawn line to the hit distance.
                rayEnd = new Vector3(0, rayCast.distance, 0);

                if (rayCast.collider.gameObject.CompareTag("Cambialuz"))
                {
                    // The next Cambialuz is searched for among the hit collider's children and
                    // gets the new colour and the incremented count.
                    rayCast.collider.GetComponentInChildren<Cambialuz>().Comportamiento(redR,greenR,blueR,rayosEnEscena);
                }

                if (rayCast.collider.CompareTag("Enemigo"))
                {
                    rayCast.collider.GetComponentInChildren<RayoResultante>().NuevoRayo(redR, greenR, blueR, rayosEnEscena);
                    // An enemy both receives a resulting beam through RayoResultante and takes
                    // damage from RayoLaser for this colour.
                    rayoLaser.HacerDaño(rayCast,redR,greenR,blueR,rayoLaser.daño);
                }
                
                if (rayCast.collider.CompareTag("Espejo"))
                {
                    // The mirror gets the full reflection count from RayoLaser, not a remaining
                    // one; the ray count still limits the chain.
                    rayCast.collider.GetComponentInChildren<Espejo>().Reflejar(rayo, rayCast, rayoLaser.reflejos,redR,greenR,blueR, rayosEnEscena);
                }

                
                colisionadorDelRayo.transform.position = rayCast.collider.transform.position;
                colisionadorDelRayo.GetComponent<CircleCollider2D>().enabled = true;
            }

            else
            {
                colisionadorDelRayo.transform.position = transform.TransformPoint(Vector3.zero);
                colisionadorDelRayo.GetComponent<CircleCollider2D>().enabled = false;
            }
        }
        
        // Complement example: incoming red (true,false,false) leaves as green plus blue
        // (false,true,true).
        if (complementar)
        {
            (bool redC, bool greenC, bool blueC) = ComplementarColor(red,green,blue);

            color = rayoLaser.RayoColor(redC, greenC, blueC);

            Debug.DrawRay(rayo.origin, rayo.direction * rayoLaser.rango, Color.black);

            if (rayCast.collider)
            {
                rayEnd = new Vector3(0, rayCast.distance, 0);

                if (rayCast.collider.gameObject.CompareTag("Cambialuz"))
                {
                    rayCast.collider.GetComponentInChildren<Cambialuz>().Comportamiento(redC, greenC, blueC, rayosEnEscena);
                }

                if (rayCast.collider.CompareTag("Enemigo"))
                {
                    rayCast.collider.GetComponentInChildren<RayoResultante>().NuevoRayo(redC,greenC,blueC,rayosEnEscena);
                    rayoLaser.HacerDaño(rayCast, redC, greenC, blueC, rayoLaser.daño);
                }
                
                if (rayCast.collider.CompareTag("Espejo"))
                {
                    rayCast.collider.GetComponentInChildren<Espejo>().Reflejar(rayo, rayCast, rayoLaser.reflejos, redC, greenC, blueC, rayosEnEscena);
                }

                
                colisionadorDelRayo.transform.position = rayCast.collider.transform.position;
                colisionadorDelRayo.GetComponent<CircleCollider2D>().enabled = true;
            }

            else
            {
                colisionadorDelRayo.transform.position = transform.TransformPoint(Vector3.zero);
                colisionadorDelRayo.GetComponent<CircleCollider2D>().enabled = false;
            }

        }

        // Example: incoming red with greenImplicado set leaves as red plus green.
        if (agregar)
        {
            (bool redA, bool greenA, bool blueA) = AgregarColor(red,green,blue);

            color = rayoLaser.RayoColor(redA, greenA, blueA);

            Debug.DrawRay(rayo.origin, rayo.direction * rayoLaser.rango, Color.black);

            if (rayCast.collider)
            {
                rayEnd = new Vector3(0, rayCast.distance, 0);

                if (rayCast.collider.gameObject.CompareTag("Cambialuz"))
                {
                    rayCast.collider.GetComponentInChildren<Cambialuz>().Comportamiento(redA, greenA, blueA, rayosEnEscena);
                }

                if (rayCast.collider.CompareTag("Enemigo"))
                {
                    rayCast.collider.GetComponentInChildren<RayoResultante>().NuevoRayo(redA,greenA,blueA,rayosEnEscena);
                    rayoLaser.HacerDaño(rayCast, redA, greenA, blueA, rayoLaser.daño);
                }
                
                if (rayCast.collider.CompareTag("Espejo"))
                {
                    rayCast.collider.GetComponentInChildren<Espejo>().Reflejar(rayo, rayCast, rayoLaser.reflejos, redA, greenA, blueA, rayosEnEscena);
                }

                
                colisionadorDelRayo.transform.position = rayCast.collider.transform.position;
                colisionadorDelRayo.GetComponent<CircleCollider2D>().enabled = true;
            }

            else
            {
                colisionadorDelRayo.transform.position = transform.TransformPoint(Vector3.zero);
                colisionadorDelRayo.GetComponent<CircleCollider2D>().enabled = false;
            }
        }

        // Example: incoming red plus green with redImplicado set leaves as green only; incoming
        // blue with redImplicado set passes unchanged.
        if (quitar)
        {
            (bool redQ, bool greenQ, bool blueQ) = QuitarColor(red, green, blue);

            color = rayoLaser.RayoColor(redQ, greenQ, blueQ);

            Debug.DrawRay(rayo.origin, rayo.direction * rayoLaser.rango, Color.black);

            if (rayCast.collider)
            {
                rayEnd = new Vector3(0, rayCast.distance, 0);

                if (rayCast.collider.gameObject.CompareTag("Cambialuz"))
                {
                    rayCast.collider.GetComponentInChildren<Cambialuz>().Comportamiento(redQ, greenQ, blueQ, rayosEnEscena);
                }

                if (rayCast.collider.CompareTag("Enemigo"))
                {
                    rayCast.collider.GetComponentInChildren<RayoResultante>().NuevoRayo(redQ, greenQ, blueQ,rayosEnEscena);
                    rayoLaser.HacerDaño(rayCast, redQ, greenQ, blueQ, rayoLaser.daño);
                }

                if (rayCast.collider.CompareTag("Espejo"))
                {
                    rayCast.collider.GetComponentInChildren<Espejo>().Reflejar(rayo, rayCast, rayoLaser.reflejos, redQ, greenQ, blueQ, rayosEnEscena);
                }


                colisionadorDelRayo.transform.position = rayCast.collider.transform.position;
                colisionadorDelRayo.GetComponent<CircleCollider2D>().enabled = true;
            }

            else
            {
                colisionadorDelRayo.transform.position = transform.TransformPoint(Vector3.zero);
                colisionadorDelRayo.GetComponent<CircleCollider2D>().enabled = false;
            }
        }

        // Drawn once after all branches, with the colour and end left by the last branch that ran;
        // the origin is turned into local space to match rayEnd.
        rayoController.DibujarRayo(transform.InverseTransformPoint(rayo.origin), rayEnd,color,lineRend);

    }

    (bool, bool, bool) Reemplazar()
    {
        return (redImplicado,greenImplicado,blueImplicado);
    }
    
    (bool,bool,bool) ComplementarColor(bool red, bool green, bool blue)
    {
        // Inverts each channel, so white becomes black and black becomes white.
        return (!red, !green, !blue);
    }

    (bool, bool, bool) AgregarColor(bool red, bool green, bool blue)
    {
        bool redA = red;
        bool greenA = green;
        bool blueA = blue;

        // Each channel ends as incoming OR stored: it can be switched on, never off.
        if (!red & redImplicado)
        {
            redA = redImplicado;
        }

        if (!green & greenImplicado)
        {
            greenA = greenImplicado;
        }

        if (!blue & blueImplicado)
        {
            blueA = blueImplicado;
        }

        return (redA, greenA, blueA);
    }

    (bool, bool, bool) QuitarColor(bool red, bool green, bool blue)
    {
        bool redA = red;
        bool greenA = green;
        bool blueA = blue;

        // Each channel ends as incoming AND NOT stored: a channel lit on both sides is switched
        // off, and every other channel passes through.
        if (red & redImplicado)
        {
            redA = !redImplicado;
        }

        if (green & greenImplicado)
        {
            greenA = !greenImplicado;
        }

        if (blue & blueImplicado)
        {
            blueA = !blueImplicado;
        }

        return (redA, greenA, blueA);
    }
}
