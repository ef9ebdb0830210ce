/*
 * Moves a 2D rigidbody from the input axes at five units per second and turns it toward the mouse
 * cursor.
 */
using UnityEngine;

public class Movement : MonoBehaviour
{
    [SerializeField] Rigidbody2D player;
    [SerializeField] Camera cam;
    float speed=5f;
    Vector2 movement;
    Vector2 mousePos;

    private void Update()
    {
        movement.x=Input.GetAxis("Horizontal");
        movement.y=Input.GetAxis("Vertical");
        mousePos=cam.ScreenToWorldPoint(Input.mousePosition);
    }
    private void FixedUpdate() {
        player.MovePosition(player.position+movement*speed*Time.fixedDeltaTime);
        Vector2 dir=mousePos-player.position;
        // Atan2 measures from the x axis, so subtracting 90 degrees points the body's up axis at
        // the cursor.
        float angle=Mathf.Atan2(dir.y,dir.x)*Mathf.Rad2Deg-90f;
        player.rotation=angle;
    }
}
