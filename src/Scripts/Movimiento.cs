using UnityEngine;

public class Movimiento : MonoBehaviour
{
    private Rigidbody2D rb2d;
    private Vector2 input;
    private Vector2 direccion;
    [SerializeField]private float speed;
    // Start is called before the first frame update
    void Start()
    {
        rb2d = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        input.x = Input.GetAxisRaw("Horizontal");
        input.y = Input.GetAxisRaw("Vertical");

        direccion = input.normalized;
    }

    public void Move()
    {
        rb2d.MovePosition(rb2d.position + direccion * speed * Time.deltaTime);
    }
}
