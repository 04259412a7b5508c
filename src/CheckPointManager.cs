    using UnityEngine;

    /// <summary>
    /// Marks each checkpoint reached by the song. The flags are static so that they outlive a
    /// reload, which starts the new player and the song at the furthest one.
    /// </summary>
    public class CheckPointManager : MonoBehaviour
    {
        public static CheckPointManager instance;

        public static bool CP1 = false;
        public static bool CP2 = false;
        public static bool CP3 = false;
        public static bool CP4 = false;
        public static int CurrentCheckPoint = 0;

        public GameObject player;

        public Vector3 CP1SP;
        public Vector3 CP2SP;
        public Vector3 CP3SP;
        public Vector3 CP4SP;

        public float CP1ST;
        public float CP2ST;
        public float CP3ST;
        public float CP4ST;

        AudioSource audioSource;

        void Awake ()
        {
            instance = this;
        }

        void Start ()
        {
            audioSource = player.GetComponent<AudioSource>();
        }

        void Update ()
        {
            // Tested latest first, as PlayerController does, so the furthest checkpoint reached
            // wins. A respawn starts the song at its checkpoint's time, which counts as reached.
            if (audioSource.time >= CP4ST)
            {
                CP4 = true;
                CurrentCheckPoint = 4;
            }

            else if (audioSource.time >= CP3ST)
            {
                CP3 = true;
                CurrentCheckPoint = 3;
            }

            else if (audioSource.time >= CP2ST)
            {
                CP2 = true;
                CurrentCheckPoint = 2;
            }

            else if (audioSource.time >= CP1ST)
            {
                CP1 = true;
                CurrentCheckPoint = 1;
            }
        }
    }
