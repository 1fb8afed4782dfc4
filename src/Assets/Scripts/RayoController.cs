/*
 * Draws a straight two-point line from origen to finalDelRayo in one solid colour on the given
 * LineRenderer.
 */
using UnityEngine;

public class RayoController : MonoBehaviour
{
    public void DibujarRayo(Vector3 origen, Vector3 finalDelRayo,Color color, LineRenderer lineRend)
    {
        lineRend.positionCount = 2;
        lineRend.SetPosition(0, origen);
        lineRend.SetPosition(1, finalDelRayo);
        lineRend.startColor = color;
        lineRend.endColor = color;
    }
}
