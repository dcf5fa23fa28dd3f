using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using MiniJSON;
using Parse;

/// <summary>
/// Loads the deal pages in a UniWebView, answers the page's requests for GPS, the session token and
/// QR scans, and keeps the view clear of the header and footer.
/// </summary>
public class WebView : MonoBehaviour
{
    public GameObject scanQRButtonInDeals;
    public GameObject scanQRButtonInRewards;
    public RectTransform dealsTab;

    public string storeID = "01-11-22-3333";
    public double latitude = -39.8493;
    public double longitude = 90.43928;

    string url;

    UniWebView uniWebView;

    bool validURL;

    FindRectTransformOffsets rectOffsets;
    public static bool isFUEActive;
    
    // UNITY EVENT FUNCTIONS

	void Awake()
    {
        // Looked up in Awake because OnEnable runs before Start and subscribes to this view's
        // events.
        uniWebView = FindObjectOfType<UniWebView>();
    }

    // Use this for initialization
    void Start ()
    {
        rectOffsets = FindObjectOfType<FindRectTransformOffsets>();

        EasyCodeScanner.Initialize();
    }

    void OnEnable()
    {
        EasyCodeScanner.OnScannerMessage += ScanQRCodeCompleted;
        EasyCodeScanner.OnScannerEvent += ScannerEvents;

        uniWebView.OnLoadComplete += OnLoadComplete;
        uniWebView.OnReceivedMessage += OnReceivedMessage;
        uniWebView.OnEvalJavaScriptFinished += OnEvalJavaScriptFinished;
    }

    void OnDisable()
    {
        EasyCodeScanner.OnScannerMessage -= ScanQRCodeCompleted;
        EasyCodeScanner.OnScannerEvent -= ScannerEvents;

        uniWebView.Stop();
        uniWebView.OnLoadComplete -= OnLoadComplete;
        uniWebView.OnReceivedMessage -= OnReceivedMessage;
        uniWebView.OnEvalJavaScriptFinished -= OnEvalJavaScriptFinished;
    }
    
    // PUBLIC FUNCTIONS

    /// <summary>
    /// Display the Supplied Web page.
    /// </summary>
    public void LoadDealWebPage(string dealType, bool fueState)
    {
        isFUEActive = fueState;

        url = "http://www.dealsapp.example/app/listDeals.html?user=" + ParseUser.CurrentUser.ObjectId;

        switch (dealType)
        {
            case "MyWallet":
                url = url + "&view=MyDeals";
                LoadPage();
                break;
            case "FreeDeals":
                // InvariantCulture keeps '.' as the decimal separator, e.g. "-39.8493" rather than
                // "-39,8493" under a comma locale.
                url = url + "&lat=" + latitude.ToString(CultureInfo.InvariantCulture) + "&long=" + longitude.ToString(CultureInfo.InvariantCulture) + "&view=FreeDeals";
                LoadPage();
                break;
            case "PrepaidDeals":
                url = url + "&lat=" + latitude.ToString(CultureInfo.InvariantCulture) + "&long=" + longitude.ToString(CultureInfo.InvariantCulture) + "&view=PrepaidDeals";
                LoadPage();
                break;
            case "BelvetiaRewards":
                url = url + "&view=rewards";
                LoadPage();
                break;
            default:
                // An unknown dealType loads nothing, and validURL stays false so ShowWebView will
                // not show the view.
                validURL = false;
                break;
        }
    }
    
    /// <summary>
    /// Load the page.
    /// </summary>
    void LoadPage()
    {
        // Insets are set before loading so the page is laid out between the header and the footer.
        SetWebViewDisplayOffsets();

        uniWebView.CleanCache();

        // Set before Load so ShowWebView, reached from OnLoadComplete, sees a valid page.
        validURL = true;
        uniWebView.url = url;
        uniWebView.Load();
    }
    
    /// <summary>
    /// Called when the web page has finished loading.
    /// </summary>
    void OnLoadComplete(UniWebView webView, bool success, string errorMessage)
    {
        if (success)
        {
            ShowWebView();
        }
        else
        {
            UnityEngine.Debug.Log("Something wrong in webview loading: " + errorMessage);
        }
    }

    /// <summary>
    /// Does a simply webView.Show() command, but checks that the requested web page is valid.
    /// </summary>
    public void ShowWebView()
    {
        UnityEngine.Debug.Log("isFUEActive " + isFUEActive);
        // only show is valid page, and if its not being shown during the FUE
        if (validURL && isFUEActive == false)
        {
            uniWebView.Show();
            UnityEngine.Debug.Log("show web view");
        }

        // Reset after every attempt, so an active FUE holds back only the next show.
        isFUEActive = false;
    }
    
    /// <summary>
    /// Simply hides the WebView and disables the scanQRButton as well.
    /// </summary>
    public void HideWebView()
    {
        uniWebView.Hide();
        scanQRButtonInDeals.SetActive(false);
        scanQRButtonInRewards.SetActive(false);
    }
    
    /// <summary>
    /// Handle receiving request messages from the web page.
    /// </summary>
    /// <param name="webView">Web view.</param>
    /// <param name="message">Message.</param>
    void OnReceivedMessage(UniWebView webView, UniWebViewMessage message)
    {
        UnityEngine.Debug.Log("Received a message from native");
        UnityEngine.Debug.Log(message.rawMessage);

        if (string.Equals(message.path, "action"))
        {
            UnityEngine.Debug.Log("request received!");

            // scan qr code button has been pressed.
            if (string.Equals(message.args["request"], "storeQR")) // compare strings
            {
                DisplayScanQRCodeButton();
            }
            // response with GPS coordinates;
            else if (string.Equals(message.args["request"], "gps")) // compare strings
            {
                RespondWithGPS();
            }
            // respond with the session token;
            else if (string.Equals(message.args["request"], "sessionToken")) // compare strings
            {
                RespondWithSessionToken();
            }
            // close the web view
            else if (string.Equals(message.args["request"], "closeWebView")) // compare strings
            {
                uniWebView.Hide();
            }
        }
    }
    
    // PRIVATE FUNCTIONS

    /// <summary>
    /// Display the scan QR code button.
    /// </summary>
    void DisplayScanQRCodeButton()
    {
        uniWebView.Hide();
        scanQRButtonInDeals.SetActive(true);
        scanQRButtonInRewards.SetActive(true);
    }

    public void ScanQRCode()
    {
        print("scan button pressed");

        scanQRButtonInDeals.SetActive(false);
        scanQRButtonInRewards.SetActive(false);

        storeID = string.Empty;
        // storeID is emptied first so ScannerEvents and WaitForScanCompleted can tell whether a
        // scan result has arrived.
        EasyCodeScanner.launchScanner(true, "Scanning...", 64, false);
    }

    void ScanQRCodeCompleted(string data)
    {
        storeID = data; // used to access the WebView URL

        print("QR Scan storeID: "+storeID);
        
        StartCoroutine("DelayedWebViewRedemption");
    }

    void ScannerEvents(string scannerEvent)
    {
        print("Scanner event: " + scannerEvent);

        // Only starts the cancel check while no scan result is held. ScanQRCode empties storeID
        // before it launches the scanner.
        if ((scannerEvent == "EVENT_OPENED") && (storeID == string.Empty))
        {
            StartCoroutine("WaitForScanCompleted");
        }
    }

    IEnumerator WaitForScanCompleted()
    {
        yield return new WaitForSeconds(3.0f);

        // No scan data after 3 s counts as a cancel, and the wallet view is reloaded.
        if (storeID == string.Empty)
        {
            print("Scanner cancel button pressed");
            LoadDealWebPage("MyWallet", false);
        }
    }

    /// <summary>
    /// Waits 3 s before showing the web view, then 2 s more before building the redemption URL from
    /// the current page.
    /// </summary>
    IEnumerator DelayedWebViewRedemption()
    {
        yield return new WaitForSeconds(3.0f);

        ShowWebView();

        yield return new WaitForSeconds(2.0f);

        RespondWithStoreQRCode();
    }
    
    /// <summary>
    /// Reads the deal id from the page still loaded from before the scan, so this must run before
    /// LoadPage replaces the URL.
    /// </summary>
    void RespondWithStoreQRCode()
    {
        // get deal id from url
        int index = uniWebView.currentUrl.IndexOf("deal=");

        if (index == -1)
        {
            return;
        }

        // get the deal string
        string offerID =  uniWebView.currentUrl.Substring( index + 5, 10);

        // The scanned storeID is percent-escaped because it can hold any characters.
        url = "http://www.dealsapp.example/app/dealPanel.html?qrScan=1&user=" + ParseUser.CurrentUser.ObjectId + "&deal=" + offerID + "&store=" + System.Uri.EscapeDataString(storeID);

        LoadPage();
    }
    
    void RespondWithGPS()
    {
        uniWebView.EvaluatingJavaScript("gpsResult(" + latitude.ToString(CultureInfo.InvariantCulture) + "," + longitude.ToString(CultureInfo.InvariantCulture) + ")");
    }

    void RespondWithSessionToken()
    {
        uniWebView.EvaluatingJavaScript("sessionTokenResult('" + ParseUser.CurrentUser.SessionToken + "')");
    }
    
    void OnEvalJavaScriptFinished(UniWebView webView, string result)
    {
        UnityEngine.Debug.Log("js result: " + result);
    }
    
    /// <summary>
    /// Sets the web view display offsets so the webPage does not display behind the header/footer.
    /// </summary>
    void SetWebViewDisplayOffsets()
    {
        // calculate the offsets for the top and bottom of the screen
        rectOffsets.CalcDisplayOffesets();
        
        // The casts drop any fraction, e.g. 88.7 becomes 88.
        uniWebView.insets.top = (int)rectOffsets.Top;
        uniWebView.insets.bottom = (int)rectOffsets.Bottom;
    }
}
