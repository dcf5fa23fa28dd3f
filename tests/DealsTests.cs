/*
 * Drives the deals web view scene by sending it messages and page URLs, then compares the printed
 * log lines. Send restarts the scene for each message, so each of its checks sees a fresh view;
 * the other tests chain commands with Play.Do on one run. The log shows which page loads, when the
 * view is shown or hidden, and what script is evaluated back into the page.
 */
using System.Globalization;
using System.Text.RegularExpressions;
using Parse;
using UnityEngine;
using Xunit;

public class DealsTests {
	const string Deals = "http://www.dealsapp.example/app/listDeals.html?user=alice";
	/// <summary>
	/// The top and bottom insets leave room for the header and footer.
	/// </summary>
	const string Shown = "UniWebView shown, insets top 120 bottom 96";

	static string Send(string command) => Play.Run("deals alice", "send WebView " + command);

	[Fact]
	public void EachDealTypeLoadsItsPageBetweenHeaderAndFooter() {
		// The wallet type loads view=MyDeals without coordinates, while free and prepaid deals add
		// the device latitude and longitude.
		Assert.EndsWith("load: " + Deals + "&view=MyDeals\nisFUEActive False\n" + Shown + "\nshow web view\n", Send("LoadDealWebPage MyWallet false"));
		Assert.Contains("load: " + Deals + "&lat=-39.8493&long=90.43928&view=FreeDeals\n", Send("LoadDealWebPage FreeDeals false"));
		Assert.Contains("load: " + Deals + "&lat=-39.8493&long=90.43928&view=PrepaidDeals\n", Send("LoadDealWebPage PrepaidDeals false"));
		Assert.Contains("load: " + Deals + "&view=rewards\n", Send("LoadDealWebPage BelvetiaRewards false"));
		// An unknown type loads nothing, and a later show does not bring up the view.
		Assert.DoesNotContain("UniWebView", Play.Run("deals alice", "send WebView LoadDealWebPage Nope false", "send WebView ShowWebView"));
	}

	[Fact]
	public void DuringTheFirstUseGuideTheLoadedPageWaitsForTheNextShow() {
		// While the guide is active the page loads but the view stays hidden until ShowWebView.
		Assert.DoesNotContain(Shown, Send("LoadDealWebPage MyWallet true"));
		Assert.Contains(Shown, Play.Run("deals alice", "send WebView LoadDealWebPage MyWallet true", "send WebView ShowWebView"));
	}

	[Fact]
	public void ThePageRequestsAreAnswered() {
		// storeQR hides the page and puts up the two scan buttons, and hiding the view removes
		// them again.
		Assert.Contains("UniWebView hidden", Play.Run("deals alice", "page uniwebview://action?request=storeQR"));
		Assert.NotNull(GameObject.Find("ScanQRButtonInDeals"));
		Assert.NotNull(GameObject.Find("ScanQRButtonInRewards"));
		Assert.Contains("UniWebView hidden", Play.Do("send WebView HideWebView"));
		Assert.Null(GameObject.Find("ScanQRButtonInDeals"));
		Assert.Null(GameObject.Find("ScanQRButtonInRewards"));
		Assert.Contains("evaluate: gpsResult(-39.8493,90.43928)\njs result: \n", Play.Do("page uniwebview://action?request=gps"));
		// The token is the current Parse user's session token, quoted for the script.
		Assert.Contains("evaluate: sessionTokenResult('" + ParseUser.CurrentUser.SessionToken + "')", Play.Do("page uniwebview://action?request=sessionToken"));
		Assert.Contains("UniWebView hidden", Play.Do("page uniwebview://action?request=closeWebView"));
		// Only the action host is answered, and requests on other hosts are ignored.
		Assert.DoesNotContain("UniWebView", Play.Do("page uniwebview://other?request=closeWebView"));
	}

	[Fact]
	public void CoordinatesKeepTheirPointUnderACommaLocale() {
		Play.Run("deals alice");
		CultureInfo culture = CultureInfo.CurrentCulture;
		// German formats decimals with a comma, yet the URL and the script must still use a point.
		// The finally block restores the culture so later tests are not affected.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try {
			Assert.Contains("&lat=-39.8493&long=90.43928&view=FreeDeals\n", Play.Do("send WebView LoadDealWebPage FreeDeals false"));
			Assert.Contains("evaluate: gpsResult(-39.8493,90.43928)\n", Play.Do("page uniwebview://action?request=gps"));
		} finally {
			CultureInfo.CurrentCulture = culture;
		}
	}

	[Fact]
	public void AScannedStoreRedeemsTheDealNamedInThePageUrl() {
		Play.Run("deals alice", "send WebView LoadDealWebPage MyWallet false", "send WebView ScanQRCode", "set UniWebView currentUrl http://www.dealsapp.example/app/d.html?deal=ABCDEFGHIJ&x=1", "scan 01-11-22-3333");
		Assert.Null(GameObject.Find("ScanQRButtonInDeals"));
		// The view comes back 3 seconds after the scan. The redeem page loads at 5 seconds with
		// the deal from the current page URL's deal parameter and the scanned store code.
		Assert.DoesNotContain(Shown, Play.Do("wait 2.9"));
		Assert.Contains(Shown, Play.Do("wait 0.1"));
		Assert.DoesNotContain("load:", Play.Do("wait 1.9"));
		Assert.Contains("load: http://www.dealsapp.example/app/dealPanel.html?qrScan=1&user=alice&deal=ABCDEFGHIJ&store=01-11-22-3333\n", Play.Do("wait 0.1"));

		// With no deal in the current URL, nothing loads after the scan.
		Play.Run("deals alice", "send WebView LoadDealWebPage MyWallet false", "send WebView ScanQRCode", "scan 01-11-22-3333");
		Assert.DoesNotContain("load:", Play.Do("wait 5"));
	}

	[Fact]
	public void AScanCancelledReturnsToTheWallet() {
		Play.Run("deals alice");
		// The scene was started just before, so this checks that a second start reports the
		// scanner event once, not once per start.
		Assert.Single(Regex.Matches(Play.Run("deals alice", "send WebView ScanQRCode"), "Scanner event"));
		Assert.DoesNotContain("load:", Play.Do("wait 2.9"));
		// After 3 seconds the wallet page loads again.
		Assert.Contains("load: " + Deals + "&view=MyDeals\n", Play.Do("wait 0.1"));
	}
}
