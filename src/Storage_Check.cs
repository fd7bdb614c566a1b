using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the free storage in MB, read through Android StatFs, so the code needs an Android device.
/// </summary>
public class Storage_Check : MonoBehaviour
{
    public Text storage;
    // Start is called before the first frame update
    void Start()
    {
        storage.text = GetFreeDiscSpaceMB().ToString();

    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// 空きストレージ容量[MB]を取得する。(共通)
    /// </summary>
    /// <returns>空きストレージ容量[MB]</returns>
    public static long GetFreeDiscSpaceMB()
    {
        // 利用可能容量[B] → [MB] に変換
        return GetAvailableStorageByteMB();
    }

    /// <summary>
    /// 利用可能なストレージ容量[MB]を取得する。
    /// </summary>
    private static long GetAvailableStorageByteMB()
    {
        // 容量計算単位のMBサイズ(1MB = 1024 * 1024 Byte)
        int MBSize = 1024 * 1024;

        // ストレージの空き容量を取得

        AndroidJavaObject statFs = new AndroidJavaObject("android.os.StatFs", Application.temporaryCachePath);
        // The Long getters are used so that large volumes are not cut off at 32 bits.
        long availableBlocks = statFs.Call<long>("getAvailableBlocksLong");
        long blockSize = statFs.Call<long>("getBlockSizeLong");

        // The 1023 bytes added round up only by a fraction of a MB, so 1.5 MB of free space still
        // shows as 1.
        return (availableBlocks * blockSize + 1023L) / MBSize;
    }
}
