    /*
     * Each frame, copies the floor's emission colour onto this object's material so the two glow
     * alike.
     */
    using UnityEngine;

    public class SharedMaterialHandler2 : MonoBehaviour 
    {
        private Material _material;
        private Material _sharedMaterial;

        [SerializeField]
        public GameObject floor;


        void Start () 
        {
            
        }
        
        void Update() 
        {

            _material = floor.GetComponent<Renderer>().sharedMaterial;
            // Renderer.material gives this renderer its own instance, so other objects sharing the
            // material stay unchanged.
            GetComponent<Renderer>().material.SetColor("_EmissionColor", _material.GetColor("_EmissionColor"));

        }
    }
