/*
 * Runs an ad-consent check on Android Google Play builds and shows privacy and consent buttons
 * based on the result. Awake fetches the dispatcher and plugin singletons, so Start can configure
 * the plugin, subscribe handlers and request the consent status; OnDestroy removes the same
 * handlers. Each plugin callback hands its work to the dispatcher. The update callback stores
 * region and status in static fields, opens the consent form for undecided EU users, then reveals
 * the buttons. The button handlers open the form on demand, open the privacy page, or quit.
 */
using AUP;
using System;
using UnityEngine;
using UnityEngine.UI;

public class GDPRController : MonoBehaviour
{
    public Button btnPrivacy;
    public Button btnConsent;

    const string TAG = "[GDPRAdmob]: ";
    GDPRAdmobPlugin gdprAdmobPlugin;

    /// <summary>
    /// Static, so other code can read the last reported region and status; they stay false and 0
    /// until a check reports back.
    /// </summary>
    public static bool userInEU = false;
    public static int consentUserStatus = 0;

    Dispatcher dispatcher;

    public bool removeAdFreeOption = true;
    static Action mo;
    static Action mp;

    /// <summary>
    /// Two slots; Start fills only the first before the array goes to the consent check.
    /// </summary>
    string[] publisherIDS = new String[2];

    string privacyURL = "http://www.gamestudio.example/privacy.html";

    private void Awake()
    {
        dispatcher = Dispatcher.GetInstance();
        gdprAdmobPlugin = GDPRAdmobPlugin.GetInstance();

    }

    // Use this for initialization
    void Start()
    {
        // Both buttons start hidden and appear only after a consent update, so on other platforms
        // they stay hidden.
        btnPrivacy.gameObject.SetActive(false);
        btnConsent.gameObject.SetActive(false);

        if (Application.platform == RuntimePlatform.Android && GamePlay.androidversion == AndroidVersion.GooglePlayVersion)
        {
            Debug.Log("Entra Privacy Enabled: " + btnPrivacy.enabled);
            Debug.Log("Consent Enabled: " + btnConsent.enabled);


            int isDebug = GamePlay.isTesting ? 1 : 0;
            gdprAdmobPlugin.SetDebug(isDebug);
            gdprAdmobPlugin.Init();

            if (GamePlay.isTesting)
            {
                gdprAdmobPlugin.SetTestDevice(GamePlay.deviceID);
                gdprAdmobPlugin.SetToEU(true);

            }



            // Handlers are attached before the check is requested, so its result has somewhere to
            // go.
            AddListener();
            publisherIDS[0] = "pub-XXXXXXXXXXXXXXXX";//add here your publisher ids like pub-xxx

            if (gdprAdmobPlugin != null)
            {
                gdprAdmobPlugin.CheckConsent(publisherIDS);
            }
        }


    }

    void OnDestroy()
    {
        // Detaches from the plugin so it no longer calls handlers of a destroyed component;
        // removing a handler that was never added leaves a C# event unchanged.
        RemoveListener();
    }

    private void AddListener()
    {
        gdprAdmobPlugin.OnConsentInfoUpdated += OnConsentInfoUpdated;
        gdprAdmobPlugin.OnFailedToUpdateConsentInfo += OnFailedToUpdateConsentInfo;
        gdprAdmobPlugin.OnPrivacyURLMalformedError += OnPrivacyURLMalformedError;
        gdprAdmobPlugin.OnConsentFormLoaded += OnConsentFormLoaded;
        gdprAdmobPlugin.OnConsentFormOpened += OnConsentFormOpened;
        gdprAdmobPlugin.OnConsentFormClosed += OnConsentFormClosed;
        gdprAdmobPlugin.OnConsentFormError += OnConsentFormError;
    }

    private void RemoveListener()
    {
        gdprAdmobPlugin.OnConsentInfoUpdated -= OnConsentInfoUpdated;
        gdprAdmobPlugin.OnFailedToUpdateConsentInfo -= OnFailedToUpdateConsentInfo;
        gdprAdmobPlugin.OnPrivacyURLMalformedError -= OnPrivacyURLMalformedError;
        gdprAdmobPlugin.OnConsentFormLoaded -= OnConsentFormLoaded;
        gdprAdmobPlugin.OnConsentFormOpened -= OnConsentFormOpened;
        gdprAdmobPlugin.OnConsentFormClosed -= OnConsentFormClosed;
        gdprAdmobPlugin.OnConsentFormError -= OnConsentFormError;
    }


    public void ClickExit()
    {
        Application.Quit();
    }

    void LoadConsentForm()
    {
        if (gdprAdmobPlugin != null)
        {
            gdprAdmobPlugin.LoadConsentForm();
        }
    }

    void ShowConsentForm()
    {
        // Creates the form with the privacy URL and ad-free option, loads it, then shows it.
        if (gdprAdmobPlugin != null)
        {
            gdprAdmobPlugin.CreateConsentForm(privacyURL, removeAdFreeOption);
            LoadConsentForm();
            gdprAdmobPlugin.ShowConsentForm();
        }
    }

    void OnConsentInfoUpdated(int consentStatus, bool isInEU)
    {
        // The handler body runs through the dispatcher instead of directly inside the plugin
        // callback; every callback below does the same.
        dispatcher.InvokeAction(() =>
        {
            Debug.Log(TAG + " OnConsentInfoUpdated");
            Debug.Log(" consentStatus: " + consentStatus);
            Debug.Log(" isInEU: " + isInEU);

            userInEU = isInEU;
            consentUserStatus = consentStatus;

            /// 0: PERSONALIZED (consent provided)
            /// 1: NON_PERSONALIZED (consent declined)
            /// 2: UNKNOWN (undecided)
            switch (consentStatus)
            {
                case 0:
                    break;
                case 1:
                    break;
                case 2:
                    // Only an undecided status from an EU user opens the form: status 2 with
                    // isInEU false leaves it closed and shows only the privacy button.
                    if (isInEU)
                    {
                        ShowConsentForm();
                    }
                    break;
                default:
                    break;
            }

            // Runs for every status, so the buttons appear after any successful update.
            ShowConsentButtons();

        });

    }

    void OnFailedToUpdateConsentInfo(string error)
    {
        dispatcher.InvokeAction(() =>
        {
            Debug.Log(TAG + " OnFailedToUpdateConsentInfo");
            Debug.Log(" error: " + error);
        });
    }

    void OnPrivacyURLMalformedError(string privacyUrl)
    {
        dispatcher.InvokeAction(() =>
        {
            Debug.Log(TAG + " OnPrivacyURLMalformedError");
            Debug.Log(" privacyUrl: " + privacyUrl);
        });
    }

    void OnConsentFormLoaded()
    {
        dispatcher.InvokeAction(() =>
        {
            Debug.Log(TAG + " OnConsentFormLoaded");
        });
    }

    void OnConsentFormOpened()
    {
        dispatcher.InvokeAction(() =>
        {
            Debug.Log(TAG + " OnConsentFormOpened");
        });
    }

    void OnConsentFormClosed(int consentStatus, bool userPrefersAdFree)
    {
        dispatcher.InvokeAction(() =>
        {
            Debug.Log(TAG + " OnConsentFormClosed");
            Debug.Log(" consentStatus: " + consentStatus);
            Debug.Log(" userPrefersAdFree: " + userPrefersAdFree);

            // The form's result is stored here, as is the status a check reports.
            consentUserStatus = consentStatus;

            switch (consentStatus)
            {
                /// 0: PERSONALIZED (consent provided)
                /// 1: NON_PERSONALIZED (consent declined)

                case 0:
                    break;
                case 1:
                    break;
                case 2:
                    break;
                default:
                    break;
            }
        });
    }

    void OnConsentFormError(string error)
    {
        dispatcher.InvokeAction(() =>
        {
            Debug.Log(TAG + " OnConsentFormError");
            Debug.Log(" error: " + error);
        });
    }

    public void ClickShowConsent()
    {
        // Same create, load and show sequence as ShowConsentForm, triggered from the consent
        // button.
        if (gdprAdmobPlugin != null)
        {
            gdprAdmobPlugin.CreateConsentForm(privacyURL, removeAdFreeOption);
            LoadConsentForm();
            gdprAdmobPlugin.ShowConsentForm();
        }
    }

    public void ClickPrivacyLink()
    {
        Application.OpenURL(privacyURL);
    }

    void ShowConsentButtons()
    {
        // EU users get both buttons; everyone else gets only the privacy link.
        if (userInEU)
        {
            btnPrivacy.gameObject.SetActive(true);
            btnConsent.gameObject.SetActive(true);
        }
        else
        {
            btnPrivacy.gameObject.SetActive(true);
            btnConsent.gameObject.SetActive(false);
        }
    }


}
