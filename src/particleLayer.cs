using UnityEngine;

public class particleLayer : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Puts the particles on the "particle" sorting layer so they draw above the chosen layers.
        GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingLayerName = "particle";
    }
}
