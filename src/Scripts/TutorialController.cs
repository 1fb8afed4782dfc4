using UnityEngine;

public class TutorialController : MonoBehaviour
{
    private GameObject[] listaEnemigos;
    // Start is called before the first frame update
    void Start()
    {
        listaEnemigos = GameObject.FindGameObjectsWithTag("Enemigo");
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            for (int i = 0; i < listaEnemigos.Length; i++)
            {
                listaEnemigos[i].GetComponent<EnemigoHP>().vidaR = 10f;
                listaEnemigos[i].GetComponent<EnemigoHP>().vidaG = 10f;
                listaEnemigos[i].GetComponent<EnemigoHP>().vidaB = 10f;
            }
        }
    }
}
