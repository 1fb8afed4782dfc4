using TMPro;
using UnityEngine;

public class VidaText : MonoBehaviour
{
    private TextMeshProUGUI textMeshPro;
    private HP playerHP;
    private int vidaText;
    // Start is called before the first frame update
    void Start()
    {
        textMeshPro = GetComponent<TextMeshProUGUI>();
        playerHP = GameObject.FindGameObjectWithTag("Player").GetComponent<HP>();
    }

    // Update is called once per frame
    void Update()
    {
        vidaText = playerHP.vida;
        textMeshPro.text = "HP: " + vidaText.ToString();
    }
}
