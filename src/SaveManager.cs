/*
 * Persists login details, server addresses, settings and per-player progress in Unity's
 * PlayerPrefs through pairs of static Save and Get methods that share one key string each. Every
 * getter checks HasKey first and returns its own default when the key is absent, so a default can
 * be true, -1 or 1 instead of PlayerPrefs' own zero or empty value. Both money values are stored
 * as decimal strings because SetInt holds only 32 bits, and DeleteOneData clears the progress keys
 * as a group. The KEY_ constants hold the same strings the methods write as literals, so renaming
 * a key means changing both places.
 */
using UnityEngine;

public class SaveManager
{
    public const string KEY_LOGIN_TYPE = "LoginType";
    public const string KEY_USERNAME = "userName";
    public const string KEY_PASSWORD = "password";
    public const string KEY_ISSAVEPASSWORD = "isSavePassWord";
    public const string KEY_IP = "ip";
    public const string KEY_HTTP = "HTTP";
    public const string KEY_DATE = "key_date";
    public const string KEY_LOGINUMS = "key_loginnums";
    public const string KEY_VOLUME_SOUND = "key_volume_sound";
    public const string KEY_VOLUME_MUSIC = "key_volume_music";
    public const string KEY_BACKGROUND = "key_background";
    public const string KEY_VIBRATE = "key_vibrate";
    public const string KEY_LANGUAGE = "key_language";
    public const string KEY_USERMONEY = "key_usermoney";
    public const string KEY_WINMONEY = "key_WinMoney";
    public const string KEY_FINSHGAMETIME = "key_FinshGameTime";
    public const string KEY_WINGAMETIME = "key_WinGameTime";
    public const string KEY_ISTASKCOMPLETE = "key_isTaskComplete_";

    public static void SaveIsSavePassWord(int type)
    {
        PlayerPrefs.SetInt("isSavePassWord", type);
    }

    /// <summary>
    /// Only a stored 1 reads as true and any other stored number reads as false, while a missing
    /// key reads as true, so a fresh install defaults to remembering the password.
    /// </summary>
    public static bool getIsSavePassWord()
    {
        if (PlayerPrefs.HasKey("isSavePassWord"))
        {
            return PlayerPrefs.GetInt("isSavePassWord") == 1;
        }
        return true;
    }

    /// <summary>
    /// Resets play progress: money, finished and won game counts, and task flags for ids 0 through
    /// 19 only; a task saved with id 20 or higher, the login data, the settings and the separately
    /// saved win money stay in place.
    /// </summary>
    public static void DeleteOneData()
    {
        PlayerPrefs.DeleteKey("key_usermoney");
        PlayerPrefs.DeleteKey("key_FinshGameTime");
        PlayerPrefs.DeleteKey("key_WinGameTime");
        for (int i = 0; i < 20; i++)
        {
            PlayerPrefs.DeleteKey("key_isTaskComplete_" + i);
        }
    }

    /// <summary>
    /// The id is appended to the key prefix, so id 3 is stored under key_isTaskComplete_3; the
    /// value written is always 1.
    /// </summary>
    public static void SaveTaskComplete(int id)
    {
        PlayerPrefs.SetInt("key_isTaskComplete_" + id, 1);
    }

    /// <summary>
    /// Returns 1 for a task marked by SaveTaskComplete and 0 when it was never marked or
    /// DeleteOneData cleared it.
    /// </summary>
    public static int GetTaskComplete(int id)
    {
        if (PlayerPrefs.HasKey("key_isTaskComplete_" + id))
        {
            return PlayerPrefs.GetInt("key_isTaskComplete_" + id);
        }
        return 0;
    }

    public static void SaveWinGameTime(int count)
    {
        PlayerPrefs.SetInt("key_WinGameTime", count);
    }

    public static int GetWinGameTime()
    {
        if (PlayerPrefs.HasKey("key_WinGameTime"))
        {
            return PlayerPrefs.GetInt("key_WinGameTime");
        }
        return 0;
    }

    public static void SaveFinshGameTime(int count)
    {
        PlayerPrefs.SetInt("key_FinshGameTime", count);
    }

    public static int GetFinshGameTime()
    {
        if (PlayerPrefs.HasKey("key_FinshGameTime"))
        {
            return PlayerPrefs.GetInt("key_FinshGameTime");
        }
        return 0;
    }

    public static void SaveUserWinMoney(long money)
    {
        PlayerPrefs.SetString("key_WinMoney", money + string.Empty);
    }

    /// <summary>
    /// Adding string.Empty turns the long into its decimal text, so -1500 is stored as "-1500".
    /// </summary>
    public static void SaveUserMoney(long money)
    {
        PlayerPrefs.SetString("key_usermoney", money + string.Empty);
    }

    /// <summary>
    /// long.Parse throws a FormatException if the stored text is not a plain integer, for example
    /// if non-numeric text was written under this key.
    /// </summary>
    public static long GetUserMoney()
    {
        if (PlayerPrefs.HasKey("key_usermoney"))
        {
            return long.Parse(PlayerPrefs.GetString("key_usermoney"));
        }
        return 0L;
    }
    public static void SaveLoginType(int type)
    {
        PlayerPrefs.SetInt("LoginType", type);
    }

    /// <summary>
    /// -1 means no login type has been saved yet, which keeps it distinct from a saved type 0.
    /// </summary>
    public static int GetLoginType()
    {
        if (PlayerPrefs.HasKey("LoginType"))
        {
            return PlayerPrefs.GetInt("LoginType");
        }
        return -1;
    }

    public static void SaveUserName(string userName)
    {
        PlayerPrefs.SetString("userName", userName);
    }

    public static string GetUserName()
    {
        if (PlayerPrefs.HasKey("userName"))
        {
            return PlayerPrefs.GetString("userName");
        }
        return string.Empty;
    }

    public static void SavePassWord(string password)
    {
        PlayerPrefs.SetString("password", password);
    }

    public static string GetPassWord()
    {
        if (PlayerPrefs.HasKey("password"))
        {
            return PlayerPrefs.GetString("password");
        }
        return string.Empty;
    }

    public static void SaveIP(string ip)
    {
        PlayerPrefs.SetString("ip", ip);
    }

    /// <summary>
    /// Falls back to a built-in host and port when no address was saved; host and port come back as
    /// one string that this method does not split.
    /// </summary>
    public static string GetIP()
    {
        if (PlayerPrefs.HasKey("ip"))
        {
            return PlayerPrefs.GetString("ip");
        }
        return "s1.pdk.gamehost.example:4530";
    }

    public static void SaveAccountHttp(string url)
    {
        PlayerPrefs.SetString("HTTP", url);
    }

    public static string GetAccountHttp()
    {
        if (PlayerPrefs.HasKey("HTTP"))
        {
            return PlayerPrefs.GetString("HTTP");
        }
        return "http://ucenter.gamehost.example/";
    }

    /// <summary>
    /// The user id is appended to the caller's key, so key "coin" with userId 42 writes "coin42"
    /// and each user keeps a separate value under the same key name.
    /// </summary>
    public static void SaveUserKeyInt(int userId, string key, int value)
    {
        PlayerPrefs.SetInt(key + userId, value);
    }
    public static void SaveUserKeyString(int userId, string key, string value)
    {
        PlayerPrefs.SetString(key + userId, value);
    }

    public static void SaveDate(int value)
    {
        PlayerPrefs.SetInt("key_date", value);
    }

    public static void SaveLoginums(int value)
    {
        PlayerPrefs.SetInt("key_loginnums", value);
    }

    public static void SaveVibrate(int value)
    {
        PlayerPrefs.SetInt("key_vibrate", value);
    }

    public static int GetVibrate()
    {
        if (PlayerPrefs.HasKey("key_vibrate"))
        {
            return PlayerPrefs.GetInt("key_vibrate");
        }
        return 0;
    }

    public static void SaveLanguage(int value)
    {
        PlayerPrefs.SetInt("key_language", value);
    }

    public static int GetLanguage()
    {
        if (PlayerPrefs.HasKey("key_language"))
        {
            return PlayerPrefs.GetInt("key_language");
        }
        return 0;
    }

    public static void SaveSoundVolume(float value)
    {
        PlayerPrefs.SetFloat("key_volume_sound", value);
    }

    public static void SaveMusicVolume(float value)
    {
        PlayerPrefs.SetFloat("key_volume_music", value);
    }

    public static void SaveBackGround(int id)
    {
        PlayerPrefs.SetInt("key_background", id);
    }

    public static int GetBackGround()
    {
        if (PlayerPrefs.HasKey("key_background"))
        {
            return PlayerPrefs.GetInt("key_background");
        }
        return 0;
    }

    /// <summary>
    /// Both volume getters return 1 when nothing was saved, while the int settings return 0.
    /// </summary>
    public static float GetSoundVolume()
    {
        if (PlayerPrefs.HasKey("key_volume_sound"))
        {
            return PlayerPrefs.GetFloat("key_volume_sound");
        }
        return 1f;
    }

    public static float GetMusicVolume()
    {
        if (PlayerPrefs.HasKey("key_volume_music"))
        {
            return PlayerPrefs.GetFloat("key_volume_music");
        }
        return 1f;
    }

}
