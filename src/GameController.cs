/*
 * Holds the scene's score and game-over state, which other scripts reach through the static
 * instance. Obstacles call GameScore and Player calls Died, and once the game is over, releasing
 * space reloads the current scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameController : MonoBehaviour {
    public static GameController instance;

    public GameObject GameOverText;
    public Text ScoreText;

    public bool GameOver = false;

    private int score = 0;

    private void Awake() {
        if (instance == null) {
            instance = this;
        }

        else if (instance != null) {
            // A later controller destroys its whole GameObject, so the first one stays the one
            // others reach.
            Destroy(gameObject);
        }
    }

    private void Update() {
        if (GameOver == true && Input.GetKeyUp("space")) {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
    }

    public void GameScore() {
        // Points stop counting after death, so the shown score is frozen at the moment of game
        // over.
        if (GameOver == true) {
            return;
        }
        score++;
        ScoreText.text = "Score: " + score.ToString();
    }

    public void Died() {
        GameOverText.SetActive(true);
        GameOver = true;
    }
}
