/*
 * Throws a ball by mouse or touch drag. Each ball carries this script, and a swipe starts only
 * when the ray hits an object with this object's name. While play is on, a press records the start
 * point, holding on the ball spins it, and release gives rugbyBall a velocity from the horizontal
 * drag plus fixed inspector y and z values. This object moves to layer 9, and 0.1 seconds later
 * all four balls go back to layer 10.
 */
using UnityEngine;
using System.Collections.Generic;

public class SwipeControll : MonoBehaviour
{

    /// <summary>
    /// Filled in Start with Ball1 to Ball4; ActiveRigidbody indexes all four.
    /// </summary>
    List<GameObject> objBalls = new List<GameObject>();
    bool isSwipe;
    bool isBallinair;
    bool isPlay;
    Vector2 firstPressPos;
    Vector2 currentPressPos;
    Vector2 distancePos;

    public float xAngle;
    public float yAngle;
    public float zAngle;
    string strName;
    public GameObject rugbyBall = null;
    public static int goalCount;
    public ParticleSystem AppriciatParticle;
    public bool isRing;
    GameObject tempobj;

    // Use this for initialization
    void Start()
    {
        // Kept so the raycast can tell whether the object under the pointer is this ball.
        strName = name;
        for (int i = 1; i < 5; i++)
        {
            objBalls.Add(GameObject.Find("Ball" + i));
        }
        
    }


    // Update is called once per frame
    void Update()
    {
        Swipe();
        // Caps z at 0.9195266 every frame; anything beyond it is pulled back.
        if (transform.localPosition.z >= 0.9195266f)
        {
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, 0.9195266f);
        }
        if (isSwipe)
        {
            // Spins the grabbed object 5 degrees on x and 1 degree on y each frame while a swipe
            // is held.
            tempobj.transform.Rotate(new Vector3(5f,1f,0f));
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        foreach (ContactPoint contact in collision.contacts)
        {
            Debug.DrawRay(contact.point, contact.normal, Color.white);
        }
        // Only impacts with a relative speed above 3 play the bounce sound.
        if (collision.relativeVelocity.magnitude > 3)
        {
            Audio_Controller.Instance.PlayOneShot("b1");
        }
    }



    void Swipe()
    {
        if (GamePlay.isGamePlay && rugbyBall && !isBallinair)
        {
            if (Input.GetMouseButtonDown(0))
            {
                firstPressPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            }
            if (Input.GetMouseButton(0) && !isSwipe)
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit))
                {
                    if (hit.transform.gameObject.name == strName)
                    {
                        // Only an object with z above 0.8, close to the cap kept in Update, can be
                        // grabbed.
                        if(hit.transform.localPosition.z>0.8f)
                        {
                            isSwipe = true;
                            tempobj = hit.transform.gameObject;
                        }
                       
                    }
                }
            }

            if (Input.GetMouseButtonUp(0) && isSwipe)
            {
                currentPressPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
                distancePos = new Vector2(currentPressPos.x - firstPressPos.x, currentPressPos.y - firstPressPos.y);

                // Horizontal drag sets the x speed at one unit per 100 pixels, reversed: a
                // 200-pixel drag to the right gives -2.
                xAngle = distancePos.x / 100;
                xAngle = -xAngle;
                gameObject.layer = 9;
                rugbyBall.GetComponent<Rigidbody>().velocity = new Vector3(xAngle, yAngle, zAngle);
                // ActiveRigidbody undoes the layer change for all four balls after 0.1 seconds.
                Invoke("ActiveRigidbody", 0.1f);
                isSwipe = false;
            }
        }
    }

    void ActiveRigidbody()
    {
        for (int i = 0; i < 4; i++)
        {
            objBalls[i].gameObject.layer = 10;
        }

    }
}
