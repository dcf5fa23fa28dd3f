// Stand-in for the EasyCodeScanner plug-in, a camera scanner: no camera; launching reports the
// scanner opened, and the player hands it the code it reads (OnScannerMessage).
using System;
using UnityEngine;

public static class EasyCodeScanner {
	public static Action<string> OnScannerMessage, OnScannerEvent;
	public static void Initialize() { }
	public static void launchScanner(bool showUI, string text, int symbols, bool forceLandscape) {
		Debug.Log("EasyCodeScanner opened: " + text);
		OnScannerEvent?.Invoke("EVENT_OPENED");
	}
}
