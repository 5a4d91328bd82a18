/*
 * Drives a health bar by tweening an Image's fill amount over 0.5 s toward the remaining hp ratio,
 * from 0 to 1.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
// 怪物血条UI
public class MonsterHpbaner : MonoBehaviour
{
    // 血条UI实现（编辑器挂载同类型Image组件，无需GetComponent）
    public Image FullhpImage;

    // 初始化血条
    public void initHpbaner()
    {
        FullhpImage.fillAmount = 1;
    }
    // 扣除怪物血量时，血条使用DotWeen播放动画式扣除血量
    public void BetterHp(float fuamount)
    {
        FullhpImage.DOFillAmount(fuamount,0.5f);
    }
}
