/*
 * Drives the popup ad that OBMENOAdsManager.InstantiatePopupAd creates: SetPositions applies any
 * supplied textures and places the two icons mirrored near the camera's side edges, and Update
 * raycasts the first touch through PopupCamera and opens the link of the icon it hits.
 */
using UnityEngine;
public class OBMENOPopupAd : MonoBehaviour {
	public Camera PopupCamera;
	public GameObject LeftIcon;
	public GameObject RightIcon;
	public GameObject MoreGames;
	[HideInInspector]
	public string LeftURL;
	[HideInInspector]
	public string RightURL;

	[HideInInspector]
	public string PublisherName;
	[HideInInspector]
	public Texture2D LeftIconTexture;
	[HideInInspector]
	public Texture2D RightIconTexture;
	[HideInInspector]
	public Texture2D MoreGamesIconTexture;
	private Ray ray;
	private RaycastHit hit;
	private Vector3 touchPosition;
	private float height;
	private float width;
	[HideInInspector]
	public float offSet = 0.25f;
	string moreGamesURL = "market://details?id={0}";
	void Start () {

	}
	void Update () {
		if(Input.touchCount>0)
		{
			touchPosition = Input.GetTouch(0).position;
			ray = PopupCamera.ScreenPointToRay(touchPosition);
			// A hit acts only on the frame when the mouse-button-down check is also true, so a
			// held touch fires once.
			if(Physics.Raycast(ray,out hit))
			{
				if (Input.GetMouseButtonDown (0)) {
					if (hit.collider.gameObject == LeftIcon) {
						Application.OpenURL (LeftURL);
					}
					else if (hit.collider.gameObject == RightIcon) {
						Application.OpenURL (RightURL);
					}
					else if (hit.collider.gameObject == MoreGames) {
						// With NeedMoreGames on, the market details link is built from
						// PublisherName; otherwise the manager's publisher search opens.
						if (OBMENOAdsManager.Instance.NeedMoreGames) {
							string url = string.Format (moreGamesURL, PublisherName);
							Debug.Log ("URL : " + url);
							Application.OpenURL (url);
						} else {
							Debug.Log ("Came Publisher");
							OBMENOAdsManager.Instance.ShowMoreGames ();
						}
					}
				}
			}
		}
	}
	public void SetPositions()
	{
		// An orthographic camera sees twice orthographicSize in height. Example: size 5 and aspect
		// 1.5 give height 10 and width 15; an icon of x scale 2 with offSet 0.25 lands at x = 7.5
		// - 1 - 0.25 = 6.25 on the right and -6.25 on the left, keeping LeftIcon's y and z.
		height = PopupCamera.orthographicSize*2;
		width = PopupCamera.aspect*height;
		if(LeftIconTexture != null)
			LeftIcon.renderer.material.mainTexture = LeftIconTexture;
		if(RightIconTexture != null)
			RightIcon.renderer.material.mainTexture = RightIconTexture;
		if(MoreGamesIconTexture != null)
			MoreGames.renderer.material.mainTexture = MoreGamesIconTexture;
		Vector3 position = LeftIcon.transform.position;
		position.x = width/2 - LeftIcon.transform.localScale.x/2 - offSet;
		RightIcon.transform.position = position;
		position.x *= -1;
		LeftIcon.transform.position = position;
	}
}
