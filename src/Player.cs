/*
 * Drives the player. Releasing space pushes it upward, and leaving the camera's vertical screen
 * range or any collision ends the game through GameController. Escape loads the main menu even
 * after death.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Player : MonoBehaviour {
    private Rigidbody2D rb2d;
    public float upForce = 200f;
    public Vector2 jumpForce = new Vector2(0, 300);
    private bool isDead = false;

    void Start () {
    	rb2d = GetComponent<Rigidbody2D>();
    }

    void Update () {
        if (isDead == false) {
            if (Input.GetKeyUp("space")) {
            	// Zeroing the velocity first makes each jump the same height, however fast the
            	// player was falling.
            	GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            	GetComponent<Rigidbody2D>().AddForce(jumpForce);
			}

            Vector2 ScreenPosition = Camera.main.WorldToScreenPoint(transform.position);
        	if (ScreenPosition.y > Screen.height || ScreenPosition.y < 0) {
            	GameController.instance.Died();
			}
       	}

        if (Input.GetKey(KeyCode.Escape)){
            SceneManager.LoadScene("MainMenu");
        }
    }

    private void OnCollisionEnter2D() {
        isDead = true;
        GameController.instance.Died();
    }
}
