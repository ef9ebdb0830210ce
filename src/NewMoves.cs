/*
 * Moves a player Rigidbody2D from axis input at 5 units per second and turns it to face the mouse.
 * Input is read in Update and applied in FixedUpdate.
 */
using UnityEngine;

public class NewMoves : MonoBehaviour
{

    [SerializeField]
    private Rigidbody2D player;

    private float speed = 5f;
    [SerializeField]

    private Camera cam;
    private Vector2 movement;
    private Vector2 mousePos;

    // Update is called once per frame
    void Update()
    {
        movement.x = Input.GetAxis("Horizontal");
        movement.y = Input.GetAxis("Vertical");
        mousePos = cam.ScreenToWorldPoint(Input.mousePosition);

    }
    void FixedUpdate()
    {
        player.MovePosition(player.position + movement * speed * Time.fixedDeltaTime);
        Vector2 lookDir= mousePos- player.position;
        // Subtracting 90 aligns the body's up axis with the mouse direction; for example, a mouse
        // directly to the right gives 0 - 90 = -90 degrees.
        float angle = Mathf.Atan2(lookDir.y, lookDir.x) * Mathf.Rad2Deg - 90f;
        player.rotation = angle;
    }
}
