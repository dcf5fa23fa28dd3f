// Stand-in for the UniWebView plug-in, a native web view: no page is fetched or drawn. Load takes
// url as currentUrl and reports success for an absolute http(s) URL; Show, Hide and
// EvaluatingJavaScript print what they do; a message from the page is parsed and raised.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UniWebViewEdgeInsets { public int top, bottom; }

public class UniWebViewMessage {
	public string rawMessage, path;
	public Dictionary<string, string> args = new Dictionary<string, string>();

	/// <summary>Parses a message such as uniwebview://action?request=gps.</summary>
	public UniWebViewMessage(string raw) {
		rawMessage = raw;
		Uri uri = new Uri(raw);
		path = uri.Host;
		foreach (string pair in uri.Query.TrimStart('?').Split('&', StringSplitOptions.RemoveEmptyEntries)) {
			string[] kv = pair.Split('=', 2);
			args[Uri.UnescapeDataString(kv[0])] = kv.Length > 1 ? Uri.UnescapeDataString(kv[1]) : "";
		}
	}
}

public class UniWebView : MonoBehaviour {
	public string url, currentUrl;
	public UniWebViewEdgeInsets insets = new UniWebViewEdgeInsets();
	public Action<UniWebView, bool, string> OnLoadComplete;
	public Action<UniWebView, UniWebViewMessage> OnReceivedMessage;
	public Action<UniWebView, string> OnEvalJavaScriptFinished;

	public void Load() {
		currentUrl = url;
		print("UniWebView load: " + url);
		bool ok = Uri.TryCreate(url, UriKind.Absolute, out Uri uri) && (uri.Scheme == "http" || uri.Scheme == "https");
		OnLoadComplete?.Invoke(this, ok, ok ? null : "not an absolute http(s) URL: " + url);
	}
	public void Show() { print("UniWebView shown, insets top " + insets.top + " bottom " + insets.bottom); }
	public void Hide() { print("UniWebView hidden"); }
	public void Stop() { }
	public void CleanCache() { }
	/// <summary>No page runs the script, so it finishes with no result.</summary>
	public void EvaluatingJavaScript(string javaScript) {
		print("UniWebView evaluate: " + javaScript);
		OnEvalJavaScriptFinished?.Invoke(this, "");
	}
	/// <summary>The page sends a message (the player's page command).</summary>
	public void Receive(string message) { OnReceivedMessage?.Invoke(this, new UniWebViewMessage(message)); }
}
