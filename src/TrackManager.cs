    /*
     * Keeps the player's song in step with game state. When the song is not playing during active
     * play, it restarts from skipTime or the furthest checkpoint's start time. Otherwise it sets
     * the pitch to the time scale, and a pause forces both to zero.
     */
    using UnityEngine;

    public class TrackManager : MonoBehaviour 
    {
        public float songStartTime;

        AudioSource audioSource;
        
        float collisionTime;

        public float skipTime = 0f;

        void Awake ()
        {
            audioSource = GetComponent<AudioSource>();
        }
        
        void Start()
        {
            // Requires a CollisionHandler on a child; its collisionTime is copied once here.
            collisionTime = GetComponentInChildren<CollisionHandler>().collisionTime;
        }

        void Update ()
        {
            if (audioSource.isPlaying == false && OptionsMenuManager.playPressed == true 
                                               && OptionsMenuManager.gameEnded == false)
            {
                // A nonzero skipTime overrides every checkpoint; with neither set, the playback
                // time is left as it is.
                if (skipTime != 0)
                {
                    audioSource.time = skipTime;
                }

                else if (CheckPointManager.CP4 == true)
                {
                    audioSource.time = CheckPointManager.instance.CP4ST;
                }

                else if (CheckPointManager.CP3 == true)
                {
                    audioSource.time = CheckPointManager.instance.CP3ST;
                }

                else if (CheckPointManager.CP2 == true)
                {
                    audioSource.time = CheckPointManager.instance.CP2ST;
                }

                else if (CheckPointManager.CP1 == true)
                {
                    audioSource.time = CheckPointManager.instance.CP1ST;
                }

                audioSource.Play();
            }

            else if (OptionsMenuManager.gamePaused == true)
            {
                Time.timeScale = 0;
                // Pitch follows Time.timeScale, so a slow-down also slows the song and a pause (0)
                // halts it.
                audioSource.pitch = Time.timeScale;
            }

            else 
            {
                audioSource.pitch = Time.timeScale;
            }
        }
    }
