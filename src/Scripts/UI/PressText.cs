/*
 * Shows or hides the wave prompt by changing the text's alpha. Oleadas calls Toggle once when a
 * wave starts and once when it ends, and SetState forces a given visibility.
 */
using TMPro;
using UnityEngine;

public class PressText : MonoBehaviour
{
    private TextMeshProUGUI textMeshPro;
    private Oleadas oleadas;
    /// <summary>
    /// Starts true, so the first Toggle hides the prompt and the next one shows it again.
    /// </summary>
    private bool state = true;
    // Start is called before the first frame update
    void Start()
    {
        textMeshPro = GetComponent<TextMeshProUGUI>();
        oleadas = GameObject.FindGameObjectWithTag("OleadasController").GetComponent<Oleadas>();
    }

    public void Toggle()
    {
        if (state)
        {
            textMeshPro.color = new Color(255, 255, 255, 0);
            state = false;

        }
        else
        {
            textMeshPro.color = new Color(255, 255, 255, 255);
            state = true;
        }
    }

    public void SetState(bool state)
    {
        if (state)
        {
            textMeshPro.color = new Color(255, 255, 255, 255);
            this.state = true;
        }
        else
        {
            textMeshPro.color = new Color(255, 255, 255, 0);
            this.state = false;
        }

    }
}
