/*
 * Grants crystals for completed in-app purchases. On Android the receipt is first sent to a
 * validation server, and only a reply of exactly true credits the product. Other platforms credit
 * immediately.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

public class CustomIAPListener : MonoBehaviour
{
    public void IAPListen(Product product)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            StartCoroutine(ValidateIAP(product));
        } else
        {
            GetItem(product);
        }
    }

    IEnumerator ValidateIAP(Product product)
    {
        WWW wwwUrl = new WWW("http://www.game-server.example:3001/googleiap/receipt/validation?RawReceipt="+product.receipt);
        yield return wwwUrl;

        Debug.Log(wwwUrl.text);

        // Any other response body grants nothing.
        if (wwwUrl.text == "true") {
            GetItem(product);
        }
    }

    void GetItem(Product product)
    {
        Debug.Log("??");
        // Product ids not listed here credit nothing.
        switch (product.definition.id)
        {
            case "10cristal":
                PlayerData.cristal += 10;
                break;
            case "55cristal":
                PlayerData.cristal += 55;
                break;
            case "120cristal":
                PlayerData.cristal += 120;
                break;
            case "400cristal":
                PlayerData.cristal += 400;
                break;
            case "660cristal":
                PlayerData.cristal += 660;
                break;
        }
    }
}
