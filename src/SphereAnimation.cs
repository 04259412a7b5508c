    /*
     * Swings the object left and right on a sine wave around its starting x, keeping its starting
     * y and z.
     */
    using UnityEngine;

    public class SphereAnimation : MonoBehaviour {


        public float minX;
        public float maxX;

        public float minY;
        public float maxY;


        public float distanceMult;
        public float speedMult;
        public float offset;

        Vector3 pos;

        float initialXPos;

        // Use this for initialization
        void Start () {
            initialXPos = this.transform.position.x;
            pos = this.transform.position;
            
        }
        
        // Update is called once per frame
        void Update () {
            // Elapsed time times speedMult is read as degrees and wrapped at 360. For example,
            // speedMult 90 and offset 0 give 90 degrees at 1 s, so x = initialXPos + distanceMult.
            pos.x = distanceMult*Mathf.Sin((((Time.time-offset)*speedMult)%360) * Mathf.PI/180) + initialXPos;


            
            this.transform.position = pos;
        }
    }
