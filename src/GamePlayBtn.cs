/*
 * Makes its own Button load the named test scene on each click.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class GamePlayBtn : MonoBehaviour
{
    private void Awake()
    {
        GetComponent<Button>().onClick.AddListener(GamePlay);
    }
    private void GamePlay()
    {
        SceneManager.LoadScene("测试场景");
    }
}
