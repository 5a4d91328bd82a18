/*
 * Fills a tension bar as the player nears the current level's boss point, and shows a boss tip
 * within 10 units. Setgamelevel picks the start and boss transforms for level 1 or 2 and stores
 * their distance as the baseline. It runs at start and on each PlayerTransmit event. FixedUpdate
 * turns the player-to-boss distance into a fill ratio.
 */
using Cinemachine;
using UnityEngine;
using UnityEngine.UI;
using Unity.VisualScripting;

public class TensionBox : MonoBehaviour
{
    [SerializeField]
    private Image Tensionbar;
    [SerializeField]
    private Image BossTipsbox;

    public Transform playertransform;
    public (Transform Starttransform, Transform bosstransform) gamelevelTransform;
    public Transform Starttransform1;
    public Transform Starttransform2;

    public Transform bosstransform1;
    public Transform bosstransform2;

    /// <summary>
    /// The start-to-boss distance of the active level, used as the denominator of the fill ratio.
    /// </summary>
    public float defaultDistance;
    void Start()
    {
        Setgamelevel(1);
        CombatEvents.PlayerTransmit += Setgamelevel;
    }
    private void OnDestroy()
    {
        //销毁时取消监听（事件是静态的）
        CombatEvents.PlayerTransmit -= Setgamelevel;
    }
    /// <summary>
    /// Levels other than 1 or 2 leave the previous pair and distance in place.
    /// </summary>
    public void Setgamelevel(int level)
    {
        //根据现阶段，设置传送点
        if (level == 1)
        {
             gamelevelTransform = (Starttransform1, bosstransform1);
             defaultDistance = Vector2.Distance(gamelevelTransform.Starttransform.position, gamelevelTransform.bosstransform.position);
        }
        else if (level == 2)
        {
             gamelevelTransform = (Starttransform2, bosstransform2);
             defaultDistance = Vector2.Distance(gamelevelTransform.Starttransform.position, gamelevelTransform.bosstransform.position);
        }

        
    }
    private void FixedUpdate()
    {
        var tempdistance = Vector2.Distance(playertransform.position, gamelevelTransform.bosstransform.position);
        if(tempdistance<10)
        {            
            Tensionbar.fillAmount = 1;//拉满bar
            BossTipsbox.gameObject.SetActive(true);//开启提示框
        }
        else
        {           
            // Example: with a baseline of 100 and the player 40 away, the ratio is 0.6. A player
            // farther than the baseline gives a negative ratio, which the fill amount clamps to 0.
            var percent = (defaultDistance - tempdistance)/defaultDistance;
            BossTipsbox.gameObject.SetActive(false);//关闭提示框
            Tensionbar.fillAmount = percent;//设置bar
        }

    }



}
