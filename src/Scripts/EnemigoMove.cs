/*
 * Turns the object to face target, then moves it along its local up axis at speed units per
 * second, divided by reduccion when reducirSpeed is set. It stays still while tocandoJug is true.
 */
using UnityEngine;

public class EnemigoMove : MonoBehaviour
{
    public float speed;
    [SerializeField] float reduccion;
    public GameObject target;

    Vector3 rotacion;
    /// <summary>
    /// Atan2 measures from the x axis while Translate moves along local y, so a target straight
    /// above gives 90 degrees, which becomes 0.
    /// </summary>
    float offset = -90f;
    float ejeZ;

    HP playerHP;

    public bool tocandoJug;
    public bool reducirSpeed;

    private void Awake()
    {
        if (GameObject.FindGameObjectWithTag("Player"))
            playerHP = GameObject.FindGameObjectWithTag("Player").GetComponent<HP>();
    }


    public void Movimiento()
    {
        if (!tocandoJug)
        {
            if (reducirSpeed)
            {
                transform.Translate(0, (speed * Time.deltaTime)/reduccion, 0);
            }
            else
            {
                transform.Translate(0, speed * Time.deltaTime, 0);
            }
        }        
    }

    public void PointTarget()
    {
        rotacion = target.transform.position - transform.position;
        ejeZ = Mathf.Atan2(rotacion.y, rotacion.x) * Mathf.Rad2Deg;
        transform.rotation = Quaternion.Euler(0,0, ejeZ + offset);
    }
}
