using UnityEngine;

public class RotarSegunPlayer : MonoBehaviour
{
    private GameObject player;
    private Vector3 rotacion;
    private float ejeZ;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
    }

    // Update is called once per frame
    void Update()
    {
        rotacion = player.transform.position - transform.position;
        ejeZ = Mathf.Atan2(rotacion.y, rotacion.x) * Mathf.Rad2Deg;
        transform.rotation = Quaternion.Euler(0, 0, ejeZ + 90);
    }
}
