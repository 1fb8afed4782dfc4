/*
 * Each frame casts a 2D ray of length rango along this object's up axis, stores the hit, and draws
 * the ray in red.
 */
using UnityEngine;

public class Rayito : MonoBehaviour
{
    private Ray rayo;
    private RaycastHit2D hit;
    [SerializeField] private float rango;

    // Update is called once per frame
    void Update()
    {
        rayo = new Ray(transform.position, transform.up);
        hit = Physics2D.Raycast(rayo.origin, rayo.direction, rango);
        Debug.DrawRay(rayo.origin, rayo.direction * rango, Color.red);
    }
}
