    /*
     * Reveals the cube by enabling all child mesh renderers once the player's song passes
     * startTime, starts its animation, and destroys it after destroyTime.
     */
    using UnityEngine;

    public class RubiksCubeScript : MonoBehaviour 
    {
        public GameObject player;
        public float startTime;
        public float destroyTime;
        TrackManager trackManager;
        AudioSource audioSource;

        MeshRenderer[] MR;

        Animator anim;


        bool startTimePassed = false;

        void Start()
        {
            trackManager = player.GetComponent<TrackManager>();
            anim = gameObject.GetComponent<Animator>();
            audioSource = player.GetComponent<AudioSource>();
        }

        void Update ()
        {
            // startTimePassed makes the reveal run once, and later frames check destroyTime. For
            // example, a start of 10 and a destroy of 20 show the cube at 10 s and remove it after
            // 20 s.
            if (audioSource.time > startTime && !startTimePassed)
            {
                startTimePassed = true;
                MR = GetComponentsInChildren<MeshRenderer>();
                foreach (MeshRenderer mr in MR)
                {
                    mr.enabled = true;
                }
                anim.SetBool("start", true);
            }

            else if (audioSource.time > destroyTime)
            {
                Destroy(gameObject);
            }
        }
    }
