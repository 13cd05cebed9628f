/*
 * Turns taps on the full-screen menu ad into actions. It raycasts from the first touch; a press
 * hitting MenuAd asks OBMENOAdsManager to open the store link, and a press hitting CloseButton
 * hides this object and asks the manager to close the ad.
 */
using UnityEngine;

public class MenuAdButtonHandler : MonoBehaviour
{
    public Camera MainCamera;
    public GameObject MenuAd;
    public GameObject CloseButton;

    private Ray ray;
    private RaycastHit hit;
    private Vector3 touchPosition;

    private void Start()
    {
        if (MainCamera == null)
        {
            MainCamera = Camera.main;
        }
    }

    private void Update()
    {

		// Taps are ignored while the manager reports another of its screens as showing.
		if(OBMENOAdsManager.Instance.IsMoreGamesShowing || OBMENOAdsManager.Instance.IsExitShowing){
			return;
		}
		if (Input.touchCount <= 0) {
			return;
		}

		touchPosition = Input.GetTouch(0).position;
		ray = MainCamera.ScreenPointToRay(touchPosition);
		if (Physics.Raycast(ray, out hit))
		{

			if (Input.GetMouseButtonDown(0))
			{
				if (hit.collider.gameObject == MenuAd)
				{
					Debug.Log("MenuAd Clicked");
					OBMENOAdsManager.Instance.LoadMarketURL();
				}
				else if (hit.collider.gameObject == CloseButton)
				{
					Debug.Log("Closed Menu Ad");
					gameObject.SetActive(false);
					OBMENOAdsManager.Instance.CloseMenuAd();
				}
			}
		}

    }

}
