/*
 * Switches the player between walking as a character and driving the tractor with one on-screen
 * button. Overlapping a collider tagged playerTrigger shows the button, and pressing it swaps
 * which controllers, cameras, meshes and controls are active. The enteredVehicle and leavedVehicle
 * flags guard each switch so a repeated call does nothing, and the button's listeners are rebound
 * on every switch.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

[System.Serializable]
public class characterHandler : MonoBehaviour
{
    public controlScript controlHandler;
    public GameObject characterMesh;
    public GameObject characterCam;
    public GameObject joystick;
	public GameObject tractor;
	public GameObject tractorMainCam;
    public GameObject tractorHeadCam;
	public GameObject tractorControls;
	public GameObject tractorFarmer;
	public GameObject tractorExitPoint;
    public GameObject steering;
    public GameObject btnEnterVehicleObj;
    private Button btnEnterVehicle;

    public bool canEnterVehicle;
    public bool enteredVehicle;
    public bool leavedVehicle;

    void Start()
    {
        btnEnterVehicle = btnEnterVehicleObj.GetComponent<Button>();
        // The first press enters the cab; switchToCab then adds switchFunction, which takes over
        // the toggling.
        btnEnterVehicle.onClick.AddListener(() => switchToCab());
    }

    public void OnTriggerEnter(Collider coll)
    {
        // The button is shown only while this object's collider overlaps a playerTrigger collider,
        // and hidden again on exit.
        if (coll.tag == "playerTrigger")
        {
            canEnterVehicle = true;
            btnEnterVehicleObj.SetActive(true);
        }

    }

    public void OnTriggerExit(Collider coll)
    {
        if (coll.tag == "playerTrigger")
        {
            canEnterVehicle = false;
            btnEnterVehicleObj.SetActive(false);
        }

    }

    public void switchToCab()
    {
        if (!enteredVehicle)
        {
            // After this the button holds both the switchToCab listener, now a no-op while seated,
            // and switchFunction, whose RemoveAllListeners clears both on the next press.
            btnEnterVehicle.onClick.AddListener(() => switchFunction());
            // Zero front brake torque releases the wheels for driving; switchToChar sets it back
            // to 50 when the tractor is left.
            controlHandler.FrontLeftWheel.brakeTorque = 0;
            controlHandler.FrontRightWheel.brakeTorque = 0;

            GetComponent<ThirdPersonController>().enabled = false;
            GetComponent<ThirdPersonCamera>().enabled = false;
            GetComponent<CharacterController>().enabled = false;

            joystick.SetActive(false);
            characterCam.SetActive(false);
            characterMesh.SetActive(false);
            tractorMainCam.SetActive(true);
            steering.SetActive(true);
            tractorControls.SetActive(true);
            tractorFarmer.SetActive(true);

            enteredVehicle = true;
            leavedVehicle = false;
        }
    }

    public void switchToChar()
    {
        if (!leavedVehicle)
        {

            btnEnterVehicle.onClick.AddListener(() => switchFunction());
            joystick.GetComponent<UltimateJoystickJAVA>().resetAllSettings();
            controlHandler.FrontLeftWheel.brakeTorque = 50;
            controlHandler.FrontRightWheel.brakeTorque = 50;
            controlHandler.mirrors.gameObject.SetActive(false);
            controlHandler.mirrorsT.gameObject.SetActive(false);

            // The character is placed at the exit point while its CharacterController is still
            // disabled from switchToCab.
            GetComponent<CharacterController>().transform.position = tractorExitPoint.transform.position;

			GetComponent<ThirdPersonController>().enabled = true;
			GetComponent<ThirdPersonCamera>().enabled = true;
			GetComponent<CharacterController>().enabled = true;

			tractorMainCam.SetActive(false);
            tractorHeadCam.SetActive(false);
            steering.SetActive(false);
			tractorControls.SetActive(false);
			tractorFarmer.SetActive(false);

			joystick.SetActive(true);
			characterCam.SetActive(true);
			characterMesh.SetActive(true);

            leavedVehicle = true;
            enteredVehicle = false;
        }
    }

    void switchFunction()
    {
        // Clearing first leaves a single listener, since each switch method adds switchFunction
        // back, so every press alternates between cab and character.
        btnEnterVehicle.onClick.RemoveAllListeners();
        if (!enteredVehicle)
        {
            switchToCab();
        }
        else
        {
            switchToChar();
        }
    }
}
