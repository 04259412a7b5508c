    /*
     * Moves the player forward at a fixed speed while it steers sideways and vertically inside a
     * box, and spends a slow-down item on Space. It spawns at the furthest checkpoint reached and
     * does nothing before play starts or while the game is paused.
     */
    using UnityEngine;

    public class PlayerController : MonoBehaviour 
    {
        public float forwardSpeedMult = 5; //5f
        public float lateralSpeedMult = 10;
        public float tilt = 10;

        public float timeScale = 1f;

        public Vector2 minXY;
        public Vector2 maxXY;

        AudioSource audio;
        Animator animator;

        void Awake ()
        {
            audio = GetComponent<AudioSource>();

            // Checked from the last checkpoint down so the furthest one reached wins; with none
            // set, the scene position stays.
            if (CheckPointManager.CP4 == true)
            {
                transform.position = CheckPointManager.instance.CP4SP;
            }

            else if (CheckPointManager.CP3 == true)
            {
                transform.position = CheckPointManager.instance.CP3SP;
            }

            else if (CheckPointManager.CP2 == true)
            {
                transform.position = CheckPointManager.instance.CP2SP;
            }

            else if (CheckPointManager.CP1 == true)
            {
                transform.position = CheckPointManager.instance.CP1SP;
            }

            animator = GetComponent<Animator>();
            OptionsMenuManager.gameRestarting = false;
        }
        
        void Update () 
        {
            if (OptionsMenuManager.playPressed == true && OptionsMenuManager.gamePaused == false)
            {
                if (Input.GetKeyDown(KeyCode.Space) && CollectableManager.totalSlowDownCount > 0)
                {
                    // Skipping while the animation runs keeps one press from spending a second
                    // item.
                    if(!animator.GetCurrentAnimatorStateInfo(0).IsName("Slow Down Action"))
                    {
                        animator.Play("Slow Down Action");
                        // The item comes off the count for the current checkpoint as well as the
                        // total.
                        CollectableManager.CC[CheckPointManager.CurrentCheckPoint, 1] -= 1;
                        CollectableManager.totalSlowDownCount--;
                    }
                }

                // Copied from the field every frame, so game speed follows whatever sets
                // timeScale; TrackManager matches the song's pitch to it.
                Time.timeScale = timeScale;
                //move on X and Y axis
                float x = Input.GetAxis("Horizontal");
                float y = Input.GetAxis("Vertical");
                
                transform.position += new Vector3(x *  lateralSpeedMult * Time.deltaTime, y * lateralSpeedMult * Time.deltaTime, forwardSpeedMult * Time.deltaTime);
                // A yaw of 180 turns the model round; with tilt 10, full right input (x = 1) rolls
                // it 10 degrees.
                transform.rotation = Quaternion.Euler( y*tilt, 180, x*tilt );
                
                //clamp position
                Vector3 pos = transform.position;
                // Clamping after the move keeps x and y inside minXY to maxXY; z is left free so
                // forward motion continues.
                pos.x = Mathf.Clamp(pos.x, minXY.x, maxXY.x);
                pos.y = Mathf.Clamp(pos.y, minXY.y, maxXY.y);
                transform.position = pos;
            }
        }
    }
