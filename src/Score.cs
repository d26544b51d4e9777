/*
 * Counts a basket each time a Ball enters this trigger: it replays the ring animation, adds points
 * through GamePlay and plays a random effect and sound.
 */
using UnityEngine;

public class Score : MonoBehaviour {
    public GameObject objRing;
    public ParticleSystem[] appresiateParticale;
    // Use this for initialization


    void Start()
    {
        objRing.GetComponent<Animation>()["Take 001"].speed = 1.5f;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Ball")
        {
            objRing.GetComponent<Animation>().Stop();
            // Stop then Play restarts the clip from its start, even mid-play.
            objRing.GetComponent<Animation>().Play();
            GamePlay.Instance.UpdateScore();
            // The integer Range excludes 4, so one of the first four systems plays.
            appresiateParticale[UnityEngine.Random.Range(0, 4)].Play();
            Audio_Controller.Instance.PlayOneShot("Basket");
        }
    }
}
