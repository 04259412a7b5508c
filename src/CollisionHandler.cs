    using UnityEngine;
    using UnityEngine.SceneManagement;

    /// <summary>
    /// Sits on the player's ship. Pickups are counted; anything else is a crash, and collisionTime
    /// seconds later the level reloads to respawn the player at the furthest checkpoint.
    /// </summary>
    public class CollisionHandler : MonoBehaviour
    {
        public float collisionTime;

        bool crashed = false;
        float timeSinceCrash;

        void OnTriggerEnter (Collider other)
        {
            if (other.tag == "Health")
            {
                CollectableManager.totalHealthCount++;
                CollectableManager.CC[CheckPointManager.CurrentCheckPoint, 0] += 1;
                Destroy(other.gameObject);
            }

            else if (other.tag == "SlowDown")
            {
                CollectableManager.totalSlowDownCount++;
                CollectableManager.CC[CheckPointManager.CurrentCheckPoint, 1] += 1;
                Destroy(other.gameObject);
            }

            else
            {
                crashed = true;
            }
        }

        void Update ()
        {
            // Counted in scaled time, so a pause holds the respawn back too.
            if (crashed)
            {
                timeSinceCrash += Time.deltaTime;

                if (timeSinceCrash >= collisionTime)
                {
                    crashed = false;
                    SceneManager.LoadScene("_Scene_0");
                }
            }
        }
    }
