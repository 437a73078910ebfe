/*
 * Moves and reshapes the player character. After the game has started, Update eases the speed
 * toward maxMoveSpeed and drives the player forward unless it is recoiling; it also flags a jump
 * above y 0.7 and fails the level below y -2. Hitting a Structure knocks the player back, empties
 * energy and halts forward motion for 0.3 s. Landing on anything else after a jump plays a squash
 * tween. Trigger zones collect coins and start turns that lock control until they finish; the
 * finish line plays a closing tween sequence that ends in LevelFinish.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Player : MonoBehaviour
{
    #region 尺寸调整

    /// <summary>
    /// Per-axis bounds applied in Shift, so width and height each stay between 0.4 and 1.6.
    /// </summary>
    private const float minScale = 0.4f;
    private const float maxScale = 1.6f;

    #endregion
    /// <summary>
    /// Starts at 5, but the special-state methods overwrite it with 12 and then 8, so after the
    /// first special state the normal speed is 8.
    /// </summary>
    private float maxMoveSpeed = 5f;

    private bool hasCollide;
    private float curMoveSpeed;

    private Transform shiftTrans;

    private Transform curGround;

    /// <summary>
    /// Turn duration in seconds: 1 at first, 0.8 in the special state and 1.5 after it.
    /// </summary>
    private float turnTime = 1f;
    // Start is called before the first frame update
    private Rigidbody rigid;
    private void Start()
    {
        rigid = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    bool isJump = false;
    void Update()
    {
        if (GameController.Instance.hasStart)
        {
            Debug.Log(hasCollide);
            if (!hasCollide)
            {
                // Closes 10% of the remaining gap each frame, e.g. from 0 toward 5 the speed runs
                // 0.5, 0.95, 1.355, so the ramp speed depends on frame rate.
                curMoveSpeed = Mathf.Lerp(curMoveSpeed, maxMoveSpeed, 0.1f);
                transform.Translate(Vector3.forward * curMoveSpeed * Time.deltaTime);
            }
            // isJump stays set until a non-Structure collision uses it up in OnCollisionEnter.
            if (transform.position.y > 0.7f)
            {
                isJump = true;
            }
            if (transform.position.y < -2f)
            {
                GameController.Instance.Fail();
            }
        }
    }

    /// <summary>
    /// Trades width for height: yDelta is added to Y and subtracted from X, and each axis is
    /// clamped on its own. E.g. (1, 1) with yDelta 0.3 becomes (0.7, 1.3), while (0.5, 1.5) with
    /// 0.3 clamps to (0.4, 1.6).
    /// </summary>
    public void Shift(float yDelta)
    {

        Vector3 curScale = transform.localScale;
        float curXScale = curScale.x;
        float curYScale = curScale.y;

        curYScale += yDelta;
        curXScale -= yDelta;

        curYScale = Mathf.Clamp(curYScale, minScale, maxScale);
        curXScale = Mathf.Clamp(curXScale, minScale, maxScale);
        transform.localScale = new Vector3(curXScale, curYScale, curScale.z);
    }

    /// <summary>
    /// Squashes a body at least unit height to (1.3, 0.7, 1) and stretches a shorter one to (0.7,
    /// 1.3, 1), then returns it to unit scale in 0.1 s, which discards any Shift shape.
    /// </summary>
    public void Duang()
    {
        if (transform.localScale.y >= 1)
        {
            transform.DOScale(new Vector3(1.3f, 0.7f, 1), 0.2f).OnComplete(() =>
            {
                transform.DOScale(Vector3.one, 0.1f);
            });
        }
        else
        {
            transform.DOScale(new Vector3(0.7f, 1.3f, 1), 0.2f).OnComplete(() =>
            {
                transform.DOScale(Vector3.one, 0.1f);
            });
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag("Structure"))
        {
            // Halts forward motion in Update until JumpOverCoroutine clears the flag 0.3 s later,
            // the same length as the backward hop.
            hasCollide = true;

            curMoveSpeed = 0f;

            PlayerData.GetInstance().Energy = 0;//设置能量为0
            MainPanel.Instance.ChangeEnergy();//能量槽响应

            StartCoroutine(JumpOverCoroutine());
            // Hops 2 units backward along the facing direction, 0.3 high, in 0.3 s.
            transform.DOJump(transform.position - transform.forward * 2, 0.3f, 1, 0.3f).SetEase(Ease.Linear);
            GameController.Instance.cameraCtrl.OnCollideStructure();

        }
        else
        {
            if (isJump)
            {
                Duang();
                isJump = false;
            }
        }
    }

    IEnumerator JumpOverCoroutine()
    {
        yield return new WaitForSeconds(0.3f);
        hasCollide = false;
    }

    #region 完结特效
    private void OnCollisionExit(Collision collision)
    {
        if (collision.gameObject.CompareTag("Bridge"))
        {
            // A copy placed at the bridge's pose plays the fade and is destroyed when it ends; the
            // bridge itself stays.
            GameObject fade = Instantiate(collision.gameObject, collision.transform.position, collision.transform.rotation);
            fade.DoFadeEffect(2).OnComplete(() =>
            {
                Destroy(fade);
            });

            VibrateManager.VibrateMedium();
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        // Coins are matched by object name, and the trigger's parent is destroyed, so the trigger
        // must be a direct child of the coin object.
        if (other.gameObject.name.Equals("Coin"))
        {
            PlayerData.GetInstance().AddCoinInLevel(1);//添加金钱
            EffectManager.Instance.PlayCoinGetEffect(other.transform.position, transform.rotation * Quaternion.Euler(Vector3.up * 180), 1);//播放获得金钱特效
            Destroy(other.transform.parent.gameObject);//销毁金钱
        }

        if (other.CompareTag("LeftTurn"))
        {
            // The turn trigger's first child gives the ground line that the position is aligned to
            // once the turn completes.
            curGround = other.transform.GetChild(0);
            LeftTurn();
        }

        if (other.CompareTag("RightTurn"))
        {
            curGround = other.transform.GetChild(0);
            RightTurn();
        }

        if (other.CompareTag("FinishLine"))
        {
            FinishAnimate();
        }
    }

    private void FinishAnimate()
    {
        // Clearing hasStart keeps the sequence from running twice and also stops Update's movement
        // and fall checks.
        if (GameController.Instance.hasStart)
        {
            GameController.Instance.hasStart = false;
            DOTween.Pause(transform);
            // Hops forward, then turns 180 degrees while restoring unit scale and hopping again,
            // waits 0.8 s and calls LevelFinish. Both jump targets are computed when the sequence
            // is built, so both aim at the same point 2 units ahead of the starting position.
            DOTween.Sequence().Append(transform.DOJump(transform.position + transform.forward * 2, 0.5f, 1, 0.3f))
           .Append(transform.DORotate(Vector3.up * (180 + transform.rotation.eulerAngles.y), 0.5f))
           .Join(transform.DOScale(Vector3.one, 0.5f)).Join(transform.DOJump(transform.position + transform.forward * 2, 0.5f, 1, 0.5f))
           .AppendInterval(0.8f).OnComplete(GameController.Instance.LevelFinish);
        }
    }
    #endregion



    public void OnGameStart()
    {
        DOTween.Pause(transform);
        DOTween.Sequence().Append(transform.DOScale(new Vector3(1.3f, 0.7f, 1), 0.2f))
        .Append(transform.DOScale(Vector3.one, 0.2f))
         .Join(transform.DOJump(transform.position, 0.5f, 1, 0.5f))
        .Join(transform.DORotate(Vector3.zero, 0.5f).SetEase(Ease.Linear));
    }



    /// <summary>
    /// Resets the pose for a new level: origin, a 180-degree yaw, unit scale, zero speed and no
    /// pending jump. ShiftTrans is looked up by name once and then cached.
    /// </summary>
    public void OnLevelBegin()
    {
        transform.position = Vector3.zero;
        transform.rotation = Quaternion.Euler(Vector3.up * 180);
        transform.localScale = Vector3.one;
        curMoveSpeed = 0;
        isJump = false;

        if (shiftTrans == null)
        {
            shiftTrans = transform.Find("ShiftTrans");
        }
    }


    #region 特殊处理
    public void EnterSpecialState()
    {
        maxMoveSpeed = 12;
        turnTime = 0.8f;
        // Child index 1 must carry a ParticleSystem; it plays during the special state and stops
        // when the state ends.
        transform.GetChild(1).GetComponent<ParticleSystem>().Play();
    }

    public void ExitSpecialState()
    {
        maxMoveSpeed = 8;
        turnTime = 1.5f;
        transform.GetChild(1).GetComponent<ParticleSystem>().Stop();
    }
    #endregion
    public void LeftTurn()
    {
        GameController.Instance.canControl = false;
        // Rotates to world yaw -90, then slides Z onto the new ground and only after that gives
        // control back.
        transform.DORotate(Vector3.up * -90, turnTime).OnComplete(() =>
        {
            transform.DOMoveZ(curGround.position.z, 0.5f);
            GameController.Instance.canControl = true;
        });
    }

    public void RightTurn()
    {
        GameController.Instance.canControl = false;
        // Rotates to world yaw 0, then aligns X with the new ground before giving control back.
        transform.DORotate(Vector3.up * 0, turnTime).OnComplete(() =>
        {
            transform.DOMoveX(curGround.position.x, 0.5f);
            GameController.Instance.canControl = true;
        });
    }
}
