using Unity.VisualScripting;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

public class MainMenuCtrl : MonoBehaviour
{
    public Button btnStartGame;
    public Button btnBag;
    public Button btnQuit;

    void Start()
    {
        btnStartGame.onClick.AddListener(OnStartGame);
        btnBag.onClick.AddListener(OnOpenBag);
        btnQuit.onClick.AddListener(OnQuitGame);
    }

    void OnStartGame()
    {
        // The scene name must match a scene added to the build.
        SceneManager.LoadScene("MainScene");
    }

    /// <summary>
    /// Hides this menu first, then looks up the bag panel by the name CanvasPanel on each click.
    /// </summary>
    void OnOpenBag() //一键二连
    {
        //1.关闭主面板
        gameObject.SetActive(false);
        //2.打开背包面板
        GameObject.Find("CanvasPanel").SetActive(true);
    }

    void OnQuitGame()
    {
        Application.Quit();
    }


}
