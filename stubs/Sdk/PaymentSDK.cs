// Stand-in for the payment SDK (not the SDK; no billing service): every charge is answered unpaid,
// "0,<id>", to handleResult on the object named by setHandleName. There is no gift service.
using UnityEngine;

namespace UMiPaySDK4Unity { }

public class PaymentSDK
{
    static readonly PaymentSDK instance = new PaymentSDK();
    string handleName;
    public static PaymentSDK getInstance { get { return instance; } }

    public void initPaymentSDK() { Debug.Log("PaymentSDK.initPaymentSDK"); }
    public void setHandleName(string gameObjectName) { handleName = gameObjectName; }

    public void doCharge(int productId)
    {
        Debug.Log("PaymentSDK.doCharge " + productId);
        GameObject handler = GameObject.Find(handleName);
        if (handler != null) handler.SendMessage("handleResult", "0," + productId, SendMessageOptions.DontRequireReceiver);
    }

    public bool haveGift() { return false; }
    public void startGetFreeKey(int id) { Debug.Log("PaymentSDK.startGetFreeKey " + id); }
    public void startExchangeGift(int id) { Debug.Log("PaymentSDK.startExchangeGift " + id); }
    public void startShare(string title, string content, string url) { Debug.Log("PaymentSDK.startShare " + title); }
    public void exitGame() { Application.Quit(); }
}
