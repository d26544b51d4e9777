/*
 * A spawned pickup that lasts at most 5 seconds. When a Ball enters its trigger, it applies the
 * effect chosen by its prefab name and then removes itself.
 */
using UnityEngine;

public class PowerUps : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        Destroy(gameObject, 5f);
        // Instantiate names copies "Name(Clone)"; cutting at the first "(" leaves the prefab name
        // that the switch matches.
        name = name.Substring(0, name.IndexOf("("));
    }

    void OnTriggerEnter(Collider other)
    {

        if (other.tag == "Ball")
        {
            // A name not listed here still destroys the pickup, with no effect.
            switch (name)
            {
                case "Power2X":
                    GamePlay.Instance.Start2X();
                    break;
                case "PowerCoin":
                    PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + 1);
                    break;
                case "PowerRing":
                    MoveRing.Instance.StopRing(false);

                    break;
                case "PowerTime":
                    GamePlay.Instance.UpdateTime();
                    break;
            }
            Destroy(gameObject);
        }

    }
}
