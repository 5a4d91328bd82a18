/*
 * Each frame, eases the camera toward this object's x and y while keeping the camera's own z.
 */
using UnityEngine;

public class PlayerCameraFollow : MonoBehaviour
{
    [SerializeField]
    private Camera mainCamera;

    [SerializeField]
    private float followSpeed = 8f;

    private void Awake()
    {
        //如果没有设置相机，则自动获取主相机
        if (mainCamera == null)
        {
            mainCamera = Camera.main;
        }
    }

    /// <summary>
    /// LateUpdate runs after Update, so the target has already moved this frame.
    /// </summary>
    private void LateUpdate()
    {
        if (mainCamera == null)
            return;

        Vector3 targetPos = transform.position;

        //保持相机z轴不变
        targetPos.z = mainCamera.transform.position.z;

        // The factor is followSpeed times frame time. At 8 and 0.02 s, the camera closes 16% of
        // the gap per frame.
        mainCamera.transform.position = Vector3.Lerp(
            mainCamera.transform.position,
            targetPos,
            followSpeed * Time.deltaTime
        );
    }
}
