/*
 * Bundles every save section under one XML root and writes it to disk through a DES CryptoStream,
 * then reads it back the same way. Save and Load set up the shared static key, key bytes and IV on
 * first use, skip an empty path, and pass the work to EncryptAndSerialize or
 * DecryptAndDeserialize. Writing goes to a .tmp file that replaces the target once complete. Both
 * paths catch every exception and log it through Unity, so Save reports nothing and Load gives
 * null on failure.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using System.Xml.Serialization;

[XmlRoot("SaveDataCollection")]
public class SaveDataContainer
{
    /// <summary>
    /// This version is written into each save. The saveGameVersion field below is static, so
    /// XmlSerializer leaves it out of the file.
    /// </summary>
    public int version;

    public PlayerSaveData playerSaveData;
    public MissionSaveData missionSaveData;
    public HallOfFameSaveData hallOfFameSaveData;
    public AchievementSaveData achievementSaveData;

    public InterstitialInformation interstitialInformationData;
    public OfferwallInformation offerwallInformationData;

    public System.Collections.Generic.List<LevelSaveData> levelSaveData;

    /// <summary>
    /// This crypto state is static and shared by all instances; it stays null until Save or Load
    /// calls Init.
    /// </summary>
    private static DESCryptoServiceProvider key;

    private static byte[] rgbKey;
    private static byte[] rgbIV;    

    /// <summary>
    /// Update this value if a new variable is added to any SaveData class that can't be populated from return package.
    /// </summary>
    public static int saveGameVersion = 6;

    private static void Init()
    {
        key = new DESCryptoServiceProvider();
        rgbKey = Encoding.ASCII.GetBytes("KEY_HERE");
        rgbIV = Encoding.ASCII.GetBytes("IV_HERE_00");
    }

    public void Save(string path)
    {
        if (key == null)
            Init();

        // An empty path skips the write with no log; any other path goes to the encrypting writer.
        if (path != string.Empty)
            EncryptAndSerialize(path, this);
    }

    public static SaveDataContainer Load(string path)
    {
        if (key == null)
            Init();

        if (path != string.Empty)
            return DecryptAndDeserialize(path);

        return null;
    }

    private static void EncryptAndSerialize(string filename, SaveDataContainer obj)
    {
        try
        {
            // Written beside the old file first, so a failed write leaves the old save in place.
            using (FileStream streamWrite = File.Open(filename + ".tmp", FileMode.Create))
            using (CryptoStream cryptStream = new CryptoStream(streamWrite, key.CreateEncryptor(rgbKey, rgbIV), CryptoStreamMode.Write))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(SaveDataContainer));
                serializer.Serialize(cryptStream, obj);
            }

            // By here the using blocks have closed, which flushes the last cipher block to the
            // .tmp file before it is moved. File.Move does not overwrite an existing file, so the
            // old save is deleted first.
            if (File.Exists(filename))
                File.Delete(filename);
            File.Move(filename + ".tmp", filename);
        }
        catch (Exception e)
        {
            UnityEngine.Debug.LogException(e);
        }
    }

    private static void XORAndSerialize(string filename, SaveDataContainer obj)
    {
        try
        {
            if (File.Exists(filename))
                File.Delete(filename);
        }
        catch (Exception e)
        {
            UnityEngine.Debug.LogException(e);
        }
    }

    private static SaveDataContainer DecryptAndDeserialize(string filename)
    {
        try
        {
            // FileMode.Open throws when the file is missing. That case, a wrong key and damaged
            // data all end in the catch and give null.
            using (FileStream streamRead = File.Open(filename, FileMode.Open))
            using (CryptoStream cryptStream = new CryptoStream(streamRead, key.CreateDecryptor(rgbKey, rgbIV), CryptoStreamMode.Read))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(SaveDataContainer));

                return (SaveDataContainer)serializer.Deserialize(cryptStream);
            }
        }
        catch (Exception e)
        {
            UnityEngine.Debug.LogException(e);

            return null;
        }
    }

    /// <summary>
    /// Reads the whole file into memory, passes it through XOR and deserializes the bytes; any
    /// error is logged and gives null.
    /// </summary>
    private static SaveDataContainer XORAndDeserialize(string filename)
    {
        try
        {
            SaveDataContainer obj = new SaveDataContainer();

            using (MemoryStream streamRead = new MemoryStream(XOR(File.ReadAllBytes(filename))))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(SaveDataContainer));

                streamRead.Seek(0, SeekOrigin.Begin);

                obj = (SaveDataContainer)serializer.Deserialize(streamRead);
            }

            return obj;
        }
        catch (Exception e)
        {
            UnityEngine.Debug.LogException(e);

            return null;
        }
    }

    private static byte[] XOR(byte[] buffer)
    {
        return buffer;
    }
}
