    /*
     * Plays one of four wall animations depending on how far the player's song has played,
     * checking the latest start time first.
     */
    using UnityEngine;

    public class WallsManager : MonoBehaviour 
    {
        public GameObject player;
        public float startTime;
        public float startTime2;
        public float startTime3;
        public float startTime4;

        AudioSource audioSource;
        TrackManager trackManager;

        Animator anim;

        bool test = false;

        void Start ()
        {
            audioSource = player.GetComponent<AudioSource>();
            trackManager = player.GetComponent<TrackManager>();
            anim = gameObject.GetComponent<Animator>();
        }

        void Update () 
        {
            // Past startTime4 the fourth animation plays on every frame with no end; the others
            // play only within three seconds of their start. For example, startTime2 = 40 plays
            // animation 2 between 40 s and 43 s.
            if (audioSource.time > startTime4)
            {
                anim.Play("Wall Animation 4");
            }
            else if (audioSource.time > startTime3 && audioSource.time < startTime3 + 3)
            {
                anim.Play("Wall Animation 3");
            }

            else if (audioSource.time > startTime2 && audioSource.time < startTime2 + 3)
            {
                anim.Play("Wall Animation 2");
            }

            else if (audioSource.time > startTime && audioSource.time < startTime + 3)
            {
                anim.Play("Wall Animation 1");
            }
        }
    }
