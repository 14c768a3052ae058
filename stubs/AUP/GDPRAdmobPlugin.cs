// Stand-in for the AUP consent plugin: the consent status (kept in PlayerPrefs) and EU flag, and a consent form that closes with the user's answer.
using System;
using UnityEngine;

namespace AUP
{
	public class GDPRAdmobPlugin
	{
		// 0: personalized, 1: non-personalized, 2: unknown.
		public event Action<int, bool> OnConsentInfoUpdated;
		public event Action<string> OnPrivacyURLMalformedError;
		public event Action OnConsentFormLoaded;
		public event Action OnConsentFormOpened;
		public event Action<int, bool> OnConsentFormClosed;
		public event Action<string> OnConsentFormError;
		// Never raised: the consent information is always at hand.
#pragma warning disable 0067
		public event Action<string> OnFailedToUpdateConsentInfo;
#pragma warning restore 0067

		// The user's answer on the form, handed in by the host; none is non-personalized.
		public static int? userAnswer;

		static GDPRAdmobPlugin instance;

		const string StatusKey = "AUP.consentStatus";
		bool inEU;
		bool formCreated;
		bool formLoaded;

		public static GDPRAdmobPlugin GetInstance()
		{
			if (instance == null) {
				instance = new GDPRAdmobPlugin();
			}
			return instance;
		}

		public void SetDebug(int debug)
		{
		}

		public void Init()
		{
		}

		public void SetTestDevice(string deviceId)
		{
		}

		public void SetToEU(bool isInEU)
		{
			inEU = isInEU;
		}

		public void CheckConsent(string[] publisherIds)
		{
			if (OnConsentInfoUpdated != null) {
				OnConsentInfoUpdated(PlayerPrefs.GetInt(StatusKey, 2), inEU);
			}
		}

		public void CreateConsentForm(string privacyUrl, bool removeAdFreeOption)
		{
			Uri uri;
			formLoaded = false;
			formCreated = Uri.TryCreate(privacyUrl, UriKind.Absolute, out uri)
				&& (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
			if (!formCreated && OnPrivacyURLMalformedError != null) {
				OnPrivacyURLMalformedError(privacyUrl);
			}
		}

		public void LoadConsentForm()
		{
			if (!formCreated) {
				FormError("consent form not created");
				return;
			}
			formLoaded = true;
			if (OnConsentFormLoaded != null) {
				OnConsentFormLoaded();
			}
		}

		// The form opens and closes at once with the user's answer, which is kept across launches.
		public void ShowConsentForm()
		{
			if (!formLoaded) {
				FormError("consent form not loaded");
				return;
			}
			formCreated = false;
			formLoaded = false;
			if (OnConsentFormOpened != null) {
				OnConsentFormOpened();
			}
			int consentStatus = userAnswer ?? 1;
			PlayerPrefs.SetInt(StatusKey, consentStatus);
			PlayerPrefs.Save();
			if (OnConsentFormClosed != null) {
				OnConsentFormClosed(consentStatus, false);
			}
		}

		void FormError(string error)
		{
			if (OnConsentFormError != null) {
				OnConsentFormError(error);
			}
		}
	}
}
