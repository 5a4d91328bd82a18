/*
 * Moves the player between a fixed home point and a watering point with linear tweens, and
 * switches the animator between idle, walk and water states. MoveToWaterPoint walks out, faces the
 * target, then starts watering and runs the caller's callback. StopWatering walks back and ends in
 * idle. Start must run first, because it creates the home point and reads the move duration from
 * config.
 */
using DG.Tweening;
using UnityEngine;

public class Player : MonoBehaviour
{
    //玩家在农田中行走的动画持续时间，可另外写个接口进行设置
    [Header("玩家可配置参数")]
    public float moveDuration = 1.5f;
    //检查玩家移动动画是否播放完毕
    public bool idcalld = false;
    // 玩家出生点位置
    public Transform playerBornTransform;
    // 玩家移动动画
    private Tween moveTween;
    // 玩家动画控制器
    public Animator animator;
    // 检查玩家是否在浇水话
    public bool isWatering;
    
    //检查玩家是否在待机
    public bool isIdle = false;
    //检查玩家是否在跑动
    public bool isRun = false;
    
    private void Start()
    {
        // 读取玩家移动时间配置
        moveDuration = float.Parse(ReadDataManage.data["玩家移动时间"]);
        // 初始化玩家出生点
        GameObject pointGameObject = new GameObject("PlayerBornPoint");
        // An empty object at the start position serves as the home point. A later move of the
        // player does not shift it.
        pointGameObject.transform.position = transform.position;
        playerBornTransform = pointGameObject.transform;
        //   玩家状态
        SetIdle();
    }
    // 玩家浇水移动函数，尽可能走完移动时间，进入浇水状态，DoWeen动画播放完毕调用播放执行浇水函数
    public void MoveToWaterPoint(Transform targetPoint,System.Action callback)
    {
       // The flag is set even when the method returns early because the player is already
       // watering.
       idcalld = true;
        if(isWatering)
            return;
        //   移动到土壤贴图物体的方向
        if (targetPoint.position.x > transform.position.x)
        {
            // The horizontal scale sign sets facing: positive faces right and negative faces left.
            // Abs keeps the magnitude unchanged.
            Vector3 s = transform.localScale;
            s.x = Mathf.Abs(s.x); // 强制朝右
            transform.localScale = s;
        }
        else
        {
            Vector3 s = transform.localScale;
            s.x = -Mathf.Abs(s.x); // 强制朝左
            transform.localScale = s;
        }
        // 玩家状态
        SetRun();
        // 防止多次执行
        moveTween?.Kill();
        // The callback runs only when the tween completes. A kill by a later move or stop skips
        // both watering and the callback.
        moveTween = transform.DOMove(targetPoint.position, moveDuration)
            .SetEase(Ease.Linear)
            .OnComplete(() =>
            {
                StartWatering();
                callback?.Invoke();
            });
    }
    // 关闭浇水状态，走回出生点，Dowween动画播放完毕后开始执行待机
    public void StopWatering()
    {
        idcalld = false;
        isWatering =  false;
        //   玩家状态
        SetRun();
        //   将方向转回
        if (transform.position.x > playerBornTransform.position.x)
        {
            // When the player stands right of home, it faces left to walk back.
            Vector3 s = transform.localScale;
            s.x = -Mathf.Abs(s.x); // 强制朝左
            transform.localScale = s;
        }
        else
        {
            Vector3 s = transform.localScale;
            s.x = Mathf.Abs(s.x); // 强制朝右
            transform.localScale = s;
        }

        moveTween?.Kill();
        // The duration is fixed, so a short return trip is slower than a long one.
        moveTween = transform.DOMove(playerBornTransform.position, moveDuration)
            .SetEase(Ease.Linear)
            .OnComplete(SetIdle);
    }

    private void SetIdle()
    {
        isIdle = true;
        isRun = false;
        isWatering = false;
        //   播放待机动画
        animator.Play("待机");
    }

    private void SetRun()
    {
        isIdle = false;
        isRun = true;
        isWatering = false;
        //   播放跑动动画
        animator.Play("行走");
    }

    private void StartWatering()
    {
        // isIdle is not touched here and stays false from the earlier SetRun.
        isRun = false;
        isWatering = true;
        //   播放浇水动画
        animator.Play("浇水");
    }
}
