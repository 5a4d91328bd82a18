/*
 * Shows a cooldown overlay for one skill id. When UseSkill reports that id, an image drains from
 * full to empty and a label counts down whole seconds. A new report for the same id stops the
 * running countdown and starts it again.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class SkillCD : MonoBehaviour
{
    public int skillid;
    //事件组件
    public Image coolimage;
    public TMP_Text cdtext;
    /// <summary>
    /// Each matching event overwrites this, so the 5 holds only until the first one.
    /// </summary>
    private float cdtime = 5;
    private Coroutine cdCoroutine; // 当前协程句柄;

    private void Start()
    {
        CombatEvents.UseSkill += StartCD;
    }
    private void OnDestroy()
    {
        //销毁时取消监听（事件是静态的）
        CombatEvents.UseSkill -= StartCD;
    }
    public void StartCD(int tempskillid,int tempcdtime)
    {
        if (tempskillid != skillid) return;
        //cd重复触发时
        cdtime = tempcdtime;
        if (cdCoroutine != null)
        {
            StopCoroutine(cdCoroutine);// 停止已有的协程
        }
        cdCoroutine = StartCoroutine(CDCoroutine());
    }
    private System.Collections.IEnumerator CDCoroutine()
    {
        float timer = cdtime;
        coolimage.fillAmount = 1; // 确保一开始是满的
        cdtext.gameObject.SetActive(true);
        while (timer > 0)
        {
            timer -= Time.deltaTime;
            // Example: with cdtime 3, after 1.2 s the timer is 1.8, the fill is 0.6 and the label
            // shows 2.
            coolimage.fillAmount = timer / cdtime;

            cdtext.text = Mathf.CeilToInt(timer).ToString(); // 不显示小数

            yield return null; // 等一帧（每帧刷新一次 UI）
        }

        coolimage.fillAmount = 0;
        cdtext.text = "";
        cdtext.gameObject.SetActive(false);
        // Cleared so that the handle is non-null only while a countdown runs.
        cdCoroutine = null;
    }
}
