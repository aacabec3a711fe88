using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SniperScope : MonoBehaviour {
    public GameObject sniperView, sniperGun;

    [SerializeField]
    private Scrollbar sniperZoomScroll;

    private bool canZoom = false, canZoomOut = false;
    private int zoomPressCounter = 0;
    /// <summary>
    /// Read once in Start, so the scroll bar always scales from the starting FOV, not from the
    /// value it writes back.
    /// </summary>
    private float sniperStartZoomValue = 0f;
    InputControl InputComponent;
    Ironsights ironSightsObj;
    private float ZoomUpperLimit;
    private float ZoomLowerLimit = 5f;

    // Use this for initialization
    void Start() {
        //Get the input script from the FPS Player
        InputComponent = GameObject.FindObjectOfType<InputControl> ().GetComponent<InputControl> ();
        // Get Sniper Zoom Value depinding on the weapons Scriptable Obj
        sniperStartZoomValue = GameObject.Find ("Sniper").GetComponent<WeaponBehavior> ().zoomFOV;

        ZoomUpperLimit = sniperStartZoomValue;

        // Get Reloading bool from Iron Sights script
        ironSightsObj = GameObject.Find("FPS Player").GetComponent<Ironsights>();
    }

    // Update is called once per frame
    void Update() {

        // canZoomOut is set right away, so the next press takes the closing branch.
        if (InputComponent.zoomPress && !canZoomOut) {
            
            canZoomOut = true;
            canZoom = true; 
            
            //Clicked ones so wait for very small time then deacivate gun and show the view
            StartCoroutine ( activateSniperView() );


        } else if (InputComponent.zoomPress && canZoomOut) {
            
            StopAllCoroutines();
            sniperGun.SetActive(true);
            canZoom = true;
            canZoomOut = false;
            sniperView.SetActive(false);
            
        }

        // Hide sniper view if reloading same as ironsights. 
        if(ironSightsObj.reloading)
        {
            // Runs every frame while reloading, so the scope stays closed for the whole reload.
            hideSniperView();
        }

    }

    void OnEnable()
    {
    }

    void OnDisable()
    {
        //Turn off sniper view even if it wasnt closed from iron sights script. 
        hideSniperView();
    }

    IEnumerator activateSniperView() {
        canZoom = false; 
        zoomPressCounter = 1;

        yield return new WaitForSeconds(.2f);

        sniperGun.SetActive(false);
        yield return new WaitForSeconds(.05f);
        sniperView.SetActive(true);

        
    }

    /// <summary>
    /// Resets both flags so the next zoom press opens the scope again.
    /// </summary>
    void hideSniperView() {
        sniperView.SetActive(false);
        sniperGun.SetActive(true);
        canZoom = true;
        canZoomOut = false;
    }


    /// <summary>
    /// Calculate Zoom from the scroll bar
    /// </summary>
    public void OnZoomScrollBar() {
        // A scroll value of 1 gives the fixed minimum FOV of 5; a value of 0 gives the starting
        // zoom FOV plus 5. With a starting FOV of 30, a value of 0.5 gives 0.5 * 30 + 5 = 20.
        float computeInverse = 1 - sniperZoomScroll.value;

        float computeReverse = computeInverse * sniperStartZoomValue;

        computeReverse = computeReverse + ZoomLowerLimit;
    
        this.GetComponent<WeaponBehavior>().zoomFOV = computeReverse;

    }
}
