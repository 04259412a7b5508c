    /*
     * Runs the in-game menu as one object that survives scene loads. It keeps play, pause, end and
     * restart state in static flags that other scripts read. It shows the end title once the
     * player's song passes a fixed time, and Escape closes an open sub-panel before it toggles
     * pause. Button handlers open or close sub-panels, start play, or reset checkpoints and reload
     * the scene.
     */
    using UnityEngine;
    using UnityEngine.UI;
    using UnityEngine.SceneManagement;

    public class OptionsMenuManager : MonoBehaviour
    {
        /// <summary>
        /// Set by the first copy to wake; later copies, such as one in a reloaded scene, destroy
        /// themselves so only one menu remains.
        /// </summary>
        public static OptionsMenuManager instance;

        /// <summary>
        /// These are static so PlayerController and TrackManager can read them without a reference;
        /// restartGame clears gamePaused and gameEnded but leaves playPressed set.
        /// </summary>
        public static bool playPressed = false;
        public static bool gamePaused = false;
        public static bool gameEnded = false;
        public static bool gameRestarting = false;

        public Canvas canvas;

        public GameObject optionsPanel;
        public GameObject playButton;
        public GameObject restartButton;
        public GameObject creditsPanel;
        public GameObject guide;
        public GameObject QuitPanel;

        public GameObject GameTitle;
        public GameObject EndTitle;

        private static bool inCreditsPage = false;
        private static bool inGuidePage = false;
        private static bool inQuitPage = false;

        GameObject player;
        AudioSource audioSource;

        void Awake ()
        {
            if (instance == null)
            {
                DontDestroyOnLoad(gameObject);
                instance = this;
            }

            else
            {
                Destroy(gameObject);
            }
        }

        void Update ()
        {
            // Unity reports a destroyed object as null, so after a scene reload the player and its
            // AudioSource are looked up again; a Player-tagged object with an AudioSource must
            // exist.
            if (player == null)
            {
                player = GameObject.FindGameObjectWithTag("Player");
                audioSource = player.GetComponent<AudioSource>();
            }

            // gameEnded makes this block run once, and the flag also stops TrackManager from
            // restarting the song.
            if (audioSource.time > 222f && !gameEnded)
            {
                gameEnded = true;
                canvas.enabled = true;
            
                GameTitle.SetActive(false);
                EndTitle.SetActive(true);
            }

            // Escape closes an open sub-panel first, checked in the order quit, guide, credits,
            // and toggles pause only when none is open and play has started.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (inQuitPage)
                {
                    inQuitPage = false;
                    QuitPanel.SetActive(false);
                    optionsPanel.SetActive(true);
                }

                else if (inGuidePage)
                {
                    inGuidePage = false;
                    guide.SetActive(false);
                    optionsPanel.SetActive(true);
                }

                else if (inCreditsPage)
                {
                    inCreditsPage = false;
                    creditsPanel.SetActive(false);
                    optionsPanel.SetActive(true);
                }

                else if (playPressed)
                {
                    // After the game ends this test fails, so Escape keeps the canvas shown and
                    // sets gamePaused instead of hiding it.
                    if (canvas.enabled && !gameEnded)
                    {
                        canvas.enabled = false;
                        gamePaused = false;
                    }

                    else
                    {
                        canvas.enabled = true;
                        gamePaused = true;
                    }
                }
            }
        }

        public void startGame()
        {
            playPressed = true;
            playButton.SetActive(false);
            restartButton.SetActive(true);
            canvas.enabled = false;
        }

        public void restartGame()
        {
            GameTitle.SetActive(true);
            EndTitle.SetActive(false);

            // PlayerController.Awake clears this flag again when the reloaded scene's player
            // wakes.
            gameRestarting = true;

            audioSource.Stop();
            gameEnded = false;

            // With every checkpoint cleared, the new player keeps its scene position and
            // TrackManager sets no checkpoint start time.
            CheckPointManager.CP1 = false;
            CheckPointManager.CP2 = false;
            CheckPointManager.CP3 = false;
            CheckPointManager.CP4 = false;
            CheckPointManager.CurrentCheckPoint = 0;


            canvas.enabled = false;
            gamePaused = false;
            SceneManager.LoadScene("_Scene_0");
        }

        public void ShowCreditsPanel()
        {
            inCreditsPage = true;
            optionsPanel.SetActive(false);
            creditsPanel.SetActive(true);
        }

        public void ShowGuidePanel()
        {
            inGuidePage = true;
            optionsPanel.SetActive(false);
            guide.SetActive(true);
        }

        public void ShowQuitPanel()
        {
            inQuitPage = true;
            optionsPanel.SetActive(false);
            QuitPanel.SetActive(true);
        }

        /// <summary>
        /// Clears only the quit-page state, undoing ShowQuitPanel.
        /// </summary>
        public void ReturnToOptionsPanel()
        {
            inQuitPage = false;
            QuitPanel.SetActive(false);
            optionsPanel.SetActive(true);
        }

        public void QuitGame()
        {
            Application.Quit();
        }
    }
