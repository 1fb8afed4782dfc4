/*
 * Spends per-channel ammunition to spawn projectiles at this object's position and rotation when
 * the right mouse button is released. Each channel below maxAmmo regains one unit every
 * tiempoRecarga seconds. Three channel flags and a combining flag choose among seven prefabs in
 * balas: single channels at indices 0 to 2, two-channel mixes at 3 to 5 and all three at 6. Each
 * shot costs one unit of every channel it uses.
 */
using UnityEngine;

public class Shooting : MonoBehaviour
{
    [SerializeField] int ammoR, ammoG, ammoB; 
    [SerializeField] int maxAmmo;
    float tiempoRecargaR, tiempoRecargaG, tiempoRecargaB;
    [SerializeField] float tiempoRecarga;
    /// <summary>
    /// Combined shots index up to 6, so seven entries are needed, in the order red, green, blue,
    /// yellow, magenta, cyan, white.
    /// </summary>
    [SerializeField] GameObject[] balas;
    // Start is called before the first frame update
    void Start()
    {
        tiempoRecargaR = tiempoRecarga;
        tiempoRecargaG = tiempoRecarga;
        tiempoRecargaB = tiempoRecarga;
    }

    private void CrearBala(bool r, bool g, bool b, bool combinando)
    {
        // Without combining, only a lone flag fires; any mix of flags matches none of these cases
        // and spawns nothing.
        if (!combinando)
        {
            if (r && !g && !b && ammoR > 0) // ROJO
            {
                Instantiate(balas[0], gameObject.transform.position, gameObject.transform.rotation);
                ammoR--;
            }
            if (g && !r && !b && ammoG > 0) // VERDE
            {
                Instantiate(balas[1], gameObject.transform.position, gameObject.transform.rotation);
                ammoG--;
            }
            if (b && !r && !g && ammoB > 0) // AZUL
            {
                Instantiate(balas[2], gameObject.transform.position, gameObject.transform.rotation);
                ammoB--;
            }
        }
        else if (combinando)
        {
            // The negated flag checks make these cases exclusive, so at most one projectile spawns
            // per call, and a lone flag spawns nothing here.
            if (r && g && !b && ammoR > 0 && ammoG > 0) // AMARILLO
            {
                Instantiate(balas[3], gameObject.transform.position, gameObject.transform.rotation);
                ammoR--;
                ammoG--;
            }
            if (r && b && !g && ammoR > 0 && ammoB > 0) // MAGENTA
            {
                Instantiate(balas[4], gameObject.transform.position, gameObject.transform.rotation);
                ammoR--;
                ammoB--;
            }
            if (g && b && !r && ammoG > 0 && ammoB > 0) // CYAN
            {
                Instantiate(balas[5], gameObject.transform.position, gameObject.transform.rotation);
                ammoG--;
                ammoB--;
            }
            if (r && g && b && ammoR > 0 && ammoG > 0 && ammoB > 0) // BLANCO
            {
                Instantiate(balas[6], gameObject.transform.position, gameObject.transform.rotation);
                ammoR--;
                ammoG--;
                ammoB--;
            }
        }

    }

    public void Disparar(bool r, bool g, bool b, bool combinando)
    {
        // GetMouseButtonUp is true only on the release frame, so each click fires at most once.
        if (Input.GetMouseButtonUp(1))
        {
            CrearBala(r, g, b, combinando);
        }
    }

    public void Recarga()
    {
        // Each channel has its own timer, which runs only while that channel is below the cap.
        // Example: with tiempoRecarga 2, a channel at 3 of 5 gains a unit after 2 seconds and
        // another after 4.
        if (ammoR < maxAmmo)
        {
            tiempoRecargaR -= Time.deltaTime;
            if (tiempoRecargaR <= 0)
            {
                ammoR++;
                tiempoRecargaR = tiempoRecarga;
            }
        }

        if (ammoG < maxAmmo)
        {
            tiempoRecargaG -= Time.deltaTime;
            if (tiempoRecargaG <= 0)
            {
                ammoG++;
                tiempoRecargaG = tiempoRecarga;
            }
        }

        if (ammoB < maxAmmo)
        {
            tiempoRecargaB -= Time.deltaTime;
            if (tiempoRecargaB <= 0)
            {
                ammoB++;
                tiempoRecargaB = tiempoRecarga;
            }
        }
    }

    /// <summary>
    /// Uses the same channel costs per index as CrearBala; any other value changes nothing.
    /// </summary>
    private void RestarAmmo(int suma) // 0 -> RED | 1 -> GREEN | 2 -> BLUE | 3 -> YELLOW | 4 -> MAGENTA | 5 -> CYAN | 6 -> WHITE
    {
        switch (suma)
        {
            case 0:
                ammoR -=1;
                break;
            case 1:
                ammoG -=1;
                break;
            case 2:
                ammoB -=1;
                break;
            case 3:
                ammoR -= 1;
                ammoG -= 1;
                break;
            case 4:
                ammoR -= 1;
                ammoB -= 1;
                break;
            case 5:
                ammoG -= 1;
                ammoB -= 1;
                break;
            case 6:
                ammoR -= 1;
                ammoG -= 1;
                ammoB -= 1;
                break;
        }
    }
}
