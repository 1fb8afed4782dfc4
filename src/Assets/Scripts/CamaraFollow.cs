/*
 * Each physics step, places this object at the Player-tagged object's x and y, its own z, plus
 * offset.
 */
using UnityEngine;

public class CamaraFollow : MonoBehaviour
{
    GameObject target;

    [SerializeField] Vector3 offset;
    
    void Start()
    {
        target = GameObject.FindGameObjectWithTag("Player");
    }

    private void FixedUpdate()
    {
        gameObject.transform.position = new Vector3(target.transform.position.x,target.transform.position.y,transform.position.z) + offset;
    }
}
