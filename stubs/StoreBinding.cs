// Stand-in for the phone's app store binding. It answers as a device on which nothing has been
// bought: StartStore reports LoadingProducts, then LoadedProducts, and every request is cancelled.
// Like the device's binding it calls back into the game by message, to the cash shop's object.
using UnityEngine;

public class StoreBinding : MonoBehaviour {
	const string listener = "CashShopController";
	string answer;

	static void Answer(string message, float delay) {
		GameObject shop = GameObject.Find(listener);
		if (shop) {
			StoreBinding b = shop.AddComponent<StoreBinding>();
			b.answer = message;
			b.Invoke("SendAnswer", delay);
		}
	}

	void SendAnswer() {
		Destroy(this);
		SendMessage(answer);
	}

	public static void StartStore() {
		GameObject shop = GameObject.Find(listener);
		if (shop)
			shop.SendMessage("LoadingProducts");
		Answer("LoadedProducts", 1);
	}

	public static void RequestItem(int num) {
		Answer("TransactionCancelled", 1);
	}
}
