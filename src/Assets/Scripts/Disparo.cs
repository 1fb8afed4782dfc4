/*
 * Each frame runs Select's ammo choice and input, takes its r, g, b flags, then lets Shooting fire
 * with them and reload, in that order.
 */
using UnityEngine;

public class Disparo : MonoBehaviour
{
    Select select;
    Shooting shooting;

    [SerializeField] public bool r;
    [SerializeField] public bool g;
    [SerializeField] public bool b;
    
    void Start()
    {
        select = GetComponent<Select>();
        shooting = GetComponent<Shooting>();
    }
    void Update()
    {
        select.AmmoSelect();
        select.InputSystem();
        (r, g, b) = select.FlagSelect(r, g, b);
        shooting.Disparar(r, g, b, select.combinando);
        shooting.Recarga();
    }
}
