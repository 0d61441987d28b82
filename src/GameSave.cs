using PlayerPrefs = PreviewLabs.PlayerPrefs;

/// <summary>
/// Data types of the saves: a suffix put at the end of the PlayerPrefs keys of one kind of data
/// (a GlobalRes save type key such as MYEQITEMSAVE). Data is always written under this build's
/// type, and SaveDataType records that type for the slot in the selected PlayerPrefs file, so a
/// load reads the keys back under the type they were written with.
/// </summary>
public class GameSave
{
    /// <summary>
    /// The data type this build writes.
    /// </summary>
    public static string DATA_TYPE = "_T1";

    public static string GetSaveDataType(int slot, string typeKey)
    {
        return DATA_TYPE;
    }

    /// <summary>
    /// The type recorded for the slot; with no record yet it is this build's type.
    /// </summary>
    public static string GetLoadDataType(int slot, string typeKey)
    {
        return PlayerPrefs.GetString(typeKey + slot, DATA_TYPE);
    }

    /// <summary>
    /// Called once the data of the kind has been written, so the record names what is there.
    /// </summary>
    public static void SaveDataType(int slot, string typeKey)
    {
        PlayerPrefs.SetString(typeKey + slot, GetSaveDataType(slot, typeKey));
    }
}
