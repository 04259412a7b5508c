    /*
     * Rewrites its Text each frame as x and a count: the health total when collectabaleType is
     * Health, and the slow-down total for any other value.
     */
    using UnityEngine;
    using UnityEngine.UI;

    public class ScoreManager : MonoBehaviour 
    {
        public string collectabaleType;
        
        Text text;

        void Start ()
        {
            text = GetComponent<Text>();
        }

        void Update()
        {
            if (collectabaleType == "Health") {
                text.text = "x " +CollectableManager.totalHealthCount;
            } else {
                text.text = "x " +CollectableManager.totalSlowDownCount;
            }
        }
    }
