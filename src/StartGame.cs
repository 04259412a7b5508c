    /*
     * A button handler loads the scene _Scene_0 by name; Start and Update are empty.
     */
    using UnityEngine;
    using UnityEngine.SceneManagement;

    public class StartGame : MonoBehaviour 
    {
        void Start () 
        {
            
        }
        
        void Update ()
        {
            
        }

        public void PlayPress()
        {
            SceneManager.LoadScene("_Scene_0");
        }
    }
