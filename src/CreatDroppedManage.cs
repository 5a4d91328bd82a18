/*
 * Spawns a named drop prefab from the Resources folder at a target's position and makes it fly
 * outward to a random nearby point. The tuple's first item becomes the drop's type and its second
 * item becomes its id.
 */
using UnityEngine;
using DG.Tweening;

public class CreatDroppedManage : MonoBehaviour
{
    //根据掉落物名称生成掉落物
    public static void CreatDropped(Transform targetTransform,string name,(int, int) droptype,float radius = 1.5f)
    {
        GameObject asset = Resources.Load<GameObject>("Prefabs/" + name);
        if (asset == null)
        {
            Debug.LogError("未找到掉落物预制体：" + name);
            return;
        }
        Vector3 spawnPos = targetTransform.position;
        // The direction is a random unit vector, and the distance is between 0.5 and radius. With
        // the default 1.5, a drop lands 0.5 to 1.5 units away after a 0.4 s eased move.
        Vector2 ran = Random.insideUnitCircle.normalized;
        float distance = Random.Range(0.5f, radius);
        Vector3 endTargetPosition = spawnPos + (Vector3)(ran * distance);
        GameObject obj = Object.Instantiate(asset, spawnPos, Quaternion.identity);
        obj.GetComponent<DroppedBase>().droppedtype = droptype.Item1;
        obj.GetComponent<DroppedBase>().Droppedid = droptype.Item2;
        obj.transform.DOMove(endTargetPosition, 0.4f).SetEase(Ease.OutQuad);
    }

}
