/*
 * Drives the game through Program's word steps and the stub's frame loop, and checks the menus,
 * jumping, building movement, scoring and the game-over restart. The tests share static engine and
 * scene state and a frame counter that Play resets and Fly advances, so each test begins with
 * Setup or Play.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Program;
using static Xunit.Assert;

public class GameTests {
    static GameController Game => GameController.instance;
    static int frame;

    static void Shows(string words, string scene = "jogo") {
        foreach (var word in words.Split(' ')) Do(word);
        Equal(scene, SceneManager.GetActiveScene().name);
    }
    static void Play() { Setup(); Shows("StartGame"); frame = 0; }
    // Space every 61 frames keeps the player up.
    static void Fly(int frames) { while (frames-- > 0) Engine.Frame(frame++ % 61 == 0 ? "space" : null); }
    /// <summary>
    /// Waiting stops at frame 999, and Single then demands exactly one placed building.
    /// </summary>
    static GameObject Building() { while (!Buildings().Any() && frame < 999) Fly(1); return Buildings().Single(); }

    [Fact]
    public void MenuJumpEscape() {
        Setup();
        Shows("Instrucoes", "instrucoes");
        Shows("Voltar Exit", "MainMenu");
        True(Application.quit);
        Shows("StartGame space");
        var body = Find<Rigidbody2D>();
        float speed = body.velocity.y;
        Shows("40 space");
        // Equal speeds show that a jump sets the upward velocity rather than adding to it.
        True(speed > 0 && speed == body.velocity.y);
        Shows("escape", "MainMenu");
    }

    [Fact]
    public void BuildingsComeMoveAndGo() {
        Play();
        foreach (var b in Buildings(false)) b.transform.position.x = -14;
        Fly(110);
        Empty(Buildings());
        Single(Buildings(false), b => b.transform.position.x == 10);
        var building = Building();
        var at = building.transform.position;
        Equal(10, at.x);
        Contains(at.y, Buildings(false).Select(b => b.transform.position.y));
        Fly(395);
        // 10 - 395 × 0.02 × 4 = -21.6, so buildings are expected to move 4 units a second.
        Equal(-21.6, Buildings().First().transform.position.x, 3);
        Fly(10);
        True(building == null);
        Shows("600");
        Empty(Buildings());
    }

    [Fact]
    public void ScoreOnlyForThePlayer() {
        Play();
        var rock = new GameObject();
        rock.transform.position = new Vector2(5, 3);
        // Passing buildings sweep their triggers over this rock, and only the player's passes
        // should score.
        rock.AddComponent<Collider2D>().size = new Vector2(1, 1);
        Fly(400);
        Equal("Score: 2", Game.ScoreText.text);
    }

    [Fact]
    public void GameOverAndRestart() {
        Play();
        var old = Game;
        Shows("60");
        old.GameScore();
        True(old.GameOverText.activeSelf);
        Shows("space");
        True(old == null);
        Equal("Score: 0", old.ScoreText.text);
        False(Game.GameOver);
        var second = new GameObject().AddComponent<GameController>();
        Engine.Frame();
        True(second == null);
        var roof = Building().transform.position;
        // 0.3 below the roof puts the top of the player's 0.5 box inside the solid block.
        Find<Player>().transform.position = new Vector2(roof.x, roof.y - .3f);
        Engine.Frame();
        True(Game.GameOver);
        Shows("escape", "MainMenu");
    }
}
