using DG.Tweening;
using TMPro;
using UnityEngine;

// 跳字管理器（单例）：在目标处显示伤害/回复数字，向上飘后销毁
public class JumpnumberManage : MonoBehaviour
{
    public static JumpnumberManage instance;
    [SerializeField] private GameObject jumpNumberPrefab;//跳字预制体

    private void Awake()
    {
        instance = this;
    }
    public void ShowjumpNumber(Transform target, int number, bool isDamage)
    {
        GameObject obj = Instantiate(jumpNumberPrefab, target.position, Quaternion.identity);
        obj.GetComponent<TMP_Text>().text = (isDamage ? "-" : "+") + number;
        obj.transform.DOMove(target.position + Vector3.up, 0.5f).OnComplete(() => Destroy(obj));
    }
}
