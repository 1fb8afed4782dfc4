using TMPro;
using UnityEngine;

public class OleadaText : MonoBehaviour
{
    private TextMeshProUGUI textMeshPro;
    private Oleadas oleadas;
    private int oleadaText = 1;
    // Start is called before the first frame update
    void Start()
    {
        textMeshPro = GetComponent<TextMeshProUGUI>();
        oleadas = GameObject.FindGameObjectWithTag("OleadasController").GetComponent<Oleadas>();
    }

    // Update is called once per frame
    void Update()
    {
        textMeshPro.text = "Wave: " + oleadaText.ToString();
    }

    public void UpdateText()
    {
        oleadaText = oleadas.numOleada;
    }
}
