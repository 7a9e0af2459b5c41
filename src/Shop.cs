/*
 * Hides both shop panels whenever the shop is enabled. Each purchase button passes its own product
 * code to EasySDK.CallPay with the flag set to true, and each back button hides its panel again.
 */
using UnityEngine;

public class Shop : MonoBehaviour {

    public GameObject shopCandyPoketObj;

	void OnEnable () {
        shopCandyPoketObj.SetActive(false);
        // This field is declared in the ShopUnLockedLevel region further down, and it works here
        // because field order doesn't matter in C#.
        shopUnlockedLevelObj.SetActive(false);
    }

    #region "ShopCandy"
    void Btn_0_1() {
        EasySDK.CallPay("002", true);
    }
    void Btn_1() {
        EasySDK.CallPay("003", true);
    }
    void Btn_2() {
        EasySDK.CallPay("004", true);
    }
    void Btn_3() {
        EasySDK.CallPay("005", true);
    }
    void Btn_4() {
        EasySDK.CallPay("006", true);
    }
    void Btn_5() {
        EasySDK.CallPay("007", true);
    }
    void Btn_6() {
        EasySDK.CallPay("008", true);
    }
    void Btn_8() {
        EasySDK.CallPay("009", true);
    }
    void Btn_Back() {
        shopCandyPoketObj.SetActive(false);
    }
    #endregion



    #region "ShopUnLockedLevel"
    public GameObject shopUnlockedLevelObj;
    void BtnClick2_Back() {
        shopUnlockedLevelObj.SetActive(false);
    }
    void BtnClick2_10() {
        EasySDK.CallPay("010", true);
    }
    #endregion
}
