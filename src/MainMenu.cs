using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Scene names must match scenes added to the build settings.
    /// </summary>
    public void StartGame(){
    SceneManager.LoadScene("jogo");
  }

    public void Instrucoes(){
    SceneManager.LoadScene("instrucoes");
  }

    public void Voltar(){
    SceneManager.LoadScene("MainMenu");
  }

    /// <summary>
    /// Has no effect in the editor; only a built player exits.
    /// </summary>
    public void Exit(){
    Application.Quit();
  }
}
