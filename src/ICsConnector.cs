/// <summary>
/// What the parents' and promotion pages ask of the game: its id, its settings and page changes.
/// CsVeggieConnector is this game's connector.
/// </summary>
public interface ICsConnector {
	int GetGameId();

	bool GetShowPromotion();
	void SetShowPromotion(bool on);

	bool HasSoundSettings();
	bool GetSoundEnabled();
	void SetSoundEnabled(bool on);
	bool GetMusicEnabled();
	void SetMusicEnabled(bool on);

	void CloseParentsPage();
	void OpenParentsPageLandscape();
	void OpenParentsPagePortrait();
	void ClosePromoPage();
	void OpenPromoPage();
	bool IsOnScreenPromoPage();

	string GetGooglePlayFlurryKey();
	string GetIOSFlurryKey();
	string GetSamsungFlurryKey();
	string GetAmazonFlurryKey();
	string GetOfficeFlurryKey();
	string GetToysRUsFlurryKey();

	void EnableTestMode();

	bool HasInAppPurchase();
	bool GetInAppPurchaseEnabled();
	void SetInAppPurchaseEnabled(bool on);

	bool HasCustomToggle();
	bool GetCustomToggleEnabled();
	void SetCustomToggleEnabled(bool on);

	bool IsApplicationBusy();
}
