/*
 * Hides the blocking object handed over by the spawner, then shows it again when this object is
 * destroyed, if it still exists.
 */
using UnityEngine;
// Boss类，当继承该类物体被摧毁时，将放开传送门阻止玩家进入boss房间
public class Boss1 : MonoBehaviour
{
    // 屏蔽boss房间传送门的门
    [SerializeField] private GameObject TransmitPoint;
    //设置屏蔽boss房间传送门的门
    public void SetTransmitPoint(GameObject transmitPoint)
    {
        this.TransmitPoint = transmitPoint;
        this.TransmitPoint.SetActive(false);       
    }

    private void OnDestroy()
    {  
        if(TransmitPoint != null)
        {
            TransmitPoint.SetActive(true);
        }
    }
}
