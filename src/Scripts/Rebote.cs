/*
 * Pushes this object relative to a given point by applying an impulse of potenciaRebote on each
 * axis, and logs each decision.
 */
using UnityEngine;

public class Rebote : MonoBehaviour
{
    [SerializeField]private float potenciaRebote;
    private Rigidbody2D rb2d;
    // Start is called before the first frame update
    void Start()
    {
        rb2d = GetComponent<Rigidbody2D>();
    }

    private void Rebotar(Vector3 pos)
    {
        // b is the offset from pos to this object, but each axis compares b with this object's own
        // position, not with zero. At (2, 0) with pos at (1, 0), b is (1, 0): 1 < 2 pushes left,
        // and 0 == 0 adds no vertical push.
        Vector2 b = (Vector2)transform.position - (Vector2)pos;
        Debug.Log(b);

        if (b.x > transform.position.x)
        {
            rb2d.AddForce(Vector2.right * potenciaRebote, ForceMode2D.Impulse);
            Debug.Log("X");
        }
        else if (b.x < transform.position.x)
        {
            rb2d.AddForce(Vector2.left * potenciaRebote, ForceMode2D.Impulse);
            Debug.Log("-X");
        }
        else if (b.x == transform.position.x)
        {
            Debug.Log("Nada");
        }

        if (b.y > transform.position.y)
        {
            rb2d.AddForce(Vector2.up * potenciaRebote, ForceMode2D.Impulse);
            Debug.Log("Y");
        }
        else if (b.y < transform.position.y)
        {
            rb2d.AddForce(Vector2.down * potenciaRebote, ForceMode2D.Impulse);
            Debug.Log("-Y");
        }
        else if (b.y == transform.position.y)
        {
            Debug.Log("Nada");
        }
    }
}
