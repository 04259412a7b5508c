    /*
     * Starts the light's animation by setting the Animator's start bool once the player's song
     * passes startTime, and sets the bool again on every later frame.
     */
    using UnityEngine;

    public class PointLightManager : MonoBehaviour 
    {
        public GameObject player;
        public float startTime;
        public float destroyTime;

        AudioSource audioSource;
        TrackManager trackManager;

        Animator animator;


        void Start()
        {
            audioSource = player.GetComponent<AudioSource>();
            trackManager = player.GetComponent<TrackManager>();
            animator = gameObject.GetComponent<Animator>();
        }

        void Update ()
        {
            if (audioSource.time > startTime)
            {
                animator.SetBool("start", true);
            }
        }
    }
