// The start: lays out the scenes, reads words (see README.md) and after each prints the screen.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program {
    public static void Main() {
        Setup();
        // Each space-separated word is one step and prints one status line, so the output has a
        // line per word, not per input line.
        for (string line; (line = Console.ReadLine()) != null;)
            foreach (var word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries)) {
                Do(word);
                Console.WriteLine(Show());
                if (Application.quit) return;
            }
    }

    public static void Setup() {
        // Build indices follow list order: 0 is MainMenu, 1 jogo and 2 instrucoes, and both menus
        // are laid by the same builder.
        SceneManager.build = new() { ("MainMenu", Menu), ("jogo", Jogo), ("instrucoes", Menu) };
        SceneManager.LoadScene(0);
        // LoadScene only records the index, and the scene is laid at the end of this frame, so the
        // first printed screen is already MainMenu.
        Engine.Frame();
    }

    public static void Do(string word) {
        var menu = Find<MainMenu>();
        // A number runs that many frames with no key, and a negative one runs none. A menu word is
        // sent to the MainMenu when one exists. Any other word is the key for exactly one frame.
        if (int.TryParse(word, out int frames)) while (frames-- > 0) Engine.Frame();
        else if (menu != null && word is "StartGame" or "Instrucoes" or "Voltar" or "Exit") {
            Engine.Send(menu, word);
            Engine.Frame();
        }
        else Engine.Frame(word);
    }

    /// <summary>
    /// Inactive objects are searched too, and null comes back when no object has a T.
    /// </summary>
    public static T Find<T>() => Engine.objects.Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);

    /// <summary>
    /// With false this gives the inactive templates that Jogo lays, not placed buildings.
    /// </summary>
    public static IEnumerable<GameObject> Buildings(bool placed = true) => Engine.objects.Where(o => o.activeSelf == placed && o.GetComponent<Obstacle>() != null);

    static string Show() {
        var game = GameController.instance;
        var scene = SceneManager.GetActiveScene().name;
        if (game == null) return scene;
        var over = game.GameOverText.activeSelf ? " | Game Over" : "";
        var xs = string.Concat(Buildings().Select(b => $" {b.transform.position.x:0.0}"));
        // With one placed building at x 10: "jogo | Score: 0 | player y 0.00 | buildings x 10.0".
        return $"{scene} | {game.ScoreText.text}{over} | player y {Find<Player>().transform.position.y:0.00} | buildings x{xs}";
    }

    static void Menu() => new GameObject().AddComponent<MainMenu>();

    static void Jogo() {
        Camera.main = new GameObject().AddComponent<Camera>();
        var game = new GameObject().AddComponent<GameController>();
        game.ScoreText = new GameObject().AddComponent<Text>();
        game.ScoreText.text = "Score: 0";
        game.GameOverText = new GameObject();
        game.GameOverText.SetActive(false);
        var player = new GameObject();
        player.transform.position = new Vector2(-2, 0);
        player.AddComponent<Rigidbody2D>();
        Box(player, .5f, .5f, 0, false);
        player.AddComponent<Player>();
        var generate = new GameObject().AddComponent<Generate>();
        // Templates stay inactive, so frames skip them; reflection fills Generate's fields
        // PredioPrefab1 to PredioPrefab7.
        for (int i = 1; i <= 7; i++) {
            // On the bottom of the screen (y -5), roofs from -4.6 to -2.2.
            float height = i * .4f, roof = -5 + height;
            var building = new GameObject();
            building.SetActive(false);
            building.transform.position = new Vector2(0, roof);
            building.AddComponent<Rigidbody2D>().gravityScale = 0;
            // Solid block from the roof down to y -5: for i 3, height 1.2 and roof -3.8, so its
            // centre is at -4.4.
            Box(building, 2, height, -height / 2, false);
            // Trigger from the roof up to y 6, above the 10-unit screen: for roof -3.8 it is 9.8
            // high, centred at 1.1.
            Box(building, 2, 6 - roof, (6 - roof) / 2, true);
            building.AddComponent<Obstacle>();
            typeof(Generate).GetField("PredioPrefab" + i).SetValue(generate, building);
        }
    }

    static void Box(GameObject o, float width, float height, float dy, bool trigger) {
        // Each call adds another Collider2D, so one object can carry several boxes.
        var box = o.AddComponent<Collider2D>();
        (box.size, box.offset, box.isTrigger) = (new Vector2(width, height), new Vector2(0, dy), trigger);
    }
}
