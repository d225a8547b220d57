/*
 * Spins the children RandProN and RandProW in opposite directions at 10 degrees per second while
 * Display is true, and shows or hides both together. StartEx must run before DisplayRand or
 * HideRand, because those two use the children without null checks.
 */
using UnityEngine;

public class HandleRandPro : MonoBehaviour {

	// Use this for initialization
    private Transform rpN;
    private Transform rpW;
    private bool Display = true;// true mean display

	public void StartEx () {
	    rpN = transform.FindChild("RandProN");
        rpW = transform.FindChild("RandProW");
	}
	
	// Update is called once per frame
	void Update () {
        if (Display)
        {
            if (rpW != null)
            {
                rpW.Rotate(Vector3.forward * Time.deltaTime * 10);
            }

            if (rpN != null)
            {
                rpN.Rotate(-(Vector3.forward * Time.deltaTime * 10));
            }
        }

        	
	}

    public void DisplayRand(){
        Display = true;
        rpW.gameObject.SetActive(true);
        rpN.gameObject.SetActive(true);
    }

    public void HideRand(){
        Display = false;
        rpW.gameObject.SetActive(false);
        rpN.gameObject.SetActive(false);
    }
}
