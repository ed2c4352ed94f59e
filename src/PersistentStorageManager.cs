/*
 * Keeps the saved settings and pending delivery state in PlayerPrefs as one string of key=value
 * pairs joined by '&' under the key "data". The data property reads and parses that string on
 * first access and caches the result. If the string fails to parse, it is deleted and replaced
 * with defaults. Callers change fields on the cached object, then call Save to write it back.
 */
using UnityEngine;
using System.Collections.Generic;

public class PersistentData
{
    /// <summary>
    /// Field initialisers are the defaults for a first run or after a failed load.
    /// </summary>
    public bool showPromotion = true;
    public bool showPurchase = true;
    public bool playSound = true;
    public bool playMusic = true;
    public SystemLanguage language = SystemLanguage.English;
    public AnimalType vehicleAnimalType;
    public FruitType vehicleFruitType;
    public bool deliveryWaiting;

    public PersistentData()
    {
        // Both start as None, which satisfies the both-or-neither rule that FromString checks.
        this.vehicleAnimalType = AnimalType.None;
        this.vehicleFruitType = FruitType.None;
    }

    public string ToSaveString()
    {
        List<string> parts = new List<string>();
        parts.Add("showPromotion=" + showPromotion.ToString());
        parts.Add("showPurchase=" + showPurchase.ToString());
        parts.Add("playSound=" + playSound.ToString());
        parts.Add("playMusic=" + playMusic.ToString());
        parts.Add("language=" + language.ToString());
        parts.Add("deliveryWaiting=" + deliveryWaiting.ToString());
        parts.Add("vehicleAnimalType=" + vehicleAnimalType.ToString());
        parts.Add("vehicleFruitType=" + vehicleFruitType.ToString());
        // Defaults give
        // "showPromotion=True&showPurchase=True&playSound=True&playMusic=True&language=English&deliveryWaiting=False&vehicleAnimalType=None&vehicleFruitType=None".
        return string.Join("&", parts.ToArray());
    }

    public bool FromString(string data)
    {
        List<string> parts = new List<string>(data.Split('&'));

        Dictionary<string, string> dict = new Dictionary<string, string>();

        foreach (string part in parts)
        {
            string[] keyValue = part.Split('=');
            // A part without exactly one '=' rejects the whole string before any field is changed.
            if (keyValue.Length != 2)
            {
                return false;
            }
            // If a key appears twice, the later value wins.
            dict[keyValue[0]] = keyValue[1];
        }

        try
        {
            foreach (KeyValuePair<string, string> pair in dict)
            {
                // Unknown keys are ignored, and keys that are absent keep this object's current
                // values.
                switch (pair.Key)
                {
                    case "showPromotion":
                        // bool.Parse and Enum.Parse throw on text they cannot read. That is caught
                        // below and turned into false, so the caller discards the partly filled
                        // object.
                        this.showPromotion = bool.Parse(pair.Value);
                        break;

                    case "showPurchase":
                        this.showPurchase = bool.Parse(pair.Value);
                        break;

                    case "playSound":
                        this.playSound = bool.Parse(pair.Value);
                        break;

                    case "playMusic":
                        this.playMusic = bool.Parse(pair.Value);
                        break;

                    case "language":
                        this.language = (SystemLanguage)System.Enum.Parse(typeof(SystemLanguage), pair.Value);
                        break;

                    case "vehicleAnimalType":
                        this.vehicleAnimalType = (AnimalType)System.Enum.Parse(typeof(AnimalType), pair.Value);
                        break;
                    case "vehicleFruitType":
                        this.vehicleFruitType = (FruitType)System.Enum.Parse(typeof(FruitType), pair.Value);
                        break;
                    case "deliveryWaiting":
                        this.deliveryWaiting = bool.Parse(pair.Value);
                        break;
                }
            }

            var animalHasValue = this.vehicleAnimalType != AnimalType.None;
            var fruitHasValue = this.vehicleFruitType != FruitType.None;

            // The vehicle animal and fruit must be both set or both None; a mismatch fails the
            // load.
            if (animalHasValue != fruitHasValue)
            {
                throw new System.Exception("animalHasValue != fruitHasValue");
            }

            // A waiting delivery requires a fruit type.
            if (this.deliveryWaiting && !fruitHasValue)
            {
                throw new System.Exception("deliveryWaiting && !fruitHasValue");
            }
        }
        catch (System.Exception ex)
        {
            Debug.Log("exception while parsing saved data " + ex.Message);
            return false;
        }

        return true;
    }
}

public class PersistentStorageManager
{
    private static PersistentData _data = null;

    public static PersistentData data
    {
        get
        {
            // Loading runs once; later reads return the cached object.
            if (_data == null)
            {
                PersistentData d = new PersistentData();

                if (PlayerPrefs.HasKey("data"))
                {
                    string buf = PlayerPrefs.GetString("data");
                    Debug.Log("from prefs: " + buf);
                    if (!d.FromString(buf))
                    {
                        // The unreadable string is removed so it is not parsed again next launch.
                        PlayerPrefs.DeleteKey("data");
                        d = new PersistentData();
                    }
                }

                _data = d;
            }

            return _data;
        }
    }

    public static void Save()
    {
        // Save uses the cached object directly, so data must have been read at least once
        // beforehand.
        string buf = _data.ToSaveString();
        Debug.Log("to prefs: " + buf);

        if (buf != null)
        {
            PlayerPrefs.SetString("data", buf);
        }
    }
}
