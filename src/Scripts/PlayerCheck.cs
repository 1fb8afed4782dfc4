/*
 * Keeps contacto true while an object tagged Player is inside this object's 2D trigger, and false
 * once it leaves.
 */
using UnityEngine;

public class PlayerCheck : MonoBehaviour
{
    public bool contacto;

    void Awake()
    {
        contacto = false;
    }

    void OnTriggerEnter2D(Collider2D collider) 
    {
        if (collider.CompareTag("Player"))
        {
            contacto = true;
        }
    }

    void OnTriggerExit2D(Collider2D collider)
    {
        if (collider.CompareTag("Player"))
        {
            contacto = false;
        }
    }
}
