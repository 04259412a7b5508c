    /*
     * Holds two private material fields; Start and Update are empty, so it does nothing per frame.
     */
    using UnityEngine;

    public class SharedMaterialHandler : MonoBehaviour 
    {
        private Material _material;
        private Material _sharedMaterial;

        void Start () 
        {
            
        }
        
        void Update() 
        {

            
        }
    }
