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
    public GameObject canvasPanel;//背包面板（隐藏时 Find 找不到）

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
    /// Hides this menu first, then shows the bag panel assigned in canvasPanel.
    /// </summary>
    void OnOpenBag() //一键二连
    {
        //1.关闭主面板
        gameObject.SetActive(false);
        //2.打开背包面板
        canvasPanel.SetActive(true);
    }

    void OnQuitGame()
    {
        Application.Quit();
    }


}
