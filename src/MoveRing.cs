/*
 * Slides the ring back and forth along x between about -0.35 and 0.35, by moveSpeed each physics
 * step, while isMove is set. It starts out moving toward -x. GamePlay turns motion on with a
 * per-round speed, and a PowerRing pickup calls StopRing to pause it for 5 seconds while a
 * progress bar drains.
 */
using UnityEngine;
using UnityEngine.UI;
public class MoveRing : MonoBehaviour
{
    public static MoveRing Instance;
    GameObject objRing;
    /// <summary>
    /// Off by default, so the ring stays still in round 1, where SetMoveVAl is not called.
    /// </summary>
    bool isMove;
    float moveSpeed = 0.0f;
    /// <summary>
    /// Direction flags; after Start, exactly one of them is true.
    /// </summary>
    bool isLeft;
    bool isRight;
    public GameObject progressBar;
    public Image PowerUpProgress;

    void Awake()
    {
        Instance = this;
    }
    void Start()
    {
        objRing = GameObject.Find("Ring");
        isLeft = false;
        isRight = true;

    }
    void FixedUpdate()
    {
        if (isMove)
        {
            if (isLeft)
            {
                MoveLeft();
            }
            else if (isRight)
            {
                MoveRight();
            }
        }
    }
    /// <summary>
    /// Moves toward +x, the player's left (a swipe to the right throws toward -x), and turns around
    /// at 0.35; the overshoot of at most one step is left in place.
    /// </summary>
    void MoveLeft()
    {
        if (transform.localPosition.x >= 0.35f)
        {
            isLeft = false;
            isRight = true;
        }
        else
        {
            // y and z are pinned on every step, so only x changes.
            transform.localPosition = new Vector3(transform.localPosition.x + moveSpeed, 1.272f, -0.794f);
        }
    }

    void MoveRight()
    {
        if (transform.localPosition.x <= -0.35f)
        {
            isLeft = true;
            isRight = false;
        }
        else
        {
            transform.localPosition = new Vector3(transform.localPosition.x - moveSpeed, 1.272f, -0.794f);
        }
    }


    public void SetMoveVAl(bool ismove,float speed)
    {
        isMove = ismove;
        moveSpeed = speed;
    }

    /// <summary>
    /// Cancelling first leaves only one pending StartRing, so each pickup restarts the 5 seconds.
    /// StartRing turns motion on whatever its earlier state; in round 1 moveSpeed is still 0, so
    /// the ring stays put.
    /// </summary>
    public void StopRing(bool ismove)
    {
        isMove = ismove;
        CancelInvoke("StartRing");
        Invoke("StartRing", 5f);
        progressBar.SetActive(true);
        iTweenForTurn.ValueTo(gameObject, iTweenForTurn.Hash("from", 100, "to", 0, "time", 5, "onUpdate", "UpdateSprite"));
    }

    void StartRing()
    {
        isMove = true;
        progressBar.SetActive(false);
    }

    void UpdateSprite(int val)
    {
        PowerUpProgress.fillAmount = val / 100f;
    }
}
