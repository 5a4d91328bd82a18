/*
 * Shows an aiming marker at the mouse while the left button is held, and reports the direction
 * from the player toward it. Each frame, a press spawns the marker, holding moves it and a release
 * destroys it. currentAimingPoint is the shared state, and GetAimDirection reads it, falling back
 * to right when no marker exists.
 */
using UnityEngine;

public class PlayerAiming : MonoBehaviour
{
    [SerializeField]
    private Camera mainCamera;

    [SerializeField]
    private GameObject aimingPointPrefab;
    /// <summary>
    /// This is null whenever no marker exists. The create, update and release steps all check it.
    /// </summary>
    private GameObject currentAimingPoint;

    private void Awake()
    {
        //如果没有设置相机，则自动获取主相机
        if (mainCamera == null)
        {
            mainCamera = Camera.main;
        }
    }

    private void Update()
    {
        HandleAimingInput();
    }

    private void HandleAimingInput()
    {
        //按下左键，创建瞄准点
        if (Input.GetMouseButtonDown(0))
        {
            CreateAimingPoint();
        }

        //按着左键时，更新瞄准点位置
        if (Input.GetMouseButton(0))
        {
            UpdateAimingPointPosition();
        }

        //松开鼠标左键时，删除瞄准点
        if (Input.GetMouseButtonUp(0))
        {
            ReleaseAimingPoint();
        }
    }

    private void CreateAimingPoint()
    {
        // Stops a second marker from being spawned while one still exists.
        if (currentAimingPoint != null)
            return;

        currentAimingPoint = Instantiate(
            aimingPointPrefab,
            GetMouseWorldPosition(),
            Quaternion.identity
        );
    }

    private void UpdateAimingPointPosition()
    {
        if (currentAimingPoint == null)
            return;

        currentAimingPoint.transform.position = GetMouseWorldPosition();
    }

    private void ReleaseAimingPoint()
    {
        if (currentAimingPoint == null)
            return;

        Destroy(currentAimingPoint);
        currentAimingPoint = null;  
    }

    //获取瞄准点的方向，其他动作直接调用
    public Vector2 GetAimDirection()
    {
        if (currentAimingPoint != null)
        {
            // Example with both at z 0: player at (0,0) and marker at (3,4) give (0.6, 0.8).
            return (
                currentAimingPoint.transform.position - transform.position
            ).normalized;
        }

        //如果没有瞄准点，默认向右
        return Vector2.right;
    }

    private Vector3 GetMouseWorldPosition()
    {
        // z is zeroed so the marker lies on the z = 0 plane and the depth does not skew the aim
        // direction.
        Vector3 pos = mainCamera.ScreenToWorldPoint(Input.mousePosition);

        //屏蔽z轴影响
        pos.z = 0f;

        return pos;
    }
}
