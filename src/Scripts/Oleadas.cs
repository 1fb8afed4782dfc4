/*
 * Runs the wave sequence. Each frame Update loads the settings for the current numOleada. When no
 * wave is running, the kill count matches that wave's threshold and Space is pressed, it hides the
 * prompt and updates the wave label. It then destroys leftover enemies and placed objects, may
 * scatter new objects, and starts ComenzarOleadaV2. That coroutine spawns the enemies one at a
 * time at random spawners. It then advances numOleada, clears oleadaActiva and shows the prompt
 * again, which reopens the check for the next wave. enemigosDerrotados is only read here.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System;

public class Oleadas : MonoBehaviour
{
    [Header("UI")]
    [SerializeField] private GameObject pressText;
    private PressText pressTextScript;
    [SerializeField] private GameObject oleadaText;
    private OleadaText oleadaTextScript;

    [Header("Elementos de Oleadas")]
    [SerializeField] private GameObject[] spawners;
    /// <summary>
    /// Enemy prefabs, indexed by the inclusive min to max ranges chosen in Update; those ranges
    /// reach index 6, so at least seven entries are needed.
    /// </summary>
    [SerializeField] private GameObject[] grupoEnemigos;
    /// <summary>
    /// Prefabs placed by InstanciarObjetos; the waves pass indices 0 through 4, so at least five
    /// entries are needed.
    /// </summary>
    [SerializeField] private GameObject[] grupoObjetos;
    /// <summary>
    /// Seconds between enemy spawns, also waited after the last one: with 1.5 and ten enemies, a
    /// wave lasts 1 + 10 × 1.5 = 16 seconds before numOleada advances.
    /// </summary>
    [SerializeField] private float frecuenciaSpawn = 1.5f;
    /// <summary>
    /// True from the moment a wave coroutine starts until it ends; every start condition in Update
    /// needs it false, so only one ComenzarOleadaV2 wave runs at a time.
    /// </summary>
    [SerializeField] private bool oleadaActiva;
    public int enemigosDerrotados;
    private GameObject[] listaEnemigos;
    private GameObject[] listaEspejos;
    private GameObject[] listaCambialuz;
    /// <summary>
    /// Rewritten every frame for the current wave and handed by value to ComenzarOleadaV2, whose
    /// parameters share these names.
    /// </summary>
    private int cantEnemigos;
    private int max;
    private int min;
    [SerializeField] private Transform[] puntos;
    private float minX;
    private float maxX;
    private float minY;
    private float maxY;

    /// <summary>
    /// Raised only at the end of a wave coroutine; any value above 10 keeps using the last block of
    /// Update.
    /// </summary>
    public int numOleada = 1;

    // Start is called before the first frame update
    void Start()
    {
        pressTextScript = pressText.GetComponent<PressText>();
        oleadaTextScript = oleadaText.GetComponent<OleadaText>();
        // Replaces the Inspector contents with every object tagged Spawner at start; if none are
        // found, indexing spawners in the coroutines throws.
        spawners = GameObject.FindGameObjectsWithTag("Spawner");
        // Only the bounding box of puntos is used; Min and Max throw on an empty array, so at
        // least one point is required.
        minX = puntos.Min(punto => punto.position.x);
        maxX = puntos.Max(punto => punto.position.x);
        minY = puntos.Min(punto => punto.position.y);
        maxY = puntos.Max(punto => punto.position.y);
    }

    // Update is called once per frame
    void Update()
    {
        // The first wave only waits for Space and spawns five enemies from indices 0 to 2.
        if(numOleada == 1)
        {
            cantEnemigos = 5;
            min = 0;
            max = 2;
            if ((!oleadaActiva && Input.GetKeyDown(KeyCode.Space)))
            {
                pressTextScript.Toggle();
                oleadaTextScript.UpdateText();
                StartCoroutine(ComenzarOleadaV2(cantEnemigos, min, max));
            }
        }

        if(numOleada == 2)
        {
            cantEnemigos = 10;
            min = 0;
            max = 2;
            // Each threshold equals the enemies spawned by all earlier waves: 5 after wave 1, 15
            // after 5 + 10, then 20 and 30, then steps of 5 up to 55 before wave 10. The test is
            // equality, so the count has to match exactly.
            if ((!oleadaActiva && enemigosDerrotados == 5))
            {
                // The tagged objects are looked up on every frame while waiting, so the list
                // destroyed on Space comes from that same frame.
                listaEnemigos = GameObject.FindGameObjectsWithTag("Enemigo");
                if (Input.GetKeyDown(KeyCode.Space))
                {
                    pressTextScript.Toggle();
                    oleadaTextScript.UpdateText();
                    // Destroy takes effect at the end of the frame, before the coroutine's first
                    // spawn, which comes a second later.
                    for (int i = 0; i < listaEnemigos.Length; i++) Destroy(listaEnemigos[i]);
                    StartCoroutine(ComenzarOleadaV2(cantEnemigos, min, max));
                }
            }
        }

        if(numOleada == 3)
        {
            cantEnemigos = 5;
            min = 3;
            max = 5;
            if ((!oleadaActiva && enemigosDerrotados == 15))
            {
                listaEnemigos = GameObject.FindGameObjectsWithTag("Enemigo");
                if (Input.GetKeyDown(KeyCode.Space))
                {
                    pressTextScript.Toggle();
                    oleadaTextScript.UpdateText();
                    for (int i = 0; i < listaEnemigos.Length; i++) Destroy(listaEnemigos[i]);
                    StartCoroutine(ComenzarOleadaV2(cantEnemigos, min, max));
                }
            }
        }

        if(numOleada == 4)
        {
            cantEnemigos = 10;
            min = 3;
            max = 5;
            if ((!oleadaActiva && enemigosDerrotados == 20))
            {
                listaEnemigos = GameObject.FindGameObjectsWithTag("Enemigo");
                if (Input.GetKeyDown(KeyCode.Space))
                {
                    pressTextScript.Toggle();
                    oleadaTextScript.UpdateText();
                    for (int i = 0; i < listaEnemigos.Length; i++) Destroy(listaEnemigos[i]);
                    StartCoroutine(ComenzarOleadaV2(cantEnemigos, min, max));
                }
            }
        }

        if(numOleada == 5)
        {
            cantEnemigos = 5;
            min = 0;
            max = 5;
            if ((!oleadaActiva && enemigosDerrotados == 30))
            {
                listaEnemigos = GameObject.FindGameObjectsWithTag("Enemigo");
                if (Input.GetKeyDown(KeyCode.Space))
                {
                    pressTextScript.Toggle();
                    oleadaTextScript.UpdateText();
                    for (int i = 0; i < listaEnemigos.Length; i++) Destroy(listaEnemigos[i]);
                    // Before wave 5, a single object is placed, always grupoObjetos index 0.
                    InstanciarObjetos(1, 0, 0);
                    StartCoroutine(ComenzarOleadaV2(cantEnemigos, min, max));
                }
            }
        }

        if(numOleada == 6)
        {
            cantEnemigos = 5;
            min = 0;
            max = 5;
            if((!oleadaActiva && enemigosDerrotados == 35))
            {
                listaEnemigos = GameObject.FindGameObjectsWithTag("Enemigo");
                // Wave 6 also clears objects tagged Espejo, then places three objects of index 1.
                listaEspejos = GameObject.FindGameObjectsWithTag("Espejo");
                if (Input.GetKeyDown(KeyCode.Space))
                {
                    pressTextScript.Toggle();
                    oleadaTextScript.UpdateText();
                    for (int i = 0; i < listaEnemigos.Length; i++) Destroy(listaEnemigos[i]);
                    for (int i = 0; i < listaEspejos.Length; i++) Destroy(listaEspejos[i]);
                    InstanciarObjetos(3, 1, 1);
                    StartCoroutine(ComenzarOleadaV2(cantEnemigos, min, max));
                }
            }
        }

        if(numOleada == 7)
        {
            cantEnemigos = 5;
            min = 0;
            max = 5;
            if ((!oleadaActiva && enemigosDerrotados == 40))
            {
                listaEnemigos = GameObject.FindGameObjectsWithTag("Enemigo");
                // Waves 7 to 10 clear leftovers tagged Cambialuz. Waves 7, 8 and 9 then place
                // three objects of index 2, 3 and 4 respectively, and wave 10 places none.
                listaCambialuz = GameObject.FindGameObjectsWithTag("Cambialuz");
                if (Input.GetKeyDown(KeyCode.Space))
                {
                    pressTextScript.Toggle();
                    oleadaTextScript.UpdateText();
                    for (int i = 0; i < listaEnemigos.Length; i++) Destroy(listaEnemigos[i]);
                    for (int i = 0; i < listaCambialuz.Length; i++) Destroy(listaCambialuz[i]);
                    InstanciarObjetos(3, 2, 2);
                    StartCoroutine(ComenzarOleadaV2(cantEnemigos, min, max));
                }
            }
        }

        if(numOleada == 8)
        {
            cantEnemigos = 5;
            min = 0;
            max = 5;
            if((!oleadaActiva && enemigosDerrotados == 45))
            {
                listaEnemigos = GameObject.FindGameObjectsWithTag("Enemigo");
                listaCambialuz = GameObject.FindGameObjectsWithTag("Cambialuz");
                if (Input.GetKeyDown(KeyCode.Space))
                {
                    pressTextScript.Toggle();
                    oleadaTextScript.UpdateText();
                    for (int i = 0; i < listaEnemigos.Length; i++) Destroy(listaEnemigos[i]);
                    for (int i = 0; i < listaCambialuz.Length; i++) Destroy(listaCambialuz[i]);
                    InstanciarObjetos(3, 3, 3);
                    StartCoroutine(ComenzarOleadaV2(cantEnemigos, min, max));
                }
            }
        }

        if(numOleada == 9)
        {
            cantEnemigos = 5;
            min = 0;
            max = 5;
            if((!oleadaActiva && enemigosDerrotados == 50))
            {
                listaEnemigos = GameObject.FindGameObjectsWithTag("Enemigo");
                listaCambialuz = GameObject.FindGameObjectsWithTag("Cambialuz");
                if (Input.GetKeyDown(KeyCode.Space))
                {
                    pressTextScript.Toggle();
                    oleadaTextScript.UpdateText();
                    for (int i = 0; i < listaEnemigos.Length; i++) Destroy(listaEnemigos[i]);
                    for (int i = 0; i < listaCambialuz.Length; i++) Destroy(listaCambialuz[i]);
                    InstanciarObjetos(3, 4, 4);
                    StartCoroutine(ComenzarOleadaV2(cantEnemigos, min, max));
                }
            }
        }

        if(numOleada == 10)
        {
            cantEnemigos = 10;
            min = 6;
            // With min and max both 6, every enemy in wave 10 is grupoEnemigos[6].
            max = 6;
            if((!oleadaActiva && enemigosDerrotados == 55))
            {
                listaEnemigos = GameObject.FindGameObjectsWithTag("Enemigo");
                listaCambialuz = GameObject.FindGameObjectsWithTag("Cambialuz");
                if (Input.GetKeyDown(KeyCode.Space))
                {
                    pressTextScript.Toggle();
                    oleadaTextScript.UpdateText();
                    for (int i = 0; i < listaEnemigos.Length; i++) Destroy(listaEnemigos[i]);
                    for (int i = 0; i < listaCambialuz.Length; i++) Destroy(listaCambialuz[i]);
                    StartCoroutine(ComenzarOleadaV2(cantEnemigos, min, max));
                }
            }
        }

        if(numOleada > 10)
        {
            cantEnemigos = 10;
            min = 0;
            max = 6;
            // Past wave 10 there is no kill threshold, so any frame without an active wave accepts
            // Space. All three tag groups are cleared before three objects from indices 0 to 4 are
            // placed.
            if(!oleadaActiva)
            {
                listaEnemigos = GameObject.FindGameObjectsWithTag("Enemigo");
                listaCambialuz = GameObject.FindGameObjectsWithTag("Cambialuz");
                listaEspejos = GameObject.FindGameObjectsWithTag("Espejo");
                if (Input.GetKeyDown(KeyCode.Space))
                {
                    pressTextScript.Toggle();
                    oleadaTextScript.UpdateText();
                    for (int i = 0; i < listaEnemigos.Length; i++) Destroy(listaEnemigos[i]);
                    for (int i = 0; i < listaCambialuz.Length; i++) Destroy(listaCambialuz[i]);
                    for (int i = 0; i < listaEspejos.Length; i++) Destroy(listaEspejos[i]);
                    InstanciarObjetos(3, 0, 4);
                    StartCoroutine(ComenzarOleadaV2(cantEnemigos, min, max));
                }
            }
        }
    }

    /// <summary>
    /// Spawns cantEnemigos random prefabs from the given group two seconds apart, then advances
    /// numOleada. oleadaActiva is raised only after the initial one-second wait, and the prompt is
    /// left alone.
    /// </summary>
    private IEnumerator ComenzarOleada(int cantEnemigos, GameObject[] grupo)
    {
        yield return new WaitForSeconds(1f);
        oleadaActiva = true;

        for (int i = 0; i < cantEnemigos; i++)
        {
            Instantiate(grupo[UnityEngine.Random.Range(0, grupo.Length)],
                spawners[UnityEngine.Random.Range(0, spawners.Length)].transform.position, Quaternion.identity);
            yield return new WaitForSeconds(2f);
        }

        numOleada += 1;
        oleadaActiva = false;
    }
    
    private IEnumerator ComenzarOleadaV2(int cantEnemigos, int min, int max)
    {
        // Set before the first yield, so Update, which keeps running during the one-second delay,
        // cannot start a second wave.
        oleadaActiva = true;
        yield return new WaitForSeconds(1f);

        for (int i = 0; i < cantEnemigos; i++)
        {
            // The integer Random.Range excludes its upper bound, hence max + 1: min 3 and max 5
            // give index 3, 4 or 5.
            Instantiate(grupoEnemigos[UnityEngine.Random.Range(min, max + 1)],
                spawners[UnityEngine.Random.Range(0, spawners.Length)].transform.position, Quaternion.identity);
            yield return new WaitForSeconds(frecuenciaSpawn);
        }

        // numOleada changes only here, after the last wait, so the UpdateText call made when the
        // wave starts shows the number of the wave being started.
        numOleada += 1;
        oleadaActiva = false;
        // This is the second of the two Toggle calls per wave; the first, in Update, hid the
        // prompt.
        pressTextScript.Toggle();
    }

    private void InstanciarObjetos(int cantObjetos, int min, int max)
    {
        for(int i = 0; i < cantObjetos; i++)
        {
            // The float Random.Range includes both bounds, so objects land anywhere inside the box
            // spanned by puntos, each with a random Z rotation.
            Vector2 randomPosition = new Vector2(UnityEngine.Random.Range(minX, maxX), UnityEngine.Random.Range(minY, maxY));
            Instantiate(grupoObjetos[UnityEngine.Random.Range(min, max + 1)], randomPosition, 
                Quaternion.Euler(0, 0, UnityEngine.Random.Range(0f, 360f)));
        }
    }
}
