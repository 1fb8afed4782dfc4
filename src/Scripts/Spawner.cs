/*
 * Each press of Space spawns one enemigo at a random x from -10 to 10, at this object's height,
 * with its rotation.
 */
using UnityEngine;

public class Spawner : MonoBehaviour
{
    [SerializeField]private GameObject enemigo;
    private float left = -10f, right = 10f;
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            GenerarEnemigo();
        }
    }

    private void GenerarEnemigo()
    {
        Instantiate(enemigo, new Vector3(Random.Range(left, right), this.transform.position.y),
            this.transform.rotation);
    }
}
