/*
 * Moves an obstacle left at a constant velocity and adds one point when the player enters its
 * trigger.
 */
using UnityEngine;

public class Obstacle : MonoBehaviour {
    public Vector2 velocity = new Vector2(-4, 0); 

    void Start () {
        GetComponent<Rigidbody2D>().velocity = velocity;
    }

    void OnTriggerEnter2D(Collider2D other) {
        if (other.GetComponent<Player>() != null) {
            GameController.instance.GameScore();
        }
    }
}
