/*
 * Supplies this game's answers to ICsConnector: a fixed game id, settings stored through
 * PersistentStorageManager, scene navigation through Loader or Application.LoadLevel, and
 * per-store Flurry keys. The sound and music setters save the setting, then apply it at once as
 * full or zero volume. The in-app purchase and custom toggle flags live only in static fields, so
 * every instance shares them and they are never saved.
 */
using UnityEngine;
using System;

public class CsVeggieConnector : ICsConnector
{
    private static bool inAppPurchaseEnabled = true;

    private static bool customToggleEnabled = true;

    public Action OnEnableTestMode;

    public int GetGameId()
    {
        return 12;
    }

    public bool GetShowPromotion()
    {
        return PersistentStorageManager.data.showPromotion;
    }

    public void SetShowPromotion(bool on)
    {
		PersistentStorageManager.data.showPromotion = on;
		// Save writes the whole PersistentData object, so each setter persists every field
		// immediately.
		PersistentStorageManager.Save();
    }

    public bool HasSoundSettings()
    {
        return true;
    }

    public bool GetSoundEnabled()
    {
		return PersistentStorageManager.data.playSound;
    }

    public void SetSoundEnabled(bool on)
    {
		PersistentStorageManager.data.playSound = on;
		PersistentStorageManager.Save();
		// On maps to volume 1.0 and off to 0.0.
		AudioVolumeControl.SetSoundVolume(on ? 1.0f : 0.0f);
    }

    public bool GetMusicEnabled()
    {
		return PersistentStorageManager.data.playMusic;
    }

    public void SetMusicEnabled(bool on)
    {
		PersistentStorageManager.data.playMusic = on;
		PersistentStorageManager.Save();
		AudioVolumeControl.SetMusicVolume(on ? 1.0f : 0.0f);
    }

    public void CloseParentsPage()
    {
        // Closing the parents page returns to the shop through the same call the intro uses.
        Loader.LoadShop(false);
    }

    public void OpenParentsPageLandscape()
    {
        Loader.LoadParentsPage();
    }

    public void OpenParentsPagePortrait()
    {
        Application.LoadLevel("CsParentsPagePortrait");
    }

    public void ClosePromoPage()
    {
    }

    public void OpenPromoPage()
    {
    }

    public bool IsOnScreenPromoPage()
    {
        return true;
    }

    public string GetGooglePlayFlurryKey()
    {
        return "YOUR_GOOGLE_PLAY_FLURRY_KEY";
    }

    public string GetIOSFlurryKey()
    {
        return "YOUR_IOS_FLURRY_KEY";
    }

    public string GetSamsungFlurryKey()
    {
        return string.Empty;
    }

    public string GetAmazonFlurryKey()
    {
        return "YOUR_AMAZON_FLURRY_KEY";
    }

    public string GetOfficeFlurryKey()
    {
        return "YOUR_OFFICE_FLURRY_KEY";
    }

    public string GetToysRUsFlurryKey()
    {
        return string.Empty;
    }

    public void EnableTestMode()
    {
        // Invoked only when a handler has been attached; otherwise the call does nothing.
        if (OnEnableTestMode != null)
        {
            OnEnableTestMode();
        }
    }

    public bool HasInAppPurchase()
    {
        return false;
    }

    public bool GetInAppPurchaseEnabled()
    {
        // These getters return the stored flags even though HasInAppPurchase and HasCustomToggle
        // report false.
        return inAppPurchaseEnabled;
    }

    public void SetInAppPurchaseEnabled(bool on)
    {
        inAppPurchaseEnabled = on;
    }

    public bool HasCustomToggle()
    {
        return false;
    }

    public bool GetCustomToggleEnabled()
    {
        return customToggleEnabled;
    }

    public void SetCustomToggleEnabled(bool on)
    {
        customToggleEnabled = on;
    }

    public bool IsApplicationBusy()
    {
        // The app counts as busy while Loader is loading a scene.
        return Loader.isLoading();
    }
}
