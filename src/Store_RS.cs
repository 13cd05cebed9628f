/*
 * Holds the GUITexture buttons for the store's purchase packs, and on each mouse press Update
 * passes the pointer position to MovementControl.
 */
using UnityEngine;

public class Store_RS : MonoBehaviour {
    public GUITexture
        Btn_Buy_NoAds,
        Btn_Buy_MiniPack,
        Btn_Buy_BoosterPack,
        Btn_Buy_ProPack,
        Btn_Buy_SuperPack,
        Btn_Buy_MegaPack,
        Btn_Buy_UltraPack,
        Btn_Buy_SuperSurplusPack;

    void Start() {
    }
    void Update() {
        if (Input.GetMouseButtonDown(0))
            MovementControl(Input.mousePosition);
    }
    void MovementControl(Vector2 position) {
    }
    private void queryInventoryFailedEvent(string error) {
    }
}
